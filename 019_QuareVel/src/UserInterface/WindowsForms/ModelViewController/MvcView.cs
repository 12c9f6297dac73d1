#region Using directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QuareVel.Automaton;
using QuareVel.UserInterface.Controls;
using QuareVel.UserInterface.ModelViewController;

#endregion

namespace QuareVel.UserInterface.WindowsForms.ModelViewController
{
    /// <summary>
    /// The base of the views of the model-view-controller modules: the view raises the actions of
    /// the user as triggers for its controller, follows the view mode the controller sets (its
    /// editors are read-only unless editing or adding), validates its editors and writes them
    /// back to the model. Sub-views registered with it share all of this.
    /// </summary>
    [ToolboxItem(false)]
    public class MvcView : XtraUserControl, IMvcView
    {
        #region Fields

        /// <summary>
        /// The sub-views.
        /// </summary>
        private readonly List<IMvcView> subViews = new List<IMvcView>();

        /// <summary>
        /// The editors whose read-only state follows the view mode.
        /// </summary>
        private readonly List<IControl> editableControls = new List<IControl>();

        /// <summary>
        /// The view mode.
        /// </summary>
        private ViewModeType viewMode;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MvcView"/> class.
        /// </summary>
        public MvcView()
        {
            this.ContextPageCategories = new ObservableCollection<object>();
            this.ToolbarElements = new ObservableCollection<object>();
            this.ToolBarOptions = new List<object>();
            this.StatusBarElements = new List<object>();
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised before an action of the view goes to the controller.
        /// </summary>
        public event EventHandler<TriggerEventArgs> ControllerActionRequesting;

        /// <summary>
        /// Raised to hand an action of the view to the controller.
        /// </summary>
        public event EventHandler<TriggerEventArgs> ControllerActionRequested;

        /// <summary>
        /// Raised when the view mode changed.
        /// </summary>
        public event EventHandler<ViewModeChangedEventArgs> ViewModeChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the ribbon page categories that show while the view is active.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ObservableCollection<object> ContextPageCategories { get; private set; }

        /// <summary>
        /// Gets the ribbon page groups of the view.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ObservableCollection<object> ToolbarElements { get; private set; }

        /// <summary>
        /// Gets the further ribbon pages of the view.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<object> ToolBarOptions { get; private set; }

        /// <summary>
        /// Gets the status bar items of the view.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<object> StatusBarElements { get; private set; }

        /// <summary>
        /// Gets or sets what discards the changes of the view.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Action DiscardChanges { get; set; }

        /// <summary>
        /// Gets or sets the view mode; the editors of the view and of its sub-views can be changed
        /// while editing or adding only.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ViewModeType ViewMode
        {
            get
            {
                return this.viewMode;
            }

            set
            {
                var old = this.viewMode;
                this.viewMode = value;
                foreach (var control in this.editableControls)
                {
                    control.IsReadOnly = value == ViewModeType.Viewing;
                }

                foreach (var subView in this.subViews)
                {
                    subView.ViewMode = value;
                }

                if (old != value)
                {
                    this.OnViewModeChanged(new ViewModeChangedEventArgs(old, value));
                }
            }
        }

        /// <summary>
        /// Gets whether the editors of the view and its sub-views hold valid values.
        /// </summary>
        [Browsable(false)]
        public bool IsViewValid
        {
            get { return this.ValidateView(); }
        }

        #endregion

        #region IMvcView

        /// <summary>
        /// Registers a sub-view: it follows the view mode, and its actions go to the controller of this view.
        /// </summary>
        /// <param name="subMvcView">The sub-view.</param>
        public void RegisterSubView(IMvcView subMvcView)
        {
            if (subMvcView == null || subMvcView == this || this.subViews.Contains(subMvcView))
            {
                return;
            }

            this.subViews.Add(subMvcView);
            subMvcView.ViewMode = this.viewMode;
            subMvcView.ControllerActionRequested += this.OnSubViewRequestsControllerAction;
        }

        /// <summary>
        /// Registers an editor whose read-only state follows the view mode.
        /// </summary>
        /// <param name="control">The editor.</param>
        public void AddEditableControl(IControl control)
        {
            if (control != null && !this.editableControls.Contains(control))
            {
                this.editableControls.Add(control);
                control.IsReadOnly = this.viewMode == ViewModeType.Viewing;
            }
        }

        /// <summary>
        /// Validates the editors of the view and its sub-views.
        /// </summary>
        /// <returns><c>true</c> if all are valid.</returns>
        public virtual bool ValidateView()
        {
            var valid = true;
            foreach (var control in this.editableControls.OfType<ISupportEditingValidation>())
            {
                valid &= control.Validate();
            }

            foreach (var subView in this.subViews)
            {
                valid &= subView.ValidateView();
            }

            return valid;
        }

        /// <summary>
        /// Writes the values of the bound controls (and those of the sub-views) back to the model.
        /// </summary>
        public virtual void CopyUIToModel()
        {
            this.WriteBindings(this);
            foreach (var subView in this.subViews)
            {
                subView.CopyUIToModel();
            }
        }

        /// <summary>
        /// Cleans the view up before it is left; the sub-views are cleaned up as well.
        /// </summary>
        public virtual void CleanUpView()
        {
            foreach (var subView in this.subViews)
            {
                subView.CleanUpView();
            }
        }

        /// <summary>
        /// Hands a trigger raised outside the view to its controller.
        /// </summary>
        /// <param name="trigger">The trigger.</param>
        /// <param name="tea">The arguments (their trigger is used when <paramref name="trigger"/> is null).</param>
        public virtual void HandleExternalTrigger(Trigger trigger, TriggerEventArgs tea)
        {
            var args = trigger == null || (tea != null && tea.RequestedTrigger == trigger) ? tea : new TriggerEventArgs(trigger, tea != null ? tea.TriggerContext : null);
            if (args != null)
            {
                this.RequestControllerAction(this, args);
            }
        }

        /// <summary>
        /// Hands an action to the controller: raises <see cref="ControllerActionRequesting"/>, then
        /// <see cref="ControllerActionRequested"/>.
        /// </summary>
        /// <param name="sender">Where the action comes from.</param>
        /// <param name="e">The trigger of the action.</param>
        public void RequestControllerAction(object sender, TriggerEventArgs e)
        {
            if (e == null || e.RequestedTrigger == null)
            {
                return;
            }

            this.ControllerActionRequesting?.Invoke(sender ?? this, e);
            this.ControllerActionRequested?.Invoke(sender ?? this, e);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Raises <see cref="ViewModeChanged"/>.
        /// </summary>
        /// <param name="e">The old and new view mode.</param>
        protected virtual void OnViewModeChanged(ViewModeChangedEventArgs e)
        {
            this.ViewModeChanged?.Invoke(this, e);
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var subView in this.subViews)
                {
                    subView.ControllerActionRequested -= this.OnSubViewRequestsControllerAction;
                }

                this.subViews.Clear();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Passes an action of a sub-view on to the controller of this view.
        /// </summary>
        private void OnSubViewRequestsControllerAction(object sender, TriggerEventArgs e)
        {
            this.RequestControllerAction(sender, e);
        }

        /// <summary>
        /// Writes the data bindings of <paramref name="control"/> and its children to their sources.
        /// </summary>
        private void WriteBindings(Control control)
        {
            foreach (Binding binding in control.DataBindings)
            {
                binding.WriteValue();
            }

            foreach (Control child in control.Controls)
            {
                if (!(child is IMvcView))
                {
                    this.WriteBindings(child);
                }
            }
        }

        #endregion
    }
}
