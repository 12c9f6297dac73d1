using System;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using System.Xml.Schema;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// Loads the XML documents and schemas that assemblies embed, and validates documents against
    /// a schema.
    /// </summary>
    public class XmlHelper
    {
        #region Methods

        /// <summary>
        /// Gets the root element of the embedded XML document <paramref name="resourceName"/>
        /// (namespace and folder path of the file, e.g. "QuareVel.DataExchange.GDT.GdtDataExchangeMap.xml"),
        /// or null when the assembly holds no such resource. The name is matched ignoring case, as
        /// the parts spell some namespaces differently from their folders (Pta, PTA).
        /// </summary>
        public static XElement GetResourceEmbeddedDocument(Assembly assembly, string resourceName)
        {
            Contract.Requires<ArgumentNullException>(assembly != null);
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(resourceName));

            using (var stream = GetResourceStream(assembly, resourceName))
            {
                return stream == null ? null : XDocument.Load(stream).Root;
            }
        }

        /// <summary>
        /// Gets the embedded XML schema <paramref name="resourceName"/> (matched ignoring case), or
        /// null when the assembly holds no such resource.
        /// </summary>
        public static XmlSchema GetResourceEmbeddedSchema(Assembly assembly, string resourceName)
        {
            Contract.Requires<ArgumentNullException>(assembly != null);
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(resourceName));

            using (var stream = GetResourceStream(assembly, resourceName))
            {
                return stream == null ? null : XmlSchema.Read(stream, null);
            }
        }

        /// <summary>
        /// Validates the XML file <paramref name="fileName"/> against <paramref name="xsdSchema"/>.
        /// </summary>
        /// <param name="fileName">The file to validate.</param>
        /// <param name="xsdSchema">The schema.</param>
        /// <param name="message">The validation messages, one a line; empty when the document is valid.</param>
        /// <returns><c>true</c> if the document is valid, otherwise <c>false</c>.</returns>
        public bool IsXmlDocumentValid(string fileName, XmlSchema xsdSchema, out string message)
        {
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(fileName));

            return IsXmlDocumentValid(XDocument.Load(fileName), xsdSchema, out message);
        }

        /// <summary>
        /// Validates <paramref name="document"/> against <paramref name="xsdSchema"/>.
        /// </summary>
        /// <param name="document">The document to validate.</param>
        /// <param name="xsdSchema">The schema.</param>
        /// <param name="message">The validation messages, one a line; empty when the document is valid.</param>
        /// <returns><c>true</c> if the document is valid, otherwise <c>false</c>.</returns>
        public bool IsXmlDocumentValid(XDocument document, XmlSchema xsdSchema, out string message)
        {
            Contract.Requires<ArgumentNullException>(document != null);
            Contract.Requires<ArgumentNullException>(xsdSchema != null);

            var schemas = new XmlSchemaSet();
            schemas.Add(xsdSchema);

            var messages = new StringBuilder();
            document.Validate(schemas, (sender, e) => messages.AppendLine(e.Message));
            message = messages.ToString();

            return message.Length == 0;
        }

        private static System.IO.Stream GetResourceStream(Assembly assembly, string resourceName)
        {
            var name = assembly.GetManifestResourceNames().FirstOrDefault(n => string.Equals(n, resourceName, StringComparison.OrdinalIgnoreCase));
            return name == null ? null : assembly.GetManifestResourceStream(name);
        }

        #endregion
    }
}
