/*
 * Contract to read and store raw dock layout bytes keyed by an optional test type code.
 */
namespace QuareVel.Abr.Contracts.Service.Layout
{
    public interface IProvideAbrViewerDockLayoutService
    {
        byte[] GetLayout(int? testTypeCode);
        void SetLayout(int? testTypeCode, byte[] dockLayoutData);
    }
}
