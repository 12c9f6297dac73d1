/*
 * Contract with one generic Send method that accepts any reference-type value.
 */
namespace QuareVel.ProcessCommunication.Contracts.Services
{
    public interface IProvidePipeCommuncationService
    {
        void Send<T>(T data) where T : class;
    }
}
