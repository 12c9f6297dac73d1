/*
 * Supplies the built-in docking layout bytes from resources, chosen by test type code. Either
 * quick ABR schema code gets the quick layout and the eABR code gets its own. Any other code,
 * including null, gets the standard ABR viewer layout.
 */
using QuareVel.Abr.Contracts.Service.Layout;
using QuareVel.Properties;

namespace QuareVel.Abr.Service.Layout
{
    public class AbrDockingLayoutFactoryDataService : IProvideAbrViewerDockLayoutFactoryDataService
    {
        public byte[] GetLayout(int? testTypeCode)
        {
            if (testTypeCode == Signatures.AbrQuickAuditoryBrainstemResponseHeadphoneTestSchemaCode ||
                testTypeCode == Signatures.AbrQuickAuditoryBrainstemResponseBoneTestSchemaCode)
            {
                return PathTestResources.AbrQuickECochGViewerFactoryDockLayout;
            }


            if (testTypeCode == Signatures.TestTypeCodeEAbr)
            { 
                return PathTestResources.EAbrViewerFactoryDockLayout;
            }

            return PathTestResources.AbrViewerFactoryDockLayout;
        }
    }
}
