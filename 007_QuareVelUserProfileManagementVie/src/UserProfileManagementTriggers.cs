/*
 * Declares named automaton triggers as static read-only fields. They sit on an abstract class with
 * a protected constructor, so the triggers are reached through the type name.
 */
using System.Windows;

namespace QuareVel.UserProfileManagement.Viewer.WindowsForms
{
    public abstract class UserProfileManagementTriggers
    {
        #region construction

        protected UserProfileManagementTriggers()
        {}

        #endregion

        #region trigger declarations

        /// <summary>
        /// Each trigger's name string is identical to its field name.
        /// </summary>
        public static readonly Automaton.Trigger SwitchToProfileBrowser = new Automaton.Trigger("SwitchToProfileBrowser");
        public static readonly Automaton.Trigger ChangeSelectedAccessPermission = new Automaton.Trigger("ChangeSelectedAccessPermission");
        public static readonly Automaton.Trigger UnlockUserAccount = new Automaton.Trigger("UnlockUserAccount");
        #endregion
    }
}
