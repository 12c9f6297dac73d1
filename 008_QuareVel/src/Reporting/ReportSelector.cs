using System;
using System.Diagnostics.Contracts;

namespace QuareVel.Reporting
{
    /// <summary>
    /// Represents a Selectable Report with an unique id
    /// and complementing type objects to make using an instance
    /// of the report..
    /// </summary>
    public class ReportSelector
    {
        /// <summary>
        /// Called on each ReportName read, so the name can follow the current language instead of
        /// being fixed at construction.
        /// </summary>
        private readonly Func<string> _reportNameProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportSelector" /> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="reportNameProvider">The report name provider.</param>
        /// <param name="reportType">Type of the report.</param>
        /// <param name="reportCategory">The report category.</param>
        public ReportSelector(Guid id, Func<string> reportNameProvider, Type reportType, ReportCategory reportCategory)
        {
            Contract.Requires<ArgumentNullException>(reportNameProvider != null);
            Contract.Requires<ArgumentNullException>(reportType != null);

            Id = id;
            _reportNameProvider = reportNameProvider;
            ReportType = reportType;
            ReportCategory = reportCategory;
        }

        /// <summary>
        /// Gets the report id.
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets the type of report.
        /// </summary>
        public Type ReportType { get; private set; }

        /// <summary>
        /// Gets the report name.
        /// </summary>
        public string ReportName
        {
            // Not cached; every read runs the provider and passes on whatever it throws.
            get { return _reportNameProvider.Invoke(); }
        }

        /// <summary>
        /// Gets the <see cref="ReportCategory" /> object.
        /// </summary>
        /// <value>
        /// The <see cref="ReportCategory" /> object.
        /// </value>
        public ReportCategory ReportCategory { get; private set; }
    }
}
