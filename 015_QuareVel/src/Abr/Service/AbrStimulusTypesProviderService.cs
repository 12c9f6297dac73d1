/*
 * Builds a list pairing twelve ABR stimulus types with display names from EnumFormatter.Format,
 * and hands that one collection to every caller of the same instance. GetAbrStimulusTypes fills
 * the cache lazily with double-checked locking, so concurrent first calls create only one list.
 * Later calls skip the lock and return the cached instance. Because the collection is shared, any
 * change a caller makes to it is seen by every other caller of this instance.
 */
using System.Collections.ObjectModel;
using QuareVel.AudiologyTest;
using QuareVel.Abr.Contracts.Service;
using QuareVel.Infrastructure.Model;
using QuareVel.UserInterface.Formatter;

namespace QuareVel.Abr.Service
{
    public class AbrStimulusTypesProviderService : IProvideAbrStimulusTypesService
    {
        /// <summary>
        /// Private to this instance, and guards only the first creation of the list, not reads of
        /// it or later changes to it.
        /// </summary>
        private readonly object _abrStimulusTypesLocker = new object();
        /// <summary>
        /// Null until the first GetAbrStimulusTypes call; once assigned, it is never replaced, so
        /// every caller gets the same collection object.
        /// </summary>
        private ObservableCollection<NameValueObject<string, AbrStimulusType>> _abrStimulusTypes;

        public ObservableCollection<NameValueObject<string, AbrStimulusType>> GetAbrStimulusTypes()
        {
            // Fast path: once the list exists, callers return it without taking the lock.
            if(_abrStimulusTypes == null)
            {
                lock (_abrStimulusTypesLocker)
                {
                    // Checked again inside the lock because another thread may have filled the
                    // field while this one waited; without this check, a second list would replace
                    // the one already handed out.
                    if(_abrStimulusTypes == null)
                    {
                        // Entries appear in this order wherever the list is shown: Click, then the
                        // four chirp variants, then tone bursts by the rising number in their
                        // names, 500 through 4000. Display names are computed once here, so the
                        // text stays fixed after the first call.
                        _abrStimulusTypes = new ObservableCollection<NameValueObject<string, AbrStimulusType>>
                                                      {
                                                          new NameValueObject<string, AbrStimulusType>(
                                                              EnumFormatter.Format(AbrStimulusType.Click), AbrStimulusType.Click),
                                                          new NameValueObject<string, AbrStimulusType>(
                                                              EnumFormatter.Format(AbrStimulusType.Chirp), AbrStimulusType.Chirp),
                                                          new NameValueObject<string, AbrStimulusType>(
                                                              EnumFormatter.Format(AbrStimulusType.HiChirp), AbrStimulusType.HiChirp),
                                                          new NameValueObject<string, AbrStimulusType>(
                                                              EnumFormatter.Format(AbrStimulusType.LoChirp), AbrStimulusType.LoChirp),
                                                          new NameValueObject<string, AbrStimulusType>(
                                                              EnumFormatter.Format(AbrStimulusType.MidChirp), AbrStimulusType.MidChirp),
                                                          new NameValueObject<string, AbrStimulusType>(
                                                              EnumFormatter.Format(AbrStimulusType.ToneBurst500), AbrStimulusType.ToneBurst500),
                                                          new NameValueObject<string, AbrStimulusType>(
                                                              EnumFormatter.Format(AbrStimulusType.ToneBurst750), AbrStimulusType.ToneBurst750),
                                                          new NameValueObject<string, AbrStimulusType>(
                                                              EnumFormatter.Format(AbrStimulusType.ToneBurst1000), AbrStimulusType.ToneBurst1000),
                                                          new NameValueObject<string, AbrStimulusType>(
                                                              EnumFormatter.Format(AbrStimulusType.ToneBurst1500), AbrStimulusType.ToneBurst1500),
                                                          new NameValueObject<string, AbrStimulusType>(
                                                              EnumFormatter.Format(AbrStimulusType.ToneBurst2000), AbrStimulusType.ToneBurst2000),
                                                          new NameValueObject<string, AbrStimulusType>(
                                                              EnumFormatter.Format(AbrStimulusType.ToneBurst3000), AbrStimulusType.ToneBurst3000),
                                                          new NameValueObject<string, AbrStimulusType>(
                                                              EnumFormatter.Format(AbrStimulusType.ToneBurst4000), AbrStimulusType.ToneBurst4000)
                                                      };
                    }
                }
            }

            // Returns the same instance on every call after the first.
            return _abrStimulusTypes;
        }
    }
}
