/*
 * Event payload for a state-machine transition, pairing the state that was left with the state
 * that was entered. Neither argument is checked, and the protected setters let only derived
 * classes replace either state after construction.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using QuareVel.Automaton;

namespace QuareVel.Automaton
{
    [DebuggerDisplay("Old: {OldState} - New: {NewState}")]
    public class StateMachineChangedEventArgs : EventArgs
    {
        #region implementation
        /// <summary>
        /// Gets the new <see cref="QuareVel.Automaton.State"/>.
        /// </summary>
        public State NewState { get; protected set; }
        /// <summary>
        /// Gets the old <see cref="QuareVel.Automaton.State"/> or null.
        /// </summary>
        public State OldState { get; protected set; }
        #endregion
        #region construction and finalization
        public StateMachineChangedEventArgs(State oldState, State newState)
        {
            // Arguments are taken old first and new second; swapping them at a call site inverts
            // the reported transition.
            this.OldState = oldState;
            this.NewState = newState;
        }
        #endregion
    }
}
