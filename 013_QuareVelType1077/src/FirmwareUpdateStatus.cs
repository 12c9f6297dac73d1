/*
 * Pairs a firmware image with the result of trying to put it on an instrument, one of three status
 * values.
 */
using QuareVel.InstrumentManagement.FirmwareManagement;
using QuareVel.Type1077.Firmware;

namespace QuareVel.Type1077
{
   public class FirmwareUpdateStatus
   {
      public FirmwareImage FirmwareImage { get; set; }

      public FirmwareUpdateStatusType Status { get; set; }

      public enum FirmwareUpdateStatusType
      {
         Uploaded,
         Failed,
         AlreadyOnInstrument
      }
   }
}
