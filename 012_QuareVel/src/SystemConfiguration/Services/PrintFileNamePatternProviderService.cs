using QuareVel.SystemConfiguration.Model;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace QuareVel.SystemConfiguration.Services
{
    /// <summary>
    /// Provides the valid print file name pattern.
    /// </summary>
    public class PrintFileNamePatternProviderService : Contracts.IProvidePrintFileNamePatternService
    {
        private readonly string _printFileNamePattern;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintFileNamePatternProviderService"/> class.
        /// </summary>
        public PrintFileNamePatternProviderService()
        {
            var keywordAlternatives = new StringBuilder();
            var separator = "";
            foreach (var keyword in PrintFileNameKeyword.AllKeywords)
            {
                // Braces are regex metacharacters, so each one is escaped to make a keyword match
                // only its literal text.
                var pattern = keyword.Replace("{", "\\{").Replace("}", "\\}");
                keywordAlternatives.Append($"{separator}{pattern}");
                separator = "|";
            }

            var excludedCharacters = new StringBuilder();
            // Free text may hold neither braces nor characters that are invalid in file names, so
            // a brace can appear only inside a listed keyword.
            excludedCharacters.Append("\\{\\}");
            foreach (var item in Path.GetInvalidFileNameChars().ToList())
            {
                excludedCharacters.Append($"\\{item}");
            }

            // "{PatientGuid}_A" matches as one keyword followed by the free-text run "_A".
            _printFileNamePattern = $"({keywordAlternatives}|[^{excludedCharacters}]*)*";
        }

        /// <summary>
        /// Gets the pattern for providing a file name.
        /// </summary>
        public string GetPattern()
        {
            return _printFileNamePattern;
        }
    }
}
