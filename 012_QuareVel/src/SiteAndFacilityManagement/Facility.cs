using System;
using System.Diagnostics;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.Property;
using System.Collections.ObjectModel;
using System.ComponentModel;
using QuareVel.PatientManagement;
using QuareVel.InstrumentManagement;

namespace QuareVel.SiteAndFacilityManagement
{
    /// <summary>
    /// A facility of a site in the system
    /// </summary>
    [DbTable]
    [DebuggerDisplay("Name={Name}")]
    [DataExchangeRecord]
    public class Facility : IExchangeEntityData
    {
        #region Database columns


        /// <summary>
        /// Unique identifier for this type of entity
        /// </summary>
        public static readonly Guid EntitySignature = new Guid("3C7E9A15-D28B-4F40-9E63-B5A1C4D70F82");


        /// <summary>
        /// Database column <c>Id</c>
        /// </summary>
        [DbPrimaryKeyColumn]
        [DataExchangeColumn]
        public virtual Guid Id { get; set; }

        /// <summary>
        /// Database column <c>SiteId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual Guid? SiteId { get; set; }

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
        /// Database column <c>Code</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Code { get; set; }

        /// <summary>
        /// Database column <c>ClinicCode</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string ClinicCode { get; set; }

        /// <summary>
        /// Database column <c>OrderNumber</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual int? OrderNumber { get; set; }

        /// <summary>
        /// Database column <c>Address</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Address { get; set; }

        /// <summary>
        /// Database column <c>Zip</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Zip { get; set; }

        /// <summary>
        /// Database column <c>City</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string City { get; set; }

        /// <summary>
        /// Database column <c>Phone</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Phone { get; set; }

        /// <summary>
        /// Database column <c>Fax</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Fax { get; set; }

        /// <summary>
        /// Database column <c>Email</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Email { get; set; }

        /// <summary>
        /// Database column <c>ContactPerson</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string ContactPerson { get; set; }

        /// <summary>
        /// Database column <c>Inactive</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual DateTime? Inactive { get; set; }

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
        /// The site of the facility
        /// </summary>
        public virtual Site Site { get; set; }

        /// <summary>
        /// The location types of the facility (none in a new one)
        /// </summary>
        public virtual ObservableCollection<LocationType> LocationTypes { get; set; } = new ObservableCollection<LocationType>();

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
                    return NativePropertyHelper.GetPropertyValue(propertyName, this);
                }
                catch (PropertyNotFoundException)
                {
                }
                return null;
            }
            set
            {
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
            get { return EntitySignature; }
        }

        /// <summary>
        /// Creates the data exchange entity of this object; a given parent is added to it.
        /// </summary>
        public DataExchangeEntity GetDataExchangeEntity(string entityPrefix = null, DataExchangeEntity parent = null)
        {
            var entity = new DataExchangeEntity(EntitySignature, Id, entityPrefix, name => this[name], (name, value) => { this[name] = value; });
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

        /// <summary>
        /// Two facilities are equal when their Ids are.
        /// </summary>
        public override bool Equals(object obj)
        {
            var facility = obj as Facility;
            return facility != null && Id.Equals(facility.Id);
        }

        /// <summary>
        /// Built from the Id, matching Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// The name, followed by the code in brackets when there is one
        /// </summary>
        public override string ToString()
        {
            return string.IsNullOrEmpty(Code) ? Name : string.Format("{0} [{1}]", Name, Code);
        }
    }
}
