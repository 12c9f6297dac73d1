#region Using directives

using System;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using global::DevExpress.XtraBars;
using global::DevExpress.XtraBars.Ribbon;
using QuareVel.Tap;
using QuareVel.UserInterface.WindowsForms.Properties;

#endregion

namespace QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress
{
    /// <summary>
    /// Creates the ribbon elements of the modules: pages, page categories, groups, buttons and
    /// gallery items. An element made for a command runs it when clicked and is enabled while the
    /// command can run.
    /// </summary>
    public static class ToolbarHelper
    {
        #region Pages & Groups

        /// <summary>
        /// Creates a ribbon page.
        /// </summary>
        /// <param name="text">The caption of the page.</param>
        /// <returns>The page.</returns>
        public static RibbonPage CreateRibbonPage(string text)
        {
            return new RibbonPage(text);
        }

        /// <summary>
        /// Creates a ribbon page category, the frame of context pages.
        /// </summary>
        /// <param name="text">The caption of the category.</param>
        /// <returns>The category.</returns>
        public static RibbonPageCategory CreateRibbonCategory(string text)
        {
            return new RibbonPageCategory(text, Color.Orange);
        }

        /// <summary>
        /// Creates a ribbon page group.
        /// </summary>
        /// <param name="text">The caption of the group.</param>
        /// <returns>The group.</returns>
        public static RibbonPageGroup CreateGroup(string text)
        {
            return new RibbonPageGroup(text);
        }

        /// <summary>
        /// Creates the group with the button that goes back to the former module.
        /// </summary>
        /// <param name="text">The caption of the group.</param>
        /// <param name="goBackCommand">The command that goes back.</param>
        /// <returns>The group.</returns>
        public static RibbonPageGroup CreateNavigationGroup(string text, ICommand goBackCommand)
        {
            var group = CreateGroup(text);
            group.ItemLinks.Add(CreateButton(Resources.RibbonHelper_GoBackButtonName, string.Empty, string.Empty, Resources.GoBack, goBackCommand));
            return group;
        }

        /// <summary>
        /// Creates the group with the buttons that save the changes, revert them all and revert the last one.
        /// </summary>
        /// <param name="text">The caption of the group.</param>
        /// <param name="saveCommand">The command that saves.</param>
        /// <param name="revertAllCommand">The command that reverts all changes.</param>
        /// <param name="revertLastCommand">The command that reverts the last change.</param>
        /// <returns>The group.</returns>
        public static RibbonPageGroup CreateModificationGroup(string text, ICommand saveCommand, ICommand revertAllCommand, ICommand revertLastCommand)
        {
            var group = CreateGroup(text);
            group.ItemLinks.Add(CreateButton(Resources.RibbonHelper_SaveButtonName, string.Empty, string.Empty, Resources.Save, saveCommand));
            group.ItemLinks.Add(CreateButton(Resources.RibbonHelper_RevertAllButtonName, string.Empty, string.Empty, Resources.Undo, revertAllCommand));
            group.ItemLinks.Add(CreateButton(Resources.RibbonHelper_RevertLastButtonName, string.Empty, string.Empty, Resources.Undo, revertLastCommand));
            return group;
        }

        /// <summary>
        /// Adds a large button for <paramref name="command"/> when it is a <see cref="NavigationCommand"/>,
        /// named and pictured as the command is.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <param name="command">The command.</param>
        /// <param name="isAlwaysEnabled">
        /// Whether the button stays enabled and its command's guard is asked only when it is clicked
        /// (a guard that asks the user or changes the selection), see <see cref="UiCommand.IsAlwaysEnabled"/>.
        /// </param>
        public static void CreateRibbonBarElement(this RibbonPageGroup group, ICommand command, bool isAlwaysEnabled = false)
        {
            var navigationCommand = command as NavigationCommand;
            if (group != null && navigationCommand != null)
            {
                group.ItemLinks.Add(CreateButton(navigationCommand.Name, navigationCommand.Description, navigationCommand.Hint, navigationCommand.Image, UiCommand.Create(command, null, null, null, isAlwaysEnabled)));
            }
        }

        #endregion

        #region Buttons

