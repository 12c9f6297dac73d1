#region Using directives

using System.ComponentModel;
using DevExpress.XtraReports.UI;

#endregion

namespace QuareVel.UserInterface.WindowsForms.Reports
{
    /// <summary>
    /// The base of the reports of the program: a report with its detail and margin bands and the
    /// print parameters (patient, tests, report options ...) that it is printed with.
    /// </summary>
    [ToolboxItem(false)]
    public class ReportBase : XtraReport
    {
        #region Fields

        /// <summary>
        /// The print parameters.
        /// </summary>
        private PrintParameterDictionary printParameters = new PrintParameterDictionary();

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportBase"/> class with a detail band and
        /// the top and bottom margin bands.
        /// </summary>
        public ReportBase()
        {
            this.DetailBand = new DetailBand { Name = "DetailBand" };
            this.TopMargin = new TopMarginBand { Name = "TopMargin" };
            this.BottomMargin = new BottomMarginBand { Name = "BottomMargin" };
            this.Bands.AddRange(new Band[] { this.DetailBand, this.TopMargin, this.BottomMargin });
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the detail band.
        /// </summary>
        [Browsable(false)]
        public DetailBand DetailBand { get; private set; }

        /// <summary>
        /// Gets the top margin band.
        /// </summary>
        [Browsable(false)]
        public TopMarginBand TopMargin { get; private set; }

        /// <summary>
        /// Gets the bottom margin band.
        /// </summary>
        [Browsable(false)]
        public BottomMarginBand BottomMargin { get; private set; }

        /// <summary>
        /// Gets or sets the print parameters.
        /// </summary>
        [Browsable(false)]
        public PrintParameterDictionary PrintParameters
        {
            get { return this.printParameters; }
            set { this.printParameters = value ?? new PrintParameterDictionary(); }
        }

        #endregion

        #region Print Parameters

        /// <summary>
        /// Adds the parameters, replacing those of the same names.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        public void AddPrintParameter(PrintParameterDictionary parameters)
        {
            this.printParameters.AddRange(parameters);
        }

        /// <summary>
        /// Adds the parameter, replacing the one of the same name.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void AddPrintParameter(PrintParameter parameter)
        {
            if (parameter != null)
            {
                this.printParameters.Add(parameter);
            }
        }

        /// <summary>
        /// Takes <paramref name="parameters"/> in place of all parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        public void SetPrintParameter(PrintParameterDictionary parameters)
        {
            this.printParameters = new PrintParameterDictionary();
            this.printParameters.AddRange(parameters);
        }

        /// <summary>
        /// The parameter of that name, or <c>null</c>.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The parameter.</returns>
        public PrintParameter GetPrintParameter(string name)
        {
            return string.IsNullOrEmpty(name) ? null : this.printParameters.GetPrintParameter(name);
        }

        /// <summary>
        /// The value of the parameter of that name, or the default of <typeparamref name="T"/>
        /// when there is none or its value is of another type.
        /// </summary>
        /// <typeparam name="T">The type of the value.</typeparam>
        /// <param name="name">The name.</param>
        /// <returns>The value.</returns>
        public T GetPrintParameterValue<T>(string name)
        {
            var parameter = this.GetPrintParameter(name);
            return parameter != null && parameter.Value is T ? (T)parameter.Value : default(T);
        }

        #endregion
    }
}
