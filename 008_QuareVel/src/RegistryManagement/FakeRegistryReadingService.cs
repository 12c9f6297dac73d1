/*
 * Answers registry string reads from an in-memory dictionary: AddRegistryValue stores a value
 * under path and key joined together, and GetHKeyLocalMachineStringValue reads it back using the
 * same join.
 */
using System.Collections.Generic;
using System.IO;

using QuareVel.RegistryManagement.Contracts;

namespace QuareVel.RegistryManagement
{
    public class FakeRegistryReadingService : IReadRegistryEntries
    {
        private readonly Dictionary<string, string> _registry;

        public FakeRegistryReadingService()
        {
            _registry = new Dictionary<string, string>();

        }
        public string GetHKeyLocalMachineStringValue(string path, string key, string defaultValue)
        {
            // Path.Combine inserts the directory separator, so on Windows "Software\App" and
            // "Version" give "Software\App\Version"; lookups use the dictionary's default
            // case-sensitive comparison.
            var fullPath = Path.Combine(path, key);
            string value;

            return _registry.TryGetValue(fullPath, out value) ? value : defaultValue;
        }

        public void AddRegistryValue(string path, string key, string value)
        {
            var fullPath = Path.Combine(path, key);
            // New keys are inserted and existing ones overwritten, so the last value added wins.
            if (!_registry.ContainsKey(fullPath))
            {
                _registry.Add(fullPath, value);
            }
            else
            {
                _registry[fullPath] = value;
            }
        }
    }
}
