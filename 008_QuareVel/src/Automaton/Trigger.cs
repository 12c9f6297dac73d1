using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;

namespace QuareVel.Automaton
{
    /// <summary>
    /// An event that asks a <see cref="StateMachine"/> to leave its current state. Triggers are
    /// identified by their name, so two instances with the same name are the same trigger.
    /// </summary>
    [DebuggerDisplay("Trigger: {Name}")]
    public class Trigger : IEquatable<Trigger>
    {
        #region propertys

        /// <summary>
        /// Gets the name that identifies this trigger.
        /// </summary>
        public string Name { get; private set; }

        #endregion

        #region construction and finalization

        public Trigger(string name)
        {
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(name));

            this.Name = name;
        }

        #endregion

        #region implementation

        public bool Equals(Trigger other)
        {
            return !ReferenceEquals(other, null) && this.Name == other.Name;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Trigger);
        }

        public override int GetHashCode()
        {
            return this.Name.GetHashCode();
        }

        public static bool operator ==(Trigger left, Trigger right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(Trigger left, Trigger right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return this.Name;
        }

        #endregion
    }
}
