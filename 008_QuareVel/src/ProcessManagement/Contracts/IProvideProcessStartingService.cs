namespace QuareVel.ProcessManagement.Contracts
{
    /// <summary>
    /// Callers that omit canRunOnlyOnce get false. C# compiles optional defaults into each call
    /// site, so changing the default only affects callers once they are recompiled.
    /// </summary>
    public interface IProvideProcessStartingService
    {
        /// <summary>
        /// Starts the process.
        /// </summary>
        /// <param name="path">The absolute path.</param>
        /// <param name="executable">The exeutable.</param>
        /// <param name="canRunOnlyOnce">if set to <c>true</c> the process can be started only once.</param>
        /// <returns></returns>
        bool StartProcess(string path, string executable, bool canRunOnlyOnce = false);
    }
}
