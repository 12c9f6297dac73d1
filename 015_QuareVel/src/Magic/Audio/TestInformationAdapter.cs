/*
 * Binds the generic database adapter base to MagicAudioTestInformation for a given DB scope.
 */
using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;

namespace QuareVel.Magic.Audio
{
    public class TestInformationAdapter : AdapterBase<MagicAudioTestInformation>
    {
        public TestInformationAdapter(DBScope scope)
            : base(scope)
        {
        }
    }
}
