using System;
using System.Linq;
using QuareVel.InstrumentManagement;

namespace QuareVel.Type1077
{
    /// <summary>
    /// Tells the families of Type1077 instruments apart by their instrument type.
    /// </summary>
    [CLSCompliant(false)]
    public static class Type1077InstrumentExtensions
    {
        /// <summary>
        /// The Senti, Sentiero and Vero handhelds and desktops.
        /// </summary>
        private static readonly InstrumentTypes[] SentiOrVeroClassInstruments =
        {
            InstrumentTypes.Senti, InstrumentTypes.SentiPlus, InstrumentTypes.Sentiero, InstrumentTypes.SentieroScreen,
            InstrumentTypes.SentieroAdvanced, InstrumentTypes.SentieroPlus, InstrumentTypes.SentieroTymp,
            InstrumentTypes.SentieroTympScreen, InstrumentTypes.SentieroAbrScreen,
            InstrumentTypes.Vero, InstrumentTypes.Vero2, InstrumentTypes.Vero2019, InstrumentTypes.Vera
        };

        /// <summary>
        /// The AccuScreen screeners.
        /// </summary>
        private static readonly InstrumentTypes[] AccuScreenInstruments =
        {
            InstrumentTypes.AccuScreenFeatureInstrument, InstrumentTypes.AccuScreenBasicInstrument,
            InstrumentTypes.AccuScreenDockingStationWithWirelessModem
        };

        /// <summary>
        /// Determines whether the instrument is a Senti, Sentiero or Vero class instrument. The
        /// instrument types name no Evo instrument, so <paramref name="includeEvo"/> changes nothing.
        /// </summary>
        public static bool IsSentiOrVeroClassInstrument(this Type1077Instrument instrument, bool includeEvo = true)
        {
            return instrument != null && SentiOrVeroClassInstruments.Contains(instrument.GetInstrumentType());
        }

        /// <summary>
        /// Determines whether the instrument is an AccuScreen.
        /// </summary>
        public static bool IsAccuScreen(this Type1077Instrument instrument)
        {
            return instrument != null && AccuScreenInstruments.Contains(instrument.GetInstrumentType());
        }
    }
}
