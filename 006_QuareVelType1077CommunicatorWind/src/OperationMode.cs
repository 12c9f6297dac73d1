/*
 * Application modes: Empty is 0, the default, and the others follow as 1 through 4.
 */
using System.Windows.Forms;

namespace QuareVel.Type1077.Communicator.WindowsForms
{
    enum OperationMode
    {
        Empty = 0,
        Configuration,
        DataDownload,
        DataUpload,
        RemoteControl
    }
}
