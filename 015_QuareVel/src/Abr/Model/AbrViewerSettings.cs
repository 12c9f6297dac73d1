/*
 * Holds the ABR viewer display choices: scaling, the norm area and which of its wave ranges to
 * show, and per-trace visibility, positions, labels, Jewett markers, flags and styles. Only
 * IsNormAreaWaveSelected has logic; it reads NormAreasToShow as a bit mask.
 */
using System.Collections.Generic;

namespace QuareVel.Abr.Model
{
    public class AbrViewerSettings
    {
        public int? ScalingFactor { get; set; }
        /// <summary>
        /// Gets or sets the norm area which should be displayed. Use <see cref="Model.NormArea.NormAreaSet.Id" /> for identifying the
        /// norm area in the repository.
        /// </summary>
        public System.Guid? NormAreaId { get; set; }

        public int? NormAreasToShow { get; set; }

        public int AbrTraceSortOption { get; set; }

        public byte[] AbrTracesToShow { get; set; }

        public byte[] AbrTracesYPositions { get; set; }

        public Dictionary<int, string> AbrTraceLabels { get; set; }

        public int[][] AbrTraceJewetts { get; set; }

        public byte[][] AbrTraceFlags { get; set; }

        public Dictionary<int, int> AbrTraceStyles { get; set; }

        public bool IsNormAreaWaveSelected(int waveNumber)
        {
            switch (waveNumber)
            {
                case 1:
                case 3:
                case 5:
                    // Waves 1, 3 and 5 map to bits 0, 1 and 2; for example, wave 5 gives 5/2 = 2,
                    // so mask value 4 selects it. A null mask selects every one of these waves.
                    var flag = waveNumber / 2;
                    return (NormAreasToShow & (1 << flag)) != 0 || NormAreasToShow == null;
                default:
                    return false;
            }
        }
    }
}
