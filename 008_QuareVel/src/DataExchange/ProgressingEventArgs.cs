/*
 * Progress report for a multi-step operation. It holds descriptions of the overall and current
 * step and a percentage derived from CurrentStep and TotalSubSteps. It derives from
 * CancelEventArgs, so a handler can set Cancel for the reporting code to read.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// Specific implementation for a progress report
    /// </summary>
    public class ProgressingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Initializes a new instance of <see cref="ProgressingEventArgs"/> class
        /// </summary>
        public ProgressingEventArgs(int totalSubSteps)
        {
            this.TotalSubSteps = totalSubSteps;
        }

        /// <summary>
        /// Gets or sets the description of the overall operation
        /// </summary>
        [Localizable(true)]
        public string OverallStepDescription { get; set; }

        /// <summary>
        /// Gets or sets the total amount of sub steps
        /// </summary>
        public int TotalSubSteps { get; set; }

        /// <summary>
        /// Gets or sets the description of the current operation
        /// </summary>
        [Localizable(true)]
        public string CurrentStepDescription { get; set; }

        /// <summary>
        /// Gets or sets the current operation
        /// </summary>
        public int CurrentStep
        {
            get { return _currentStep; }
            // Only the upper bound is clamped, using TotalSubSteps at the moment of setting: with
            // 5 sub steps, setting 7 stores 5. Negative values are kept, and a later change to
            // TotalSubSteps does not re-clamp.
            set { _currentStep = value <= TotalSubSteps ? value : TotalSubSteps; }
        }
        private int _currentStep;

        /// <summary>
        /// Gets the completion progress of the currentstep
        /// </summary>
        public int CurrentStepCompletion
        {
            get
            {
                // Tells the static checker that the division below cannot be the overflowing
                // Int32.MinValue / -1 case.
                Contract.Assume(_currentStep*100 != Int32.MinValue || TotalSubSteps != -1);
                // Integer percentage, truncated toward zero: 2 of 5 gives 40 and 1 of 3 gives 33;
                // a zero total gives 0 instead of dividing by zero.
                return TotalSubSteps == 0 ? 0 : (_currentStep * 100) / TotalSubSteps;
            }
        }
    }
}
