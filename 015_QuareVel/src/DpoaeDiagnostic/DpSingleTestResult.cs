/*
 * Holds one DPOAE measurement point: the two frequencies, the two stimulus levels, the DP and
 * noise levels, a raw integer result code and a result image. ETestResult reads and writes that
 * same TestResult code as the enum.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using QuareVel.AudiologyTest;

namespace QuareVel.DpoaeDiagnostic
{
    [DebuggerDisplay("{Frequency2} / {StimulusLevel2} = {TestResult}")]
    public class DpSingleTestResult
    {
        public int Frequency1 { get; set; }
        public int Frequency2 { get; set; }
        public int StimulusLevel1 { get; set; }
        public int StimulusLevel2 { get; set; }

        public string StimulusLevelL2L1
        {
            // Level L2 comes first, so L2 55 and L1 65 give "55 / 65".
            get { return string.Format("{0} / {1}", this.StimulusLevel2, this.StimulusLevel1); }
        }

        public double Dpoae { get; set; }
        public double Noise { get; set; }
        /// <summary>
        /// Computed on each read, so it follows Dpoae and Noise; Dpoae 10 with Noise 4 gives 6.
        /// </summary>
        public double SignalNoiseRatio { get { return Dpoae - Noise; } }

        /// <summary>
        /// GetCorrectedDpValue subtracts this from a raw DP value.
        /// </summary>
        public static readonly float DpCorrectionValue = 44.5f;

        public int TestResult { get; set; }
        public T1077AudiologyTestResult ETestResult
        {
            get
            {
                T1077AudiologyTestResult eResult = 0;
                try
                {
                    // The code goes through Int16 before becoming the enum.
                    eResult = (T1077AudiologyTestResult)(Int16)this.TestResult;
                }
                catch (InvalidCastException)
                {
                    ; // May occor, cast of invalid results. do not assume value valid.
                }

                return eResult;
            }
            set { this.TestResult = (int)value; }
        }

        public Image ResultImage { get; set; }
    }
}
