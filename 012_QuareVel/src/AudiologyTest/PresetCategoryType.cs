namespace QuareVel.AudiologyTest
{
    /// <summary>
    /// Feature of a test actions template that can be selected by a user in the UI
    /// </summary>
    public enum PresetCategoryType
    {
        /// <summary>The basic test templates pre-configured that are available with any instrument.</summary>
        Basic,

        /// <summary>Additional test templates that can be configured or downloaded.</summary>
        Enhanced
    }
}
