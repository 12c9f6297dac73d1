/*
 * Binds the generic AdapterBase to Instrument entities, handing the given DBScope to the base
 * constructor.
 */
namespace QuareVel.InstrumentManagement.DataAccessLayer
{
    using System.Diagnostics.CodeAnalysis;
    using DatabaseManagement.Adapter;

    [ExcludeFromCodeCoverage]
    public class InstrumentAdapter : AdapterBase<Instrument>
    {
        public InstrumentAdapter(DatabaseManagement.DBScope scope)
            : base(scope)
        {
        }
    }
}
