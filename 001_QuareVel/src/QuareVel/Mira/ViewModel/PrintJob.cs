/*
 * Holds one report request: the report type, its parameters and its target. The private setters
 * fix all three at construction, and the target defaults to PrintPreview.
 */
namespace QuareVel.Mira.ViewModel
{
    using System;

    using QuareVel.UserInterface;

    public class PrintJob
    {
        public Type ReportType { get; private set; }

        public PrintParameterDictionary PrintParameters { get; private set; }

        public PrintTarget PrintTarget { get; private set; }

        public PrintJob(Type reportType, PrintParameterDictionary printParameters, PrintTarget printTarget = PrintTarget.PrintPreview)
        {
            ReportType = reportType;
            PrintParameters = printParameters;
            PrintTarget = printTarget;
        }
    }
}
