namespace QuareVel.SystemConfiguration.FieldConfiguration
{
    using QuareVel.UserInterface.Fields;

    /// <summary>
    /// The configuration of an input field: whether it is mandatory (in which group) or inactive.
    /// </summary>
    public class FieldConfigurationEntity : ConfigurationEntity<FieldConfigurationType>
    {
        /// <summary>
        /// Gets a value indicating whether the field is shown, i.e. not configured as inactive.
        /// </summary>
        public bool IsActive
        {
            get { return (this.Value & FieldConfigurationType.Inactive) == 0; }
        }
    }
}
