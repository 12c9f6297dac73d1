/*
 * StartProcess ignores its arguments and returns true without launching any process.
 */
using QuareVel.ProcessManagement.Contracts;

namespace QuareVel.ProcessManagement
{
	public class FakeProcessingStartService : IProvideProcessStartingService
	{
		public bool StartProcess(string path, string executable, bool canRunOnlyOnce = false) {
			return true;
		}
	}
}
