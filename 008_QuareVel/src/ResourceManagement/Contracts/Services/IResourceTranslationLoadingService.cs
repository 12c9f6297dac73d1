using System.Collections.Generic;

namespace QuareVel.ResourceManagement.Contracts.Services
{
    /// <summary>
    /// Provides resource translation loading capabilities.
    /// </summary>
    public interface IResourceTranslationLoadingService
    {
        /// <summary>
        /// Loads resources and translations.
        /// </summary>
        /// <param name="resourceSetName">Name of the resource set.</param>
        /// <param name="resourceName">Name of the resource.</param>
        /// <param name="cultureCodes">The culture codes.</param>
        /// <returns></returns>
        Dictionary<string, string> Load(string resourceSetName, string resourceName, string[] cultureCodes);
    }
}
