namespace QuareVel.DataExchange.GDT
{
    /// <summary>
    /// GDT field identifiers (Feldkennungen), the four digits after the line length.
    /// </summary>
    public enum GdtFieldIdentifiers
    {
        /// <summary>
        /// 0102: Softwareverantwortlicher.
        /// </summary>
        SoftwareVerantwortlicher = 102,

        /// <summary>
        /// 0103: Software.
        /// </summary>
        Software = 103,

        /// <summary>
        /// 0132: Release-Stand der Software.
        /// </summary>
        ReleaseStandSoftware = 132,

        /// <summary>
        /// 0666: the requesting system's own record id of the patient; the parser adds it to a
        /// 6302 record (as field "666", see <see cref="GdtParser.PathGdtUniqueIdFieldIdentifier"/>).
        /// </summary>
        PatientId = 666,

        /// <summary>
        /// 3000: Patientennummer.
        /// </summary>
        PatientNummer = 3000,

        /// <summary>
        /// 3100: Namenszusatz.
        /// </summary>
        PatientNamenszusatz = 3100,

        /// <summary>
        /// 3101: Name.
        /// </summary>
        PatientName = 3101,

        /// <summary>
        /// 3102: Vorname.
        /// </summary>
        PatientVorname = 3102,

        /// <summary>
        /// 3103: Geburtsdatum (TTMMJJJJ).
        /// </summary>
        PatientGeburtsdatum = 3103,

        /// <summary>
        /// 3104: Titel.
        /// </summary>
        PatientTitel = 3104,

        /// <summary>
        /// 3105: Versichertennummer.
        /// </summary>
        PatientVersicherungsnummer = 3105,

        /// <summary>
        /// 3106: Wohnort.
        /// </summary>
        PatientWohnort = 3106,

        /// <summary>
        /// 3107: Straße.
        /// </summary>
        PatientStrasse = 3107,

        /// <summary>
        /// 3108: Versichertenart.
        /// </summary>
        PatientVersichertenart = 3108,

        /// <summary>
        /// 3110: Geschlecht (1 männlich, 2 weiblich).
        /// </summary>
        PatientGeschlecht = 3110,

        /// <summary>
        /// 3622: Größe.
        /// </summary>
        PatientGroesse = 3622,

        /// <summary>
        /// 3623: Gewicht.
        /// </summary>
        PatientGewicht = 3623,

        /// <summary>
        /// 3628: Muttersprache.
        /// </summary>
        PatientMuttersprache = 3628,

        /// <summary>
        /// 8000: Satzidentifikation.
        /// </summary>
        Satzidentifikation = 8000,

        /// <summary>
        /// 8100: Satzlänge.
        /// </summary>
        Satzlaenge = 8100,

        /// <summary>
        /// 8315: ID des Empfängers.
        /// </summary>
        EmpfaengerId = 8315,

        /// <summary>
        /// 8316: ID des Senders.
        /// </summary>
        SenderId = 8316,

        /// <summary>
        /// 8402: Geräte- und verfahrensspezifisches Kennfeld.
        /// </summary>
        GeraeteVerfahrenKennfeld = 8402,

        /// <summary>
        /// 8410: Test-Ident.
        /// </summary>
        TestIdent = 8410,

        /// <summary>
        /// 9206: verwendeter Zeichensatz.
        /// </summary>
        VerwendeterZeichensatz = 9206,

        /// <summary>
        /// 9218: Version GDT.
        /// </summary>
        GdtVersion = 9218
    }
}
