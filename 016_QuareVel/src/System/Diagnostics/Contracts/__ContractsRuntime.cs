/*
 * Checks a precondition and, when it is false, throws the exception type given as TException. It
 * first raises the contract-failed event to obtain the display message, then finds a string
 * constructor on that type by reflection.
 */
using System;
using System.Diagnostics;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Reflection;

namespace System.Diagnostics.Contracts
{
    static class __ContractsRuntime
    {
        [DebuggerNonUserCode, ReliabilityContractAttribute(Consistency.WillNotCorruptState, Cer.MayFail)]
        internal static void Requires<TException>(bool condition, string msg, string conditionTxt) where TException : Exception
        {
            if (!condition)
            {
                // The returned text is used as the exception message in every branch below.
                string displayMsg = ContractHelper.RaiseContractFailedEvent(ContractFailureKind.Precondition, msg, conditionTxt, null);

                Exception e = null;
                Type exceptionType = typeof(TException);
// ReSharper disable once AssignNullToNotNullAttribute
                ConstructorInfo ci = exceptionType.GetConstructor(new Type[2] { typeof(string), typeof(string) });
                if (ci != null)
                {
                    // A constructor whose first parameter is paramName, such as
                    // ArgumentNullException(paramName, message), gets msg as the name; one like
                    // ArgumentException(message, paramName) gets displayMsg first.
                    if (ci.GetParameters()[0].Name == "paramName")
                        e = ci.Invoke(new object[2] { msg, displayMsg }) as Exception;
                    else
                        e = ci.Invoke(new object[2] { displayMsg, msg }) as Exception;
                }
                else
                {
// ReSharper disable once AssignNullToNotNullAttribute
                    ci = exceptionType.GetConstructor(new Type[1] { typeof(string) });
                    // Types without a two-string constructor fall back to a single message
                    // constructor.
                    if (ci != null)
                        e = ci.Invoke(new object[1] { displayMsg }) as Exception;
                }

                // When no usable constructor exists, an ArgumentException carrying displayMsg and
                // msg is thrown instead.
                if (e == null)
                    throw new ArgumentException(displayMsg, msg);
                else
                    throw e;
            }
        }
    }
}
