using System;

namespace QuareVel.HistoryTracker
{
    /// <summary>
    /// Marks a property for history tracking; at most one per property, and properties only.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class HistoryFieldAttribute : Attribute
    {
        /// <summary>
        /// Resource name for the key replacement. 
        /// E.g. ConnectionStatus_D. The description is fixed.
        /// </summary>
        public string ResourceNameTranslation { get; set; }

        /// <summary>
        /// Resource name value replacement.
        /// E.g. Connected in Connected_D
        /// </summary>
        public string ResourceValueTranslation { get; set; }
    }
}
