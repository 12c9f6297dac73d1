namespace QuareVel.Type1077.ModuleLicense
{
    using System.Xml.Serialization;

    /// <summary>
    ///     A module licence file (*.palc) as its schema, License.xsd, describes it: the instrument it
    ///     is issued for, the time of issue (Unix time), the firmware build it needs and its licences.
    /// </summary>
    [XmlRoot("PathLicenseFile")]
    public class PathLicenseFile
    {
        public string InstrumentSignature { get; set; }

        public string SerialNumber { get; set; }

        public string UnixDate { get; set; }

        public string RequiredFirmwareBuild { get; set; }

        [XmlArrayItem("License", IsNullable = false)]
        public PathLicenseFileLicensesLicense[] Licenses { get; set; }
    }

    /// <summary>
    ///     A licence of a <see cref="PathLicenseFile"/>: a module and its licence key.
    /// </summary>
    public class PathLicenseFileLicensesLicense
    {
        public string Module { get; set; }

        public string Key { get; set; }
    }
}
