using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.Automaton
{
    /// <summary>
    /// Carries the view and the field that help is requested for.
    /// </summary>
    public class HelpRequestTriggerContext : TriggerContext
    {
        #region propertys

        /// <summary>
        /// Gets the view that requests help.
        /// </summary>
        public IMvcView MvcView { get; protected set; }

        /// <summary>
        /// Gets the id of the field that has the focus, or null for the view as a whole.
        /// </summary>
        public string FieldId { get; protected set; }

        #endregion

        #region construction and finalization

        public HelpRequestTriggerContext(IMvcView mvcView, string fieldId)
        {
            this.MvcView = mvcView;
            this.FieldId = fieldId;
        }

        #endregion
    }
}
