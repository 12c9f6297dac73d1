/*
 * Exposes the DataExchangeRegistrationSet a component registers for data exchange.
 */
namespace QuareVel.DataExchange
{
    public interface IProvideDataExchangeRegistration
    {
        DataExchangeRegistrationSet DataExchangeRegistrationSet { get; }
    }
}
