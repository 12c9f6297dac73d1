using System.Collections;
using System.Resources;

namespace QuareVel.ResourceManager
{
    /// <summary>
    /// Represents a custom resource set.
    /// </summary>
    /// <seealso cref="ResourceSet" />
    public class CustomResourceSet : ResourceSet
    {
        /// <summary>
        /// Gets the table.
        /// </summary>
        public new Hashtable Table
        {
            get
            {
                // Re-declared with new to make the protected base table public. Through a
                // reference typed as ResourceSet, the protected member is still what applies.
                return base.Table;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomResourceSet" /> class.
        /// </summary>
        /// <param name="resourceReader">The resource reader.</param>
        public CustomResourceSet(IResourceReader resourceReader) :
            base(resourceReader)
        {
        }

        /// <summary>
        /// Creates an instance of the System.Resources.IResourceReader
        /// implementation that the current System.Resources.ResourceSet uses to read
        /// resources.
        /// </summary>
        /// <returns>
        ///   <see cref="IResourceReader" />.
        /// </returns>
        public virtual IResourceReader CreateDefaultReader()
        {
            // Creates the type reported by GetDefaultReader through its public parameterless
            // constructor. The cast throws InvalidCastException if that type is not an
            // IResourceReader.
            return (IResourceReader)System.Activator.CreateInstance(GetDefaultReader());
        }

        /// <summary>
        /// Creates an instance of the System.Resources.IResourceWriter
        /// implementation that the current System.Resources.ResourceSet uses to write
        /// resources.
        /// </summary>
        /// <returns>
        ///   <see cref="IResourceWriter"/>.
        /// </returns>
        public virtual IResourceWriter CreateDefaultWriter()
        {
            // Same rule as for the reader: a parameterless constructor is required, and the
            // created type must implement IResourceWriter.
            return (IResourceWriter)System.Activator.CreateInstance(GetDefaultWriter());
        }

        /// <summary>
        /// Adds the resource to the internal resource set table.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public virtual void Add(string key, object value)
        {
            // Hashtable.Add throws ArgumentException for a key already present and
            // ArgumentNullException for a null key. A null value is allowed.
            base.Table.Add(key, value);
        }
    }
}
