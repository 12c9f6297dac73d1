/*
 * Holds one display row of ASSR results for a single ear at a single level, keeping for each of
 * nine frequencies (250 to 8000 Hz) an int result, the source AssrPoint and a status image.
 * AssrScreenTestResultRow.GetList creates these rows and fills the per-frequency properties.
 * Setting Ear also refreshes EarName through the global resource lookup.
 */
using System;
using System.Drawing;
using QuareVel.AudiologyTest;
using QuareVel.ResourceManager;

namespace QuareVel.Assr.Viewer.WindowsForms
{
    public class AssrResultRow
    {
        /// <summary>
        /// Backing field for Ear; assigning it directly would leave EarName stale, so change it
        /// only through the Ear setter.
        /// </summary>
        private int _ear;
        #region Public Properties

        public AssrTestInformation AssrTestInformation { get; set; }

        public int Ear
        {
            get { return _ear; }
            set
            {
                // EarName is recomputed on every Ear assignment by casting the int to
                // DeviceEarCode; because of the "as string" cast, EarName becomes null when the
                // resource found is not a string.
                _ear = value;
                EarName =
                    GlobalResourceEnquirer.Instance.GetResourceByName((DeviceEarCode)_ear) as string;
            }
        }

        /// <summary>
        /// The private setter keeps EarName tied to Ear.
        /// </summary>
        public string EarName { get; private set; }

        public int Level { get; set; }

        public int AssrTestResult250Hz { get; set; }

        /// <summary>
        /// Each frequency image stays null unless the builder finds a bitmap for the point's result
        /// code, so consumers must allow null images.
        /// </summary>
        public Image AssrTestResult250HzImage { get; set; }

        public AssrPoint AssrPoint250Hz { get; set; }

        public Image AssrTestResult500HzImage { get; set; }

        public int AssrTestResult500Hz { get; set; }

        public AssrPoint AssrPoint500Hz { get; set; }

        public Image AssrTestResult1000HzImage { get; set; }

        public int AssrTestResult1000Hz { get; set; }

        public AssrPoint AssrPoint1000Hz { get; set; }

        public Image AssrTestResult1500HzImage { get; set; }

        public int AssrTestResult1500Hz { get; set; }

        public AssrPoint AssrPoint1500Hz { get; set; }

        public Image AssrTestResult2000HzImage { get; set; }

        public int AssrTestResult2000Hz { get; set; }

        public AssrPoint AssrPoint2000Hz { get; set; }

        public Image AssrTestResult3000HzImage { get; set; }

        public int AssrTestResult3000Hz { get; set; }

        public AssrPoint AssrPoint3000Hz { get; set; }

        public Image AssrTestResult4000HzImage { get; set; }

        public int AssrTestResult4000Hz { get; set; }

        public AssrPoint AssrPoint4000Hz { get; set; }

        public Image AssrTestResult6000HzImage { get; set; }

        public int AssrTestResult6000Hz { get; set; }

        public AssrPoint AssrPoint6000Hz { get; set; }

        public Image AssrTestResult8000HzImage { get; set; }

        public int AssrTestResult8000Hz { get; set; }

        public AssrPoint AssrPoint8000Hz { get; set; }
        #endregion
    }
}
