/*
 * Looks up a child element or attribute by name but never returns null: when none exists, a new
 * empty node is returned that is not attached to the container.
 */
using System;
using System.Diagnostics.Contracts;
using System.Xml.Linq;

namespace QuareVel.Extensions
{
    public static class XmlExtensions
    {
        public static XElement SafeElement(this XContainer container, XName name)
        {
            Contract.Requires<ArgumentNullException>(
                container != null);
            Contract.Requires<ArgumentNullException>(
                name != null);

            // Element returns only the first matching child; a substitute has no content, so its
            // Value reads as an empty string.
            return container.Element(name) ?? new XElement(name);
        }

        public static XAttribute SafeAttribute(this XElement element, XName name)
        {
            Contract.Requires<ArgumentNullException>(
                element != null);
            Contract.Requires<ArgumentNullException>(
                name != null);

            // Changing a substitute attribute does not affect element, because it is never added
            // to it.
            return element.Attribute(name) ?? new XAttribute(name, string.Empty);
        }
    }
}
