/*
 * Declares an internal contract that registers either a single client or a sequence of clients,
 * each call taking an event log and a cancellation token.
 */
using System.Collections.Generic;
using System.Threading;
using QuareVel.Events;

namespace QuareVel.InstrumentManagement.Contracts.Services
{
    internal interface IInstrumentRegistrationService
    {
        void Register(IClient instrument, EventLog eventLog, CancellationToken cancellationToken);

        void Register(IEnumerable<IClient> instruments, EventLog eventLog,
            CancellationToken cancellationToken);
    }
}
