using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using QuareVel.DatabaseUpdateManagement;
using QuareVel.Events;
using QuareVel.Logging;

namespace QuareVel.ResourceManager.Database
{
    /// <summary>
    /// Writes the translations of a language into the ResourceSets table, where the
    /// <see cref="DatabaseResourceManager"/> reads them: each entry of the resources stream (a
    /// resource name, e.g. the id of an access permission's name, and its text) becomes the row of
    /// that name and language, in the resource set of the row of that name stored already (the
    /// English one that the database updaters insert).
    /// </summary>
    public class DatabaseResourceTransformer : ITransformResources
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);

        /// <summary>
        /// Writes the entries of <paramref name="resourceStream"/> as the texts of <paramref name="language"/>;
        /// a text stored already is replaced.
        /// </summary>
        public void Transform(string language, Stream resourceStream, EventLog eventLog)
        {
            var database = new DatabaseUpdateManager();
            int count = 0;
            using (var reader = new ResourceReader(resourceStream))
            {
                foreach (DictionaryEntry entry in reader)
                {
                    var key = new Dictionary<string, object> { { "Culture", language }, { "ResourceName", (string)entry.Key } };
                    var text = new Dictionary<string, object> { { "ResourceText", entry.Value as string } };
                    if (database.DoesRowExist("ResourceSets", key, false))
                    {
                        database.UpdateRow("ResourceSets", text, key);
                    }
                    else
                    {
                        key.Add("ResourceSetName", database.GetValue("ResourceSets", "ResourceSetName", "ResourceName", entry.Key));
                        database.InsertRow("ResourceSets", key, text);
                    }
                    count++;
                }
            }

            Logger.Info("{0} resources of language {1} written to the database.", count, language);
        }
    }
}
