using System;

namespace QuareVel.Contracts.Services
{
    /// <summary>
    /// Service contract for providing the current information on date, time
    /// </summary>
    public interface IProvideDateTimeInformation
    {
        #region Interface

        /// <summary>
        /// Actual time
        /// </summary>
        DateTime Now { get; }

        /// <summary>
        /// Actual date
        /// </summary>
        DateTime Today { get; }

        /// <summary>
        /// 23:59 of actual date
        /// </summary>
        DateTime EndOfToday { get; }

        #endregion
    }
}
