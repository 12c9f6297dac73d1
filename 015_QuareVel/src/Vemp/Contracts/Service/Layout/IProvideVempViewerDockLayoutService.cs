/*
 * Contract for reading and storing Vemp viewer dock layout bytes for each nullable test type code.
 */
namespace QuareVel.Vemp.Contracts.Service.Layout
{
    public interface IProvideVempViewerDockLayoutService
    {
        byte[] GetLayout(int? testTypeCode);

        void SetLayout(int? testTypeCode, byte[] dockLayoutData);
    }
}
