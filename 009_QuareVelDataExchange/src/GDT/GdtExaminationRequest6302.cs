/*
 * Describes one GDT flat-file record type as a plain property bag, with no logic of its own. Each
 * property is tied by a DataExchangeColumn attribute to a GDT field identifier, a data type,
 * optional minimum and maximum lengths, and a mandatory flag. The attribute-driven data-exchange
 * machinery relies on those attributes to map fields to properties. The properties fall into three
 * groups: record header fields (identifier, length, sender and receiver ids, character set,
 * version, software information), patient data, and the examination fields for the device
 * procedure and test identifier.
 */
using System;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchange.Tokens;

namespace QuareVel.DataExchange.GDT
{
    /// <summary>
    /// The record attribute binds the class to the GdtFlatFile system and the record identifier
    /// named here. Six columns are marked mandatory: Satzidentifikation, GdtVersion,
    /// Patientennummer, Name, Vorname and Geburtsdatum. Fixed-width fields set equal minimum and
    /// maximum lengths; for example, sender and receiver ids are exactly 8 characters and the
    /// version exactly 5. Geburtsdatum uses the import format day, month, four-digit year with no
    /// separators, so 3 March 1980 appears as "03031980", which matches its maximum length of 8.
    /// Groesse, Gewicht and PatientId have no length limits.
    /// </summary>
    [DataExchangeRecord(DataExchangeSystem.GdtFlatFile, GdtRecordIdentifiers.AnforderungNeueUntersuchung)]
    public class GdtExaminationRequest6302
    {
        #region Satz

        // Satzidentifikation
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.Satzidentifikation, DataTypes.String, MinLength = 4, MaxLength = 4, IsMandatory = true)]
        public string Satzidentifikation { get; set; }

        // Satzlänge
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.Satzlaenge, DataTypes.Int32, IsMandatory = false, MinLength = 5, MaxLength = 5)]
        public Int32 Satzlaenge { get; set; }

        // Empfänger-ID
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.EmpfaengerId, DataTypes.String, MinLength = 8, MaxLength = 8)]
        public string EmpfaengerId { get; set; }

        // Sender-ID des verarbeitenden Systems
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.SenderId, DataTypes.String, MinLength = 8, MaxLength = 8)]
        public string SenderId { get; set; }

        // Verwendeter Zeichensatz
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.VerwendeterZeichensatz, DataTypes.Int32, MaxLength = 1)]
        public Int32 Zeichensatz { get; set; }

        // GDT-Version
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.GdtVersion, DataTypes.String, IsMandatory = true, MinLength = 5, MaxLength = 5)]
        public string GdtVersion { get; set; }

        // Softwareverantwortlicher (Information)
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.SoftwareVerantwortlicher, DataTypes.String, MaxLength = 60)]
        public string Softwareverantwortlicher { get; set; }

        // Software (Information)
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.Software, DataTypes.String, MaxLength = 60)]
        public string Software { get; set; }

        // Release-Stand der Software (Information)
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.ReleaseStandSoftware, DataTypes.String, MaxLength = 60)]
        public string SoftwareRelease { get; set; }

        #endregion

        #region Patient

        // Eigene Datensatz ID aus der Software
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.PatientId, DataTypes.Guid)]
        public Guid PatientId { get; set; }

        // Patientennummer
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.PatientNummer, DataTypes.String, IsMandatory = true, MaxLength = 30)]
        public string Patientennummer { get; set; }

        // Namenszusatz
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.PatientNamenszusatz, DataTypes.String, MaxLength = 15)]
        public string Namenszusatz { get; set; }

        // Name
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.PatientName, DataTypes.String, IsMandatory = true, MaxLength = 28)]
        public string Name { get; set; }

        // Vorname
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.PatientVorname, DataTypes.String, IsMandatory = true, MaxLength = 28)]
        public string Vorname { get; set; }

        // Geburtsdatum
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.PatientGeburtsdatum, DataTypes.Date, IsMandatory = true,  MaxLength = 8, ImportFormat = "{0:dd}{0:MM}{0:yyyy}")]
        public DateTime Geburtsdatum { get; set; }

        // Titel
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.PatientTitel, DataTypes.String, MaxLength = 15)]
        public string Titel { get; set; }

        // Versichertennummer
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.PatientVersicherungsnummer, DataTypes.String, MaxLength = 12)]
        public string Versichertennummer { get; set; }

        // Wohnort (mit Postleitzahl)
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.PatientWohnort, DataTypes.String, MaxLength = 30)]
        public string Wohnort { get; set; }

        // Straße
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.PatientStrasse, DataTypes.String, MaxLength = 28)]
        public string Strasse { get; set; }

        // Versichertenart
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.PatientVersichertenart, DataTypes.Int16, MaxLength = 1)]
        public Int32 VersichertenArt { get; set; }

        // Geschlecht
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.PatientGeschlecht, DataTypes.Int16, MaxLength = 1)]
        public Int32 Geschlecht { get; set; }

        // Größe
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.PatientGroesse, DataTypes.Float)]
        public float Groesse { get; set; }

        // Gewicht
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.PatientGewicht, DataTypes.Float)]
        public float Gewicht { get; set; }

        // Muttersprachen
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.PatientMuttersprache, DataTypes.String, MaxLength = 60)]
        public string Muttersprache { get; set; }

        #endregion

        #region Untersuchung

        // GeraeteVerfahrenKennfeld
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.GeraeteVerfahrenKennfeld, DataTypes.String, MaxLength = 6)]
        public string GeraeteVerfahrenKennfeld { get; set; }

        // Test Ident
        [DataExchangeColumn(DataExchangeSystem.GdtFlatFile, GdtFieldIdentifiers.TestIdent, DataTypes.String, MaxLength=20)]
        public string TestIdent { get; set; }

        #endregion
    }
}
