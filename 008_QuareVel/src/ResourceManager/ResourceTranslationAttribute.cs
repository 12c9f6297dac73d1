using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;

namespace QuareVel.ResourceManager
{
    /// <summary>
    /// Represents a resource translation attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ResourceTranslationAttribute : Attribute
    {
        /// <summary>
        /// Gets the name of the resource.
        /// </summary>
        /// <value>The name of the resource.</value>
        public string ResourceName { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceTranslationAttribute"/> class.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        public ResourceTranslationAttribute([Localizable(false)] string resourceName)
        {
            // Both null and empty names are refused, each with ArgumentNullException. The
            // attribute usage allows one per property, and overriding properties inherit it.
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(resourceName), "!String.IsNullOrEmpty(resourceName)");

            ResourceName = resourceName;
        }
    }
}
