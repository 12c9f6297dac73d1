/*
 * Pairs a patient type with a stimulus type as one value compared by contents through Tuple's
 * equality.
 */
using System;
using QuareVel.Abr.Model.NormArea;
using QuareVel.AudiologyTest;

namespace QuareVel.Abr.Service
{
    internal class PatientStimulusTuple : Tuple<NormAreaPatientType, AbrStimulusType>
    {
        /// <summary>
        /// Item1 holds the patient type and Item2 the stimulus type.
        /// </summary>
        internal PatientStimulusTuple(NormAreaPatientType patientType, AbrStimulusType stimulusType)
            : base(patientType, stimulusType)
        {
        }
    }
}
