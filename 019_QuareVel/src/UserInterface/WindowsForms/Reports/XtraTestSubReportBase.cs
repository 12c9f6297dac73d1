#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraReports.UI;
using QuareVel.PatientManagement;

#endregion

namespace QuareVel.UserInterface.WindowsForms.Reports
{
    /// <summary>
    /// The base of the detail reports of one test, printed as subreports of the patient reports.
    /// The test comes with the print parameters: the audiology test, its detail and the detail's id.
    /// </summary>
    [ToolboxItem(false)]
    public class XtraTestSubReportBase : ReportBase
    {
        #region Properties

        /// <summary>
        /// Gets the audiology test printed.
        /// </summary>
        [Browsable(false)]
        public AudiologyTestInformation AudiologyTestInformation
        {
            get { return this.GetPrintParameterValue<AudiologyTestInformation>(Signatures.PrintParameterNameAudiologyTestInformation); }
        }

        /// <summary>
        /// Gets the detail of the test printed.
        /// </summary>
        [Browsable(false)]
        public ITestInformation TestDetailInformation
        {
            get { return this.GetPrintParameterValue<ITestInformation>(Signatures.PrintParameterNameTestDetailInformation); }
        }

        /// <summary>
        /// Gets the id of the detail of the test printed, or <c>null</c>.
        /// </summary>
        [Browsable(false)]
        public Guid? TestDetailId
        {
            get { return this.GetPrintParameterValue<Guid?>(Signatures.PrintParameterNameTestDetailId); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The controls of <paramref name="band"/>, those inside tables and containers included.
        /// </summary>
        /// <param name="band">The band.</param>
        /// <returns>The controls.</returns>
        public IEnumerable<XRControl> GetBandPrintableControls(Band band)
        {
            if (band == null)
            {
                yield break;
            }

            var pending = new Stack<XRControl>(band.Controls);
            while (pending.Count > 0)
            {
                var control = pending.Pop();
                yield return control;
                foreach (XRControl child in control.Controls)
                {
                    pending.Push(child);
                }
            }
        }

        #endregion
    }
}
