using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using QuareVel.DataExchange.Description;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.ResourceManager;
using System.Collections.ObjectModel;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// The RiskIndicator class represents the RiskIndicator database table: a hearing loss risk factor
    /// that patients are checked for, translated through the resource texts named by
    /// <see cref="NameLanguageId"/> and <see cref="DescriptionLanguageId"/>.
    /// </summary>
    [DbTable]
    [DebuggerDisplay("RiskIndicator {Id} {Name}")]
    [DataExchangeRecord(EntitySignature = "8A4F1C93-2E67-4B0D-9F58-D1B3E7C2A640")]
    public class RiskIndicator
    {
        #region Database columns

        /// <summary>
        /// Database column <c>Id</c>
        /// </summary>
        [DbPrimaryKeyColumn]
        [DataExchangeColumn]
        public virtual Guid Id { get; set; }

        /// <summary>
        /// Database column <c>Name</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Name { get; set; }

        /// <summary>
        /// Database column <c>NameLanguageId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string NameLanguageId { get; set; }

        /// <summary>
        /// Database column <c>DescriptionLanguageId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string DescriptionLanguageId { get; set; }

        /// <summary>
        /// Database column <c>IsActive</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual bool? IsActive { get; set; }

        /// <summary>
        /// Database column <c>OrderNumber</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual int? OrderNumber { get; set; }

        /// <summary>
        /// Database column <c>PreventScreening</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual bool? PreventScreening { get; set; }

        /// <summary>
        /// Database column <c>Created</c>
        /// </summary>
        [DbTimestampColumn(TimestampSetOption.OnInsert)]
        [DataExchangeColumn]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Database column <c>Modified</c>
        /// </summary>
        [DbTimestampColumn(TimestampSetOption.OnUpdate)]
        [DataExchangeColumn]
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// The patients' values of the risk indicator
        /// </summary>
        public virtual ObservableCollection<PatientRiskIndicator> PatientRiskIndicators { get; set; }

        #endregion

        /// <summary>
        /// Returns the translation of the given culture from the list: the entry of the culture's
        /// name, else of its two-letter language; null when there is none.
        /// </summary>
        private static string FindTranslation(IEnumerable<ResourceTranslation> translations, CultureInfo cultureInfo)
        {
            if (translations == null || cultureInfo == null)
            {
                return null;
            }

            var translation = translations.FirstOrDefault(t => t != null && string.Equals(t.Culture, cultureInfo.Name, StringComparison.OrdinalIgnoreCase))
                              ?? translations.FirstOrDefault(t => t != null && string.Equals(t.Culture, cultureInfo.TwoLetterISOLanguageName, StringComparison.OrdinalIgnoreCase));
            return translation != null ? translation.ResourceText : null;
        }

        /// <summary>
        /// The translations of the name; filled by the callers, not stored
        /// </summary>
        public List<ResourceTranslation> NameTranslationList { get; set; }

        /// <summary>
        /// The translations of the description; filled by the callers, not stored
        /// </summary>
        public List<ResourceTranslation> DescriptionTranslationList { get; set; }

        /// <summary>
        /// The name in the given culture, else the stored name; never null.
        /// </summary>
        public string GetSafeName(CultureInfo cultureInfo)
        {
            return FindTranslation(NameTranslationList, cultureInfo) ?? Name ?? string.Empty;
        }

        /// <summary>
        /// The name in the current user interface culture, else the stored name; never null.
        /// </summary>
        public string SafeName
        {
            get { return GetSafeName(CultureInfo.CurrentUICulture); }
        }
    }
}
