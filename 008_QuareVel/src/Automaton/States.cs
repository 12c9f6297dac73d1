namespace QuareVel.Automaton
{
    /// <summary>
    /// The states of a module's state machine: Idle while the module is not started, then one per
    /// view mode.
    /// </summary>
    public abstract class States
    {
        #region construction

        protected States()
        {
        }

        #endregion

        #region state declarations

        public static readonly State Idle = new State("Idle");
        public static readonly State Viewing = new State("Viewing");
        public static readonly State Editing = new State("Editing");
        public static readonly State Adding = new State("Adding");

        #endregion
    }
}
