/*
 * Maps a combination of patient type, stimulus type and transducer type to a norm area set id.
 * CombinationKey inherits Tuple equality and hashing, so keys with equal components find the same
 * entry. AddEntries registers one patient and stimulus pair for all four transducers and returns
 * the map for chaining.
 */
using System;
using System.Collections.Generic;
using QuareVel.Abr.Model.NormArea;
using QuareVel.AudiologyTest;

namespace QuareVel.Abr.Service
{
    internal class CombinationKey : Tuple<NormAreaPatientType, AbrStimulusType, GenericTransducerType>
    {
        public CombinationKey(NormAreaPatientType normAreaPatientType, AbrStimulusType stimulusType, GenericTransducerType
            transducerType)
            : base(normAreaPatientType, stimulusType, transducerType)
        {
        }
    }

    internal class NormAreaMap : Dictionary<CombinationKey, Guid>
    {
        public NormAreaMap AddEntries(NormAreaPatientType patientType, AbrStimulusType stimulusType, Guid headPhoneId,
            Guid insertEarPhoneId, Guid earProbeId, Guid boneId)
        {
            AddEntry(patientType, stimulusType, GenericTransducerType.Headphone, headPhoneId);
            AddEntry(patientType, stimulusType, GenericTransducerType.InsertEarPhone, insertEarPhoneId);
            AddEntry(patientType, stimulusType, GenericTransducerType.EarProbe, earProbeId);
            AddEntry(patientType, stimulusType, GenericTransducerType.BoneConductor, boneId);

            return this;
        }

        private void AddEntry(NormAreaPatientType normAreaPatientType, AbrStimulusType stimulusType,
            GenericTransducerType transducerType, Guid normAreaId)
        {
            // Dictionary.Add throws ArgumentException if the same combination is added twice.
            Add(new CombinationKey(normAreaPatientType, stimulusType, transducerType), normAreaId);
        }
    }
}
