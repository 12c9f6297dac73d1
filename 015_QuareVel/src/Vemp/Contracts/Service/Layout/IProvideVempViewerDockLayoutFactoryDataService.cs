/*
 * Contract for reading stored Vemp viewer dock layout bytes for a nullable test type code.
 */
namespace QuareVel.Vemp.Contracts.Service.Layout
{
    public interface IProvideVempViewerDockLayoutFactoryDataService
    {
        byte[] GetLayout(int? testTypeCode);
    }
}
