#region Using directives

using global::DevExpress.XtraBars.Ribbon;
using QuareVel.Automaton;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.UserInterface.WindowsForms.Properties;

#endregion

namespace QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress
{
    /// <summary>
    /// Creates the ribbon groups of a model-view-controller view: their buttons hand their
    /// triggers to the controller of the view.
    /// </summary>
    public class RibbonHelper
    {
        #region Fields

        /// <summary>
        /// The view.
        /// </summary>
        private readonly IMvcView view;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonHelper"/> class.
        /// </summary>
        /// <param name="view">The view whose controller the buttons address.</param>
        public RibbonHelper(IMvcView view)
        {
            this.view = view;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the group with the button that goes back to the former module.
        /// </summary>
        /// <param name="text">The caption of the group.</param>
        /// <returns>The group.</returns>
        public RibbonPageGroup CreateNavigationGroup(string text)
        {
            var group = ToolbarHelper.CreateGroup(text);
            var button = ToolbarHelper.CreateButton(Resources.RibbonHelper_GoBackButtonName, string.Empty, string.Empty, Resources.GoBack);
            button.ItemClick += (s, e) => this.view.RequestControllerAction(this.view, new TriggerEventArgs(Triggers.GoBack));
            group.ItemLinks.Add(button);
            return group;
        }

        /// <summary>
        /// Creates the group with the button that opens the help.
        /// </summary>
        /// <param name="helpContext">The help topic.</param>
        /// <param name="helpView">The view the help is asked for.</param>
        /// <returns>The group.</returns>
        public RibbonPageGroup CreateHelpGroup(string helpContext, IMvcView helpView)
        {
            var group = ToolbarHelper.CreateGroup(Resources.RibbonHelper_HelpGroupName);
            var button = ToolbarHelper.CreateButton(Resources.RibbonHelper_HelpButtonName, string.Empty, string.Empty, Resources.Help);
            button.ItemClick += (s, e) => this.view.RequestControllerAction(this.view, new TriggerEventArgs(Triggers.Help, new HelpRequestTriggerContext(helpView ?? this.view, helpContext)));
            group.ItemLinks.Add(button);
            return group;
        }

        #endregion
    }
}
