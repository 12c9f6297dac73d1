#region Using directives

using System.Linq;
using System.Windows.Forms;
using global::DevExpress.XtraLayout;
using global::DevExpress.XtraLayout.Utils;
using QuareVel.Singleton;

#endregion

namespace QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress
{
    /// <summary>
    /// Shows and hides controls that sit in a <see cref="LayoutControl"/> through their layout
    /// items, so a hidden control leaves no gap and takes its caption along.
    /// </summary>
    public class DevExpressLayoutHelper
    {
        #region Constructor

        /// <summary>
        /// Only <see cref="Singleton{T}"/> creates the instance.
        /// </summary>
        private DevExpressLayoutHelper()
        {
        }

        #endregion

        #region Singleton Instance Accessor

        /// <summary>
        /// Gets the one instance.
        /// </summary>
        public static DevExpressLayoutHelper Instance
        {
            get { return Singleton<DevExpressLayoutHelper>.Instance; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows or hides <paramref name="control"/>: the layout item that holds it when it sits in a
        /// layout control, else the control itself.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="visible"><c>true</c> to show it.</param>
        public void SetVisible(Control control, bool visible)
        {
            if (control == null)
            {
                return;
            }

            var item = FindLayoutItem(control);
            if (item != null)
            {
                item.Visibility = visible ? LayoutVisibility.Always : LayoutVisibility.Never;
            }
            else
            {
                control.Visible = visible;
            }
        }

        /// <summary>
        /// Switches the customization menu of every layout control in <paramref name="control"/>
        /// (the control itself included) on or off.
        /// </summary>
        /// <param name="control">The control whose layout controls are set.</param>
        /// <param name="allow"><c>true</c> to allow the menu.</param>
        public static void AllowCustomizationMenu(Control control, bool allow)
        {
            if (control == null)
            {
                return;
            }

            var layoutControl = control as LayoutControl;
            if (layoutControl != null)
            {
                layoutControl.AllowCustomizationMenu = allow;
            }

            foreach (Control child in control.Controls)
            {
                AllowCustomizationMenu(child, allow);
            }
        }

        /// <summary>
        /// The layout item holding <paramref name="control"/> in its layout control, or <c>null</c>.
        /// </summary>
        private static LayoutControlItem FindLayoutItem(Control control)
        {
            var parent = control.Parent;
            while (parent != null && !(parent is LayoutControl))
            {
                parent = parent.Parent;
            }

            var layoutControl = parent as LayoutControl;
            if (layoutControl == null)
            {
                return null;
            }

            return FindLayoutItem(layoutControl.Root, control) ?? layoutControl.HiddenItems.OfType<LayoutControlItem>().FirstOrDefault(i => i.Control == control);
        }

        /// <summary>
        /// Searches <paramref name="group"/> and its groups for the item holding <paramref name="control"/>.
        /// </summary>
        private static LayoutControlItem FindLayoutItem(LayoutControlGroup group, Control control)
        {
            if (group == null)
            {
                return null;
            }

            foreach (var item in group.Items)
            {
                var controlItem = item as LayoutControlItem;
                if (controlItem != null && controlItem.Control == control)
                {
                    return controlItem;
                }

                var found = FindLayoutItem(item as LayoutControlGroup, control);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        #endregion
    }

    /// <summary>
    /// Extensions of controls that hold layout controls.
    /// </summary>
    public static class DevExpressLayoutExtensions
    {
        /// <summary>
        /// Switches the customization menu of the layout controls in <paramref name="control"/> on or off.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="allow"><c>true</c> to allow the menu.</param>
        public static void AllowCustomizationMenu(this Control control, bool allow)
        {
            DevExpressLayoutHelper.AllowCustomizationMenu(control, allow);
        }
    }
}
