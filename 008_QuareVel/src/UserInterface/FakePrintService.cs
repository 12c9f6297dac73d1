using System;
using System.Diagnostics.Contracts;

namespace QuareVel.UserInterface
{
    /// <summary>
    /// Print, preview and designer calls have no effect. Only Save reads state, namely the
    /// PrintParameters set by the caller.
    /// </summary>
    public class FakePrintService : IPrintService
    {
        public object DataSource { get; set; }

        public string SpoolDirectory { get; set; }

        public PrintParameterDictionary PrintParameters { get; set; }

        public void ShowPreviewDialog(Type reportType)
        {
        }


        public void PrintToDefaultPrinter(Type reportType)
        {
            throw new NotImplementedException();
        }

        public void ShowRibbonDesigner(Type reportType)
        {
        }

        public void ShowDesigner(Type reportType)
        {
        }

        public void ShowPrintDialog(Type reportType)
        {
        }

        public void Print(Type reportType)
        {
        }

        /// <summary>
        /// Returns the file name given in the print parameters.
        /// </summary>
        /// <returns>A <see cref="string"/> containing the file name, or <see cref="String.Empty"/> if none is set.</returns>
        public string Save()
        {
            // PrintParameters must be assigned before Save is called. The property has no default
            // value.
            PrintParameter printParameter = PrintParameters.GetPrintParameter(Signatures.PrintParameterFileName);

            if (printParameter != null)
            {
                // A parameter value that is not a string gives null, not an empty string.
                return printParameter.Value as string;
            }

            return string.Empty;
        }
    }
}
