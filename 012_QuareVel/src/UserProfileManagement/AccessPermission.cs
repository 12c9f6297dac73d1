using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using QuareVel.DataExchange.Description;
using QuareVel.DatabaseManagement.Attributes;

namespace QuareVel.UserProfileManagement
{
    /// <summary>
    /// The AccessPermission class represents the AccessPermission database table: a permission of a
    /// component, named and described by resource texts.
    /// </summary>
    [DbTable]
    [DebuggerDisplay("Permission {Id} {NameLanguageId}")]
    public class AccessPermission
    {
        #region Database columns

        /// <summary>
        /// Database column <c>ID</c>
        /// </summary>
        [DbPrimaryKeyColumn]
        [DataExchangeColumn]
        public virtual Guid Id { get; set; }

        /// <summary>
        /// Database column <c>ComponentID</c>
        /// </summary>
        [DbColumn(Name = "ComponentID")]
        [DataExchangeColumn]
        public virtual Guid ComponentId { get; set; }

        /// <summary>
        /// Database column <c>NameLanguageID</c>
        /// </summary>
        [DbColumn(Name = "NameLanguageID")]
        [DataExchangeColumn]
        public virtual string NameLanguageId { get; set; }

        /// <summary>
        /// Database column <c>DescriptionLanguageID</c>
        /// </summary>
        [DbColumn(Name = "DescriptionLanguageID")]
        [DataExchangeColumn]
        public virtual string DescriptionLanguageId { get; set; }

        /// <summary>
        /// The profiles that hold the permission
        /// </summary>
        public virtual ObservableCollection<ProfileAccessPermissionAssociation> ProfileAccessPermissionAssociations { get; set; }

        #endregion
    }
}
