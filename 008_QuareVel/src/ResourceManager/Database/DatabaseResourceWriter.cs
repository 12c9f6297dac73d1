using QuareVel.Exception;
using System;
using System.Collections;
using System.Globalization;
using System.Resources;

namespace QuareVel.ResourceManager.Database
{
    /// <summary>
    /// Represents a database resource writer.
    /// </summary>
    /// <seealso cref="IResourceWriter" />
    public class DatabaseResourceWriter : IResourceWriter
    {
        /// <summary>
        /// Defines the resource list.
        /// </summary>
        private readonly SortedList resourceList;

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseResourceWriter" /> class.
        /// </summary>
        public DatabaseResourceWriter()
        {
            // SortedList orders keys with Comparer.Default, which compares strings by the current
            // culture. Listing order can therefore differ between cultures.
            resourceList = new SortedList();
        }

        /// <summary>
        /// Calls <see cref="Dispose()"/>.
        /// </summary>
        public void Close()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases the resources held by this writer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
            }
        }

        /// <summary>
        /// Adds a named resource of any type to the list of resources to be written to the output file.
        /// </summary>
        /// <param name="name">The name of the resource to add.</param>
        /// <param name="value">The value of the resource.</param>
        public void AddResource(string name, object value)
        {
            if (name == null)
            {
                // Formatting with no arguments returns the text unchanged, so the message is just
                // the parameter name.
                throw ExceptionFactory.Instance.CreateException<ArgumentNullException>(string.Format(CultureInfo.InvariantCulture, "name", new object[0]));
            }
            if (resourceList == null)
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(string.Format(CultureInfo.InvariantCulture, "No resource list available.", new object[0]));
            }
            // SortedList.Add throws ArgumentException for a duplicate name, so each name can be
            // added only once. A null value is stored as is.
            resourceList.Add(name, value);
        }

        /// <summary>
        /// Adds a named string value to the list of resources to be written to the output file.
        /// </summary>
        /// <param name="name">The name of the resource to add.</param>
        /// <param name="value">The value of the resource as a string.</param>
        public void AddResource(string name, string value)
        {
            // The cast picks the object overload. Without it this call would resolve to itself and
            // recurse.
            AddResource(name, (object)value);
        }

        /// <summary>
        /// Adds a named byte array to the list of resources to be written to the output file.
        /// </summary>
        /// <param name="name">The name of the resource to add.</param>
        /// <param name="value">The value of the resource as a byte array.</param>
        public void AddResource(string name, byte[] value)
        {
            // The cast to object routes the array to the general overload, for the same reason as
            // the string overload.
            AddResource(name, (object)value);
        }

        /// <summary>
        /// Causes resources to be written to the output stream in the appropriate format.
        /// </summary>
        public void Generate()
        {
        }
    }
}
