using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Xml.Linq;
using QuareVel.Extensions;

namespace QuareVel.DataExchange.Description
{
   /// <summary>
   /// A column made of other columns (its child column elements). It holds no value of its own,
   /// so readers give its tokens no data and flat writers leave it out.
   /// </summary>
   [DebuggerDisplay("Identifier: {UniqueFieldIdentifier} Columns: {Columns.Count}")]
   public class ComplexColumnDescription : ISupportDataExchangeColumnDescription
   {
      #region Properties

      public string UniqueFieldIdentifier { get; private set; }

      public string PropertyName { get; set; }

      public string Description { get; set; }

      /// <summary>
      /// Gets the columns this column is made of.
      /// </summary>
      public List<ISupportDataExchangeColumnDescription> Columns { get; private set; }

      #endregion

      #region Constructors

      public ComplexColumnDescription(RecordDescription recordDescription, XElement xmColumnDescription)
      {
         Contract.Requires<ArgumentNullException>(recordDescription != null);
         Contract.Requires<ArgumentNullException>(xmColumnDescription != null);

         UniqueFieldIdentifier = xmColumnDescription.SafeAttribute("Identifier").Value;
         PropertyName = xmColumnDescription.SafeAttribute("PropertyName").Value;
         Description = xmColumnDescription.SafeAttribute("Description").Value;
         Columns = RecordDescription.LoadColumns(recordDescription, xmColumnDescription);
      }

      #endregion
   }
}
