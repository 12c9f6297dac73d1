/*
 * Carries a firmware import folder and recursion flag as a TriggerContext; the constructor sets
 * both once, and after that only subclasses can change them.
 */
using System;
using QuareVel.Automaton;

namespace QuareVel.Type1077.Firmware
{
    [CLSCompliant(false)]
    public class FirmwareImportTriggerContext : TriggerContext
    {
        public FirmwareImportTriggerContext(string folder, bool recursive)
        {
            Folder = folder;
            Recursive = recursive;
        }

        public string Folder { get; protected set; }
        public bool Recursive { get; protected set; }
    }
}
