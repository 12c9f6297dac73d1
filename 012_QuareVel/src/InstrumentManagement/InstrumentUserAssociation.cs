/*
 * A serializable link between an instrument and a user, with a nullable IsOnInstrument flag. Both
 * serialization directions hand the whole object to SerializationHelper with
 * DataExchangeColumnAttribute as the type argument, so the two paths stay symmetric.
 */
using System;
using System.Runtime.Serialization;
using QuareVel.DataExchange.Description;
using QuareVel.Reflection;
using QuareVel.UserProfileManagement;

namespace QuareVel.InstrumentManagement
{
    [Serializable]
    public class InstrumentUserAssociation : ISerializable
    {
        [DataExchangeColumn]
        public virtual Guid? InstrumentId { get; set; }

        [DataExchangeColumn]
        public virtual Guid? UserId { get; set; }

        [DataExchangeColumn]
        public virtual bool? IsOnInstrument { get; set; }

        [DataExchangeColumn]
        public virtual Instrument Instrument { get; set; }

        [DataExchangeColumn]
        public virtual User User { get; set; }

        public InstrumentUserAssociation()
        {
        }

        /// <summary>
        /// This is the deserialization constructor that ISerializable requires, and it rebuilds the
        /// properties from the data GetObjectData wrote.
        /// </summary>
        public InstrumentUserAssociation(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.Create<DataExchangeColumnAttribute>(info, context, this);
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.Serialize<DataExchangeColumnAttribute>(info, context, this);
        }
    }
}
