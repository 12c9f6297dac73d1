using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;

namespace QuareVel.Automaton
{
    /// <summary>
    /// A state of a <see cref="StateMachine"/>.
    /// </summary>
    [DebuggerDisplay("State: {Name}")]
    public class State
    {
        #region propertys

        /// <summary>
        /// Gets the name of this state.
        /// </summary>
        public string Name { get; private set; }

        #endregion

        #region construction and finalization

        public State(string name)
        {
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(name));

            this.Name = name;
        }

        #endregion

        public override string ToString()
        {
            return this.Name;
        }
    }
}
