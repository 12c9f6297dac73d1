/*
 * States for the configuration sync wizard; Unknown is 0, so an unset state reads Unknown.
 */
namespace QuareVel.Type1077.Communicator.WindowsForms.ConfigurationSynchronization
{
    enum OperationState
    {
        Unknown,
        SearchingInstruments,
        UploadingData
    }
}
