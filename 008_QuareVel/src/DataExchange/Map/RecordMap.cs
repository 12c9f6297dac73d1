using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Xml.Linq;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchange.Set;
using QuareVel.Extensions;

namespace QuareVel.DataExchange.Map
{
   /// <summary>
   /// Maps one record description to another: which source column or literal fills which target
   /// column. The record descriptions named in a map document are looked up in the
   /// <see cref="DataExchangeManager"/> when first used, so maps may be registered before them.
   /// </summary>
   [DebuggerDisplay("Identifier: {Identifier} Columns: {Columns.Count}")]
   public class RecordMap
   {
      #region Fields

      private readonly string _fromRecordIdentifier;
      private readonly string _toRecordIdentifier;
      private RecordDescription _fromRecordDescription;
      private RecordDescription _toRecordDescription;

      #endregion

      #region Properties

      /// <summary>
      /// Gets the set map that holds this map.
      /// </summary>
      public DataExchangeSetMap DataExchangeSetMap { get; private set; }

      /// <summary>
      /// Gets the identifier of the map, unique within its set map.
      /// </summary>
      public string Identifier { get; private set; }

      /// <summary>
      /// Gets the description of the map.
      /// </summary>
      public string Description { get; private set; }

      /// <summary>
      /// Gets the record description the map reads from.
      /// </summary>
      public RecordDescription FromRecordDescription
      {
         get
         {
            return _fromRecordDescription ?? (_fromRecordDescription =
               DataExchangeManager.Instance.GetRecordDescription(DataExchangeSetMap.FromRecordDescriptionSetName, _fromRecordIdentifier));
         }
      }

      /// <summary>
      /// Gets the record description the map writes to.
      /// </summary>
      public RecordDescription ToRecordDescription
      {
         get
         {
            return _toRecordDescription ?? (_toRecordDescription =
               DataExchangeManager.Instance.GetRecordDescription(DataExchangeSetMap.ToRecordDescriptionSetName, _toRecordIdentifier));
         }
      }

      /// <summary>
      /// Gets the column maps (<see cref="ColumnMapItem"/>) and literals (<see cref="LiteralMapItem"/>)
      /// in their order.
      /// </summary>
      public List<IColumnMapItem> Columns { get; private set; }

      #endregion

      #region Constructors

      /// <summary>
      /// Creates a map between the given record descriptions, without columns.
      /// </summary>
      public RecordMap(DataExchangeSetMap dataExchangeSetMap, string identifier, RecordDescription fromRecordDescription, RecordDescription toRecordDescription, string description)
      {
         Contract.Requires<ArgumentNullException>(dataExchangeSetMap != null);

         DataExchangeSetMap = dataExchangeSetMap;
         Identifier = identifier;
         Description = description;
         _fromRecordDescription = fromRecordDescription;
         _toRecordDescription = toRecordDescription;
         Columns = new List<IColumnMapItem>();
      }

      /// <summary>
      /// Reads a map from its RecordMap element: the attributes Identifier, From, To and
      /// Description, and its ColumnMap and Literal elements.
      /// </summary>
      public RecordMap(DataExchangeSetMap dataExchangeSetMap, XElement xmRecordMap)
         : this(dataExchangeSetMap, xmRecordMap.SafeAttribute("Identifier").Value, null, null, xmRecordMap.SafeAttribute("Description").Value)
      {
         _fromRecordIdentifier = xmRecordMap.SafeAttribute("From").Value;
         _toRecordIdentifier = xmRecordMap.SafeAttribute("To").Value;
         foreach (var element in xmRecordMap.Elements())
         {
            var isMandatory = string.Equals(element.SafeAttribute("IsMandatory").Value, "true", StringComparison.OrdinalIgnoreCase);
            if (element.Name.LocalName == "ColumnMap")
            {
               Columns.Add(new ColumnMapItem(this, element.SafeAttribute("From").Value, element.SafeAttribute("To").Value) { IsMandatory = isMandatory });
            }
            else if (element.Name.LocalName == "Literal")
            {
               Columns.Add(new LiteralMapItem(element.SafeAttribute("To").Value, element.SafeAttribute("Value").Value) { IsMandatory = isMandatory });
            }
         }
      }

      #endregion
   }
}
