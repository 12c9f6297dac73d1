using System;
using System.Diagnostics.Contracts;
using QuareVel.Automaton.Command;
using QuareVel.Automaton.Guard;

namespace QuareVel.Automaton.Transition
{
    /// <summary>
    /// Defines a transition step by step and applies it to a state machine. The machine keeps the
    /// definition itself, so guards and permissions added after ApplyTo still take effect.
    /// </summary>
    public class TransitionDefinition : TransitionBase
    {
        /// <summary>
        /// Checked before all other guards; one granted permission of any NeedsAnyPermission call
        /// is enough, and none needed lets everyone pass.
        /// </summary>
        private readonly PermissionGuardComposition permissionGuard = new PermissionGuardComposition();

        #region construction and finalization

        public TransitionDefinition()
        {
            this.Guards.Add(this.permissionGuard);
        }

        #endregion

        #region implementation

        /// <summary>
        /// Lets the trigger keep the machine in the given state.
        /// </summary>
        public TransitionDefinition AddFromTo(State sourceState)
        {
            return this.AddFromTo(sourceState, sourceState);
        }

        /// <summary>
        /// Lets the trigger lead from the source state to the target state.
        /// </summary>
        public TransitionDefinition AddFromTo(State sourceState, State targetState)
        {
            Contract.Requires<ArgumentNullException>(sourceState != null);
            Contract.Requires<ArgumentNullException>(targetState != null);

            this.AddTargetState(sourceState, targetState);
            return this;
        }

        public TransitionDefinition SetTrigger(Trigger trigger)
        {
            Contract.Requires<ArgumentNullException>(trigger != null);

            this.Trigger = trigger;
            return this;
        }

        /// <summary>
        /// Adds a guard; every guard set must pass. A null guard is ignored.
        /// </summary>
        public TransitionDefinition SetGuard(IGuard guard)
        {
            this.Guards.Add(guard);
            return this;
        }

        /// <summary>
        /// Adds a guard; every guard added must pass. A null guard is ignored.
        /// </summary>
        public TransitionDefinition AddGuard(IGuard guard)
        {
            return this.SetGuard(guard);
        }

        public TransitionDefinition SetCommand(ICommand command)
        {
            this.Command = command;
            return this;
        }

        /// <summary>
        /// Lets the transition pass only for a user who holds one of the given permissions, or one
        /// of those of an earlier call. None given adds nothing (a guard of no permissions would
        /// let everyone pass, whatever the other calls need).
        /// </summary>
        public TransitionDefinition NeedsAnyPermission(params Guid[] permissionIds)
        {
            if (permissionIds != null && permissionIds.Length > 0)
            {
                this.permissionGuard.Add(new PermissionGuard(permissionIds));
            }

            return this;
        }

        /// <summary>
        /// Adds this transition to the state machine.
        /// </summary>
        public TransitionDefinition ApplyTo(StateMachine stateMachine)
        {
            Contract.Requires<ArgumentNullException>(stateMachine != null);

            stateMachine.AddTransition(this);
            return this;
        }

        #endregion
    }
}
