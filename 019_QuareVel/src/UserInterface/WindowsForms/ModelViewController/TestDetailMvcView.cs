#region Using directives

using System.ComponentModel;
using QuareVel.PatientManagement;

#endregion

namespace QuareVel.UserInterface.WindowsForms.ModelViewController
{
    /// <summary>
    /// The base of the views that show the detail of a test: they show the test given as their
    /// data source while they are active.
    /// </summary>
    [ToolboxItem(false)]
    public class TestDetailMvcView : MvcView, ITestDetailMvcView
    {
        #region Fields

        /// <summary>
        /// Whether the view is active.
        /// </summary>
        private bool isActive;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the test shown.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object TestInformationDataSource { get; set; }

        /// <summary>
        /// Gets or sets whether the view is active: an active view is shown with its test, an
        /// inactive one is hidden.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsActive
        {
            get { return this.isActive; }
            set
            {
                this.isActive = value;
                this.Visible = value;
                if (value)
                {
                    this.UpdateTestInformation();
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the test of <see cref="TestInformationDataSource"/>; the views of the tests fill their controls here.
        /// </summary>
        public virtual void UpdateTestInformation()
        {
        }

        #endregion
    }
}
