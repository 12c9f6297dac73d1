/*
 * Contract that reads one string setting by path and key, returning a caller-supplied default
 * value.
 */
namespace QuareVel.RegistryManagement.Contracts
{
    public interface IReadRegistryEntries
    {
        string GetHKeyLocalMachineStringValue(string path, string key, string defaultValue);
    }
}
