using System;
using System.Diagnostics.Contracts;
using System.Linq;

namespace QuareVel.Mathematic
{
    /// <summary>
    ///     Some "general purpose" math helpers
    /// </summary>
    public static class PathMath
    {
        /// <summary>
        ///     Computes the correlation-coefficient of the two specified double-arrays.
        ///     http://en.wikipedia.org/wiki/Correlation
        /// </summary>
        /// <param name="values1">The first double value</param>
        /// <param name="values2">The second double value</param>
        /// <returns>Returns a double containing the result of the computation, which is bewteen -1 und +1.</returns>
        public static double ComputeCoeff(double[] values1, double[] values2)
        {
            Contract.Requires(values1 != null);
            Contract.Requires(values2 != null);
            Contract.Requires(values1.Length == values2.Length, "values must be the same length");

            // Average throws InvalidOperationException on an empty array, so both series need at
            // least one value.
            var avg1 = values1.Average();
            var avg2 = values2.Average();

            var sum1 = values1.Zip(values2, (x1, y1) => (x1 - avg1)*(y1 - avg2)).Sum();

            var sumOfSquares1 = values1.Sum(x => Math.Pow(x - avg1, 2.0));
            var sumOfSquares2 = values2.Sum(y => Math.Pow(y - avg2, 2.0));

            // Example: {1,2,3} and {2,4,6} give sum1 = 4 and squared sums 2 and 8, so r = 4 /
            // sqrt(16) = 1. A constant series makes the denominator zero and the result NaN.
            return sum1/Math.Sqrt(sumOfSquares1*sumOfSquares2);
        }
    }
}
