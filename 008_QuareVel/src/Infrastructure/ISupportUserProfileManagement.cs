/*
 * Exports a user account as a prefixed DataExchangeEntity and returns its remote login id.
 */
using System;

using QuareVel.DataExchange;

namespace QuareVel.Infrastructure
{
    public interface ISupportUserProfileManagement
    {
        DataExchangeEntity ExporUserAccount(Guid userAccountId, string entityPrefix);

        String GetRemoteLoginId(Guid userAccountId);
    }
}
