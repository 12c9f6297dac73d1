#region Using directives

using System;
using System.Diagnostics.Contracts;

#endregion

namespace QuareVel.UserInterface
{
    /// <summary>
    /// Contains information for one printing parameter
    /// </summary>
    public class PrintParameter
    {
        /// <summary>
        /// The condition to decide whether the parameter will be shown
        /// owner of the parameter.
        /// Null pointers are accepted.
        /// </summary>
        public Func<object, bool> Condition { get; set; }

        /// <summary>
        /// The name of the parameter
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The description of the parameter
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The current value of the parameter
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// The type of the parameter
        /// </summary>
        public Type Type { get; set; }

        /// <summary>
        /// Creates a new print parameter with the given name.
        /// </summary>
        /// <param name="name">The name of the new parameter</param>
        /// <param name="value">The value of the new parameter</param>
        /// <typeparam name="T">The type of the new parameter</typeparam>
        public static PrintParameter Create<T>(string name, T value)
        {
            // Empty names are rejected as well as null, because PrintParameterDictionary uses Name
            // as its key.
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(name));

            // Description starts out as the name. Type is the compile-time T, not the runtime
            // type, so Create<object>("x", 5) records object rather than int.
            var parameter = new PrintParameter
            {
                Name = name,
                Description = name,
                Value = value,
                Type = typeof(T)
            };
            return parameter;
        }
    }
}
