using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.Property;

namespace QuareVel.PatientManagement {
    /// <summary>
    /// The PatientRiskIndicator class represents the PatientRiskIndicator database table.
    /// </summary>    
    [DebuggerDisplay("{RiskIndicatorId}: {RiskIndicatorValue}")]
    [DataExchangeRecord(EntitySignature = "380A9F1E-66EF-4982-A4C3-2CDAD863E0DD")]
    [DataContract]
    public class PatientRiskIndicator {
        /// <summary>
        /// Must stay equal to the EntitySignature in the DataExchangeRecord attribute above, since
        /// both identify the same record type.
        /// </summary>
        private static readonly Guid EntitySignature = new Guid("380A9F1E-66EF-4982-A4C3-2CDAD863E0DD");

        #region Database columns


        /// <summary>
        /// Database column <c>PatientId</c>
        /// </summary>
        [DataExchangeColumn]
        [DataMember]
        public virtual Guid PatientId { get; set; }

        /// <summary>
        /// Database column <c>RiskIndicatorId</c>
        /// </summary>
        [DataExchangeColumn]
        [DataMember]
        public virtual Guid RiskIndicatorId { get; set; }

        /// <summary>
        /// Database column <c>RiskIndicatorValue</c>
        /// </summary>
        [DataExchangeColumn]
        [DataMember]
        public virtual short? RiskIndicatorValue { get; set; }

        /// <summary>
        /// Nicer way to work with the RiskIndicatorValue, which most of the time must be translated into the RiskIndicatorValueType (see Patient.cs)
        /// Updates the RiskIndicatorValue field.
        /// </summary>
        public RiskIndicatorValueType? EPatientRiskIndicatorValue {
            // A stored null stays null; any other short is cast to the enum without checking that
            // it is a defined member.
            get { return RiskIndicatorValue.HasValue ? (RiskIndicatorValueType) RiskIndicatorValue.Value : (RiskIndicatorValueType?) null; }
            // Writing null clears the column; the enum value is narrowed to short, so members
            // outside the short range would not survive.
            set { RiskIndicatorValue = value.HasValue ? (short) value.GetValueOrDefault() : (short?) null; }
        }

        /// <summary>
        /// Database column <c>Created</c>
        /// </summary>
        [DataExchangeColumn]
        [DataMember]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Database column <c>Modified</c>
        /// </summary>
        [DataExchangeColumn]
        [DataMember]
        public virtual DateTime Modified { get; set; }

        #endregion Database columns

        #region Navigation Properties

        /// <summary>
        /// Navigation property to related entity <see cref="Patient"/>.
        /// </summary>
        public virtual Patient Patient { get; set; }

        /// <summary>
        /// Navigation property to related entity <see cref="RiskIndicator"/>.
        /// </summary>
        public virtual RiskIndicator RiskIndicator { get; set; }

        #endregion Navigation Properties                

        #region Indexer

        /// <summary>
        /// Returns the database column value for the specified database column name.
        /// </summary>
        /// <param name="propertyName">The database column to retrieve the value for.</param>
        /// <returns>The database column value.</returns>
        internal object this[string propertyName] {
            // Unknown column names give null rather than an exception, so null can mean either a
            // missing column or a null value.
            get {
                try {
                    return NativePropertyHelper.GetPropertyValue(propertyName, this);
                } catch (PropertyNotFoundException) {
                    return null;
                }
            }
            // Assigning to an unknown column name is silently ignored.
            set {                
                // The helper takes the target by reference, so the instance is passed through a
                // local object variable.
                object target = this;
                try {
                    NativePropertyHelper.SetValue(propertyName, value, ref target);
                } catch (PropertyNotFoundException) {
                    // Do nothing
                }
            }
        }

        #endregion

        #region IDataExchangeEntity

        /// <summary>
        /// Returns the same fixed signature for every instance.
        /// </summary>
        public Guid DataExchangeEntitySignature {
            get { return EntitySignature; }
        }

        #endregion
    }

}
