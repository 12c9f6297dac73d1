using System;
using System.Diagnostics.Contracts;
using System.IO.Pipes;
using System.Xml.Serialization;
using QuareVel.Logging;
using QuareVel.ProcessCommunication.Contracts.Services;

namespace QuareVel.ProcessCommunication
{
	public class XmlNamedPipeCommunicationService : IProvidePipeCommuncationService
	{
		private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

		private readonly string _pipename;

		public XmlNamedPipeCommunicationService(string pipename) {
			Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(pipename));
			_pipename = pipename;
		}

		public void Send<T>(T data) where T : class {
			Contract.Requires<ArgumentNullException>(data != null);
			NamedPipeClientStream pipe = null;

			try {
				// Write-only client on the local machine ("."). The receiving program must already
				// host the server end of this pipe.
				pipe = new NamedPipeClientStream(".", _pipename, PipeDirection.Out, PipeOptions.None);
				var serializer = new XmlSerializer(typeof(T));
				// Waits at most 15000 ms (15 s) for the server; a timeout throws, is logged and is
				// rethrown.
				pipe.Connect(15000);
				serializer.Serialize(pipe, data);
				// Blocks until the reader has taken everything, so the dispose below does not cut
				// the message short; where the platform can't wait (Mono), a written message counts
				// as sent.
				try { pipe.WaitForPipeDrain(); } catch (PlatformNotSupportedException) { }
			}
			catch (System.Exception e) {
				Logger.Error(e, "Failure while sending out data over named pipe");
				throw;
			}
			finally {
				pipe?.Dispose();
			}
		}
	}
}
