using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace QuareVel.Type1077.Channel
{
    /// <summary>
    /// Writes data contracts as JSON.
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// Returns the JSON text of a data contract.
        /// </summary>
        /// <typeparam name="T">The type of the data contract.</typeparam>
        /// <param name="value">The value.</param>
        /// <returns>The JSON text.</returns>
        public static string ToJson<T>(T value)
        {
            using (var stream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(stream, value);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }
}
