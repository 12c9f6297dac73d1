using QuareVel.Events;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// Data exchange management which should be supported by modules which want to get support to open a data transmisson.
    /// The call back is invoked by the data exchange framework if the DataExchangeSourceSelector.CurrentSelection is set to MenuItemSelection.
    /// </summary>
    public interface ISupportDataExchangeCallBack
    {
        DataExchangeCallBack CallBack { get; set; }

        /// <summary>
        /// eventLog defaults to null, so an implementation may receive no log at all.
        /// </summary>
        void StartDataExchange(DataExchangeSourceSelector dataExchangeSourceSelector, EventLog eventLog = null);
    }
}
