/*
 * One norm latency entry for a wave at a stimulus level, stored as an integer mean and deviation.
 * Its window is mean ± 2 deviations divided by 100: Average 560 and Deviation 20 give 5.2 to 6.0.
 * Clone returns a shallow copy.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;

namespace QuareVel.Abr.Model.NormArea
{
    [DebuggerDisplay("Stimulus {StimulusLevel} Wave {WaveNumber}")]
    public class NormAreaEntity : ICloneable
    {
        public int StimulusLevel { get; set; }
        public int WaveNumber { get; set; }

        // Wave start latency
        public double Start => (Average - 2 * Deviation) / 100.0;

        // Wave end latency
        public double End => (Average + 2 * Deviation) / 100.0;

        public int Average { get; set; }

        public int Deviation { get; set; }

        public object Clone()
        {
            Contract.Ensures(Contract.Result<object>() != null);
            object clone = MemberwiseClone();
            return clone;
        }
    }
}
