/*
 * Decodes pairs of raw byte buffers into reflex trace records: GetReflexTraces pairs the metadata
 * and trace buffers by index and hands each pair to GetOneReflexTrace, which reads header fields
 * from the metadata bytes and scales each signed trace sample to a float.
 */
using QuareVel.Type1077.DataExchange;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;

namespace QuareVel.Reflex
{
    public class ReflexTrace
    {
        public bool isContralateral;
        public int level;
        public int frequency;
        public int state;
        public int timeval_ms;
        public float[] trace;

        public ReflexTrace()
        {

        }
    }

    public static class ReflexTraceHelper
    {
        public static List<ReflexTrace> GetReflexTraces(List<byte[]> metadata, List<byte[]> tracedata)
        {
            List<ReflexTrace> traces = new List<ReflexTrace>();
            // Null lists or lists of different length give an empty result rather than a partial
            // pairing.
            if (metadata ==null || tracedata==null || metadata.Count != tracedata.Count)
            {
                return traces;
            }

            int n = metadata.Count;
            for (int i = 0; i < n; i++)
            {
                ReflexTrace trace = GetOneReflexTrace(metadata[i], tracedata[i]);
                if (trace != null)
                {
                    traces.Add(trace);
                }
            }

            return traces;
        }

        public static ReflexTrace GetOneReflexTrace(byte[] metadata, byte[] tracedata)
        {
            ReflexTrace trace = new ReflexTrace();
            // Metadata shorter than four bytes leaves every header field at its default, but the
            // samples are still decoded.
            if (metadata.Length >= 4)
            {
                trace.state = metadata[0];
                // State keeps the whole first byte, while the contralateral flag uses only its
                // lowest bit.
                trace.isContralateral = ((metadata[0] &1) != 0);
                trace.level = metadata[1];
                trace.frequency = DataConverter.ToUInt16(metadata, 2);
                trace.timeval_ms = 0;
                // The time value is read only when six or more bytes are present; otherwise it
                // stays 0.
                if (metadata.Length >= 6)
                {
                    trace.timeval_ms = DataConverter.ToUInt16(metadata, 4);
                }
            }

            sbyte[] d = DataConverter.ToInt8Array(tracedata);
            trace.trace = new float[d.Length];
            for (int j = 0; j < d.Length; j++)
            {
                // Each sample is divided by 400, so a byte read as -100 becomes -0.25.
                trace.trace[j] = d[j] / (float)400;
            }

            return trace;
        }
    }
}
