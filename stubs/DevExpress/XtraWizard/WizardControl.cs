// Stand-in for DevExpress.XtraWizard (DevExpress 13.2, not served): a wizard that shows one page at a time under a
// title bar, with Back, Next, Finish and Cancel buttons. Next raises NextClick (which can handle the click); Next and
// Back then page through the pages, raising SelectedPageChanging (which can cancel or redirect) and
// SelectedPageChanged; the page's AllowNext/AllowBack/AllowCancel enable the buttons; CustomizeCommandButtons lets
// the caller move and hide them.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraWizard
{
    /// <summary>The direction of a page change.</summary>
    public enum Direction { Forward, Backward }

    /// <summary>The look of the wizard (kept; the stand-in has one look).</summary>
    public enum WizardStyle { Wizard97, WizardAero }

    /// <summary>A wizard.</summary>
    public class WizardControl : Control, ISupportInitialize
    {
        private const int TitleHeight = 56;
        private const int ButtonBarHeight = 44;
        private BaseWizardPage selectedPage;
        private bool useCancelButton = true;

        /// <summary>Initializes a new instance of the <see cref="WizardControl"/> class.</summary>
        public WizardControl()
        {
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            this.Pages = new WizardPageCollection(this);
            this.PrevButton = this.CreateButton("< Back", (s, e) => this.GoBack());
            this.NextButton = this.CreateButton("Next >", (s, e) => this.GoNext());
            this.FinishButton = this.CreateButton("Finish", (s, e) => this.FinishClick?.Invoke(this, new CancelEventArgs()));
            this.CancelButton = this.CreateButton("Cancel", (s, e) => this.CancelClick?.Invoke(this, new CancelEventArgs()));
        }

        /// <summary>Raised when Next is clicked, before the page changes; the handler can mark it handled.</summary>
        public event WizardCommandButtonClickEventHandler NextClick;

        /// <summary>Raised when Finish is clicked.</summary>
        public event CancelEventHandler FinishClick;

        /// <summary>Raised when Cancel is clicked.</summary>
        public event CancelEventHandler CancelClick;

        /// <summary>Raised before the page changes; the handler can cancel or pick another page.</summary>
        public event WizardPageChangingEventHandler SelectedPageChanging;

        /// <summary>Raised after the page changed.</summary>
        public event WizardPageChangedEventHandler SelectedPageChanged;

        /// <summary>Raised when the buttons are laid out; the handler can move and hide them.</summary>
        public event CustomizeCommandButtonsEventHandler CustomizeCommandButtons;

        /// <summary>Gets the pages.</summary>
        public WizardPageCollection Pages { get; }

        /// <summary>Gets or sets the page shown (setting it raises the page change events).</summary>
        public BaseWizardPage SelectedPage
        {
            get => this.selectedPage;
            set
            {
                if (value == this.selectedPage)
                {
                    return;
                }

                int from = this.Pages.IndexOf(this.selectedPage);
                this.ChangePage(value, from >= 0 && this.Pages.IndexOf(value) < from ? Direction.Backward : Direction.Forward);
            }
        }

        /// <summary>Gets the appearances.</summary>
        public WizardAppearanceCollection Appearance { get; } = new WizardAppearanceCollection();

        /// <summary>Gets the look and feel.</summary>
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        /// <summary>Gets or sets the image at the right of the title bar.</summary>
        public Image TitleImage { get; set; }

        /// <summary>Gets or sets the look (kept).</summary>
        public WizardStyle WizardStyle { get; set; }

        /// <summary>Gets or sets whether the Cancel button shows.</summary>
        public bool UseCancelButton { get => this.useCancelButton; set { this.useCancelButton = value; this.LayoutButtons(); } }

        private WizardButton PrevButton { get; }

        private WizardButton NextButton { get; }

        private WizardButton FinishButton { get; }

        private WizardButton CancelButton { get; }

        /// <summary>Starts initialization (designer).</summary>
        public void BeginInit()
        {
        }

        /// <summary>Ends initialization (designer): the first page shows.</summary>
        public void EndInit()
        {
            if (this.selectedPage == null && this.Pages.Count > 0)
            {
                this.ShowPage(this.Pages[0]);
            }
        }

        /// <summary>Lays the buttons out again (a page's Allow... setting changed); not before the
        /// wizard's window exists, so CustomizeCommandButtons does not reach a caller's handler while
        /// the caller is still building its own buttons.</summary>
        internal void LayoutButtons()
        {
            if (this.CancelButton == null || !this.IsHandleCreated)
            {
                return;
            }

            var page = this.selectedPage;
            bool last = page is CompletionWizardPage || (page != null && this.Pages.IndexOf(page) == this.Pages.Count - 1);
            int top = this.ClientSize.Height - ButtonBarHeight + 10;
            int right = this.ClientSize.Width - 10;
            this.CancelButton.SetBounds(right - 80, top, 80, 25);
            this.NextButton.SetBounds(right - 80 - 10 - 80, top, 80, 25);
            this.FinishButton.SetBounds(this.NextButton.Left, top, 80, 25);
            this.PrevButton.SetBounds(this.NextButton.Left - 6 - 80, top, 80, 25);
            this.CancelButton.Visible = this.useCancelButton;
            this.CancelButton.Enabled = page?.AllowCancel ?? true;
            this.NextButton.Visible = !last;
            this.NextButton.Enabled = page?.AllowNext ?? false;
            this.FinishButton.Visible = last;
            this.PrevButton.Visible = true;
            this.PrevButton.Enabled = (page?.AllowBack ?? false) && this.Pages.IndexOf(page) > 0;
            this.CustomizeCommandButtons?.Invoke(this, new CustomizeCommandButtonsEventArgs(this.PrevButton, this.NextButton, this.FinishButton, this.CancelButton));
        }

        /// <inheritdoc/>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            this.LayoutButtons();
        }

        /// <inheritdoc/>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is BaseWizardPage page)
            {
                page.Visible = page == this.selectedPage;
            }
        }

        /// <inheritdoc/>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (this.selectedPage != null)
            {
                this.selectedPage.Bounds = Rectangle.FromLTRB(0, TitleHeight, this.ClientSize.Width, this.ClientSize.Height - ButtonBarHeight);
            }

            this.LayoutButtons();
        }

        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var title = new Rectangle(0, 0, this.ClientSize.Width, TitleHeight);
            e.Graphics.FillRectangle(SystemBrushes.Window, title);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, TitleHeight - 1, title.Right, TitleHeight - 1);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, this.ClientSize.Height - ButtonBarHeight, title.Right, this.ClientSize.Height - ButtonBarHeight);
            if (this.TitleImage != null)
            {
                e.Graphics.DrawImage(this.TitleImage, title.Right - this.TitleImage.Width - 8, (TitleHeight - this.TitleImage.Height) / 2);
            }

            var page = this.selectedPage;
            if (page == null)
            {
                return;
            }

            var pageTitle = this.Appearance.PageTitle;
            using (var bold = new Font(pageTitle.Font ?? this.Font, FontStyle.Bold))
            {
                var flags = TextFormatFlags.EndEllipsis | (pageTitle.TextOptions.WordWrap == WordWrap.NoWrap ? TextFormatFlags.SingleLine : TextFormatFlags.WordBreak);
                TextRenderer.DrawText(e.Graphics, page.Text, bold, new Rectangle(12, 8, title.Width - 80, 20), this.ForeColor, flags);
                TextRenderer.DrawText(e.Graphics, page.DescriptionText, this.Font, new Rectangle(24, 28, title.Width - 92, TitleHeight - 30), this.ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
            }
        }

        private WizardButton CreateButton(string text, EventHandler click)
        {
            var button = new WizardButton(this);
            button.SetText(text);
            button.Click += click;
            this.Controls.Add(button);
            return button;
        }

        private void GoNext()
        {
            var args = new WizardCommandButtonClickEventArgs(this.selectedPage);
            this.NextClick?.Invoke(this, args);
            int index = this.Pages.IndexOf(this.selectedPage);
            if (!args.Handled && index + 1 < this.Pages.Count)
            {
                this.ChangePage(this.Pages[index + 1], Direction.Forward);
            }
        }

        private void GoBack()
        {
            int index = this.Pages.IndexOf(this.selectedPage);
            if (index > 0)
            {
                this.ChangePage(this.Pages[index - 1], Direction.Backward);
            }
        }

        private void ChangePage(BaseWizardPage page, Direction direction)
        {
            var previous = this.selectedPage;
            var changing = new WizardPageChangingEventArgs(previous, page, direction);
            this.SelectedPageChanging?.Invoke(this, changing);
            if (changing.Cancel || changing.Page == null)
            {
                return;
            }

            this.ShowPage(changing.Page);
            this.SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(previous, changing.Page, direction));
        }

        private void ShowPage(BaseWizardPage page)
        {
            this.selectedPage = page;
            foreach (var other in this.Pages)
            {
                other.Visible = other == page;
            }

            if (page.Parent != this)
            {
                this.Controls.Add(page);
            }

            this.PerformLayout();
            this.Invalidate();
        }
    }

    /// <summary>The appearances of a wizard.</summary>
    public class WizardAppearanceCollection
    {
        /// <summary>Gets the look of the page titles.</summary>
        public AppearanceObject PageTitle { get; } = new AppearanceObject();
    }

    /// <summary>A command button of a wizard.</summary>
    public class WizardButton : Button
    {
        /// <summary>Initializes a new instance of the <see cref="WizardButton"/> class.</summary>
        /// <param name="owner">The wizard.</param>
        public WizardButton(WizardControl owner)
        {
            this.Owner = owner;
            this.Size = new Size(80, 25);
        }

        /// <summary>Gets the look and feel.</summary>
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        /// <summary>Gets the wizard.</summary>
        internal WizardControl Owner { get; }

        /// <summary>Sets the caption.</summary>
        /// <param name="text">The caption.</param>
        public void SetText(string text) => this.Text = text;
    }

    /// <summary>A page of a wizard.</summary>
    public class BaseWizardPage : Panel
    {
        private bool allowNext = true;
        private bool allowBack = true;
        private bool allowCancel = true;

        /// <summary>Gets or sets the caption in the title bar.</summary>
        public override string Text { get => base.Text; set { base.Text = value; this.Parent?.Invalidate(); } }

        /// <summary>Gets or sets the description under the caption.</summary>
        public string DescriptionText { get; set; }

        /// <summary>Gets or sets whether Next is enabled.</summary>
        public bool AllowNext { get => this.allowNext; set { this.allowNext = value; this.Wizard?.LayoutButtons(); } }

        /// <summary>Gets or sets whether Back is enabled.</summary>
        public bool AllowBack { get => this.allowBack; set { this.allowBack = value; this.Wizard?.LayoutButtons(); } }

        /// <summary>Gets or sets whether Cancel is enabled.</summary>
        public bool AllowCancel { get => this.allowCancel; set { this.allowCancel = value; this.Wizard?.LayoutButtons(); } }

        private WizardControl Wizard => this.Parent as WizardControl;
    }

    /// <summary>An inner page.</summary>
    public class WizardPage : BaseWizardPage
    {
    }

    /// <summary>The first page.</summary>
    public class WelcomeWizardPage : BaseWizardPage
    {
    }

    /// <summary>The last page.</summary>
    public class CompletionWizardPage : BaseWizardPage
    {
    }

    /// <summary>The pages of a wizard.</summary>
    public class WizardPageCollection : Collection<BaseWizardPage>
    {
        private readonly WizardControl wizard;

        internal WizardPageCollection(WizardControl wizard) => this.wizard = wizard;

        /// <summary>Adds pages.</summary>
        /// <param name="pages">The pages.</param>
        public void AddRange(BaseWizardPage[] pages)
        {
            foreach (var page in pages)
            {
                this.Add(page);
            }
        }

        /// <inheritdoc/>
        protected override void InsertItem(int index, BaseWizardPage item)
        {
            base.InsertItem(index, item);
            if (item.Parent != this.wizard)
            {
                this.wizard.Controls.Add(item);
            }

            if (this.wizard.SelectedPage == null)
            {
                this.wizard.EndInit();
            }
            else
            {
                item.Visible = false;
            }
        }
    }

    /// <summary>A page change about to happen.</summary>
    public class WizardPageChangingEventArgs : CancelEventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="WizardPageChangingEventArgs"/> class.</summary>
        /// <param name="prevPage">The page shown now.</param>
        /// <param name="page">The page to be shown.</param>
        /// <param name="direction">The direction.</param>
        public WizardPageChangingEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction)
        {
            this.PrevPage = prevPage;
            this.Page = page;
            this.Direction = direction;
        }

        /// <summary>Gets the page shown now.</summary>
        public BaseWizardPage PrevPage { get; }

        /// <summary>Gets or sets the page to be shown.</summary>
        public BaseWizardPage Page { get; set; }

        /// <summary>Gets the direction.</summary>
        public Direction Direction { get; }
    }

    /// <summary>Handles a page change about to happen.</summary>
    public delegate void WizardPageChangingEventHandler(object sender, WizardPageChangingEventArgs e);

    /// <summary>A page change that happened.</summary>
    public class WizardPageChangedEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="WizardPageChangedEventArgs"/> class.</summary>
        /// <param name="prevPage">The page shown before.</param>
        /// <param name="page">The page shown now.</param>
        /// <param name="direction">The direction.</param>
        public WizardPageChangedEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction)
        {
            this.PrevPage = prevPage;
            this.Page = page;
            this.Direction = direction;
        }

        /// <summary>Gets the page shown before.</summary>
        public BaseWizardPage PrevPage { get; }

        /// <summary>Gets the page shown now.</summary>
        public BaseWizardPage Page { get; }

        /// <summary>Gets the direction.</summary>
        public Direction Direction { get; }
    }

    /// <summary>Handles a page change that happened.</summary>
    public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);

    /// <summary>A command button click of a wizard.</summary>
    public class WizardCommandButtonClickEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="WizardCommandButtonClickEventArgs"/> class.</summary>
        /// <param name="page">The page shown.</param>
        public WizardCommandButtonClickEventArgs(BaseWizardPage page) => this.Page = page;

        /// <summary>Gets the page shown.</summary>
        public BaseWizardPage Page { get; }

        /// <summary>Gets or sets whether the click was handled (then the page does not change).</summary>
        public bool Handled { get; set; }
    }

    /// <summary>Handles a command button click.</summary>
    public delegate void WizardCommandButtonClickEventHandler(object sender, WizardCommandButtonClickEventArgs e);

    /// <summary>The command buttons, to move or hide.</summary>
    public class CustomizeCommandButtonsEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="CustomizeCommandButtonsEventArgs"/> class.</summary>
        /// <param name="prevButton">Back.</param>
        /// <param name="nextButton">Next.</param>
        /// <param name="finishButton">Finish.</param>
        /// <param name="cancelButton">Cancel.</param>
        public CustomizeCommandButtonsEventArgs(WizardButton prevButton, WizardButton nextButton, WizardButton finishButton, WizardButton cancelButton)
        {
            this.PrevButton = prevButton;
            this.NextButton = nextButton;
            this.FinishButton = finishButton;
            this.CancelButton = cancelButton;
        }

        /// <summary>Gets Back.</summary>
        public WizardButton PrevButton { get; }

        /// <summary>Gets Next.</summary>
        public WizardButton NextButton { get; }

        /// <summary>Gets Finish.</summary>
        public WizardButton FinishButton { get; }

        /// <summary>Gets Cancel.</summary>
        public WizardButton CancelButton { get; }
    }

    /// <summary>Handles the lay-out of the command buttons.</summary>
    public delegate void CustomizeCommandButtonsEventHandler(object sender, CustomizeCommandButtonsEventArgs e);
}
