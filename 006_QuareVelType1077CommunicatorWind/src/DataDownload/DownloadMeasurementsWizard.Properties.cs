/*
 * States for the measurement download wizard; Unknown is 0, the default unset value.
 */
namespace QuareVel.Type1077.Communicator.WindowsForms.DataDownload
{
    enum OperationState
    {
        Unknown,
        SearchingInstruments,
        DownloadingData
    }
}
