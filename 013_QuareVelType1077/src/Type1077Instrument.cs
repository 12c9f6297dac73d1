using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.InstrumentManagement;
using System.Diagnostics.Contracts;
using QuareVel.Type1077.DataExchange;
using QuareVel.DataExchange;
using QuareVel.Type1077.DataExchange.Column;
using QuareVel.Type1077.Properties;
using QuareVel.DataExchange.Description;

namespace QuareVel.Type1077
{
    [CLSCompliant(false)]
    [DataExchangeRecord(Identifier = QuareVel.Type1077.DataExchange.Column.RecordIdentifiers.Instrument)]
    public class Type1077Instrument : Instrument
    {
        /// <summary>
        /// Aktuelle Anzahl an Patienten auf dem Gerät
        /// </summary>
        public int NumberOfPatientsOnInstrument { get; set; }
        /// <summary>
        /// Aktuelle Anzahl an Analysen auf dem Gerät
        /// </summary>
        public int NumberOfTestsOnInstrument { get; set; }
        /// <summary>
        /// Flankenwert, ob das Gerät im Tracking ist.
        /// Wichtig, damit das Tracking nicht versehentlich ungewollt aktiviert wird.
        /// </summary>
        public int TrackingMember { get; set; }

        public int? InstrumentStatus { get; set; }

        /// <summary>
        /// The instrument status.
        /// </summary>
        public InstrumentStatus EInstrumentStatus
        {
            get
            {
                // A missing status reads as Ok. A stored value is cast without a range check, so
                // undefined numbers pass through.
                if (InstrumentStatus.HasValue)
                {
                    return (Type1077.InstrumentStatus)InstrumentStatus.Value;
                }
                return Type1077.InstrumentStatus.Ok;
            }
            set
            {
                InstrumentStatus = (int)value;
            }

        }
        /// <summary>
        /// Returns the instrument type in a strong typed enum style.
        /// </summary>
        public InstrumentTypes GetInstrumentType()
        {
            InstrumentTypes result = (InstrumentTypes)0;
            if (InstrumentType.HasValue)
            {
                int value = InstrumentType.Value;
                // Values outside the enum fall back to the zero member, as a missing type does, so
                // callers cannot tell the two apart.
                if (Enum.IsDefined(typeof(InstrumentTypes), value))
                {
                    result = (InstrumentTypes)value;
                }
            }
            return result;
        }

        /// <summary>
        ///  Checks whether the instrument has a sufficient software license regarding communication.
        /// </summary>
        public bool HasCommunicationLicence()
        {
            // Only Senti or Vero class instruments, Evo excluded, are checked against the licence;
            // every other type always counts as licensed.
            if (this.IsSentiOrVeroClassInstrument(includeEvo: false))
            {
                // Communication requires this licence bit to be set; a null licence lifts to null
                // through the mask and so returns false.
                uint? num = base.SoftwareLicense & 1073741824u;
                uint num2 = 1073741824u;
                return num.GetValueOrDefault() == num2 && num != null;
            }
            return true;
        }

        /// <summary>
        ///  Checks whether the instrument has a sufficient software license regarding patient management.
        /// </summary>
        public bool HasPatientManagement()
        {
            // As above, the licence decides only for Senti or Vero class instruments without Evo;
            // all others always get true.
            if (this.IsSentiOrVeroClassInstrument(includeEvo: false))
            {
                uint? num = base.SoftwareLicense & 65536u;
                uint num2 = 65536u;
                return num.GetValueOrDefault() != num2 || num == null;
            }
            return true;
        }

        public InstrumentLicenseInformation LicenseInformation { get; set; }

        /// <summary>
        /// The languages installed on the instrument, by slot.
        /// </summary>
        private readonly Dictionary<int, string> _languages = new Dictionary<int, string>();

        /// <summary>
        /// Sets the language installed in a slot of the instrument.
        /// </summary>
        public void SetLanguage(int slot, string language)
        {
            _languages[slot] = language;
        }


        /// <summary>
        /// A list of external Files on that instrument
        /// </summary>
        public IEnumerable<Type1077DirectoryEntry> ExternalDirectoryEntries { get; set; }

        /// <summary>
        /// The external file system can be small and must be considered when loading data from instrument
        /// </summary>
        public uint FreeExternalStorageSpace { get; set; }
        /// <summary>
        /// The currently logged in User on the instrument
        /// </summary>
        public Guid CurrentUserId { get; set; }

        public bool IsTrackingMember()
        {
            // Any non-zero value counts as membership, not only 1.
            return TrackingMember != 0;
        }

        public static Type1077Instrument CreateType1077Instrument(byte[] instrumentRawData)
        {
            // Null raw data throws ArgumentNullException instead of producing an empty instrument.
            Contract.Requires<ArgumentNullException>(instrumentRawData != null);

            Type1077RawDataReader dataReader = new Type1077RawDataReader(instrumentRawData, false);
            // Only the first instrument record is used. If there is none, an instrument with
            // default values is returned rather than null.
            Type1077InstrumentInformation instrInformation = dataReader.FetchAll<Type1077InstrumentInformation>().FirstOrDefault();
            Type1077Instrument instrument = new Type1077Instrument();

            if (instrInformation != null)
            {
                instrument.Name = instrInformation.Name;
                // Formatting yields a string even for a null value, which becomes an empty string.
                instrument.SerialNumber = string.Format("{0}", instrInformation.SerialNumber);
                instrument.LanguagePackName = instrInformation.LanguagePackName;
                instrument.Language = instrInformation.InstrumentLanguage;
                instrument.InstrumentType = instrInformation.InstrumentType;
                instrument.ClientSignature = QuareVel.InstrumentManagement.InstrumentSignatures.GetInstrumentSignature(instrInformation.InstrumentType, instrInformation.HardwareVersion);
                instrument.InstrumentTypeSignature = instrument.ClientSignature ?? Guid.Empty;
                instrument.UsedStorage = instrInformation.UsedMemory;
                instrument.TotalStorage = instrInformation.TotalMemory;
                instrument.BatteryState = instrInformation.BatteryState;
                instrument.FirmwareBuildNumber = instrInformation.FirmwareBuildNumber;
                instrument.HardwareVersion = string.Format("{0}", instrInformation.HardwareVersion);
                instrument.NumberOfPatientsOnInstrument = instrInformation.NumberOfPatients;
                instrument.NumberOfTestsOnInstrument = instrInformation.NumberOfTests;
                instrument.LastServiceDate = instrInformation.LastServiceDate;
                instrument.NextServiceDate = instrInformation.NextServiceDate;
                instrument.SoftwareLicense = instrInformation.SoftwareLicense;
                instrument.SoftwareVersion = instrInformation.FirmewareRevision;
                // Stored as int so that EInstrumentStatus reads the same value back.
                instrument.InstrumentStatus = instrInformation.InstrumentStatus;
                instrument.CurrentUserId = instrInformation.InstrumentCurrentUserId;
                instrument.TrackingMember = instrInformation.InstrumentTrackingMember;
                // set languages
                {
                    var languages = instrInformation.Languages;
                    for (int i = 0; i < languages.Length; i++)
                    {
                        // The array position becomes the language slot index, so the order read
                        // from the device is kept.
                        instrument.SetLanguage(i, languages[i]);
                    }
                }

            }
            return instrument;
        }
    }
}
