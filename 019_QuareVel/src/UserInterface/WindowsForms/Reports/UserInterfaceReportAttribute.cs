#region Using directives

using System;

#endregion

namespace QuareVel.UserInterface.WindowsForms.Reports
{
    /// <summary>
    /// Marks a report of the user interface with the type that names the tests it supports.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class UserInterfaceReportAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserInterfaceReportAttribute"/> class.
        /// </summary>
        /// <param name="supportedTests">The type that names the tests the report supports.</param>
        public UserInterfaceReportAttribute(Type supportedTests)
        {
            this.SupportedTests = supportedTests;
        }

        /// <summary>
        /// Gets the type that names the tests the report supports.
        /// </summary>
        public Type SupportedTests { get; private set; }
    }
}
