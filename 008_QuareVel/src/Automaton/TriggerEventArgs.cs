using System;
using System.Diagnostics;

namespace QuareVel.Automaton
{
    /// <summary>
    /// The request to fire a trigger, together with the context the trigger carries.
    /// </summary>
    [DebuggerDisplay("Trigger: {RequestedTrigger}, Context: {TriggerContext}")]
    public class TriggerEventArgs : EventArgs
    {
        /// <summary>
        /// Arguments without trigger and context.
        /// </summary>
        public new static readonly TriggerEventArgs Empty = new TriggerEventArgs(null);

        #region propertys

        /// <summary>
        /// Gets the trigger to fire.
        /// </summary>
        public Trigger RequestedTrigger { get; private set; }

        /// <summary>
        /// Gets the context of the trigger, or null.
        /// </summary>
        public TriggerContext TriggerContext { get; private set; }

        #endregion

        #region construction and finalization

        public TriggerEventArgs(Trigger requestedTrigger, TriggerContext triggerContext = null)
        {
            this.RequestedTrigger = requestedTrigger;
            this.TriggerContext = triggerContext;
        }

        #endregion
    }
}
