/*
 * Exposes system-wide settings as typed properties, each stored as text under one component id
 * through the injected reading and writing services. Getters read the text, convert it and fall
 * back to a default when it is missing or empty. Setters convert back to text and pass it to the
 * writing service. Language lists are stored comma-joined, the page size as an integer and the
 * license bytes as text. CustomerName lives only in memory.
 */
using System;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Text;
using QuareVel.SystemConfiguration.Contracts;
using QuareVel.SystemConfiguration.Contracts.Services;

namespace QuareVel.SystemConfiguration.Services
{
    public class CommonSystemConfigurationService : ICommonSystemConfigurationService
    {
        #region private fields

        private readonly ISystemConfigurationReadingService _systemConfigurationReadingService;
        private readonly ISystemConfigurationWritingService _systemConfigurationWritingService;

        #endregion

        #region constructor

        /// <summary>
        /// Both services must be non-null, as the contracts require.
        /// </summary>
        public CommonSystemConfigurationService(ISystemConfigurationReadingService systemConfigurationReadingService,
                                                ISystemConfigurationWritingService systemConfigurationWritingService)
        {
            Contract.Requires<ArgumentNullException>(systemConfigurationReadingService != null);
            Contract.Requires<ArgumentNullException>(systemConfigurationWritingService != null);
            _systemConfigurationReadingService = systemConfigurationReadingService;
            _systemConfigurationWritingService = systemConfigurationWritingService;
        }


        #endregion

        #region ICommonSystemConfigurationService Members

        /// <summary>
        /// Name of the customer for whom the software got customizied.
        /// </summary>
        public string CustomerName
        {
            // Plain auto-property, never read from or written to the configuration store.
            get; set;
        }

        public string SystemLanguage
        {
            // Yields null when the setting is absent, because the string read returns null for a
            // missing entry.
            get { return _systemConfigurationReadingService.GetSettingOrDefault(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.ConfigurationSettingSystemLanguage); }
            set { _systemConfigurationWritingService.Set(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.ConfigurationSettingSystemLanguage, value); }
        }

        public string[] SystemLanguages
        {
            // Splits the stored text on commas and trims each part, so "de, en" gives ["de",
            // "en"]. When nothing is stored, it returns a one-element array holding
            // SystemLanguage, which may itself be null.
            get
            {
                var languages = _systemConfigurationReadingService.GetSettingOrDefault(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.ConfigurationSettingSystemLanguages);
                if (!String.IsNullOrEmpty(languages))
                    return languages.Split(',').Select(s => s.Trim()).ToArray();
                else
                    return new[] {this.SystemLanguage};
            }
            set
            {
                var languages = value;
                // A null or empty array leaves the stored list untouched, so the list cannot be
                // cleared here. Items are joined with commas, so an item containing a comma reads
                // back as two.
                if (languages != null && languages.Any())
                    _systemConfigurationWritingService.Set(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.ConfigurationSettingSystemLanguages, String.Join(",", languages));
            }
        }

        public string[] SupportedClientLanguages
        {
            get
            {
                // Same format and fallback as SystemLanguages, kept under a separate
                // client-languages key.
                var languages = _systemConfigurationReadingService.GetSettingOrDefault(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.ConfigurationSettingClientLanguages);
                if (!String.IsNullOrEmpty(languages))
                    return languages.Split(',').Select(s => s.Trim()).ToArray();
                else
                    return new[] {this.SystemLanguage};
            }
            set
            {
                var languages = value;
                if (languages != null && languages.Any())
                    _systemConfigurationWritingService.Set(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.ConfigurationSettingClientLanguages, String.Join(",", languages));
            }
        }

        public Int32 ListsPageItemsCount
        {
            get
            {
                var listsPageItemsCount = _systemConfigurationReadingService.GetSettingOrDefault<Int32>(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.ConfigurationSettingListsPageItemsCount);

                // Zero stands for a missing entry, unparsable text or a stored 0, since the read
                // falls back to default(int). All three give a page size of 10, so writing 0 also
                // reads back as 10.
                if (listsPageItemsCount != 0)
                    return listsPageItemsCount;
                else
                    return 10;
            }
            set
            {
                _systemConfigurationWritingService.Set<Int32>(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.ConfigurationSettingListsPageItemsCount, value);
            }
        }

        public Byte[] ApplicationLicense
        {
            get
            {
                var base64Data = _systemConfigurationReadingService.GetSettingOrDefault(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.ConfigurationSettingApplicationLicense);

                // The stored text is turned into bytes with UTF-8, not base64-decoded. Missing or
                // whitespace-only text yields an empty array.
                if (!String.IsNullOrWhiteSpace(base64Data))
                    return Encoding.UTF8.GetBytes(base64Data);
                else
                    return new Byte[] {};
            }
            set
            {
                var certData = value;

                // Null or empty input is ignored, so the license cannot be cleared through this
                // setter.
                if (certData == null || certData.Length == 0)
                    return;

                // Converts the bytes back to text with UTF-8, mirroring the getter; a round trip
                // keeps only byte sequences that are valid UTF-8.
                var base64Data = Encoding.UTF8.GetString(certData);

                _systemConfigurationWritingService.Set(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.ConfigurationSettingApplicationLicense, base64Data);
            }
        }

        #endregion
    }
}
