/*
 * Derives the names of two named mutexes from a channel signature, one for the port and one for
 * requests, each a fixed prefix followed by the signature, and defines three request levels from
 * Low to High.
 */
using System.Threading;
using QuareVel.Communication;
using QuareVel.DeviceCommunication.Channel;

namespace QuareVel.DeviceCommunication
{
	internal static class CommunicationScopeManager
	{
		private enum RequestLevel
		{
			Low,
			Medium,
			High
		}

		private static bool Request(ICommunicationChannel channel, RequestLevel level) {
			return false;
		}

		private static string GetMutexName(string channelSignature) {
			return string.Format("MiraPort_{0}", channelSignature);
		}

		private static string GetMutexRequestName(string channelSignature) {
			return string.Format("MiraRequest_{0}", channelSignature);
		}

		private static Mutex CreateMutex(string portName, string requestName) {
			return null;
		}
	}
}
