/*
 * Base for guards: subclasses decide Execute for each trigger and may set Name.
 */
using System.Diagnostics.Contracts;

namespace QuareVel.Automaton.Guard
{
    public abstract class GuardBase : IGuard
    {
        public abstract bool Execute(TriggerEventArgs e);
        public string Name { get; protected set; }
    }
}
