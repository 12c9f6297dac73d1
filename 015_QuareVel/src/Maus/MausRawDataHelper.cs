/*
 * Two static helpers for MAUS scoring. One adds up a contiguous run of integer points. The other
 * turns a raw value into a result code by comparing it with one row of four thresholds from a
 * fixed table, chosen by folder index and age reference.
 */
namespace QuareVel.Maus
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;

    /// <summary>
    /// MAUS raw data helper.
    /// </summary>
    internal static class MausRawDataHelper
    {
        /// <summary>
        /// Gets the raw data sum.
        /// </summary>
        /// <returns>The raw values.</returns>
        /// <param name="points">Points.</param>
        /// <param name="startValue">Start value.</param>
        /// <param name="length">Length.</param>
        public static int GetRawValues(IList<int> points, int startValue, int length)
        {
            // The contracts require a non-null list, a non-negative start and length, and a range
            // that ends inside the list; with Count 10, start 6 and length 4 pass but length 5
            // fails.
            Contract.Requires<ArgumentNullException>(points != null);
            Contract.Requires<ArgumentOutOfRangeException>(points.Count >= startValue + length);
            Contract.Requires<ArgumentOutOfRangeException>(startValue >= 0);
            Contract.Requires<ArgumentOutOfRangeException>(length >= 0);

            int points_sum = 0;

            // Adds points[startValue] through points[startValue + length - 1], and a length of 0
            // returns 0; for points 2, 5, 7, 1 with start 1 and length 2 the result is 5 + 7 = 12.
            for (int loopIndex = startValue; loopIndex < startValue + length; loopIndex++)
            {
                points_sum += points[loopIndex];
            }

            return points_sum;
        }

        /// <summary>
        /// Gets the result code.
        /// </summary>
        /// <returns>The result code.</returns>
        /// <param name="rawValue">Raw value.</param>
        /// <param name="ageRef">Age reference.</param>
        /// <param name="index">Folder Index.</param>
        public static int GetResultCode(int rawValue, int? ageRef, int index)
        {
            // index picks one of the six blocks in the table, so it must be below 6; ageRef picks
            // one of the three rows in that block and must be 0 to 2 when present.
            Contract.Requires<ArgumentOutOfRangeException>(index < 6);
            int[,,] Match_Conversion = new int[,,]
                                   { {
                                    {10, 17, 30, 36},
                                    {11, 18, 31, 35},
                                    {12, 20, 32, 35}
                                   },
                                   {
                                   {6, 9, 12, 13},
                                   {6, 9, 12, 13},
                                   {7, 9, 13, 13}
                                   },
                                   {
                                   {7, 10, 13, 13},
                                   {7, 10, 13, 13},
                                   {8, 10, 13, 13}
                                   },
                                   {
                                   {14, 19, 23, 24},
                                   {14, 19, 24, 25},
                                   {16, 19, 24, 25}
                                   },
                                   {
                                   {10, 17, 21, 22},
                                   {11, 18, 22, 23},
                                   {14, 18, 22, 23}
                                   },
                                   {
                                   {8, 12, 18, 20},
                                   {9, 14, 20, 22},
                                   {11, 15, 21, 23}
                                   }
                                   };
            // A null ageRef skips the lookup entirely and the method returns 0.
            int result_score = 0;
            if (ageRef != null)
            {
                // Steps through the row until rawValue is at or below a threshold, and an exact
                // match adds one. For index 0 and ageRef 0 (row 10, 17, 30, 36), rawValue 5 gives
                // 0, 15 gives 1, 17 gives 2 and 36 gives 4. A rawValue of 40 passes all four
                // thresholds and also gives 4. Where a row repeats a value, as in 7, 9, 13, 13, a
                // rawValue of 13 stops at the first 13 and gives 3.
                for (result_score = 0; result_score < 4; result_score++)
                {
                    if (rawValue <= Match_Conversion[index, ageRef.Value, result_score])
                    {
                        if (rawValue == Match_Conversion[index, ageRef.Value, result_score])
                        {
                            result_score++;
                        }
                        break;
                    }
                }
            }
            return result_score;
        }
    }
}
