using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Diagnostics.Tracing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Runtime.Versioning;

namespace System.Diagnostics.Contracts {
static class __ContractsRuntime {

    //
    // Contract reporting functionality. Ideally this would just be public methods on the Contract class, but that class is defined in mscorlib
    // which makes it problematic to add new public methods and maintain backwards compatibility with both existing downlevel contract binaries
    // and potential implementations of Contract provided by other runtimes. 
    //


    #region Implementation details called by the rewriter generated code. You should not call these directly

    // These method are calls in the implementation of the validation methods. 
    [DebuggerNonUserCode]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)] // Can fail because it allocates an exception
    static internal void Requires<TException>(bool condition, string msg, string conditionTxt)
        where TException : Exception
    {
        // Raises the contract-failed event first, so handlers see the failure even when no
        // exception of the requested type can be built.
        if (!condition) {
            string failureMessage = ContractHelper.RaiseContractFailedEvent(ContractFailureKind.Precondition, msg, conditionTxt, null);
            Exception exception = null;
            var constructor = typeof(TException).GetConstructor(new Type[] { typeof(string), typeof(string) });
            // For a (string, string) constructor the argument order depends on the first
            // parameter's name: ArgumentException-style types take (message, paramName), while the
            // paramName-first types get msg as the name.
            if (constructor != null) {  // If the constructor with paramName exists, then attempt to construct the exception.
               var paramName = constructor.GetParameters()[0].Name;
                if (paramName == "paramName") {
                    exception = constructor.Invoke(new object[] { msg, failureMessage }) as Exception;
                } else {
                    exception = constructor.Invoke(new object[] { failureMessage, msg }) as Exception;
                }
            } else {
                // Fall back to a single-message constructor; if none exists either, exception
                // stays null.
                constructor = typeof(TException).GetConstructor(new Type[] { typeof(string) });   // If the constructor with a message exists, then attempt to construct the exception.
                if (constructor != null) {
                    exception = constructor.Invoke(new object[] { failureMessage }) as Exception;
                }
            }
            // if there was no constructor defined, throw a generic ArgumentException
            if (exception == null)
                throw new System.ArgumentException(failureMessage, msg);

            // Throw constructed exception
            throw exception;
        }
    } 
    #endregion

}
}
