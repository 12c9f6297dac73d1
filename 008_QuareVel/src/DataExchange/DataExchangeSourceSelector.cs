/*
 * Identifies one data exchange by a non-empty Guid. It also carries the exchange's direction, a
 * name read on demand from a provider, and whether processing should continue with the details
 * phase. Equality and hashing depend on Id, so selectors with the same Id match in collections
 * whatever their name or flags.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// Data class transferring all informations needed for an data exchange operation
    /// </summary>
    [DebuggerDisplay("{Name}")]
    public class DataExchangeSourceSelector
    {
        /// <summary>
        /// Called on every read of Name, including by the debugger display, so the name reflects
        /// the provider's current value.
        /// </summary>
        private readonly Func<string> _nameProvider;

        public DataExchangeSourceSelector(Guid id, Func<string> nameProvider, DataExchangeType dataExchangeType = DataExchangeType.Export, bool isTestDetailsSelector = false)
        {
            // An empty Guid is rejected because equality rests entirely on Id.
            Contract.Requires<ArgumentNullException>(id != Guid.Empty);
            Contract.Requires<ArgumentNullException>(nameProvider != null);

            this.Id = id;
            this._nameProvider = nameProvider;
            this.DataExchangeType = dataExchangeType;
            // Sets only the starting value; ProcessOnDetails stays settable afterwards.
            this.ProcessOnDetails = isTestDetailsSelector;
        }

        /// <summary>
        /// Gets the identifier of the data exchange
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets the name of the data exchange
        /// </summary>
        public string Name { get { return _nameProvider(); } }

        /// <summary>
        /// Gets the associated type of the data exchange
        /// </summary>
        public DataExchangeType DataExchangeType { get; private set; }

        /// <summary>
        /// Gets or sets if the process that will execute this selector should continue with the 'OnDetails' phase
        /// </summary>
        public bool ProcessOnDetails { get; set; } 

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            var src = obj as DataExchangeSourceSelector;

            if(src != null)
            {
                // Name, DataExchangeType and ProcessOnDetails are ignored; a derived selector with
                // the same Id also compares equal, since the as cast accepts subclasses.
                return this.Id.Equals(src.Id);
            }
            
            return false;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// Returns a hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // Adds the hash of the runtime type to the hash of the Id, so two selectors get the
            // same hash when both their type and Id match.
            return GetType().GetHashCode() + this.Id.GetHashCode();
        }
    }
}
