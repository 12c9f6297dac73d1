using System;
using System.Diagnostics;
using QuareVel.DataExchange.Description;
using QuareVel.DatabaseManagement.Attributes;

namespace QuareVel.ResourceManager
{
    /// <summary>
    /// The ResourceTranslation class represents one row of the ResourceSets database table: the text
    /// (or image) of a resource name of a resource set in one culture.
    /// </summary>
    [DbTable(Name = "ResourceSets")]
    [DebuggerDisplay("{ResourceSetName}.{ResourceName} [{Culture}] {ResourceText}")]
    [DataExchangeRecord(EntitySignature = "C41E7B90-6D25-4F83-9A1C-3B8E5F2D7A94")]
    public class ResourceTranslation
    {
        #region Database columns

        /// <summary>
        /// Database column <c>ResourceId</c>
        /// </summary>
        [DbPrimaryKeyColumn]
        [DataExchangeColumn]
        public virtual int ResourceId { get; set; }

        /// <summary>
        /// Database column <c>ResourceSetName</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string ResourceSetName { get; set; }

        /// <summary>
        /// Database column <c>Culture</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Culture { get; set; }

        /// <summary>
        /// Database column <c>ResourceName</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string ResourceName { get; set; }

        /// <summary>
        /// Database column <c>ResourceText</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string ResourceText { get; set; }

        /// <summary>
        /// Database column <c>ResourceImage</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual byte[] ResourceImage { get; set; }

        /// <summary>
        /// Database column <c>ResourceType</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string ResourceType { get; set; }

        #endregion
    }
}
