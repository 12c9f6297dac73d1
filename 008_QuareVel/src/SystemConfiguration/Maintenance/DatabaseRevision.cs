namespace QuareVel.SystemConfiguration.Maintenance
{
    /// <summary>
    /// The database revisions that the programs require while they run in the developer
    /// environment (<see cref="SystemConfigurationManager.RunsInDeveloperEnvironment"/>); outside
    /// of it the revision number of the program's version is required.
    /// </summary>
    public static class DatabaseRevision
    {
        /// <summary>
        /// The database revision of Mira that the maintenance of this code produces: the revision
        /// of Mira's version, 4623, the Mira software version that the instrument is told of when
        /// no revision is known (Type1077ConfigurationHelper).
        /// </summary>
        public const int MiraDeveloperDatabaseRevision = 4623;
    }
}
