/*
 * Provides the built-in default docking layout for the VEMP viewer from the PathTestResources
 * resource class; the test type code is ignored, so every test type gets the same bytes.
 */
using System.Diagnostics.Contracts;
using QuareVel.SystemConfiguration.Contracts.Services;
using QuareVel.SystemConfiguration.PersistenceLayer;
using QuareVel.SystemConfiguration.Services;
using QuareVel.Vemp.Contracts.Service.Layout;
using QuareVel.Logging;
using QuareVel.Properties;
using QuareVel.Infrastructure;

namespace QuareVel.Vemp.Service.Layout
{
    public class VempDockingLayoutFactoryDataService : IProvideVempViewerDockLayoutFactoryDataService
    {
        public byte[] GetLayout(int? testTypeCode)
        {
            return PathTestResources.VempViewerFactoryDockLayout;
        }
    }
}
