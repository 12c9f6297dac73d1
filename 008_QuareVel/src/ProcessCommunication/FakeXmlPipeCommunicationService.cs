/*
 * Serializes each sent object to XML and keeps the text in XmlData, overwriting the previous
 * message, instead of writing to a pipe.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;
using QuareVel.ProcessCommunication.Contracts.Services;

namespace QuareVel.ProcessCommunication
{
	public class FakeXmlPipeCommunicationService : IProvidePipeCommuncationService
	{
		public string XmlData { get; private set; }

		public void Send<T>(T data) where T : class {
			var serializer = new XmlSerializer(typeof (T));
			using (var writer = new Utf8StringWriter()) {
				serializer.Serialize(writer, data);
				XmlData = writer.ToString();
			}
		}
		internal sealed class Utf8StringWriter : StringWriter
		{
			/// <summary>
			/// Makes the XML declaration name utf-8 instead of StringWriter's default UTF-16.
			/// </summary>
			public override Encoding Encoding => Encoding.UTF8;
		}
	}
}
