/*
 * An entity mapped to the User table and exposed to the data exchange. Every property stores into
 * its backing field and raises PropertyChanged only when the value really changes, so bindings
 * such as the private settings form see real edits only. The data exchange reaches the properties
 * by name through the indexer, which GetDataExchangeEntity hands to a DataExchangeEntity as getter
 * and setter delegates. Equality and hash code rest on Id alone. EnteredPassword and
 * PasswordVerification hold editor input and carry no column or exchange attributes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using QuareVel.Annotations;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.Property;

namespace QuareVel.UserProfileManagement
{
    /// <summary>
    /// The User class represents the User database table: a user account. Its password is stored
    /// hashed with its salt (see LoginManager.EncryptPassword).
    /// </summary>
    [DbTable]
    [DebuggerDisplay("User {Id} {LoginName}")]
    [DataExchangeRecord]
    public class User : IExchangeEntityData, INotifyPropertyChanged
    {

        /// <summary>
        /// Unique identifier for this type of entity
        /// </summary>
        public static readonly Guid EntitySignature = new Guid("E5A1F3C8-4B29-4D6E-8C07-1A9B2D3E4F51");

        #region Fields

        private Guid _id;
        private string _loginName;
        private string _loginId;
        private string _password;
        private Guid? _passwordSalt;
        private string _forename;
        private string _surname;
        private string _language;
        private bool _isActive;
        private DateTime? _lockTimestamp;
        private Guid? _profileId;
        private Guid? _siteId;
        private Guid? _facilityId;
        private int? _orderNumber;
        private string _email;
        private string _phone;
        private string _mobile;
        private string _fax;
        private int? _dobSelectionValue;
        /// <summary>
        /// Created and Modified are not nullable, so they hold DateTime.MinValue until set.
        /// </summary>
        private DateTime _created;
        private DateTime _modified;
        /// <summary>
        /// This is the navigation to the profile; unlike ProfileId it has no column or exchange
        /// attribute.
        /// </summary>
        private UserProfile _userProfile;
        /// <summary>
        /// These two hold editor-only values and are not mapped to any column.
        /// </summary>
        private string _enteredPassword;
        private string _passwordVerification;

        #endregion

        #region Database columns

        /// <summary>
        /// Database column <c>Id</c>
        /// </summary>
        [DbPrimaryKeyColumn]
        [DataExchangeColumn]
        public virtual Guid Id
        {
            get { return _id; }
            set
            {
                // Inside User, a two-argument Equals is the static object.Equals, which is
                // null-safe and boxes value types, so a Guid compares by value. Assigning the
                // current value returns before any notification.
                if (Equals(value, _id))
                {
                    return;
                }
                // Id drives Equals and GetHashCode, so a User held in a hash set or as a
                // dictionary key must not get a new Id while it is stored there.
                _id = value;
                // The event is raised after the field is set, so handlers that read Id see the new
                // value.
                OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Database column <c>LoginName</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string LoginName
        {
            get { return _loginName; }
            set
            {
                // Two nulls count as equal and strings compare by content, so setting null over
                // null, or an equal string, raises nothing.
                if (Equals(value, _loginName))
                {
                    return;
                }
                _loginName = value;
                // The name is passed as a literal and must match the property name for bindings to
                // refresh.
                OnPropertyChanged("LoginName");
            }
        }

        /// <summary>
        /// Database column <c>LoginId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string LoginId
        {
            get { return _loginId; }
            set
            {
                if (Equals(value, _loginId))
                {
                    return;
                }
                _loginId = value;
                OnPropertyChanged("LoginId");
            }
        }

        /// <summary>
        /// Database column <c>Password</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Password
        {
            get { return _password; }
            set
            {
                if (Equals(value, _password))
                {
                    return;
                }
                // Nothing here transforms the value; whatever is assigned is stored and announced
                // as it is.
                _password = value;
                OnPropertyChanged("Password");
            }
        }

        /// <summary>
        /// Database column <c>PasswordSalt</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual Guid? PasswordSalt
        {
            get { return _passwordSalt; }
            set
            {
                // For a Guid? both nulls box to null and count as equal, while any value against
                // null counts as a change.
                if (Equals(value, _passwordSalt))
                {
                    return;
                }
                _passwordSalt = value;
                OnPropertyChanged("PasswordSalt");
            }
        }

        /// <summary>
        /// Database column <c>Forename</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Forename
        {
            get { return _forename; }
            set
            {
                if (Equals(value, _forename))
                {
                    return;
                }
                _forename = value;
                OnPropertyChanged("Forename");
            }
        }

        /// <summary>
        /// Database column <c>Surname</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Surname
        {
            get { return _surname; }
            set
            {
                if (Equals(value, _surname))
                {
                    return;
                }
                _surname = value;
                OnPropertyChanged("Surname");
            }
        }

        /// <summary>
        /// Database column <c>Language</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Language
        {
            get { return _language; }
            set
            {
                if (Equals(value, _language))
                {
                    return;
                }
                _language = value;
                OnPropertyChanged("Language");
            }
        }

        /// <summary>
        /// Database column <c>IsActive</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual bool IsActive
        {
            get { return _isActive; }
            set
            {
                // Equal bools box to equal objects, so setting true over true raises nothing.
                if (Equals(value, _isActive))
                {
                    return;
                }
                _isActive = value;
                OnPropertyChanged("IsActive");
            }
        }

        /// <summary>
        /// Database column <c>LockTimestamp</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual DateTime? LockTimestamp
        {
            get { return _lockTimestamp; }
            set
            {
                // DateTime equality compares ticks only, so the same ticks with a different Kind
                // count as unchanged and raise nothing.
                if (Equals(value, _lockTimestamp))
                {
                    return;
                }
                _lockTimestamp = value;
                OnPropertyChanged("LockTimestamp");
            }
        }

        /// <summary>
        /// Database column <c>ProfileId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual Guid? ProfileId
        {
            get { return _profileId; }
            set
            {
                if (Equals(value, _profileId))
                {
                    return;
                }
                // ProfileId and UserProfile are set independently; nothing in this class keeps
                // them in step.
                _profileId = value;
                OnPropertyChanged("ProfileId");
            }
        }

        /// <summary>
        /// Database column <c>SiteId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual Guid? SiteId
        {
            get { return _siteId; }
            set
            {
                if (Equals(value, _siteId))
                {
                    return;
                }
                _siteId = value;
                OnPropertyChanged("SiteId");
            }
        }

        /// <summary>
        /// Database column <c>FacilityId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual Guid? FacilityId
        {
            get { return _facilityId; }
            set
            {
                if (Equals(value, _facilityId))
                {
                    return;
                }
                _facilityId = value;
                OnPropertyChanged("FacilityId");
            }
        }

        /// <summary>
        /// Database column <c>OrderNumber</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual int? OrderNumber
        {
            get { return _orderNumber; }
            set
            {
                // Null and 0 differ, so clearing OrderNumber from 0 to null raises a change.
                if (Equals(value, _orderNumber))
                {
                    return;
                }
                _orderNumber = value;
                OnPropertyChanged("OrderNumber");
            }
        }

        /// <summary>
        /// Database column <c>Email</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Email
        {
            get { return _email; }
            set
            {
                if (Equals(value, _email))
                {
                    return;
                }
                _email = value;
                OnPropertyChanged("Email");
            }
        }

        /// <summary>
        /// Database column <c>Phone</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Phone
        {
            get { return _phone; }
            set
            {
                if (Equals(value, _phone))
                {
                    return;
                }
                _phone = value;
                OnPropertyChanged("Phone");
            }
        }

        /// <summary>
        /// Database column <c>Mobile</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Mobile
        {
            get { return _mobile; }
            set
            {
                if (Equals(value, _mobile))
                {
                    return;
                }
                _mobile = value;
                OnPropertyChanged("Mobile");
            }
        }

        /// <summary>
        /// Database column <c>Fax</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Fax
        {
            get { return _fax; }
            set
            {
                if (Equals(value, _fax))
                {
                    return;
                }
                _fax = value;
                OnPropertyChanged("Fax");
            }
        }

        /// <summary>
        /// Database column <c>DobSelectionValue</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual int? DobSelectionValue
        {
            get { return _dobSelectionValue; }
            set
            {
                if (Equals(value, _dobSelectionValue))
                {
                    return;
                }
                _dobSelectionValue = value;
                OnPropertyChanged("DobSelectionValue");
            }
        }

        /// <summary>
        /// Database column <c>Created</c>
        /// </summary>
        [DbTimestampColumn(TimestampSetOption.OnInsert)]
        [DataExchangeColumn]
        public virtual DateTime Created
        {
            get { return _created; }
            set
            {
                if (Equals(value, _created))
                {
                    return;
                }
                _created = value;
                OnPropertyChanged("Created");
            }
        }

        /// <summary>
        /// Database column <c>Modified</c>
        /// </summary>
        [DbTimestampColumn(TimestampSetOption.OnUpdate)]
        [DataExchangeColumn]
        public virtual DateTime Modified
        {
            get { return _modified; }
            set
            {
                if (Equals(value, _modified))
                {
                    return;
                }
                _modified = value;
                OnPropertyChanged("Modified");
            }
        }

        /// <summary>
        /// The profile of the user
        /// </summary>
        public virtual UserProfile UserProfile
        {
            get { return _userProfile; }
            set
            {
                // When both sides are set, object.Equals calls the profile's own Equals, so a
                // different instance that compares equal is not stored and the old reference
                // stays.
                if (Equals(value, _userProfile))
                {
                    return;
                }
                _userProfile = value;
                OnPropertyChanged("UserProfile");
            }
        }

        /// <summary>
        /// The password as entered in the user editor; not stored
        /// </summary>
        public string EnteredPassword
        {
            get { return _enteredPassword; }
            set
            {
                // Unlike the column properties this one is not virtual, and it has no database or
                // exchange attribute.
                if (Equals(value, _enteredPassword))
                {
                    return;
                }
                _enteredPassword = value;
                OnPropertyChanged("EnteredPassword");
            }
        }

        /// <summary>
        /// The repetition of the entered password; not stored
        /// </summary>
        public string PasswordVerification
        {
            get { return _passwordVerification; }
            set
            {
                if (Equals(value, _passwordVerification))
                {
                    return;
                }
                // This is held apart from EnteredPassword; nothing in this class compares the two.
                _passwordVerification = value;
                OnPropertyChanged("PasswordVerification");
            }
        }

        #endregion

        #region Data exchange framework

        /// <summary>
        /// Gives the data exchange name-based access to the properties. An unknown name reads as
        /// null and a write to it is dropped.
        /// </summary>
        internal object this[string propertyName]
        {
            get
            {
                try
                {
                    // Only PropertyNotFoundException is swallowed; any other exception from
                    // NativePropertyHelper reaches the caller.
                    return NativePropertyHelper.GetPropertyValue(propertyName, this);
                }
                catch (PropertyNotFoundException)
                {
                }
                return null;
            }
            set
            {
                // SetValue takes its target by ref as an object, which needs an object variable
                // rather than this.
                object instance = this;
                try
                {
                    NativePropertyHelper.SetValue(propertyName, value, ref instance);
                }
                catch (PropertyNotFoundException)
                {
                }
            }
        }

        /// <summary>
        /// Returns the unique entity signature
        /// </summary>
        public Guid DataExchangeEntitySignature
        {
            // This is the same for every User, because it is taken from the static
            // EntitySignature.
            get { return EntitySignature; }
        }

        /// <summary>
        /// Creates the data exchange entity of this object; a given parent is added to it.
        /// </summary>
        public DataExchangeEntity GetDataExchangeEntity(string entityPrefix = null, DataExchangeEntity parent = null)
        {
            // The lambdas capture this, so the entity reads and writes this user's properties
            // through the indexer at the time of each call. Id, however, is passed with its value
            // at creation.
            var entity = new DataExchangeEntity(EntitySignature, Id, entityPrefix, name => this[name], (name, value) => { this[name] = value; });
            // Without a parent, the entity is returned with no parent attached.
            if (parent != null)
            {
                entity.Add(parent);
            }

            return entity;
        }

        /// <summary>
        /// Information about the load process of an entity loaded for data exchange
        /// </summary>
        public EntityLoadInformation LoadInformation { get; set; }

        #endregion

        #region Equals and Hashcode

        /// <summary>
        /// Two users are equal when their Ids are.
        /// </summary>
        public override bool Equals(object obj)
        {
            var user = obj as User;
            // Null or a non-User object gives false; two users with the same Id are equal even
            // when all other columns differ.
            return user != null && Id.Equals(user.Id);
        }

        /// <summary>
        /// Built from the Id, matching Equals.
        /// </summary>
        public override int GetHashCode()
        {
            // Only the runtime type and Id feed the hash, so users that are equal by Id and of the
            // same type hash alike.
            return GetType().GetHashCode() + Id.GetHashCode();
        }

        #endregion

        #region INotifyPropertyChanged implementation

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([Localizable(false)] string propertyName)
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            var handler = PropertyChanged;
            if (handler != null)
            {
                // The arguments carry only the property name; handlers read the new value from the
                // sender, which is this user.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
