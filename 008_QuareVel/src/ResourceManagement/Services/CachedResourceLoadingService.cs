using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;

using QuareVel.Logging;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.ResourceManager;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.SystemConfiguration.Contracts.Services;

namespace QuareVel.ResourceManagement.Services
{
    /// <summary>
    /// Serves translated texts from an in-memory snapshot of all translations, falling back to the
    /// system language and then to English.
    /// </summary>
    public class CachedResourceLoadingService : IResourceTranslationLoadingService
    {
        #region Private types
        /// <summary>
        /// Equality comes from Tuple, so keys compare by value and ordinally, including case.
        /// </summary>
        internal class CacheKey : Tuple<string, string, string>
        {
            public CacheKey(string resourceSetName, string resourceName, string cultureCode) : base(resourceSetName, resourceName, cultureCode) { }
        }
        #endregion Private types

        #region Private fields
        /// <summary>
        /// Holds the logger instance for this class
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);

        /// <summary>
        /// Is the resource cache reloaded at next request?
        /// </summary>
        private bool _reloadCache;

        private readonly IResourceContext _resourceContext;

        /// <summary>
        /// The service to access system configuration.
        /// </summary>
        private readonly ICommonSystemConfigurationService _systemConfigurationService;

        /// <summary>
        /// A dictionary-based in-memory cache for fast access.
        /// </summary>
        /// <remarks>Must be accessed only with _cacheLocker being held.</remarks>
        private Dictionary<CacheKey, ResourceTranslation> _cache;

        /// <summary>
        /// Lock object for _cache.
        /// </summary>
        private readonly object _cacheLocker;

        /// <summary>
        /// Caches the current system language setting to accelerate translation.
        /// </summary>
        private string _cachedSystemLanguageCode;

        /// <summary>
        /// The fallback language code for the BRANODEX application.
        /// </summary>
        private const string FallbackLanguageCode = "en";
        #endregion Private fields

        #region Constructor
        public CachedResourceLoadingService(IResourceContext resourceContext, ICommonSystemConfigurationService systemConfigurationService)
        {
            Contract.Requires<System.ArgumentNullException>(resourceContext != null);
            Contract.Requires<System.ArgumentNullException>(systemConfigurationService != null);

            _cacheLocker = new Object();
            _resourceContext = resourceContext;
            _systemConfigurationService = systemConfigurationService;

            // Ensure that the cache is reloaded at next request
            _reloadCache = true;
        }
        #endregion Constructor

        #region Public methods
        /// <summary>
        /// Loads the resource text for all requested cultures and returns it as a dictionary mapping cultures to resource texts.
        /// </summary>
        /// <remarks>If a culture does not exist in the underlying resource context, a fallback mechanism is used.</remarks>
        public Dictionary<string, string> Load(string resourceSetName, string resourceName, string[] cultureCodes)
        {
            try
            {
                // Reload the cache if required
                if (_reloadCache)
                {
                    LoadCache();
                }

                // Get resources for requested cultures
                Dictionary<string, string> resourceText = GetResourceTextOrSystemDefaultResourceText(resourceSetName, resourceName, cultureCodes);

                // Set reloadCache to false
                _reloadCache = false;

                return resourceText;
            }
            catch (System.Exception ex)
            {
                // A null cultureCodes array makes this logging call throw and hides the original
                // exception.
                Logger.Error(ex, "Failure while loading resource text for component ID {0} - resource name {1} - cultures {2}", resourceSetName, resourceName, String.Join(" - ", cultureCodes));
                throw;
            }
        }

        public void ResetCache()
        {
            // Only marks the cache as stale; the reload happens on the next Load call.
            _reloadCache = true;
        }
        #endregion Public methods

