using System;
using System.IO;
using System.Linq;
using System.Text;
using QuareVel.DataExchange;
using QuareVel.DataExchange.GDT;
using QuareVel.Encryption;
using QuareVel.SystemConfiguration;
using Xunit;

namespace QuareVel.Tests.DataExchange
{
    /// <summary>
    /// GDT (part 009): reading request files, writing result files.
    /// </summary>
    public class GdtTests
    {
        static GdtTests()
        {
            SystemConfigurationManager.Instance.SetLanguageSupport("en", "en");
            DataExchangeHelper.RegisterRegistrationSet(new DataExchangeRegistrationSet().AddRecordDescription(typeof(GdtExaminationRequest6302)));
        }

        /// <summary>
        /// GDT lines "LLLFFFFdata": LLL counts the whole line with CR LF.
        /// </summary>
        internal static MemoryStream GdtFile(params string[] fields)
        {
            var text = string.Concat(fields.Select(f => string.Format("{0:000}{1}\r\n", f.Length + 5, f)));
            return new MemoryStream(Encoding.GetEncoding(437).GetBytes(text));
        }

        [Fact]
        public void ReadsARequestIntoTokenSetsAndRequests()
        {
            GdtParser.Instance.Encoding = GdtConfigurationHelper.GetEncoding(GdtEncoding.Cp437);
            var tokenSets = GdtParser.Instance.Parse(GdtFile("80006302", "8100000158", "921802.10", "3000P-4711", "3101Müller", "3102Anna", "310324121980", "31102", "9999ignored"));

            var request = DataExchangeManager.Instance.FetchFromTokenSets<GdtExaminationRequest6302>(tokenSets).Single();
            Assert.Equal("P-4711", request.Patientennummer);
            Assert.Equal("Müller", request.Name);
            Assert.Equal(new DateTime(1980, 12, 24), request.Geburtsdatum);
            Assert.Equal(2, request.Geschlecht);
            Assert.Equal(new Guid(MD5Engine.GetMd5HashBinary("P-4711")), request.PatientId);
        }

        [Fact]
        public void RejectsARequestWhoseMandatoryLineHasABadLength()
        {
            var file = GdtFile("80006302", "921802.10", "3000P-4711", "3102Anna", "310324121980");
            var bad = new MemoryStream();
            var badLine = Encoding.ASCII.GetBytes("0993101Müller\r\n");
            file.CopyTo(bad);
            bad.Write(badLine, 0, badLine.Length);
            bad.Position = 0;

            var error = Assert.Throws<InvalidDataException>(() => GdtParser.Instance.Parse(bad));
            Assert.Contains("3101", error.Message);
        }
    }
}
