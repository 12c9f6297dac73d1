/*
 * Data-exchange record that extends the probe information with a System.Drawing PrintDocument. The
 * document is created in the constructor, so a new instance never starts with a null document.
 */
using System;
using System.Drawing.Printing;
using QuareVel.DataExchange.Description;

namespace QuareVel.Type1077
{
    [DataExchangeRecord]
    [CLSCompliant(false)]
// ReSharper disable once InconsistentNaming
    public class T1077ProbeCalibrationPrintDocument : Type1077ProbeInformation
    {
        public PrintDocument ProbeCalibrationPrintDocument { get; set; }

        public T1077ProbeCalibrationPrintDocument()
        {
            ProbeCalibrationPrintDocument = new PrintDocument();
        }
    }
}
