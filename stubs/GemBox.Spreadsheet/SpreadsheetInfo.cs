// Stand-in of GemBox.Spreadsheet (SpreadsheetInfo), see README "Stand-ins".
// The stand-in has no licence of its own: the key that the parts pass is taken and not looked at,
// and nothing is unlocked by it (there is nothing to unlock).
namespace GemBox.Spreadsheet
{
    /// <summary>
    /// Settings that hold for every spreadsheet of the process.
    /// </summary>
    public static class SpreadsheetInfo
    {
        #region Methods

        /// <summary>
        /// Takes the licence key that the caller sets before it creates any <see cref="ExcelFile"/>.
        /// </summary>
        /// <param name="serialKey">The licence key; not looked at.</param>
        public static void SetLicense(string serialKey)
        {
        }

        #endregion
    }
}
