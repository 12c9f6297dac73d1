using System;
using System.Diagnostics.CodeAnalysis;
using QuareVel.ResourceManager;

// ReSharper disable once CheckNamespace
namespace QuareVel.UserProfileManagement
{
    /// <summary>
    /// Marked obsolete, so every use raises a compiler warning. The empty constructor adds nothing
    /// beyond the base class.
    /// </summary>
    [Obsolete]
    internal class ComponentResourceManagement : ComponentResourceManagementBase<Properties.Resources>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentResourceManagement"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Intended behavior.")]
        public ComponentResourceManagement()
        {
        }
    }
}
