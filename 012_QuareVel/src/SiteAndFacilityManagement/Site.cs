using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.InstrumentManagement;
using QuareVel.PatientManagement;
using QuareVel.Property;

namespace QuareVel.SiteAndFacilityManagement
{
    /// <summary>
    /// A site in the system
    /// </summary>
    [DebuggerDisplay("Name={Name}")]
    [DataExchangeRecord]
    public class Site : IExchangeEntityData
    {
        /// <summary>
        /// Exported and imported Site records are matched by this value, so it must stay constant.
        /// </summary>
        private static readonly Guid EntitySignature = new Guid("E08CECA1-3E2F-42FE-A6E8-5D32C6E9B285");

        /// <summary>
        /// ID column
        /// </summary>
        [DbPrimaryKeyColumn]
        [DataExchangeColumn("SiteId")]
        public virtual Guid Id { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string Name { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string Description { get; set; }

        /// <summary>
        /// Code
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string Code { get; set; }

        /// <summary>
        /// Clinic code
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string ClinicCode { get; set; }

        /// <summary>
        /// Address
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string Address { get; set; }

        /// <summary>
        /// Zip
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string Zip { get; set; }

        /// <summary>
        /// City
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string City { get; set; }

        /// <summary>
        /// Phone
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string Phone { get; set; }

        /// <summary>
        /// Fax
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string Fax { get; set; }

        /// <summary>
        /// Type
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [Localizable(false)]
        public virtual Guid? Type { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string Email { get; set; }

        /// <summary>
        /// Contact Person
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string ContactPerson { get; set; }

        /// <summary>
        /// Inactive date
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual DateTime? Inactive { get; set; }

        /// <summary>
        /// Created date
        /// </summary>
        [DbTimestampColumn(TimestampSetOption.OnInsert)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Modified date
        /// </summary>
        [DbTimestampColumn(TimestampSetOption.OnInsertAndUpdate)]
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// Related facilities
        /// </summary>
        [DbBackReferenceRelation("Id", "SiteId")]
        public virtual ObservableCollection<Facility> Facilities { get; set; }

        /// <summary>
        /// Location types
        /// </summary>
        public virtual ObservableCollection<LocationType> LocationTypes { get; set; }

        /// <summary>
        /// Related instruments
        /// </summary>
        public virtual ObservableCollection<Instrument> Instruments { get; set; }

        /// <summary>
        /// Related audiology test informations
        /// </summary>
        public virtual ObservableCollection<AudiologyTestInformation> AudiologyTestInformations { get; set; }

        /// <summary>
        /// Gives the data exchange name-based access to the properties. Reading an unknown name
        /// returns null, and writing one is silently ignored, so a misspelled column yields no
        /// error.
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
                // SetValue takes the target by ref, so the instance goes through an object local
                // first.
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
        /// For data exchange type
        /// </summary>
        public Guid DataExchangeEntitySignature
        {
            get
            {
                return EntitySignature;
            }
        }

        /// <summary>
        /// To get corresponding entity
        /// </summary>
        /// <param name="entityPrefix"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public DataExchangeEntity GetDataExchangeEntity(string entityPrefix = null, DataExchangeEntity parent = null)
        {
            // The entity reads and writes this site only through the name indexer, so unknown
            // column names read as null and their writes are dropped.
            return new DataExchangeEntity(EntitySignature, Id, entityPrefix, name => this[name], (name,value) => { this[name] = value; });
        }


        /// <summary>
        /// Entity load information
        /// </summary>
        public EntityLoadInformation LoadInformation { get; set; }

        /// <summary>
        /// Equal
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            var site = obj as Site;
            // Two sites are equal when their Ids match. Name, Code and every other field are
            // ignored.
            return site != null && Id.Equals(site.Id);
        }

        /// <summary>
        /// Hash code
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Built from Id only, matching Equals. The runtime type is left out, so subclasses
            // hash alike.
            return Id.GetHashCode();
        }

        /// <summary>
        /// To string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // For example, Name "North" with Code "N1" gives "North [N1]". With no Code, only the
            // Name is shown.
            var sb = new StringBuilder();
            // A null Name appends nothing, so a site with only a Code renders as " [N1]".
            sb.Append(Name);
            if (!string.IsNullOrEmpty(Code))
            {
                sb.AppendFormat(" [{0}]", Code);
            }

            return sb.ToString();
        }
    }
}
