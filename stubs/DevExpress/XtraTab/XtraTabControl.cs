// Stand-in for DevExpress.XtraTab (DevExpress 13.2, not served): a tab control whose pages can be hidden
// (PageVisible) and whose page change can be cancelled (SelectedPageChanging).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    /// <summary>A tab control.</summary>
    public class XtraTabControl : TabControl, System.ComponentModel.ISupportInitialize
    {
        private readonly List<XtraTabPage> allPages = new List<XtraTabPage>();
        private bool hiding;

        /// <summary>Raised before another page is selected; the change can be cancelled.</summary>
        public event TabPageChangingEventHandler SelectedPageChanging;

        /// <summary>Gets or sets the selected page.</summary>
        public XtraTabPage SelectedTabPage
        {
            get => this.SelectedTab as XtraTabPage;
            set => this.SelectedTab = value;
        }

        /// <summary>Starts initialization (designer).</summary>
        public void BeginInit()
        {
        }

        /// <summary>Ends initialization (designer).</summary>
        public void EndInit()
        {
        }

        /// <summary>Shows or hides <paramref name="page"/>; a shown page goes back to its place among the pages.</summary>
        internal void SetPageVisible(XtraTabPage page, bool visible)
        {
            bool shown = this.TabPages.Contains(page);
            if (visible == shown || !this.allPages.Contains(page))
            {
                return;
            }

            this.hiding = true;
            try
            {
                if (visible)
                {
                    int index = this.allPages.Where(p => p.PageVisible).TakeWhile(p => p != page).Count(p => this.TabPages.Contains(p));
                    this.TabPages.Insert(index, page);
                }
                else
                {
                    this.TabPages.Remove(page);
                }
            }
            finally
            {
                this.hiding = false;
            }
        }

        /// <inheritdoc/>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (!this.hiding && e.Control is XtraTabPage page)
            {
                if (!this.allPages.Contains(page))
                {
                    this.allPages.Add(page);
                }

                if (!page.PageVisible)
                {
                    this.BeginInvokeIfCreated(() => this.SetPageVisible(page, false));
                }
            }
        }

        /// <inheritdoc/>
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            if (!this.hiding && e.Control is XtraTabPage page)
            {
                this.allPages.Remove(page);
            }
        }

        /// <inheritdoc/>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            foreach (var page in this.allPages.Where(p => !p.PageVisible).ToList())
            {
                this.SetPageVisible(page, false);
            }
        }

        /// <inheritdoc/>
        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            var args = new TabPageChangingEventArgs(this.SelectedTabPage, e.TabPage as XtraTabPage);
            this.SelectedPageChanging?.Invoke(this, args);
            e.Cancel = e.Cancel || args.Cancel;
        }

        private void BeginInvokeIfCreated(Action action)
        {
            if (this.IsHandleCreated)
            {
                this.BeginInvoke(action);
            }
        }
    }

    /// <summary>A page of a tab control.</summary>
    public class XtraTabPage : TabPage
    {
        private bool pageVisible = true;

        /// <summary>Gets or sets whether the page (its tab) shows.</summary>
        public bool PageVisible
        {
            get => this.pageVisible;
            set
            {
                this.pageVisible = value;
                this.OwnerControl?.SetPageVisible(this, value);
            }
        }

        /// <summary>Gets or sets the tab control the page was added to (kept while hidden).</summary>
        internal XtraTabControl OwnerControl { get; set; }

        /// <inheritdoc/>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (this.Parent is XtraTabControl control)
            {
                this.OwnerControl = control;
            }
        }
    }

    /// <summary>The page change about to happen.</summary>
    public class TabPageChangingEventArgs : System.ComponentModel.CancelEventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="TabPageChangingEventArgs"/> class.</summary>
        /// <param name="prevPage">The page selected now.</param>
        /// <param name="page">The page to be selected.</param>
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            this.PrevPage = prevPage;
            this.Page = page;
        }

        /// <summary>Gets the page selected now.</summary>
        public XtraTabPage PrevPage { get; }

        /// <summary>Gets the page to be selected.</summary>
        public XtraTabPage Page { get; }
    }

    /// <summary>Handles a page change about to happen.</summary>
    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);
}
