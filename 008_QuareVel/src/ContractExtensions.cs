using System;
using QuareVel.Exception;

namespace QuareVel
{
    /// <summary>
    /// Precondition checks callable on any instance.
    /// </summary>
    public static class ContractExtensions
    {
        /// <summary>
        /// Requires <paramref name="condition"/> to hold for a call on <paramref name="instance"/>.
        /// </summary>
        /// <param name="instance">The instance whose member checks its precondition.</param>
        /// <param name="condition">The precondition.</param>
        /// <param name="conditionText">The precondition as text, the message of the exception.</param>
        /// <exception cref="ArgumentException">The precondition doesn't hold.</exception>
        public static void Require(this object instance, bool condition, string conditionText)
        {
            if (!condition)
            {
                throw ExceptionFactory.Instance.CreateException<ArgumentException>(string.Format("Precondition failed in {0}: {1}", instance?.GetType().Name, conditionText));
            }
        }
    }
}
