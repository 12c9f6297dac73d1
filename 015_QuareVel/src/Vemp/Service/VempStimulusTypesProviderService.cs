using System.Collections.ObjectModel;
using JetBrains.Annotations;
using QuareVel.AudiologyTest;
using QuareVel.DatabaseManagement.Model;
using QuareVel.Infrastructure;
using QuareVel.Infrastructure.Model;
using QuareVel.UserInterface.Formatter;
using QuareVel.Vemp.Contracts.Service;

namespace QuareVel.Vemp.Service
{
    /// <summary>
    /// Supplies the stimulus types offered for selection, as display name and value pairs.
    /// </summary>
    public class VempStimulusTypesProviderService : IProvideVempStimulusTypesService
    {
        private readonly object _vempStimulusTypesLocker = new object();
        private ObservableCollection<NameValueObject<string, VempStimulusType>> _vempStimulusTypes;
        
        [NotNull]
        public ObservableCollection<NameValueObject<string, VempStimulusType>> GetVempStimulusTypes()
        {
            // Double-checked locking builds the list only once, even with concurrent first calls.
            // Every caller receives the same shared collection instance, so changes one caller
            // makes are visible to all.
            if (_vempStimulusTypes == null)
            {
                lock (_vempStimulusTypesLocker)
                {
                    if (_vempStimulusTypes == null)
                    {
                        // This order is the display order. Tone bursts on the left ear offer only
                        // 500 and 1000, while the right ear also offers 2000.
                        _vempStimulusTypes = new ObservableCollection<NameValueObject<string, VempStimulusType>>
                        {
                            new NameValueObject<string, VempStimulusType>(
                                EnumFormatter.Format(VempStimulusType.ClickRightEar), VempStimulusType.ClickRightEar),
                            new NameValueObject<string, VempStimulusType>(
                                EnumFormatter.Format(VempStimulusType.ClickLeftEar), VempStimulusType.ClickLeftEar),
                            new NameValueObject<string, VempStimulusType>(
                                EnumFormatter.Format(VempStimulusType.ClickBothEars), VempStimulusType.ClickBothEars),
                            new NameValueObject<string, VempStimulusType>(
                                EnumFormatter.Format(VempStimulusType.ToneBurstLeftEar500), VempStimulusType.ToneBurstLeftEar500),
                            new NameValueObject<string, VempStimulusType>(
                                EnumFormatter.Format(VempStimulusType.ToneBurstLeftEar1000), VempStimulusType.ToneBurstLeftEar1000),
                            new NameValueObject<string, VempStimulusType>(
                                EnumFormatter.Format(VempStimulusType.ToneBurstRightEar500), VempStimulusType.ToneBurstRightEar500),
                            new NameValueObject<string, VempStimulusType>(
                                EnumFormatter.Format(VempStimulusType.ToneBurstRightEar1000), VempStimulusType.ToneBurstRightEar1000),
                            new NameValueObject<string, VempStimulusType>(
                                EnumFormatter.Format(VempStimulusType.ToneBurstRightEar2000), VempStimulusType.ToneBurstRightEar2000),
                        };
                    }
                }
            }

            return _vempStimulusTypes;
        }
    }
}
