/*
 * Describes a numeric column, built either from an XML column element or from entity field type
 * information. Both paths run the base constructor first, then take the decimal separator from the
 * configured base language. The XML path also reads optional integer bounds from the MinValue and
 * MaxValue attributes. It wraps any parse failure in a ColumnDescriptionException naming the
 * column and record.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Windows;
using System.Xml.Linq;
using QuareVel.Exception;
using QuareVel.Extensions;
using QuareVel.SystemConfiguration;

namespace QuareVel.DataExchange.Description
{
   [DebuggerDisplay("Identifier: {UniqueFieldIdentifier} DataType: {DataType}")]
   public class NumericColumnDescription : ColumnDescriptionBase
   {
      #region Properties

      /// <summary>
      /// Null means no bound: the XML path leaves it null for an empty value, and the
      /// entity-information path never sets it.
      /// </summary>
      public Nullable<Int32> MinimumValue { get; protected set; }
      public Nullable<Int32> MaximumValue { get; protected set; }
      public String DecimalPoint { get; protected set; }

      #endregion

      #region Constructors

      public NumericColumnDescription(RecordDescription recordDescription, XElement xmColumnDescription)
         : base(recordDescription, xmColumnDescription)
      {
         Contract.Requires<ArgumentNullException>(recordDescription != null);
         Contract.Requires<ArgumentNullException>(xmColumnDescription != null);

         try
         {
            // Read from the base language's number format, for example "," in cultures that use a
            // decimal comma.
            DecimalPoint = SystemConfigurationManager.Instance.BaseLanguage.NumberFormat.NumberDecimalSeparator;
            if (!String.IsNullOrEmpty(xmColumnDescription.SafeAttribute("MinValue").Value))
            {
               // Convert.ToInt32 on a string parses as a whole number: "12.5" throws
               // FormatException and "3000000000" throws OverflowException, and both are caught
               // below.
               MinimumValue = Convert.ToInt32(xmColumnDescription.SafeAttribute("MinValue").Value);
            }
            if (!String.IsNullOrEmpty(xmColumnDescription.SafeAttribute("MaxValue").Value))
            {
               MaximumValue = Convert.ToInt32(xmColumnDescription.SafeAttribute("MaxValue").Value);
            }
         }
         catch (ArgumentException exception)
         {
            // All three catch blocks build the same message. UniqueFieldIdentifier is usable here
            // because the base constructor has already run.
            throw ExceptionFactory.Instance.CreateException<ColumnDescriptionException>(
               String.Format("Failure while loading data exchange description for column {0} of record {1}.",
                  UniqueFieldIdentifier,
                  recordDescription.Identifier), exception);
         }
         catch (FormatException exception)
         {
            throw ExceptionFactory.Instance.CreateException<ColumnDescriptionException>(
               String.Format("Failure while loading data exchange description for column {0} of record {1}.",
                  UniqueFieldIdentifier,
                  recordDescription.Identifier), exception);
         }
         catch (OverflowException exception)
         {
            throw ExceptionFactory.Instance.CreateException<ColumnDescriptionException>(
               String.Format("Failure while loading data exchange description for column {0} of record {1}.",
                  UniqueFieldIdentifier,
                  recordDescription.Identifier), exception);
         }
      }

      /// <summary>
      /// Leaves both bounds null on this path and sets only the decimal separator.
      /// </summary>
      public NumericColumnDescription(RecordDescription recordDescription,
         EntityFieldTypeInformation entityFieldTypeInformation)
         : base(recordDescription, entityFieldTypeInformation)
      {
         Contract.Requires<ArgumentNullException>(recordDescription != null);
         Contract.Requires<ArgumentNullException>(entityFieldTypeInformation != null);

         DecimalPoint = SystemConfigurationManager.Instance.BaseLanguage.NumberFormat.NumberDecimalSeparator;
      }

      #endregion
   }
}
