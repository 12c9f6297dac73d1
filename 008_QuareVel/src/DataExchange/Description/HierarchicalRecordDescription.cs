/*
 * Holds a settable list of sub-record descriptions, which stays null until assigned.
 */
using System.Collections.Generic;
using QuareVel.Extensions;

namespace QuareVel.DataExchange.Description
{
   public class HierarchicalRecordDescription
   {
      public List<RecordDescription> SubRecordDescriptions { get; set; }

   }
}
