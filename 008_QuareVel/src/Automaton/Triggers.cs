/*
 * Declares the shared triggers that module state machines react to, each as a static read-only
 * Trigger built from its own name. The class is abstract with a protected constructor, so it can
 * only be inherited, and a derived trigger class can reach these fields through its own name.
 */
namespace QuareVel.Automaton
{
    /// <summary>
    /// The triggers every module's state machine knows. Modules declare their own triggers the same
    /// way in classes of their own.
    /// </summary>
    public abstract class Triggers
    {
        #region construction

        /// <summary>
        /// Protected and empty: the class holds no instance state, and deriving classes need a
        /// constructor they can reach.
        /// </summary>
        protected Triggers()
        {
        }

        #endregion

        #region trigger declarations

        /// <summary>
        /// Each trigger is created once, when the class is initialized, and the same instance is
        /// shared by every module that refers to it.
        /// </summary>
        public static readonly Trigger StartModule = new Trigger("StartModule");
        public static readonly Trigger CloseModule = new Trigger("CloseModule");
        public static readonly Trigger AbortAndClose = new Trigger("AbortAndClose");
        public static readonly Trigger HandleModifications = new Trigger("HandleModifications");
        public static readonly Trigger GoBack = new Trigger("GoBack");
        public static readonly Trigger Add = new Trigger("Add");
        public static readonly Trigger Edit = new Trigger("Edit");
        public static readonly Trigger Save = new Trigger("Save");
        public static readonly Trigger Delete = new Trigger("Delete");
        public static readonly Trigger DeleteSubItem = new Trigger("DeleteSubItem");
        public static readonly Trigger Undo = new Trigger("Undo");
        public static readonly Trigger RevertModifications = new Trigger("RevertModifications");
        public static readonly Trigger Refresh = new Trigger("Refresh");
        public static readonly Trigger RefreshDataFromForm = new Trigger("RefreshDataFromForm");
        public static readonly Trigger UpdateDataSource = new Trigger("UpdateDataSource");
        public static readonly Trigger ChangeSelection = new Trigger("ChangeSelection");
        public static readonly Trigger Import = new Trigger("Import");
        public static readonly Trigger Help = new Trigger("Help");

        #endregion
    }
}
