using QuareVel.UserInterface.Formatter;

namespace QuareVel.AudiologyTest
{
    /// <summary>
    /// Names and groups the probe or transducer codes (<see cref="ProbeTypes"/>) that the
    /// instrument stores with a test.
    /// </summary>
    public static class TransducerTypeHelper
    {
        /// <summary>
        /// Gives the general kind of a transducer: headphones, insert earphones, ear probes, bone
        /// conductors and loudspeakers; any other code (cables, keys, printers) gives
        /// <see cref="GenericTransducerType.NotValid"/>.
        /// </summary>
        public static GenericTransducerType GetTransducerType(ProbeTypes probeType)
        {
            switch (probeType)
            {
                case ProbeTypes.Hda200:
                case ProbeTypes.Hda280:
                case ProbeTypes.Hda300:
                case ProbeTypes.Hd201:
                case ProbeTypes.Tdh39:
                case ProbeTypes.Me70:
                case ProbeTypes.Pd81:
                case ProbeTypes.Pd81New:
                case ProbeTypes.MaicoDD45:
                case ProbeTypes.MaicoDD45Uncorrected:
                case ProbeTypes.DD45Contra:
                case ProbeTypes.MaicoDD65:
                case ProbeTypes.RadioEarDD65v2:
                case ProbeTypes.Dd450:
                    return GenericTransducerType.Headphone;
                case ProbeTypes.Er3A:
                case ProbeTypes.Er3C:
                case ProbeTypes.Er3CMono:
                case ProbeTypes.Ip30:
                case ProbeTypes.Ip30Mono:
                case ProbeTypes.OtoInsert:
                case ProbeTypes.GbeEarphone:
                    return GenericTransducerType.InsertEarPhone;
                case ProbeTypes.TeoaeNewBorn:
                case ProbeTypes.TeoaeChild:
                case ProbeTypes.TeoaeChild2:
                case ProbeTypes.DpoaeNewBorn:
                case ProbeTypes.DpoaeChild:
                case ProbeTypes.DpoaeVIP:
                case ProbeTypes.DpoaeChild2:
                case ProbeTypes.DpoaeAlpha:
                case ProbeTypes.DpoaeTymp:
                case ProbeTypes.DpoaeVIP2:
                case ProbeTypes.DpoaeTymp2:
                case ProbeTypes.DpoaeLT:
                    return GenericTransducerType.EarProbe;
                case ProbeTypes.Bone:
                case ProbeTypes.BoneWithKey:
                case ProbeTypes.B81:
                case ProbeTypes.B81WithKey:
                    return GenericTransducerType.BoneConductor;
                case ProbeTypes.LineOut:
                case ProbeTypes.GalvanicallyIsolatedFreeFieldSpeaker:
                case ProbeTypes.FreeField:
                    return GenericTransducerType.Speaker;
                default:
                    return GenericTransducerType.NotValid;
            }
        }

        /// <summary>
        /// Gives the display name of a probe code: its localized name, else the member name, else
        /// the number.
        /// </summary>
        public static string GetProbeTypeName(int probeType)
        {
            return EnumFormatter.Format<ProbeTypes>(probeType);
        }
    }
}
