using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using QuareVel.DataExchange.Description;
using QuareVel.DatabaseManagement.Attributes;

namespace QuareVel.UserProfileManagement
{
    /// <summary>
    /// The UserProfile class represents the UserProfile database table: a set of access permissions
    /// that users are given.
    /// </summary>
    [DbTable]
    [DebuggerDisplay("Profile {Id} {Name}")]
    [DataExchangeRecord(EntitySignature = "7B2C9E14-0A6F-4D38-B951-E4C3A8D16F27")]
    public class UserProfile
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
        /// Database column <c>Description</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Description { get; set; }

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
        /// The permissions of the profile
        /// </summary>
        public virtual ObservableCollection<ProfileAccessPermissionAssociation> ProfileAccessPermissionAssociations { get; set; }

        /// <summary>
        /// The users of the profile
        /// </summary>
        public virtual ObservableCollection<User> Users { get; set; }

        #endregion
    }
}
