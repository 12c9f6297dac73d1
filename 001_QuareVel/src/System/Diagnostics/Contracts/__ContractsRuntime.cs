/*
 * Turns a failed precondition into a thrown exception: it reports the failure through
 * ContractHelper, then builds the requested exception type by reflection, falling back to
 * ArgumentException.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace System.Diagnostics.Contracts {
  static internal class __ContractsRuntime {
    [DebuggerNonUserCode]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
    static internal void Requires<TException>(bool condition, string msg, string conditionTxt) where TException : Exception {
      if (!condition) {
        string userMessage = ContractHelper.RaiseContractFailedEvent(ContractFailureKind.Precondition, msg, conditionTxt, null);
        // A two-string constructor is tried first, and argument order follows its first parameter
        // name: for ArgumentNullException(paramName, message) msg goes first, while for
        // ArgumentException(message, paramName) userMessage goes first.
        Exception ex = null;
        // Allow both "paramName" and "message" as the argument name of a two-string constructor.
        if (typeof(TException).GetConstructor(new Type[] { typeof(string), typeof(string) }) is ConstructorInfo constructorInfoMessageString)
          ex = Activator.CreateInstance(typeof(TException), constructorInfoMessageString.GetParameters()[0].Name == "paramName" ? new object[] { msg, userMessage } as object[] : new object[] { userMessage, msg } as object[]) as Exception;
        else if (typeof(TException).GetConstructor(new Type[] { typeof(string) }) is ConstructorInfo constructorInfoMessage)
          ex = Activator.CreateInstance(typeof(TException), new object[] { userMessage } as object[]) as Exception;
        // Reached when TException has neither a two-string nor a one-string constructor; msg then
        // becomes the ArgumentException's paramName.
        if (ex == null)
          throw new ArgumentException(userMessage, msg);
        else throw ex;
      }
    }

  }
}
