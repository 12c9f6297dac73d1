/*
 * Defines a license-information record tied to RecordIdentifiers.LicenseInformationKey, holding a
 * timestamp, installed and supported module strings and a basic license value, with no column
 * attributes.
 */
using QuareVel.Type1077.DataExchange.Column;
using QuareVel.DataExchange.Description;

namespace QuareVel.Type1077
{
    [DataExchangeRecord(Identifier = RecordIdentifiers.LicenseInformationKey)]
    public class InstrumentLicenseInformation : Type1077RecordBase
    {
        public uint InstalledLicenseTimestamp { get; set; }

        public string InstalledModules { get; set; }

        public string SupportedModules { get; set; }

        public uint BasicLicense { get; set; }
    }
}
