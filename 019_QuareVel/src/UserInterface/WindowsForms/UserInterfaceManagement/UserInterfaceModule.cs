#region Using directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using DevExpress.XtraEditors;
using QuareVel.UserInterface.ModelViewController;

#endregion

namespace QuareVel.UserInterface.WindowsForms.UserInterfaceManagement
{
    /// <summary>
    /// The base of every screen that the <see cref="UserInterfaceManager"/> hosts: a control with a
    /// fingerprint, the ribbon groups, context pages and status bar elements it brings along, and
    /// the <see cref="Start"/>/<see cref="Suspend"/> pair that the host calls when the screen is
    /// shown and left.
    /// </summary>
    [ToolboxItem(false)]
    public class UserInterfaceModule : XtraUserControl, IProvideUserInterfaceModule
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UserInterfaceModule"/> class with empty
        /// toolbar, context page and status bar lists.
        /// </summary>
        public UserInterfaceModule()
        {
            this.ContextPageCategories = new ObservableCollection<object>();
            this.ToolbarElements = new ObservableCollection<object>();
            this.ToolBarOptions = new List<object>();
            this.StatusBarElements = new List<object>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the fingerprint that identifies the module (one of the module signatures).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid Fingerprint { get; protected set; }

        /// <summary>
        /// Gets or sets the help topic of the module, opened by the help of the main window.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HelpMarker { get; set; }

        /// <summary>
        /// Gets the ribbon page categories that show while the module is active.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ObservableCollection<object> ContextPageCategories { get; private set; }

        /// <summary>
        /// Gets the ribbon page groups of the module's own ribbon page.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ObservableCollection<object> ToolbarElements { get; private set; }

        /// <summary>
        /// Gets the further ribbon pages of the module.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<object> ToolBarOptions { get; private set; }

        /// <summary>
        /// Gets the status bar items of the module.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<object> StatusBarElements { get; private set; }

        #endregion

        #region Start & Suspend

        /// <summary>
        /// Called by the host when the module is shown.
        /// </summary>
        /// <param name="obj">The parameter of the navigation that opened the module, or <c>null</c>.</param>
        /// <returns><c>true</c> if the module started.</returns>
        public virtual bool Start(object obj = null)
        {
            return true;
        }

        /// <summary>
        /// Called by the host before the module is left.
        /// </summary>
        /// <param name="force"><c>true</c> if the module must give way (the program closes).</param>
        /// <returns><c>true</c> if the module may be left.</returns>
        public virtual bool Suspend(bool force = false)
        {
            return true;
        }

        #endregion
    }
}
