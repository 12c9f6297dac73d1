using System;
using System.Collections.Generic;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.DataExchange.Description;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Domain entity of a nursery (Pflegestufe)
    /// </summary>
    public class NurseryType
    {
        #region Properties

        /// <summary>
        /// Globally unique id of a NurseryType
        /// </summary>
        [DbPrimaryKeyColumn]
        [DataExchangeColumn]
        public virtual Guid Id { get; set; }

        /// <summary>
        /// Name of the nursery type
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Name { get; set; }

        /// <summary>
        /// Unique code
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual string Code { get; set; }

        /// <summary>
        /// Sort order
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual int? OrderNumber { get; set; }

        /// <summary>
        /// Indicates whether the nursery type is active
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual bool? IsActive { get; set; }

        /// <summary>
        /// Date and time of creation
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Date and time of last modification
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// Patients with this kind of nursery type; relation to Patient
        /// </summary>
        public virtual ICollection<Patient> Patients { get; set; }

        #endregion Properties
    }
}
