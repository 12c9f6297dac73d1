/*
 * Builds and serves the catalogue of firmware ABR norm area sets. When constructed, the singleton
 * asks the firmware service for raw data for each patient type and stimulus type pair, converts
 * each blob into NormAreaSet objects and collects them in NormAreas. Callers then filter that
 * catalogue by transducer and stimulus, resolve an age group and transducer to a set id, or look
 * up a set by id. The int[] overloads first reduce a list of probe type codes to one generic
 * transducer type, and bone conduction takes precedence.
 */
using QuareVel.Abr.Contracts.Service;
using QuareVel.Abr.Model.NormArea;
using QuareVel.AudiologyTest;
using QuareVel.Extensions;
using QuareVel.Logging;
using QuareVel.Singleton;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace QuareVel.Abr.Service
{
    public class StandardNormAreasProviderService : IProvideAbrNormAreaService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        /// <summary>
        ///     Gets or sets the NormAreas
        /// </summary>
        public ObservableCollection<NormAreaSet> NormAreas { get; private set; }
        public static StandardNormAreasProviderService Instance => Singleton<StandardNormAreasProviderService>.Instance;

        private StandardNormAreasProviderService()
        {
            NormAreas = new ObservableCollection<NormAreaSet>();
            // We install Firmware NormAreas only.
            List<NormAreaPatientType> normAreaPatientTypes = new List<NormAreaPatientType>
            {
                NormAreaPatientType.NewBorn,
                NormAreaPatientType.Child2Month,
                NormAreaPatientType.Child6Month,
                NormAreaPatientType.Child12Month,
                NormAreaPatientType.Adult,
                NormAreaPatientType.None
            };

            var abrStimulusTypes = new List<AbrStimulusType>()
            { AbrStimulusType.Click,
              AbrStimulusType.Chirp,
              AbrStimulusType.HiChirp,
              AbrStimulusType.LoChirp,
              AbrStimulusType.MidChirp,
              AbrStimulusType.ToneBurst500,
              AbrStimulusType.ToneBurst750,
              AbrStimulusType.ToneBurst1000,
              AbrStimulusType.ToneBurst1500,
              AbrStimulusType.ToneBurst2000,
              AbrStimulusType.ToneBurst3000,
              AbrStimulusType.ToneBurst4000 };
            // Six patient types times twelve stimulus types give 72 firmware lookups. Sets are
            // appended in order, so NormAreas is ordered by patient type, then by stimulus type.
            foreach (NormAreaPatientType normAreaPatientType in normAreaPatientTypes)
            {
                foreach (var stimulusType in abrStimulusTypes)
                {
                    // Firmware NormAreas.
                    var firmwareNormAreaSets = CreateNormAreaSetsByFirmwareDataService.CreateFromFirmwareBlob(normAreaPatientType, stimulusType, FirmwareNormAreaProviderService.GetRawNormArea(normAreaPatientType, stimulusType));
                    // A null or empty result means there is no firmware data for this pair; it is
                    // skipped and construction continues.
                    if (firmwareNormAreaSets == null || !firmwareNormAreaSets.Any())
                        continue;

                    foreach (var nas in firmwareNormAreaSets)
                        NormAreas.Add(nas);
                }
            }
        }

        /// <summary>
        /// NotValid (transducer) and Empty (stimulus) act as wildcards for their filter. For example,
        /// NotValid with Click returns the
        /// Click sets for every transducer. The result is a materialised list, so later changes to
        /// NormAreas do not affect it.
        /// </summary>
        public IEnumerable<NormAreaSet> GetNormAreas(GenericTransducerType genericTransducerType,
            AbrStimulusType stimulusType)
        {
            // This reads Instance.NormAreas rather than this object's list, so whichever object it
            // is called on, the singleton's catalogue is the one filtered.
            IEnumerable<NormAreaSet> normAreas = Instance.NormAreas;

            if (genericTransducerType != GenericTransducerType.NotValid)
            {
                normAreas = normAreas.Where(n => n.GenericTransducerType == genericTransducerType);
            }

            if (stimulusType != AbrStimulusType.Empty)
            {
                normAreas = normAreas.Where(n => n.StimulusType == stimulusType);
            }
            return normAreas.ToList();
        }

        public Guid? GetNormAreaId(IEnumerable<NormAreaSet> applicableNormAreas, int ageGroup,
            GenericTransducerType genericTransducerType, AbrStimulusType stimulusType)
        {
            if (applicableNormAreas == null)
                return null;

            NormAreaPatientType normAreaPatientType;
            // Age groups 0 to 5 map in order to NewBorn, Child2Month, Child6Month, Child12Month,
            // Adult and None. Any other value, such as -1 or 6, falls back to NewBorn.
            switch (ageGroup)
            {
                case 0:
                    normAreaPatientType = NormAreaPatientType.NewBorn;
                    break;
                case 1:
                    normAreaPatientType = NormAreaPatientType.Child2Month;
                    break;
                case 2:
                    normAreaPatientType = NormAreaPatientType.Child6Month;
                    break;
                case 3:
                    normAreaPatientType = NormAreaPatientType.Child12Month;
                    break;
                case 4:
                    normAreaPatientType = NormAreaPatientType.Adult;
                    break;
                case 5:
                    normAreaPatientType = NormAreaPatientType.None;
                    break;
                default:
                    normAreaPatientType = NormAreaPatientType.NewBorn;
                    break;
            }

            // The first set that matches all three criteria wins, so when several match, list
            // order decides. No match gives null.
            NormAreaSet normArea = applicableNormAreas.FirstOrDefault(na => na.PatientType == normAreaPatientType &&
                                                                            na.StimulusType == stimulusType &&
                                                                            na.GenericTransducerType == genericTransducerType);
            if (normArea != null)
            {
                return normArea.Id;
            }
            return null;
        }

        public Guid? GetNormAreaId(IEnumerable<NormAreaSet> applicableNormAreas, int ageGroup, int[] transducerTypeList, AbrStimulusType stimulusType)
        {
            // For example, codes that map to headphone and bone give BoneConductor. If no code
            // maps to a valid type, the result is default(GenericTransducerType), the enum's zero
            // value.
            var genericTransducerType = getGenericTransducerType(transducerTypeList);
            return GetNormAreaId(applicableNormAreas, ageGroup, genericTransducerType, stimulusType);
        }

        public NormAreaSet GetNormArea(Guid normAreaId)
        {
            // This searches this object's own NormAreas and gives null when no set has the id.
            var normArea = NormAreas.FirstOrDefault(na => na.Id == normAreaId);
            if (normArea != null)
            {
                return normArea;
            }
            return null;
        }

        public ObservableCollection<NormAreaSet> GetNormAreas(int[] transducerTypeList, AbrStimulusType stimulusType)
        {
            var genericTransducerType = getGenericTransducerType(transducerTypeList);
            return GetNormAreas(genericTransducerType, stimulusType).ToObservableCollection();
        }

        /// <summary>
        /// Each code is converted through TransducerTypeHelper. NotValid results are dropped, and a
        /// conversion that throws is logged so one bad code does not stop the rest. The first valid
        /// type wins unless any code maps to bone, which then overrides it. Null or empty input
        /// gives default(GenericTransducerType).
        /// </summary>
        private GenericTransducerType getGenericTransducerType(int[] transducerTypeList)
        {
            var genericTransducerTypes = new List<GenericTransducerType>();
            bool isBoneTemp = false;
            if (transducerTypeList != null)
            {
                foreach (var transducerType in transducerTypeList)
                {
                    try
                    {
                        var currentGenericTransducerType = TransducerTypeHelper.GetTransducerType((ProbeTypes)transducerType);
                        if (currentGenericTransducerType != GenericTransducerType.NotValid)
                        {
                            genericTransducerTypes.Add(currentGenericTransducerType);
                        }
                        if (currentGenericTransducerType == GenericTransducerType.BoneConductor)
                            isBoneTemp = true;
                    }
                    catch (System.Exception exp)
                    {
                        Logger.Error(exp, string.Format("Failure while analyzing transducer type {0}.", transducerType));
                    }
                }
            }
            var genericTransducerType = genericTransducerTypes.FirstOrDefault();

            // bone always has the highest priority
            if (isBoneTemp)
                genericTransducerType = GenericTransducerType.BoneConductor;
            return genericTransducerType;
        }

        //This function check Firmware data
        public bool CheckFirmwareService()
        {
            //check whether ABR NA data is valid

            return FirmwareNormAreaProviderService.CheckConsistency();
        }
    }
}
