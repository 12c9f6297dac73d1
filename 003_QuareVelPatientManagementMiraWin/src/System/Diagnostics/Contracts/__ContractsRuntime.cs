/*
 * Turns a failed precondition into an exception of a caller-chosen type. The failure is first
 * reported through ContractHelper, whose returned text becomes the exception message, and
 * reflection then looks for a suitable constructor.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;

namespace System.Diagnostics.Contracts {
    internal static class __ContractsRuntime {
        // Helper to raise a precondition failure and throw an exception
        [DebuggerNonUserCode]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
        internal static void Requires<TException>(bool condition, String msg, String conditionTxt) where TException : Exception
        {
            if (!condition) {
                String displayMessage = ContractHelper.RaiseContractFailedEvent(ContractFailureKind.Precondition, msg, conditionTxt, null);
                Exception exception = null;
                // A two-string constructor is tried first, and its first parameter's name sets the
                // argument order: ArgumentNullException receives msg as paramName and the display
                // text as message.
                ConstructorInfo ctorInfo = typeof(TException).GetConstructor(new Type[] { typeof(string), typeof(string) });
                if (ctorInfo != null) {
                    // paramName comes first, e.g. ArgumentNullException(paramName, message)
                    if (ctorInfo.GetParameters()[0].Name == "paramName")
                        exception = ctorInfo.Invoke(new object[] { msg, displayMessage }) as Exception;
                    else
                        exception = ctorInfo.Invoke(new object[] { displayMessage, msg }) as Exception;
                }
                else {
                    // This fallback is for types with only a single-string constructor, and msg is
                    // dropped.
                    ctorInfo = typeof(TException).GetConstructor(new Type[] { typeof(string) }); // ctor(singleString)
                    if (ctorInfo != null) {
                        exception = ctorInfo.Invoke(new object[] { displayMessage }) as Exception;
                    }
                }

                // If neither constructor exists, an ArgumentException carries the display text
                // with msg as the parameter name.
                if (exception == null)
                    throw new ArgumentException(displayMessage, msg);
                throw exception;
            }
        }
    }
}
