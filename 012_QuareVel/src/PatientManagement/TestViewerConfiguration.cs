using System;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Used to created instance of ITestViewer at runtime by <see cref="TestViewerFactory"/>.
    /// </summary>
    public class TestViewerConfiguration
    {
        #region Properties

        /// <summary>
        /// Gets or sets whether the user interface shall be in read-only or editable state.
        /// </summary>
        public Boolean IsReadOnly { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initialize a new instance of the <see cref="TestViewerConfiguration"/> class.
        /// </summary>
        public TestViewerConfiguration(Boolean isReadOnly)
        {
            // The private setter fixes the read-only state at construction, so it cannot change
            // afterwards.
            IsReadOnly = isReadOnly;
        }

        #endregion
    }
}
