/*
 * Maps instrument device types to signature Guids, and maps signatures back to display names and
 * manufacturer codes. Most signatures are forwarded on each read from a Signatures class, and
 * GnoAlphaOaePlus is built here from a fixed string. GetInstrumentSignature turns a device type
 * into one of these Guids, and for wireless modems it also uses a hardware version.
 * GetInstrumentTypeName and GetManufacturer take a Guid and classify it, the first through a chain
 * of equality checks and the second through the four static sets.
 */
using System;
using System.Collections.Generic;

namespace QuareVel.InstrumentManagement
{
    public static class InstrumentSignatures
    {
        /// <summary>
        /// These signatures, together with PathModemSignatures, produce Manufacturers.QuareVel in
        /// GetManufacturer, and BiologicAllDevices counts as QuareVel here. The property getters
        /// run once when the type initializes, and because Guid is a struct the sets hold copies of
        /// those values.
        /// </summary>
        public static readonly HashSet<Guid> PathSignatures = new HashSet<Guid>() {  QuareVelSentieroGeneration1, QuareVelUnifiedHandheldDesktop, BiologicAllDevices };
        /// <summary>
        /// The three wireless modem signatures, which GetManufacturer also maps to
        /// Manufacturers.QuareVel.
        /// </summary>
        private static readonly HashSet<Guid> PathModemSignatures = new HashSet<Guid>() { QuareVelWirelessAccuScreenModemEgs5Generation1, QuareVelWirelessAccuScreenModemTc65IGeneration1, QuareVelWirelessAccuScreenModemEhsxGeneration1 };

        /// <summary>
        /// This set is the only place GnoAlphaOaePlus is used. GetInstrumentSignature never returns
        /// it, because it maps AlphaOaePlus devices to GnoAccuScreenFeatureGeneration1.
        /// </summary>
        private static readonly HashSet<Guid> GnoSignatures = new HashSet<Guid>() { GnoAccuScreenBasicGeneration1, GnoAccuScreenFeatureGeneration1, GnoAlphaOaePlus };
        private static readonly HashSet<Guid> NatusSignatures = new HashSet<Guid>() { NatusEchoScreen2 };


        public static Guid GnoAccuScreenFeatureGeneration1
        {
            get { return QuareVel.Signatures.GnoAccuScreenFeatureGeneration1; }
        }

        public static Guid GnoAccuScreenBasicGeneration1
        {
            get { return QuareVel.Signatures.GnoAccuScreenBasicGeneration1; }
        }

        public static Guid GnoAlphaOaePlus
        {
            // A new Guid is parsed from the literal on every read, and the copies compare equal by
            // value.
            get { return new Guid("F53D5AB9-E183-4947-B34C-9A6A57D3E982"); }
        }


        public static Guid QuareVelSentieroGeneration1
        {
            get { return QuareVel.Signatures.QuareVelSentieroGeneration1; }
        }

        /// <summary>
        /// SentieroGeneration2, VeroGeneration1 and SentieroTympGeneration1 are in none of the
        /// sets, so GetManufacturer returns null for them. GetInstrumentSignature never produces
        /// them, and only GetInstrumentTypeName gives them a name.
        /// </summary>
        public static Guid QuareVelSentieroGeneration2
        {
            get { return QuareVel.Signatures.QuareVelSentieroGeneration2; }
        }

        public static Guid QuareVelVeroGeneration1
        {
            get { return QuareVel.Signatures.QuareVelVeroGeneration1; }
        }

        public static Guid QuareVelSentieroTympGeneration1
        {
            get { return QuareVel.Signatures.QuareVelSentieroTympGeneration1; }
        }

        public static Guid QuareVelUnifiedHandheldDesktop
        {
            get { return QuareVel.Signatures.QuareVelUnifiedHandheldDesktop; }
        }

        public static Guid BiologicAllDevices
        {
            get { return QuareVel.Signatures.BioLogicAllDevices; }
        }

        public static Guid NatusEchoScreen2
        {
            get { return Signatures.NatusEchoScreen2; }
        }

        public static Guid QuareVelWirelessAccuScreenModemTc65IGeneration1
        {
            get { return QuareVel.Signatures.QuareVelWirelessAccuScreenModemTc65IGeneration1; }
        }

        public static Guid QuareVelWirelessAccuScreenModemEgs5Generation1
        {
            get { return QuareVel.Signatures.QuareVelWirelessAccuScreenModemEgs5Generation1; }
        }

        public static Guid QuareVelWirelessAccuScreenModemEhsxGeneration1
        {
            get { return QuareVel.Signatures.QuareVelWirelessAccuScreenModemEhsxGeneration1; }
        }


