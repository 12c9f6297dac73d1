/*
 * Contract that supplies a dock layout as raw bytes for an optional test type code.
 */
namespace QuareVel.Abr.Contracts.Service.Layout
{
    public interface IProvideAbrViewerDockLayoutFactoryDataService
    {
        byte[] GetLayout(int? testTypeCode);
    }
}
