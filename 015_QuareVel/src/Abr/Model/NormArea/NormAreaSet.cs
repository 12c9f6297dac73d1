using QuareVel.AudiologyTest;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Linq;

namespace QuareVel.Abr.Model.NormArea
{
    /// <summary>
    /// A named group of latency entries for one patient type, transducer and stimulus, looked up by
    /// wave and level.
    /// </summary>
    [DebuggerDisplay("{Name} [{StimulusType}]")]
    public class NormAreaSet
    {
        protected List<NormAreaEntity> NormAreas { get; set; }

        #region Properties

        /// <summary>
        ///     Gets the identifier of the Norm Area
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        ///     Gets the normarea name
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        ///     Gets or sets the patient type (adult, child, ...)
        /// </summary>
        public NormAreaPatientType PatientType { get; set; }

        /// <summary>
        ///     Get the used transducer type (ear phone, loudspeaker, ...)
        /// </summary>
        public GenericTransducerType GenericTransducerType { get; set; }

        /// <summary>
        ///     Get the used stimulus type
        /// </summary>
        public AbrStimulusType StimulusType { get; set; }

        /// <summary>
        ///     Gets or sets whether the norm area set is of experimental nature or not
        /// </summary>
        public bool IsExperimental { get; set; }

        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new instance of <see cref="NormAreaSet"/>.
        /// </summary>
        /// <param name="id">The unique identifier of the norm area.</param>
        /// <param name="name">The name of the norm area.</param>
        public NormAreaSet(Guid id, string name)
        {
            Id = id;
            Name = name;
            NormAreas = new List<NormAreaEntity>();
        }

        #endregion
        #region Methods

        /// <summary>
        /// Adds the specified entity.
        /// </summary>
        /// <param name="normAreaEntity">The norm area entity.</param>
        public void Add(NormAreaEntity normAreaEntity)
        {
            Contract.Requires<ArgumentNullException>(normAreaEntity != null, "normAreaEntity != null");
            NormAreas.Add(normAreaEntity);
        }

        /// <summary>
        ///     Gets the latency ranges for a wave on a given stimulus level.
        /// </summary>
        /// <param name="waveNumber">The wave number.</param>
        /// <param name="stimulusLevel">The stimulus level.</param>
        /// <param name="rate">The rate.</param>
        /// <returns>The latency range for a wave on a given stimulus level.</returns>
        public virtual NormAreaEntity GetSingleNormLatencyRange(int waveNumber, int stimulusLevel, int rate = 10)
        {
            if (NormAreas == null)
            {
                return null;
            }

            var singleLatency =
                NormAreas.FirstOrDefault(
                    na => (na.WaveNumber == waveNumber) && (na.StimulusLevel == stimulusLevel));

            if (singleLatency == null)
            {
                // Integer division rounds toward zero. Level 35 gives a lower level of 30 and an
                // upper level of 40. A negative level such as -5 gives 0 and 10, which is outside
                // the point being looked up.
                var lowerStimulusLevel = (stimulusLevel / 10) * 10;
                var upperStimulusLevel = lowerStimulusLevel + 10;
                NormAreaEntity lowerSingleLatency =
                    NormAreas.FirstOrDefault(
                        na => (na.WaveNumber == waveNumber) && (na.StimulusLevel == lowerStimulusLevel));
                NormAreaEntity upperSingleLatency =
                    NormAreas.FirstOrDefault(
                        na => (na.WaveNumber == waveNumber) && (na.StimulusLevel == upperStimulusLevel));

                // Both neighbours need a positive Average and Deviation. Otherwise there is no
                // interpolation and the result is null.
                if ((lowerSingleLatency != null) && (upperSingleLatency != null) &&
                    (lowerSingleLatency.Average > 0) && (upperSingleLatency.Average > 0) &&
                    (lowerSingleLatency.Deviation > 0) && (upperSingleLatency.Deviation > 0))
                {
                    int newAverage = Interpolate(stimulusLevel,
                        lowerStimulusLevel, lowerSingleLatency.Average,
                        upperStimulusLevel, upperSingleLatency.Average);
                    int newDeviation = Interpolate(stimulusLevel,
                        lowerStimulusLevel, lowerSingleLatency.Deviation,
                        upperStimulusLevel, upperSingleLatency.Deviation);
                    singleLatency = new NormAreaEntity()
                    {
                        Average = newAverage,
                        Deviation = newDeviation,
                        StimulusLevel = stimulusLevel,
                        WaveNumber = waveNumber
                    };
                }
            }


            if (singleLatency != null)
            {
                if (singleLatency.Average == 0 || singleLatency.Deviation == 0)
                    return null;

                // A clone, so the rate shift never changes the stored entity.
                var latencyClone = singleLatency.Clone() as NormAreaEntity;
                latencyClone.Average = latencyClone.Average + (rate - 10);
                return latencyClone;
            }
            return null;
        }

        /// <summary>
        /// Linear interpolation, rounded by Convert.ToInt32, which uses banker's rounding. For
        /// example, x=35 between (30, 500) and (40, 520) gives 510.
        /// </summary>
        private static int Interpolate(int x, int xLeft, int yLeft, int xRight, int yRight)
        {
            return Convert.ToInt32(yLeft + (yRight - yLeft) / (double)(xRight - xLeft) * (x - xLeft));
        }
        #endregion
    }
}
