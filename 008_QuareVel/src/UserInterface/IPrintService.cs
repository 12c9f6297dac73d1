/*
 * Settable data source, spool directory and print parameters sit beside methods that preview or
 * print a report given its Type, or save and return a string.
 */
using System;

namespace QuareVel.UserInterface
{
    public interface IPrintService
    {
        object DataSource { get; set; }
        string SpoolDirectory { get; set; }
        PrintParameterDictionary PrintParameters { get; set;}

        void ShowPreviewDialog(Type reportType);

        void PrintToDefaultPrinter(Type reportType);

        string Save();
    }
}
