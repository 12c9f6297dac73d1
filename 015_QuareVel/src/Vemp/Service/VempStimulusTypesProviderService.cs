/*
 * Supplies the list of VEMP stimulus types shown to users, pairing each enum value with its
 * display text from EnumFormatter. The list is built on first request and then cached for the life
 * of the instance, using double-checked locking so concurrent first calls create it only once.
 */
using System.Collections.ObjectModel;
using JetBrains.Annotations;
using QuareVel.AudiologyTest;
using QuareVel.Infrastructure;
using QuareVel.Infrastructure.Model;
using QuareVel.UserInterface.Formatter;
using QuareVel.Vemp.Contracts.Service;

namespace QuareVel.Vemp.Service
{
    public class VempStimulusTypesProviderService : IProvideVempStimulusTypesService
    {
        /// <summary>
        /// Dedicated lock object so no outside code can lock on it.
        /// </summary>
        private readonly object _vempStimulusTypesLocker = new object();
        /// <summary>
        /// Null until the first call to GetVempStimulusTypes; afterwards the same collection is
        /// kept.
        /// </summary>
        private ObservableCollection<NameValueObject<string, VempStimulusType>> _vempStimulusTypes;
        
        [NotNull]
        public ObservableCollection<NameValueObject<string, VempStimulusType>> GetVempStimulusTypes()
        {
            // Fast path: once built, the list is returned without taking the lock.
            if (_vempStimulusTypes == null)
            {
                lock (_vempStimulusTypesLocker)
                {
                    // Checked again under the lock: if two threads both saw null above, the first
                    // builds the list and the second finds it set here and skips building.
                    if (_vempStimulusTypes == null)
                    {
                        // This order is the display order: every stimulus type of the VEMP test.
                        _vempStimulusTypes = new ObservableCollection<NameValueObject<string, VempStimulusType>>
                        {
                            new NameValueObject<string, VempStimulusType>(
                                EnumFormatter.Format(VempStimulusType.Click), VempStimulusType.Click),
                            new NameValueObject<string, VempStimulusType>(
                                EnumFormatter.Format(VempStimulusType.Chirp), VempStimulusType.Chirp),
                            new NameValueObject<string, VempStimulusType>(
                                EnumFormatter.Format(VempStimulusType.ToneBurst500), VempStimulusType.ToneBurst500),
                            new NameValueObject<string, VempStimulusType>(
                                EnumFormatter.Format(VempStimulusType.ToneBurst750), VempStimulusType.ToneBurst750),
                            new NameValueObject<string, VempStimulusType>(
                                EnumFormatter.Format(VempStimulusType.ToneBurst1000), VempStimulusType.ToneBurst1000),
                            new NameValueObject<string, VempStimulusType>(
                                EnumFormatter.Format(VempStimulusType.ToneBurst1500), VempStimulusType.ToneBurst1500),
                            new NameValueObject<string, VempStimulusType>(
                                EnumFormatter.Format(VempStimulusType.ToneBurst2000), VempStimulusType.ToneBurst2000),
                            new NameValueObject<string, VempStimulusType>(
                                EnumFormatter.Format(VempStimulusType.ToneBurst3000), VempStimulusType.ToneBurst3000),
                            new NameValueObject<string, VempStimulusType>(
                                EnumFormatter.Format(VempStimulusType.ToneBurst4000), VempStimulusType.ToneBurst4000),
                        };
                    }
                }
            }

            // Every caller gets the same ObservableCollection instance, so a change one caller
            // makes to it is seen by all others.
            return _vempStimulusTypes;
        }
    }
}
