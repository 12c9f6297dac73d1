namespace QuareVel.Abr.Viewer.WindowsForms.Services
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using System.Windows.Forms.DataVisualization.Charting;
    using QuareVel.Abr.Model;
    using QuareVel.Abr.Model.NormArea;
    using QuareVel.AbrQuick;
    using QuareVel.AbrQuick.Viewer.WindowsForms.Viewer;

    /// <summary>
    /// Implements a service for injecting norm area data into <see cref="QuareVel.AbrQuick.Viewer.WindowsForms.Viewer.UiAbrTrace"/> instances.
    /// </summary>
    public class AbrNormAreaInjectionService
    {
        /// <summary>
        /// Each tuple pairs the index in NormAreaSeries (Item1) with the Jewett wave number
        /// (Item2).
        /// </summary>
        private readonly List<Tuple<int, int>> _waveNumbers;

        private readonly AbrChartDataProviderService _abrChartDataProviderService;

        /// <summary>
        /// Initializes a new instance of the <see cref="AbrNormAreaInjectionService"/> class.
        /// </summary>
        /// <param name="abrChartDataProviderService">The service to provide data for displaying ABR charts.</param>
        public AbrNormAreaInjectionService(AbrChartDataProviderService abrChartDataProviderService)
        {
            Contract.Requires<ArgumentNullException>(abrChartDataProviderService != null);

            // Waves I, III and V go to slots 0, 1 and 2; a trace's NormAreaSeries must have room
            // for at least three entries.
            this._waveNumbers = new List<Tuple<int, int>>
                                    {
                                        new Tuple<int, int>(0, 1),
                                        new Tuple<int, int>(1, 3),
                                        new Tuple<int, int>(2, 5)
                                    };

            this._abrChartDataProviderService = abrChartDataProviderService;
        }

        /// <summary>
        /// Injects time and amplitude data of norm areas to the different <see cref="QuareVel.AbrQuick.Viewer.WindowsForms.Viewer.UiAbrTrace"/>
        /// of the <paramref name="abrQuickTestInformation"/>.
        /// </summary>
        /// <param name="normAreaSet">The set of norm area values which should be shown.</param>
        /// <param name="uiAbrTraces">The UI ABR traces to use when plotting the values in the specified <see cref="AbrQuickTestInformation"/>.</param>
        /// <param name="abrQuickTestInformation">The current ABR patient test to show.</param>
        /// <param name="abrTraceSortOption">The currently selected ABR trace sort option.</param>
        /// <param name="isNormAreaSelectedFunc">Function indicating whether norm areas of a
        /// particular ABR wave should be selected.</param>
        public void InjectNormAreaSet(NormAreaSet normAreaSet, IEnumerable<UiAbrTrace> uiAbrTraces, AbrQuickTestInformation abrQuickTestInformation, AbrTraceSortOption abrTraceSortOption, Func<int, bool> isNormAreaSelectedFunc)
        {
            // With no traces or no test, no trace gets norm area data, and earlier norm area
            // series stay in place.
            if (uiAbrTraces == null || abrQuickTestInformation == null)
            {
                return;
            }

            // Quick ABR and ECochG never show norm areas, which matches the check in the plot
            // service.
            if (abrQuickTestInformation.IsQuickAbr || abrQuickTestInformation.IsECochG)
            {
                return;
            }

            foreach (var uiAbrTrace in uiAbrTraces)
            {
                SetNormAreaForAbrTraceByNormAreaSet(uiAbrTrace, normAreaSet, abrQuickTestInformation, abrTraceSortOption, isNormAreaSelectedFunc);
            }
        }

        /// <summary>
        /// Injects norm area data to the given <see cref="QuareVel.AbrQuick.Viewer.WindowsForms.Viewer.UiAbrTrace"/>.
        /// </summary>
        /// <param name="uiAbrTrace">The UI ABR trace to inject norm area data into.</param>
        /// <param name="normAreaSet">The set of norm area values which should be shown.</param>
        /// <param name="abrQuickTestInformation">The current ABR patient test to show.</param>
        /// <param name="abrTraceSortOption">The currently selected ABR trace sort option.</param>
        /// <param name="isNormAreaSelectedFunc">Function indicating whether norm areas of a
        /// particular ABR wave should be selected.</param>
        private void SetNormAreaForAbrTraceByNormAreaSet(UiAbrTrace uiAbrTrace, NormAreaSet normAreaSet, AbrQuickTestInformation abrQuickTestInformation, AbrTraceSortOption abrTraceSortOption, Func<int, bool> isNormAreaSelectedFunc)
        {
            if (uiAbrTrace == null || abrQuickTestInformation == null)
            {
                return;
            }

            bool useWeightedAvgOrder = abrTraceSortOption == AbrTraceSortOption.WeightedAverage || abrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces;
            // The norm area band uses the same vertical position as the drawn trace, and the
            // weighted-average options use their own position order.
            var yPosition = this._abrChartDataProviderService.GetYPosition(
                useWeightedAvgOrder,
                uiAbrTrace.YPositionSaved,
                uiAbrTrace.YPositionTemporary,
                uiAbrTrace.YPositionAutomaticCalculation ?? 0);

            foreach (var waveNumberTuple in this._waveNumbers)
            {
                Series series;
                var abrWaveNumber = waveNumberTuple.Item2;

                // Called even when normAreaSet is null, so what happens for a missing set depends
                // on CreateNormAreaSeries returning a null series.
                this._abrChartDataProviderService.CreateNormAreaSeries(
                    normAreaSet,
                    uiAbrTrace.StimulusLevel,
                    abrWaveNumber,
                    yPosition,
                    yPosition + uiAbrTrace.TraceHeight,
                    abrQuickTestInformation.InterStimulusInterval,
                    out series,
                    abrQuickTestInformation.IsRateModeEnabled,
                    abrQuickTestInformation.RateModeLevel);

                // Any wave number other than 1, 3 or 5 would count as selected. The list only
                // holds those three, so this default is never used.
                var isNormAreaWaveSelected = true;

                switch (abrWaveNumber)
                {
                    case 1:
                    case 3:
                    case 5:
                        {
                            // The trace's visibility flag is updated even when no series was
                            // created.
                            isNormAreaWaveSelected = isNormAreaSelectedFunc(abrWaveNumber);
                            uiAbrTrace.SetNormAreaVisible(abrWaveNumber, isNormAreaWaveSelected);
                            break;
                        }
                }

                // A series on a hidden trace is kept but disabled, so it can be turned on later
                // without being created again.
                var normAreaVisible = uiAbrTrace.IsVisible && isNormAreaWaveSelected;
                if (series != null)
                {
                    series.Enabled = normAreaVisible;
                    // The slot is only replaced when a series exists, so a null series keeps the
                    // series already in that slot.
                    uiAbrTrace.NormAreaSeries[waveNumberTuple.Item1] = series;
                }
            }
        }
    }
}
