/*
 * Records one import or export run: who started it, from which component and site, when it was
 * created and changed, a summary log, and the entities it moved. Entities join the list through
 * AddEntity, which creates the list on first use and skips entities whose ReferenceId is already
 * present. It links each added entity back to this transmission and refreshes the timestamps. It
 * returns the transmission so calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.Events;

namespace QuareVel.DataExchange
{
    public class DataExchangeTransmission
    {
        /// <summary>
        /// Guards only the first creation of DataExchangeEntities in AddEntity; the duplicate check
        /// and Add that follow run outside this lock.
        /// </summary>
        protected object EntityLocker = new object();

        /// <summary>
        /// Unique identifier of this <see cref="DataExchangeTransmission"/>
        /// </summary>
        public virtual Guid Id { get; set; }
        /// <summary>
        /// Unique identifier of this plugin entity
        /// </summary>
        public virtual Guid DataExchangePluginId { get; set; }

        /// <summary>
        /// Flag if this export or import
        /// </summary>
        public virtual short DataExchangeType { get; set; }

        /// <summary>
        /// Typed view over the stored short; the casts do no validation, so a stored number with no
        /// matching DataExchangeType member passes through unchanged.
        /// </summary>
        public virtual DataExchangeType EDataExchangeType
        {
            get { return (DataExchangeType)DataExchangeType; }
            set { DataExchangeType = (short)value; }
        }

        /// <summary>
        /// User Information of this operation
        /// </summary>
        public virtual string Information { get; set; }
        /// <summary>
        /// Reference to the QuareVel.Automaton.Component by which this <see cref="DataExchangeTransmission"/> was created
        /// </summary>
        public virtual Guid? ComponentId { get; set; }
        /// <summary>
        /// Reference to the entity of the component this transmission belongs to
        /// </summary>
        public virtual Guid? ComponentEntityReferenceId { get; set; }
        /// <summary>
        /// Id of the user logged in on creation time
        /// </summary>
        public virtual Guid UserId { get; set; }
        /// <summary>
        /// Creation date of this transmission
        /// </summary>
        public virtual DateTime Created { get; set; }
        /// <summary>
        /// Last modification date of this transmission
        /// </summary>
        public virtual DateTime? Modified { get; set; }
        /// <summary>
        /// Id of the <see cref="Site"/>, which this data was generated
        /// </summary>
        public Guid? SiteId { get; set; }
        /// <summary>
        /// Contains descriptive information about this operation
        /// </summary>
        public EventLog SummaryInformation { get; set; }
        /// <summary>
        /// List of entities which was imported or exported
        /// </summary>
        public virtual List<DataExchangeEntity> DataExchangeEntities { get; set; }

        /// <summary>
        /// Adds the entity unless an entity with the same reference id is already contained
        /// </summary>
        /// <returns>This transmission</returns>
        public DataExchangeTransmission AddEntity(DataExchangeEntity dataExchangeEntity)
        {
            // A null entity is ignored and the call still returns this for chaining.
            if (dataExchangeEntity == null)
                return this;

            // Checked again inside the lock so that two callers racing on a missing list do not
            // each create one and lose the other's list.
            if (DataExchangeEntities == null)
                lock (EntityLocker)
                    if (DataExchangeEntities == null)
                        DataExchangeEntities = new List<DataExchangeEntity>();

            // An entity whose ReferenceId is already present is skipped entirely: it is neither
            // updated nor linked, and Modified stays unchanged.
            if (!DataExchangeEntities.Any(e => e.ReferenceId == dataExchangeEntity.ReferenceId))
            {
                // Id is copied at add time; if Id is assigned after entities were added, they keep
                // the earlier value.
                dataExchangeEntity.DataExchangeTransmissionId = Id;
                dataExchangeEntity.DataExchangeTransmission = this;
                // The timestamps use local time through DateTime.Now.
                dataExchangeEntity.Created = DateTime.Now;
                dataExchangeEntity.Modified = DateTime.Now;
                DataExchangeEntities.Add(dataExchangeEntity);
                Modified = DateTime.Now;
            }

            return this;
        }
    }
}
