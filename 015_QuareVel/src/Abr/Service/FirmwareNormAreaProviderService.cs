using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using QuareVel.Abr.Model.NormArea;
using QuareVel.AudiologyTest;

namespace QuareVel.Abr.Service
{
    /// <summary>
    /// Gives the ABR norm areas of the instrument firmware as the firmware stores them: per patient
    /// type and stimulus one block of 48 values (average and deviation of waves I, III and V at 80
    /// to 10 dB) for each of the four transducers, 192 values in all. The table is the embedded
    /// resource "QuareVel.Abr.Service.FirmwareNormAreas.txt", one line per patient type and
    /// stimulus: "PatientType;StimulusType;value,value,...".
    /// </summary>
    public static class FirmwareNormAreaProviderService
    {
        #region Fields

        private const string ResourceName = "QuareVel.Abr.Service.FirmwareNormAreas.txt";

        /// <summary>
        /// Values per patient type and stimulus: 4 transducers of 48 values.
        /// </summary>
        private const int ValuesPerNormArea = 4 * 48;

        private static readonly Lazy<Dictionary<Tuple<NormAreaPatientType, AbrStimulusType>, int[]>> RawNormAreas =
            new Lazy<Dictionary<Tuple<NormAreaPatientType, AbrStimulusType>, int[]>>(ReadRawNormAreas);

        #endregion

        #region Public methods

        /// <summary>
        /// The firmware values of a patient type and stimulus, null where the table has none.
        /// </summary>
        public static int[] GetRawNormArea(NormAreaPatientType patientType, AbrStimulusType stimulusType)
        {
            int[] values;
            return RawNormAreas.Value.TryGetValue(Tuple.Create(patientType, stimulusType), out values) ? values : null;
        }

        /// <summary>
        /// True when the table holds all values for every patient type and stimulus.
        /// </summary>
        public static bool CheckConsistency()
        {
            var patientTypes = Enum.GetValues(typeof(NormAreaPatientType)).Cast<NormAreaPatientType>();
            var stimulusTypes = Enum.GetValues(typeof(AbrStimulusType)).Cast<AbrStimulusType>().Where(s => s != AbrStimulusType.Empty);

            return patientTypes.All(p => stimulusTypes.All(s => GetRawNormArea(p, s) != null && GetRawNormArea(p, s).Length == ValuesPerNormArea));
        }

        #endregion

        #region Private methods

        private static Dictionary<Tuple<NormAreaPatientType, AbrStimulusType>, int[]> ReadRawNormAreas()
        {
            var result = new Dictionary<Tuple<NormAreaPatientType, AbrStimulusType>, int[]>();
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(ResourceName))
            using (var reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var fields = line.Split(';');
                    if (fields.Length != 3)
                    {
                        continue;
                    }

                    var key = Tuple.Create(
                        (NormAreaPatientType)Enum.Parse(typeof(NormAreaPatientType), fields[0]),
                        (AbrStimulusType)Enum.Parse(typeof(AbrStimulusType), fields[1]));
                    result[key] = fields[2].Split(',').Select(int.Parse).ToArray();
                }
            }

            return result;
        }

        #endregion
    }
}
