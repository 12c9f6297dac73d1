/*
 * Derives default audiogram symbol codes for a Magic audio test from its ear, transducer and
 * thresholds, producing one code per threshold.
 */
using System;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.AudiologyTest;

namespace QuareVel.Magic.Audio
{
    internal static class MagicAudioTestInformationHelper
    {
        /// <summary>
        /// Builds one symbol per threshold, or returns null when AudiogramThresholdList2 is null; an
        /// empty threshold array gives an empty symbol array.
        /// </summary>
        public static int[] GetDefaultAudiogramSymbols(MagicAudioTestInformation magicAudioTestInformation)
        {
            Contract.Requires<ArgumentNullException>(magicAudioTestInformation != null);

            // The base code is 1 for the left ear and 0 otherwise. It becomes 10 when exactly one
            // transducer is listed and that transducer is a bone type.
            var standardAudiogramSymbol = (magicAudioTestInformation.Ear == (int)DeviceEarCode.LeftEar) ? 1 : 0;
            if (magicAudioTestInformation.TransducerTypeList is { Length: 1 })
            {
                if (magicAudioTestInformation.TransducerTypeList[0] == (int)ProbeTypes.Bone ||
                    magicAudioTestInformation.TransducerTypeList[0] == (int)ProbeTypes.BoneWithKey)
                {
                    standardAudiogramSymbol = 10;
                }
            }
            if (magicAudioTestInformation.AudiogramThresholdList2 is { } thresholds)
                return thresholds.Select(item =>
                {
                    var symbol = standardAudiogramSymbol;
                    // A threshold of 75 or more maps the base code to a second code: 1 to 12, 0 to
                    // 11, and 10 to 22. For example, left ear, an air transducer and thresholds
                    // {40, 80} give {1, 12}.
                    if (item >= 75)
                    {
                        switch (standardAudiogramSymbol)
                        {
                            case 1:
                                symbol = 12;
                                break;
                            case 0:
                                symbol = 11;
                                break;
                            case 10:
                                symbol = 22;
                                break;
                        }
                    }
                    return symbol;
                }).ToArray();
            return null;
        }
    }
}
