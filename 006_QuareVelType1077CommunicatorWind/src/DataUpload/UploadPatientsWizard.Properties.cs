/*
 * States for the patient upload wizard; an unassigned state defaults to Unknown, which is 0.
 */
namespace QuareVel.Type1077.Communicator.WindowsForms.DataUpload
{
    enum OperationState
    {
        Unknown,
        SearchingInstruments,
        UploadingData
    }
}
