/*
 * Derives the SP and AP marker amplitudes for the trace under key 2 from the raw data and scaling
 * factors of the traces under keys 0 and 1, plus the key 2 trace's markers, validity flags and
 * plot start, and stores both results on the key 2 trace.
 */
using System.Collections.Generic;

namespace QuareVel.AbrQuick.Viewer.WindowsForms.Viewer
{
    public class UiAbrTraceHelper
    {
        public static void ComputeEcgAmplitudes(IReadOnlyDictionary<int, UiAbrTrace> uiAbrTraces)
        {            
            UiAbrTrace uiEcochgTrace;
            UiAbrTrace uiAbrTrace;
            UiAbrTrace uiEcgTrace;

            // If any of keys 0, 1 or 2 is missing or holds null, nothing is computed and
            // previously stored amplitudes remain.
            if (!uiAbrTraces.TryGetValue(2, out uiEcochgTrace) 
                || !uiAbrTraces.TryGetValue(0, out uiAbrTrace) 
                || !uiAbrTraces.TryGetValue(1, out uiEcgTrace)
                || uiEcochgTrace == null
                || uiAbrTrace == null
                || uiEcgTrace == null)
            {
                return;
            }
                        
            //  Convert 'JewettMarkerState' to 'byte' expected by callee 'ComputeEcgAmplitudes'
            var uiEcochgJewettValidFlags = uiEcochgTrace.AbrTraceJewettValidFlags;
            // Each JewettMarkerState is cast to its underlying number in the same order and
            // length, for example a three-flag array becomes three bytes.
            var abrTraceMarkerValidFlags = new byte[uiEcochgJewettValidFlags.Length];
            for (var i = 0; i < uiEcochgJewettValidFlags.Length; i++)
                abrTraceMarkerValidFlags[i] = (byte)uiEcochgJewettValidFlags[i];

            int? ecochgSpMarkerAmplitude;
            int? ecochgApMarkerAmplitude;
            AbrQuickTestHelper.ComputeEcgAmplitudes(
                uiAbrTrace.AbrTraceRawData,
                uiAbrTrace.UsedScalingFactor,
                uiEcgTrace.AbrTraceRawData,
                uiEcgTrace.UsedScalingFactor,
                uiEcochgTrace.AbrTraceJewetts,
                abrTraceMarkerValidFlags,
                uiEcochgTrace.PlotStart,
                out ecochgSpMarkerAmplitude,
                out ecochgApMarkerAmplitude);

            // Both results are written even when null, replacing earlier values.
            uiEcochgTrace.EcochgSpMarkerAmplitude = ecochgSpMarkerAmplitude;
            uiEcochgTrace.EcochgApMarkerAmplitude = ecochgApMarkerAmplitude;
        }
    }
}
