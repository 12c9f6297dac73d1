using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Mira")]
[assembly: InternalsVisibleTo("ServiceFileIntegrator")]
[assembly: InternalsVisibleTo("GdtAssistant")]
[assembly: InternalsVisibleTo("QuareVel.Tests")]

namespace System.Diagnostics.Contracts
{
    /// <summary>
    /// Stands where the contracts rewriter would: the parts' calls of Contract reach this class
    /// (it wins over the one in mscorlib), and Requires&lt;TException&gt; is handed to
    /// __ContractsRuntime, the rewriter's own runtime helper. The other members stay as mscorlib
    /// declares them: compiled out unless CONTRACTS_FULL is defined.
    /// </summary>
    internal static class Contract
    {
        #region Preconditions

        [DebuggerNonUserCode]
        public static void Requires<TException>(bool condition) where TException : Exception
        {
            __ContractsRuntime.Requires<TException>(condition, null, null);
        }

        [DebuggerNonUserCode]
        public static void Requires<TException>(bool condition, string userMessage) where TException : Exception
        {
            __ContractsRuntime.Requires<TException>(condition, userMessage, null);
        }

        [Conditional("CONTRACTS_FULL")]
        public static void Requires(bool condition, string userMessage = null)
        {
        }

        #endregion

        #region Other contracts

        [Conditional("CONTRACTS_FULL")]
        public static void Ensures(bool condition, string userMessage = null)
        {
        }

        [Conditional("CONTRACTS_FULL")]
        public static void Assume(bool condition, string userMessage = null)
        {
        }

        [Conditional("CONTRACTS_FULL")]
        public static void Assert(bool condition, string userMessage = null)
        {
        }

        public static T Result<T>()
        {
            return default(T);
        }

        #endregion
    }
}
