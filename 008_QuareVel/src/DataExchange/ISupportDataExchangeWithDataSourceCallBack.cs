/*
 * Starts an exchange for a selector, with a settable callback that supplies the source objects.
 */
using QuareVel.Events;

namespace QuareVel.DataExchange
{
    public interface ISupportDataExchangeWithDataSourceCallBack
    {
        GetDataExchangeSourceCallback GetDataSourceCallBack { get; set; }

        void StartDataExchange(DataExchangeSourceSelector dataExchangeSourceSelector);
    }
}
