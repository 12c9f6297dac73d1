using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Xml.Linq;
using QuareVel.DataExchange.Description;
using QuareVel.Extensions;

namespace QuareVel.DataExchange.Set
{
   /// <summary>
   /// The record descriptions of one data exchange format, found by name in the
   /// <see cref="DataExchangeManager"/>.
   /// </summary>
   /// <remarks>
   /// A record description document (e.g. an embedded "...DataDescription.xml") holds one set:
   /// <code>
   /// &lt;RecordDescriptionSet Name="GdtFlatFile"&gt;
   ///   &lt;RecordDescription Identifier="6310" Description="Daten einer Untersuchung übermitteln"&gt;
   ///     &lt;TextColumn Identifier="3000" DataType="String" IsMandatory="true" Description="Patientennummer" /&gt;
   ///     &lt;TextColumn Identifier="3103" DataType="Date" InputFormat="ddMMyyyy" Format="{0:ddMMyyyy}" /&gt;
   ///     &lt;NumericColumn Identifier="3622" DataType="Float" MinValue="0" MaxValue="300" Format="{0:0.0}" /&gt;
   ///     &lt;ComplexColumn Identifier="Audiogram"&gt; ...columns... &lt;/ComplexColumn&gt;
   ///   &lt;/RecordDescription&gt;
   /// &lt;/RecordDescriptionSet&gt;
   /// </code>
   /// Column attributes: Identifier (required, unique in the record; for an entity record the
   /// property path that its data exchange entity answers, e.g. "Patient.ContactOfPatient.Surname"),
   /// DataType (a <see cref="DataTypes"/> name, String when missing), Description (the name shown,
   /// e.g. an Excel column header), PropertyName, IsMandatory, InputFormat (how read text is parsed),
   /// Format (composite format of written values), MinValue/MaxValue (numeric columns).
   /// Sets of the same name are merged when registered. Maps between records are described by
   /// <see cref="DataExchangeSetMap"/>.
   /// </remarks>
   [DebuggerDisplay("Name: {Name} Records: {RecordDescriptions.Count}")]
   public class RecordDescriptionSet
   {
      #region Properties

      /// <summary>
      /// Gets the name of the set.
      /// </summary>
      public string Name { get; private set; }

      /// <summary>
      /// Gets the record descriptions of the set.
      /// </summary>
      public List<RecordDescription> RecordDescriptions { get; private set; }

      /// <summary>
      /// Gets the record description with the given identifier, or null.
      /// </summary>
      public RecordDescription this[string identifier]
      {
         get { return RecordDescriptions.FirstOrDefault(r => RecordDescription.AreIdentifiersEqual(r.Identifier, identifier)); }
      }

      #endregion

      #region Constructors

      /// <summary>
      /// Creates an empty set without name.
      /// </summary>
      public RecordDescriptionSet()
      {
         Name = string.Empty;
         RecordDescriptions = new List<RecordDescription>();
      }

      /// <summary>
      /// Creates the set of an entity type: named after the type's data exchange system, with one
      /// record description per record identifier of the type.
      /// </summary>
      public RecordDescriptionSet(EntityInformation entityInformation)
         : this()
      {
         Contract.Requires<ArgumentNullException>(entityInformation != null);

         Name = entityInformation.DataExchangeSystem.ToString();
         foreach (var recordIdentifier in entityInformation.RecordIdentifiers)
         {
            RecordDescriptions.Add(new RecordDescription(this, entityInformation, recordIdentifier));
         }
      }

      #endregion

      #region Methods

      /// <summary>
      /// Reads a set from its RecordDescriptionSet element.
      /// </summary>
      public static RecordDescriptionSet LoadXmlFile(XElement xmRecordDescriptionSet)
      {
         Contract.Requires<ArgumentNullException>(xmRecordDescriptionSet != null);

         var set = new RecordDescriptionSet { Name = xmRecordDescriptionSet.SafeAttribute("Name").Value };
         foreach (var element in xmRecordDescriptionSet.Elements("RecordDescription"))
         {
            set.RecordDescriptions.Add(new RecordDescription(set, element));
         }

         return set;
      }

      /// <summary>
      /// Adds the record descriptions of <paramref name="recordDescriptionSet"/>; one with the
      /// identifier of a record already held replaces it.
      /// </summary>
      public void Merge(RecordDescriptionSet recordDescriptionSet)
      {
         Contract.Requires<ArgumentNullException>(recordDescriptionSet != null);

         foreach (var recordDescription in recordDescriptionSet.RecordDescriptions)
         {
            RecordDescriptions.Remove(this[recordDescription.Identifier]);
            RecordDescriptions.Add(recordDescription);
         }
      }

      #endregion
   }
}
