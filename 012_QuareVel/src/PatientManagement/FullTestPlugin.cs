using System;
using System.Diagnostics.CodeAnalysis;
using QuareVel.PatientManagement.ViewModel;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Extended Plugin for a audiology full test in difference to the screening test.
    /// </summary>
    public interface IFullTestPlugin : IProvideTestPlugin
    {
        /// <summary>
        /// The module type of the test viewer module.
        /// </summary>
        Type DetailViewerComponentModuleType { get; }

        /// <summary>
        /// Takes the entity as object, so the plug-in decides how to interpret it.
        /// </summary>
        ITestDetailMvcView CreateView(object entity);

        /// <summary>
        /// Like ConfigurationModuleType, these return types rather than instances, so the host
        /// creates the reports and modules itself.
        /// </summary>
        Type DetailReportType { get; }

        Type SideBySideDetailReportType { get; }

        Type ConfigurationModuleType { get; }
    }

    /// <summary>
    /// Provide the test viewer module type and a function to create a
    /// viewmodel instance for the view module.
    /// </summary>
    public interface IProvideTestViewerModuleType
    {
        /// <summary>
        /// The type of the test viewer module.
        /// </summary>
        /// <value>The test viewer module.</value>
        Type TestViewerModule { get; }

        /// <summary>
        /// Pairs with TestViewerModule: that gives the module type, and this supplies the view
        /// model for it.
        /// </summary>
        ITestViewModel CreateViewModel();
    }
}
