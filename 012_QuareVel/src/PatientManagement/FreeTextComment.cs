using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using QuareVel.Annotations;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.Login;
using QuareVel.Property;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Domain entity to store additional text information
    /// </summary>
    [Serializable]
    [DbTable(HasHistory = true)]
    [DebuggerDisplay("Comment {Id} {Text}")]
    [DataExchangeRecord(DataExchangeSystem.Type1077Instrument, "FreeTextComment")]
    [DataContract]
    public class FreeTextComment : Comment, IExchangeEntityData, INotifyPropertyChanged, ICloneable
    {
        #region Fields

        private Guid _id;
        private Guid _referenceId;
        private string _baseText;
        private DateTime? _creationDate;
        private Guid? _userAccountId;
        private Patient _patient;
        private DateTime _created;
        private DateTime _modified;

        #endregion

        #region Properties
        /// <summary>
        /// Identifies the freetext comment in the database table; unique
        /// </summary>
        [DbPrimaryKeyColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual Guid Id
        {
            get { return _id; }
            set
            {
                // Every setter returns early on an equal value, so PropertyChanged fires only on a
                // real change.
                if (value.Equals(_id))
                {
                    return;
                }
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Identifies the related business objects; only the rule for business objects is mandatory, but this property is interpreted
        /// on an individal basis by the single business objects
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual Guid ReferenceId
        {
            get { return _referenceId; }
            set
            {
                if (value.Equals(_referenceId))
                {
                    return;
                }
                _referenceId = value;
                OnPropertyChanged("ReferenceId");
            }
        }

        /// <summary>
        /// Additional memo field for the ReferenceId object. If database size is critical to be stored
        /// please only use this field with a limited size e.g. 100 characters.
        /// </summary>
        [DbColumn(Name = "Text")]
        [DataExchangeColumn]
        [DataMember]
        public string BaseText
        {
            get { return _baseText; }
            set
            {
                // String == compares by value, so assigning equal text raises no event.
                if (value == _baseText)
                {
                    return;
                }
                _baseText = value;
                OnPropertyChanged("BaseText");
                // Text is a view of BaseText, so listeners of either name are told.
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Companion for the BaseText, the freetext comment "body". Non database property field
        /// </summary>
        public override string Text
        {
            // Text has no column of its own. BaseText is stored under the column name Text.
            get { return BaseText; }
            set { BaseText = value; }
        }

        /// <summary>
        /// (Optional) Date and time of the comment
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public override DateTime? CreationDate
        {
            get { return _creationDate; }
            set
            {
                // Nullable Equals treats two nulls as equal, so setting null again raises no
                // event.
                if (value.Equals(_creationDate))
                {
                    return;
                }
                _creationDate = value;
                OnPropertyChanged("CreationDate");
            }
        }

        /// <summary>
        /// Identifies the user account which has modified this object
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual Guid? UserAccountId
        {
            get { return _userAccountId; }
            set
            {
                if (value.Equals(_userAccountId))
                {
                    return;
                }
                _userAccountId = value;
                OnPropertyChanged("UserAccountId");
                // propagates to examiner
                OnPropertyChanged("Examiner");
            }
        }

        /// <summary>
        /// Resolves user account name by user account id
        /// </summary>
        public override string Examiner
        {
            get
            {
                // Resolved on every read and never stored. It is empty when there is no user id,
                // no login verifier or no matching user.
                if (UserAccountId.HasValue &&
                    LoginManager.Instance.LoginVerifier != null)
                {
                    var userData = LoginManager.Instance.LoginVerifier.GetUserInformation(UserAccountId.Value);
                    if (userData != null)
                    {
                        return userData.LoginName;
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Date and time of creation
        /// </summary>
        [DbTimestampColumn(TimestampSetOption.OnInsert)]
        [DataExchangeColumn]
        [DataMember]
        public virtual DateTime Created
        {
            get { return _created; }
            set
            {
                if (value.Equals(_created))
                {
                    return;
                }
                _created = value;
                OnPropertyChanged("Created");
            }
        }

        /// <summary>
        /// Date and time of last modification
        /// </summary>
        [DbTimestampColumn(TimestampSetOption.OnUpdate)]
        [DataExchangeColumn]
        [DataMember]
        public virtual DateTime Modified
        {
            // GetChangedFreeTextComments compares this stamp with the last export time to pick
            // comments for export again.
            get { return _modified; }
            set
            {
                if (value.Equals(_modified))
                {
                    return;
                }
                _modified = value;
                OnPropertyChanged("Modified");
            }
        }

        /// <summary>
        /// Accesses properties by name. Used for DataExchange
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        internal object this[string propertyName]
        {
            get
            {
                try
                {
                    // An unknown property name reads as null instead of throwing.
                    return NativePropertyHelper.GetPropertyValue(propertyName, this);
                }
                catch (PropertyNotFoundException)
                {
                }
                return null;
            }
            set
            {
                var instance = (object)this;
                try
                {
                    // A write to an unknown property name is dropped without error.
                    NativePropertyHelper.SetValue(propertyName, value, ref instance);
                }
                catch (PropertyNotFoundException)
                {
                }
            }
        }

        /// <summary>
        /// Related <see cref="Patient"/> to which this comment is assigned
        /// </summary>
        public virtual Patient Patient
        {
            get { return _patient; }
            set
            {
                if (Equals(value, _patient))
                {
                    return;
                }
                _patient = value;
                OnPropertyChanged("Patient");
            }
        }
        #endregion

        #region Data exchange framework

        /// <summary>
        /// Returns the unique entity signature from IDataExchangeSerializable
        /// </summary>
        public Guid DataExchangeEntitySignature => EntitySignature;

        /// <summary>
        /// Serializes the entity into a data exchange entity
        /// </summary>
        /// <param name="entityPrefix">optional prefix for the entity (they can be nested using the parent argument</param>
        /// <param name="parent">a parent entity if a nested entity should be created as it can be the case
        /// for entities which are very dependent to each other</param>
        /// <returns></returns>
        public DataExchangeEntity GetDataExchangeEntity(string entityPrefix = null, DataExchangeEntity parent = null)
        {
            // Values are read and written through the indexer only when the exchange entity asks,
            // so they reflect the comment at that moment.
            return new DataExchangeEntity(
                                            EntitySignature,
                                            Id,
                                            entityPrefix,
                                            name => this[name],
                                            (name, value) => this[name] = value);
        }

        /// <summary>
        /// Entities which are loaded for data exchange contain some information about the load process.
        /// This information is stored in this property
        /// </summary>
        public EntityLoadInformation LoadInformation { get; set; }
        #endregion

        #region Equals and Hashcode

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            var freeTextComment = (obj as FreeTextComment);
            if (freeTextComment != null)
            {
                // Only Id, ReferenceId, CreationDate and BaseText count. Two instances that differ
                // only in Modified, Created, UserAccountId or Patient compare equal.
                if (Id.Equals(freeTextComment.Id) &&
                    ReferenceId.Equals(freeTextComment.ReferenceId) &&
                    Equals(CreationDate, freeTextComment.CreationDate) &&
                    Equals(BaseText, freeTextComment.BaseText))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes the same four fields as Equals plus the runtime type. All four have setters,
            // so changing one after the object is used as a hash set member or dictionary key
            // makes it unfindable there.
            return GetType().GetHashCode()
                + 7 * Id.GetHashCode()
                + 13 * ReferenceId.GetHashCode()
                + 17 * (CreationDate.HasValue ? CreationDate.GetHashCode() : 0)
                + 23 * (BaseText == null ? 0 : BaseText.GetHashCode());
        }
        #endregion

        /// <summary>
        /// Unique identifier for this type of Entity
        /// </summary>
        public static readonly Guid EntitySignature = new Guid("DB0AB3A4-402A-4BB8-830E-28D0AAA2FBD1");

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
            // The local copy keeps an unsubscribe between the null check and the call from
            // invoking null.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        /// <summary>
        /// Cloning of a FreeTextComment object
        /// </summary>
        /// <returns></returns>
        [System.Diagnostics.Contracts.Pure]
        public object Clone()
        {
            Contract.Ensures(Contract.Result<object>() != null);
            // The copy is shallow. Patient and LoadInformation are shared, and the PropertyChanged
            // subscribers are copied along with the delegate field.
            var clone = MemberwiseClone();
            return clone;
        }
    }
}
