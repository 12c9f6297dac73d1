using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using QuareVel.Singleton;

namespace QuareVel.Reporting
{
    /// <summary>
    /// Helper class for registering reports.
    /// </summary>
    public class ReportRegistrar
    {
        /// <summary>
        /// Keyed by report id, so at most one selector per id is kept; access is not synchronized.
        /// </summary>
        private Dictionary<Guid, ReportSelector> _reportSelectorRegistry;

        public static ReportRegistrar Instance
        {
            get { return Singleton<ReportRegistrar>.Instance; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportRegistrar"/> class.
        /// </summary>
        private ReportRegistrar()
        {
            _reportSelectorRegistry = new Dictionary<Guid, ReportSelector>();
        }

        /// <summary>
        /// Add a report selector.
        /// </summary>
        public void Add(ReportSelector reportSelector)
        {
            Contract.Requires<ArgumentNullException>(reportSelector != null);

            // A selector whose id is already registered is silently ignored; the first
            // registration stays.
            if (!_reportSelectorRegistry.ContainsKey(reportSelector.Id))
            {
                _reportSelectorRegistry.Add(reportSelector.Id, reportSelector);
            }
        }

        /// <summary>
        /// Add a range of report selectors.
        /// </summary>
        /// <param name="reportSelectors">The collection of report selectors which should be added.</param> 
        public void AddRange(IEnumerable<ReportSelector> reportSelectors)
        {
            Contract.Requires<ArgumentNullException>(reportSelectors != null);

            foreach (ReportSelector reportSelector in reportSelectors)
            {
                // Null entries in the sequence are skipped instead of failing the contract check
                // in Add.
                if (reportSelector != null)
                {
                    Add(reportSelector);
                }
            }
        }

        /// <summary>
        /// Gets the report selector.
        /// </summary>
        /// <param name="reportSelectorId">The report selector id.</param>
        /// <returns>Returns <see cref="ReportSelector"/> object for the specified <paramref name="reportSelectorId"/>.</returns>
        public ReportSelector Get(Guid reportSelectorId)
        {
            ReportSelector ret = null;
            // An unknown id returns null.
            _reportSelectorRegistry.TryGetValue(reportSelectorId, out ret);
            return ret;
        }
    }
}