        /// <summary>
        /// Creates a large button.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="description">The description.</param>
        /// <param name="hint">The hint.</param>
        /// <param name="image">The image.</param>
        /// <param name="command">The command run on a click, or <c>null</c>.</param>
        /// <returns>The button.</returns>
        public static BarButtonItem CreateButton(string caption, string description, string hint, Image image, ICommand command = null)
        {
            var button = new BarButtonItem
            {
                Caption = caption,
                Description = description,
                Hint = hint,
                Glyph = image,
                LargeGlyph = image,
                RibbonStyle = RibbonItemStyles.Large
            };
            if (command != null)
            {
                button.ItemClick += (s, e) => Execute(command);
                Follow(command, enabled => button.Enabled = enabled, () => button.Links.Any(l => l.OwnerPageGroup.Page != null && l.OwnerPageGroup.Page.Ribbon != null));
            }

            return button;
        }

        /// <summary>
        /// Creates a small button that opens <paramref name="dropDown"/>.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="description">The description.</param>
        /// <param name="hint">The hint.</param>
        /// <param name="image">The image.</param>
        /// <param name="dropDown">The gallery opened.</param>
        /// <returns>The button.</returns>
        public static BarButtonItem CreateDropDownButton(string caption, string description, string hint, Image image, GalleryDropDown dropDown)
        {
            var button = CreateLargeDropDownButton(caption, description, hint, image, dropDown);
            button.RibbonStyle = RibbonItemStyles.SmallWithText;
            return button;
        }

        /// <summary>
        /// Creates a large button that opens <paramref name="dropDown"/>.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="description">The description.</param>
        /// <param name="hint">The hint.</param>
        /// <param name="image">The image.</param>
        /// <param name="dropDown">The gallery opened.</param>
        /// <returns>The button.</returns>
        public static BarButtonItem CreateLargeDropDownButton(string caption, string description, string hint, Image image, GalleryDropDown dropDown)
        {
            var button = CreateButton(caption, description, hint, image);
            button.ButtonStyle = BarButtonStyle.DropDown;
            button.ActAsDropDown = true;
            button.DropDownControl = dropDown;
            return button;
        }

        #endregion

        #region Galleries

        /// <summary>
        /// Creates a gallery drop-down.
        /// </summary>
        /// <returns>The drop-down.</returns>
        public static GalleryDropDown CreateGalleryDropDown()
        {
            return new GalleryDropDown();
        }

        /// <summary>
        /// Creates a group of gallery items.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <returns>The group.</returns>
        public static GalleryItemGroup CreateGalleryGroup(string caption)
        {
            return new GalleryItemGroup { Caption = caption };
        }

        /// <summary>
        /// Creates a gallery item for a navigation command, named and pictured as the command is.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns>The item.</returns>
        public static GalleryItem CreateGalleryItem(NavigationCommand command)
        {
            return CreateGalleryItem(command.Name, command.Description, command.Hint, command.Image, command);
        }

        /// <summary>
        /// Creates a gallery item.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="description">The description.</param>
        /// <param name="hint">The hint.</param>
        /// <param name="image">The image.</param>
        /// <param name="command">The command run on a click, or <c>null</c>.</param>
        /// <returns>The item.</returns>
        public static GalleryItem CreateGalleryItem(string caption, string description, string hint, Image image, ICommand command)
        {
            var item = new GalleryItem { Caption = caption, Description = description, Hint = hint, Image = image };
            if (command != null)
            {
                item.ItemClick += (s, e) => Execute(command);
                Follow(command, enabled => item.Enabled = enabled);
            }

            return item;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs <paramref name="command"/> if it can run: a <see cref="UiCommand"/> asks that itself,
        /// so a guard that asks the user asks once a click.
        /// </summary>
        private static void Execute(ICommand command)
        {
            if (command is UiCommand || command.CanExecute(null))
            {
                command.Execute(null);
            }
        }

        /// <summary>
        /// Hands the enabled state of <paramref name="command"/> to <paramref name="setEnabled"/>,
        /// now and whenever the command (the one a <see cref="UiCommand"/> wraps) or the global
        /// command manager says it may have changed while <paramref name="isShown"/> (if given) says
        /// the element shows: the elements of a screen left ask their commands nothing (a guard
        /// may ask the user) until a requery after the screen is shown again.
        /// </summary>
        private static void Follow(ICommand command, Action<bool> setEnabled, Func<bool> isShown = null)
        {
            var uiCommand = command as UiCommand;
            Action query = () => setEnabled(uiCommand != null ? uiCommand.IsEnabled() : command.CanExecute(null));
            Action update = () =>
            {
                if (isShown == null || isShown())
                {
                    query();
                }
            };
            query();
            (uiCommand != null ? uiCommand.Command : command).CanExecuteChanged += (s, e) => update();
            GlobalCommandManager.RequerySuggested += (s, e) => update();
        }

        #endregion
    }
}
