using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using QuareVel.Logging;
using QuareVel.ResourceManager.PersistenceLayer;

namespace QuareVel.ResourceManager.Database
{
    /// <summary>
    /// A resource manager over the translations stored in the database (table ResourceTranslation):
    /// the texts of one resource set, or of all sets for an empty base name. The translations are
    /// read once, at the first request.
    /// </summary>
    public class DatabaseResourceManager : System.Resources.ResourceManager
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);

        private readonly string _resourceSetName;
        private List<ResourceTranslation> _translations;

        public DatabaseResourceManager(string resourceSetName)
        {
            _resourceSetName = resourceSetName;
        }

        public override object GetObject(string name, CultureInfo culture)
        {
            return GetString(name, culture);
        }

        /// <summary>
        /// Gets the text of the resource in the culture (e.g. "de-DE"); <c>null</c> if there is none.
        /// </summary>
        public override string GetString(string name, CultureInfo culture)
        {
            string cultureName = (culture ?? CultureInfo.CurrentUICulture).Name;
            return Translations.FirstOrDefault(t => t.ResourceName == name && string.Equals(t.Culture ?? string.Empty, cultureName, System.StringComparison.OrdinalIgnoreCase))?.ResourceText;
        }

        private List<ResourceTranslation> Translations
        {
            get
            {
                if (_translations == null)
                {
                    try
                    {
                        using (var context = ResourceContext.Create())
                        {
                            _translations = context.ResourceTranslations.ToList()
                                .Where(t => string.IsNullOrEmpty(_resourceSetName) || t.ResourceSetName == _resourceSetName)
                                .ToList();
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Logger.Error(ex, "The translations of resource set [{0}] can't be read.", _resourceSetName);
                        _translations = new List<ResourceTranslation>();
                    }
                }
                return _translations;
            }
        }
    }
}
