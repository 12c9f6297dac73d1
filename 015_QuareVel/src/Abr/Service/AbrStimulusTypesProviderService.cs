using System.Collections.ObjectModel;
using QuareVel.AudiologyTest;
using QuareVel.Abr.Contracts.Service;
using QuareVel.Infrastructure.Model;
using QuareVel.UserInterface.Formatter;

namespace QuareVel.Abr.Service
{
    /// <summary>
    /// Supplies the fixed list of ABR stimulus types, each paired with its display label.
    /// </summary>
    public class AbrStimulusTypesProviderService : IProvideAbrStimulusTypesService
    {
        private readonly object _abrStimulusTypesLocker = new object();
        private ObservableCollection<NameValueObject<string, AbrStimulusType>> _abrStimulusTypes;

        /// <summary>
        /// The list is built once and the same collection instance is returned on every call, so
        /// any change a caller makes to it is seen by all later callers.
        /// </summary>
        public ObservableCollection<NameValueObject<string, AbrStimulusType>> GetAbrStimulusTypes()
        {
            // The outer check skips the lock once the list exists. The inner check under the lock
            // makes sure only one thread builds it when several race on the first call.
            if(_abrStimulusTypes == null)
            {
                lock (_abrStimulusTypesLocker)
                {
                    if(_abrStimulusTypes == null)
                    {
                        // Entry order here is the order callers receive. Each label comes from
                        // Format() on the same value it is paired with.
                        _abrStimulusTypes = new ObservableCollection<NameValueObject<string, AbrStimulusType>>
                                                      {
                                                          new NameValueObject<string, AbrStimulusType>(
                                                              AbrStimulusType.Click.Format(), AbrStimulusType.Click),
                                                          new NameValueObject<string, AbrStimulusType>(
                                                              AbrStimulusType.Chirp.Format(), AbrStimulusType.Chirp),
                                                          new NameValueObject<string, AbrStimulusType>(
                                                              AbrStimulusType.BrainStemChirp2005.Format(), AbrStimulusType.BrainStemChirp2005),
                                                          new NameValueObject<string, AbrStimulusType>(
                                                              AbrStimulusType.BrainStemChirp2005Narrow.Format(),
                                                              AbrStimulusType.BrainStemChirp2005Narrow),
                                                          new NameValueObject<string, AbrStimulusType>(
                                                              AbrStimulusType.AdultChirp2009.Format(),
                                                              AbrStimulusType.AdultChirp2009),
                                                          new NameValueObject<string, AbrStimulusType>(AbrStimulusType.AdultIntenseChirp2009.Format(), AbrStimulusType.AdultIntenseChirp2009),
                                                          new NameValueObject<string, AbrStimulusType>(AbrStimulusType.PediatricChirp2009.Format(), AbrStimulusType.PediatricChirp2009),
                                                          new NameValueObject<string, AbrStimulusType>(AbrStimulusType.PediatricIntenseChirp2009.Format(), AbrStimulusType.PediatricIntenseChirp2009),
                                                          new NameValueObject<string, AbrStimulusType>(AbrStimulusType.FlexChirp500Hz.Format(), AbrStimulusType.FlexChirp500Hz),
                                                          new NameValueObject<string, AbrStimulusType>(AbrStimulusType.FlexChirp1000Hz.Format(), AbrStimulusType.FlexChirp1000Hz),
                                                          new NameValueObject<string, AbrStimulusType>(AbrStimulusType.FlexChirp2000Hz.Format(), AbrStimulusType.FlexChirp2000Hz),
                                                          new NameValueObject<string, AbrStimulusType>(AbrStimulusType.FlexChirp4000Hz.Format(), AbrStimulusType.FlexChirp4000Hz)
                                                      };
                    }
                }
            }

            return _abrStimulusTypes;
        }
    }
}
