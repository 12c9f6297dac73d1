using System;


namespace QuareVel.Extensions
{
    /// <summary>
    /// Array extension methods.
    /// </summary>
    public static class ArrayExtensions
    {
        #region Methods

        /// <summary>
        /// Populates an array with a provided value.
        /// </summary>
        /// <typeparam name="T">Array item type.</typeparam>
        /// <param name="arr">Array to populate.</param>
        /// <param name="value">Value to populate with.</param>
        /// <returns>Filled array.</returns>
        public static T[] Populate<T>(this T[] arr, T value = default(T))
        {
            // Overwrites every slot in place and returns the same array, so calls can be chained;
            // an empty array is returned unchanged.
            for ( var i = 0; i < arr.Length; i++ )
            {
                arr[i] = value;
            }
            return arr;
        }

        #endregion
    }
}
