/*
 * Event handler signature taking a sender and EntityExchangedEventArgs.
 */
namespace QuareVel.DataExchange
{
    public delegate void EntityExchangedEventHandler(object sender, EntityExchangedEventArgs e);
}
