using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using QuareVel.DataExchange.Description;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.ResourceManager;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// The PredefinedComment class represents the PredefinedComment database table: a stock comment,
    /// translated through the resource texts named by <see cref="CommentLanguageId"/>.
    /// </summary>
    [DbTable]
    [DebuggerDisplay("PredefinedComment {Id} {BaseText}")]
    [DataExchangeRecord(EntitySignature = "5D8B2F61-7A3C-4E95-8B10-C6E2A4F9D3B7")]
    public class PredefinedComment : ICloneable
    {
        #region Database columns

        /// <summary>
        /// Database column <c>Id</c>
        /// </summary>
        [DbPrimaryKeyColumn]
        [DataExchangeColumn]
        public virtual Guid Id { get; set; }

        /// <summary>
        /// Database column <c>CommentLanguageId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string CommentLanguageId { get; set; }

        /// <summary>
        /// Database column <c>Text</c>
        /// </summary>
        [DbColumn(Name = "Text")]
        [DataExchangeColumn]
        public virtual string BaseText { get; set; }

        /// <summary>
        /// Database column <c>IsActive</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual bool? IsActive { get; set; }

        /// <summary>
        /// Database column <c>UserAccountId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual Guid? UserAccountId { get; set; }

        /// <summary>
        /// Database column <c>CreationDate</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual DateTime? CreationDate { get; set; }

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
        /// The associations of the comment
        /// </summary>
        public virtual ObservableCollection<PredefinedCommentAssociation> PredefinedCommentAssociations { get; set; }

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
        /// The translations of the comment; filled by the callers, not stored
        /// </summary>
        public List<ResourceTranslation> CommentTranslationList { get; set; }

        /// <summary>
        /// The comment in the given culture; with <paramref name="useBaseTextAsFallback"/> the base
        /// text when there is no translation.
        /// </summary>
        public string GetComment(CultureInfo cultureInfo, bool useBaseTextAsFallback)
        {
            var text = FindTranslation(CommentTranslationList, cultureInfo);
            return text ?? (useBaseTextAsFallback ? BaseText : null);
        }

        /// <summary>
        /// The comment in the current user interface culture, else its base text
        /// </summary>
        public string LocalizedText
        {
            get { return GetComment(CultureInfo.CurrentUICulture, true); }
        }

        /// <summary>
        /// Same as <see cref="LocalizedText"/>
        /// </summary>
        public string Text
        {
            get { return LocalizedText; }
        }

        /// <summary>
        /// A shallow copy of the comment
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