        /// <summary>
        /// The raw int is cast to InstrumentTypes, so a value with no matching case ends at
        /// Guid.Empty. hardwareVersion is read only for the two wireless modem types, and every
        /// other type ignores it.
        /// </summary>
        public static Guid GetInstrumentSignature(int deviceType, uint hardwareVersion = 0u)
        {
            switch ((InstrumentTypes) deviceType)
            {
                case InstrumentTypes.AccuScreenBasicInstrument:
                case InstrumentTypes.AlphaOae:
                    return GnoAccuScreenBasicGeneration1;
                case InstrumentTypes.AccuScreenFeatureInstrument:
                case InstrumentTypes.AlphaOaePlus:
                    return GnoAccuScreenFeatureGeneration1;
                // Senti and Sentiero get the first-generation Sentiero signature. SentiPlus, the
                // Vero family and the later Sentiero variants below all share the unified
                // handheld/desktop signature.
                case InstrumentTypes.Senti:
                case InstrumentTypes.Sentiero:
                    return QuareVelSentieroGeneration1;
                case InstrumentTypes.SentiPlus:
                case InstrumentTypes.SentieroAdvanced:
                case InstrumentTypes.Vero:
                case InstrumentTypes.Vero2:
                case InstrumentTypes.Vero2019:
                case InstrumentTypes.Vera:
                case InstrumentTypes.SentieroPlus:
                case InstrumentTypes.SentieroTymp:
                case InstrumentTypes.SentieroScreen:
                case InstrumentTypes.SentieroTympScreen:
                case InstrumentTypes.SentieroAbrScreen:
                    return QuareVelUnifiedHandheldDesktop;
                case InstrumentTypes.EchoScreenClassicInstrument:
                    return NatusEchoScreen2;
                case InstrumentTypes.WirelessModemAccuScreen:
                case InstrumentTypes.WirelessModemSentieroAdvanced:
                    // The hardware version is reinterpreted as a modem hardware type. For example,
                    // Tc65I yields the Tc65I signature, while Egs5X and Tc65Ix share the Egs5
                    // signature with Egs5.
                    var modemHardwareType = (WirelessModemHardwareTypes) hardwareVersion;
                    switch (modemHardwareType)
                    {
                        case WirelessModemHardwareTypes.Tc65I:
                            return QuareVelWirelessAccuScreenModemTc65IGeneration1;
                        case WirelessModemHardwareTypes.Egs5:
                        case WirelessModemHardwareTypes.Egs5X:
                        case WirelessModemHardwareTypes.Tc65Ix:
                            return QuareVelWirelessAccuScreenModemEgs5Generation1;
                        case WirelessModemHardwareTypes.Ehs5:
                        case WirelessModemHardwareTypes.Ehs6:
                        case WirelessModemHardwareTypes.Ehs8:
                            return QuareVelWirelessAccuScreenModemEhsxGeneration1;
                    }
                    // A modem hardware type with no case breaks out of the switch and returns
                    // Guid.Empty instead of a modem signature.
                    break;
                case InstrumentTypes.BiologicAudX:
                case InstrumentTypes.BiologicAudXPro:
                case InstrumentTypes.BiologicAudXProFlex:
                case InstrumentTypes.BiologicNavProOne:
                    return BiologicAllDevices;
            }
            return Guid.Empty;
        }

        /// <summary>
        /// Returns an empty string for a null signature and for any signature with no entry here,
        /// BiologicAllDevices and QuareVelUnifiedHandheldDesktop among them.
        /// </summary>
        public static string GetInstrumentTypeName(Guid? instrumentSignature)
        {
            // The checks run top to bottom and the first match wins. Both AccuScreen generations
            // share one display name, and both Sentiero generations below also share one.
            if (instrumentSignature == GnoAccuScreenBasicGeneration1 ||
                instrumentSignature == GnoAccuScreenFeatureGeneration1)
                return QuareVel.Properties.AppResources.InstrumentManagement_AccuScreen;
            if (instrumentSignature == QuareVelSentieroGeneration1)
                return QuareVel.Properties.AppResources.InstrumentManagement_Sentiero;
            if (instrumentSignature == QuareVelSentieroGeneration2)
                return QuareVel.Properties.AppResources.InstrumentManagement_Sentiero;
            if (instrumentSignature == QuareVelVeroGeneration1)
                return QuareVel.Properties.AppResources.InstrumentManagement_Vero;
            if (instrumentSignature == QuareVelSentieroTympGeneration1)
                return QuareVel.Properties.AppResources.InstrumentManagement_SentieroTymp;
            if (instrumentSignature == NatusEchoScreen2)
                return QuareVel.Properties.AppResources.InstrumentManagement_NatusEchoScreen2;
            if (instrumentSignature == QuareVelWirelessAccuScreenModemTc65IGeneration1)
                return QuareVel.Properties.AppResources.InstrumentManagement_WirelessModemAccuScreenTc65i;
            if (instrumentSignature == QuareVelWirelessAccuScreenModemEgs5Generation1)
                return QuareVel.Properties.AppResources.InstrumentManagement_WirelessModemAccuScreenEgs5;
            if (instrumentSignature == QuareVelWirelessAccuScreenModemEhsxGeneration1)
                return QuareVel.Properties.AppResources.InstrumentManagement_WirelessModemAccuScreenEhsx;
            return string.Empty;
        }

        public static short? GetManufacturer(Guid? instrumentSignature)
        {
            // A null signature skips every lookup and returns null.
            if (instrumentSignature.HasValue)
            {
                // The QuareVel sets are checked first, then GNO, then Natus. For example,
                // GetManufacturer(NatusEchoScreen2) returns Manufacturers.Natus, which is 2, while
                // a Guid found in no set, such as QuareVelVeroGeneration1, returns null.
                if (PathSignatures.Contains(instrumentSignature.Value) || PathModemSignatures.Contains(instrumentSignature.Value))
                {
                    return Manufacturers.QuareVel;
                }

                if (GnoSignatures.Contains(instrumentSignature.Value))
                {
                    return Manufacturers.GnOtometrics;
                }

                if (NatusSignatures.Contains(instrumentSignature.Value))
                {
                    return Manufacturers.Natus;
                }
            }

            return null;
        }
    }
}