        #region Private methods
        /// <summary>
        /// Gets the resource text or system default resource text.
        /// </summary>
        /// <remarks>Uses a 3-level fallback mechanism: requested culture, system language, fallback language.</remarks>
        private Dictionary<string, string> GetResourceTextOrSystemDefaultResourceText(string resourceSetName, string resourceName, string[] cultureCodes)
        {
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(resourceSetName));
            // Both checks test resourceSetName; resourceName is not checked here.
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(resourceSetName));
            Contract.Requires<ArgumentNullException>(cultureCodes != null && cultureCodes.Length > 0);

            var result = new Dictionary<string, string>();
            foreach (string cultureCode in cultureCodes)
            {
                // Get translation for key
                ResourceTranslation resourceTranslation = QueryCache(resourceSetName, resourceName, cultureCode);

                //check if a translation for the requested culture is missing
                if (string.IsNullOrEmpty(resourceTranslation?.ResourceText))
                {
                    // If we are here, this means there is no resource translation available for requested culture for key.           
                    if (string.IsNullOrEmpty(resourceTranslation?.ResourceText))
                    {
                        // If we are here, this means no resource translation. 
                        // Try and get the system default culture/language for resource translation for key.
                        resourceTranslation = QueryCache(resourceSetName, resourceName, _cachedSystemLanguageCode);

                        //Skip fallback check if user sets system language as default culture
                        if (string.CompareOrdinal(_cachedSystemLanguageCode, FallbackLanguageCode) != 0)
                        {
                            // If we are here, this is means system default culture/language is not resource translation for key.                            
                            if (string.IsNullOrEmpty(resourceTranslation?.ResourceText))
                            {
                                // If we are here, this means no system default culture/language. 
                                // Resort to using fallback resource translation (en) for key.
                                resourceTranslation = QueryCache(resourceSetName, resourceName, FallbackLanguageCode);
                            }
                        }
                    }
                }

                // Set the text translation for key and culture
                string clientText = resourceTranslation?.ResourceText;
                // A culture with no text at any level is omitted from the result rather than
                // mapped to null or empty.
                if (!string.IsNullOrEmpty(clientText))
                {
                    result[cultureCode] = clientText;
                }
            }
            return result;
        }

        private static CacheKey GenerateCacheKey(string resourceSetName, string resourceName, string cultureCode)
        {
            return new CacheKey(resourceSetName, resourceName, cultureCode);
        }

        private ResourceTranslation QueryCache(string resourceSetName, string resourceName, string cultureCode)
        {
            ResourceTranslation res;
            // Reads _cache outside the lock, and after a failed reload _cache is null, so the next
            // call to Load must reload before this is reached.
            _cache.TryGetValue(GenerateCacheKey(resourceSetName, resourceName, cultureCode), out res);
            return res;
        }

        /// <summary>
        /// Safely loads _cache from the database.
        /// </summary>
        private void LoadCache()
        {
            try
            {
                lock (_cacheLocker)
                {
                    // Get all translations from the database
                    var storedResourceTranslations = _resourceContext.ResourceTranslations.ToList();
                    var cache = new Dictionary<CacheKey, ResourceTranslation>();

                    foreach (var resourceTranslation in storedResourceTranslations)
                    {
                        var key = GenerateCacheKey(resourceTranslation.ResourceSetName, resourceTranslation.ResourceName, resourceTranslation.Culture);
                        ResourceTranslation existing;
                        // Duplicate keys keep the first row read; later rows are only logged.
                        if (cache.TryGetValue(key, out existing))
                        {
                            // This should never happen with properly designed constraints, but due to previous lack of proper constraints
                            // it is possible that a misconfiguration is in the DB but not necessarily in memory.
                            // To prevent this in memory, we report the error but carry on.
                            Logger.Warning("Duplicate cache keys for resource translations with IDs {0} and {1} ({2}/{3}/{4}).", resourceTranslation.ResourceId, existing.ResourceId, resourceTranslation.ResourceSetName, resourceTranslation.ResourceName, resourceTranslation.Culture);
                            if (String.CompareOrdinal(resourceTranslation.ResourceText, existing.ResourceText) != 0)
                            {
                                Logger.Warning(" with different texts: '{0}' vs. '{1}').", resourceTranslation.ResourceText, existing.ResourceText);
                            }
                        }
                        else
                        {
                            cache[key] = resourceTranslation;
                        }
                    }

                    // The new dictionary is swapped in whole, so readers see either the old or the
                    // new snapshot, never a partial one.
                    _cache = cache;
                    // The system language is captured with the snapshot, so a changed setting
                    // takes effect only after ResetCache.
                    _cachedSystemLanguageCode = _systemConfigurationService.SystemLanguage;
                }

                _reloadCache = false;
            }
            catch (System.Exception)
            {
                // Nulling the cache on failure while the flag stays true makes every call retry
                // the reload.
                _cache = null;
                throw;
            }
        }
        #endregion Private methods
    }
}
