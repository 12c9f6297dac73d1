using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Xml.Linq;
using QuareVel.DataExchange.Map;
using QuareVel.Extensions;

namespace QuareVel.DataExchange.Set
{
   /// <summary>
   /// A named group of record maps from the records of one record description set to those of
   /// another, found by name in the <see cref="DataExchangeManager"/>.
   /// </summary>
   /// <remarks>
   /// A map document (e.g. an embedded "...DataMapping.xml") holds one or more sets:
   /// <code>
   /// &lt;DataExchangeSetMaps&gt;
   ///   &lt;DataExchangeSetMap Name="BRANODEX-GdtFlatFile" From="BRANODEX-Gdt" To="GdtFlatFile"&gt;
   ///     &lt;RecordMap Identifier="BRANODEX-Gdt6310" From="AudiologyTestInformation" To="6310" Description="..."&gt;
   ///       &lt;Literal To="8000" Value="6310" /&gt;
   ///       &lt;ColumnMap From="Patient.PatientRecordNumber" To="3000" IsMandatory="true" /&gt;
   ///     &lt;/RecordMap&gt;
   ///   &lt;/DataExchangeSetMap&gt;
   /// &lt;/DataExchangeSetMaps&gt;
   /// </code>
   /// The set's From and To name the record description sets; a record map's From and To name a
   /// record description of each; a column map's From and To name a column of each (From is read
   /// from the exported data exchange entity by that name), a literal writes its Value into its
   /// To column. <see cref="DataExchangeManager.GetRecordMap"/> finds a record map by the set's
   /// Name and the map's Identifier. A single DataExchangeSetMap element may stand as the root.
   /// </remarks>
   [DebuggerDisplay("Name: {Name} Maps: {RecordMaps.Count}")]
   public class DataExchangeSetMap
   {
      #region Properties

      /// <summary>
      /// Gets the name of the set map.
      /// </summary>
      public string Name { get; private set; }

      /// <summary>
      /// Gets the name of the record description set the maps read from.
      /// </summary>
      public string FromRecordDescriptionSetName { get; private set; }

      /// <summary>
      /// Gets the name of the record description set the maps write to.
      /// </summary>
      public string ToRecordDescriptionSetName { get; private set; }

      /// <summary>
      /// Gets the record maps.
      /// </summary>
      public List<RecordMap> RecordMaps { get; private set; }

      /// <summary>
      /// Gets the record map with the given identifier, or null.
      /// </summary>
      public RecordMap this[string identifier]
      {
         get { return RecordMaps.FirstOrDefault(m => string.Equals(m.Identifier, identifier, StringComparison.Ordinal)); }
      }

      #endregion

      #region Constructors

      /// <summary>
      /// Creates an empty set map without name.
      /// </summary>
      public DataExchangeSetMap()
      {
         Name = string.Empty;
         FromRecordDescriptionSetName = string.Empty;
         ToRecordDescriptionSetName = string.Empty;
         RecordMaps = new List<RecordMap>();
      }

      #endregion

      #region Methods

      /// <summary>
      /// Reads the set maps of a map document: the DataExchangeSetMap elements below the root, or
      /// the root itself.
      /// </summary>
      public static List<DataExchangeSetMap> LoadSetsFromXml(XElement xmMap)
      {
         Contract.Requires<ArgumentNullException>(xmMap != null);

         var elements = xmMap.Name.LocalName == "DataExchangeSetMap" ? new[] { xmMap } : xmMap.Elements("DataExchangeSetMap");
         var sets = new List<DataExchangeSetMap>();
         foreach (var element in elements)
         {
            var set = new DataExchangeSetMap
                         {
                            Name = element.SafeAttribute("Name").Value,
                            FromRecordDescriptionSetName = element.SafeAttribute("From").Value,
                            ToRecordDescriptionSetName = element.SafeAttribute("To").Value
                         };
            foreach (var recordMapElement in element.Elements("RecordMap"))
            {
               set.RecordMaps.Add(new RecordMap(set, recordMapElement));
            }

            sets.Add(set);
         }

         return sets;
      }

      /// <summary>
      /// Adds the record maps of <paramref name="dataExchangeSetMap"/>; one with the identifier of
      /// a map already held replaces it.
      /// </summary>
      public void Merge(DataExchangeSetMap dataExchangeSetMap)
      {
         Contract.Requires<ArgumentNullException>(dataExchangeSetMap != null);

         foreach (var recordMap in dataExchangeSetMap.RecordMaps)
         {
            RecordMaps.Remove(this[recordMap.Identifier]);
            RecordMaps.Add(recordMap);
         }
      }

      #endregion
   }
}
