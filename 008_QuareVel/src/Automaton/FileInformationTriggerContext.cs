namespace QuareVel.Automaton
{
    /// <summary>
    /// Carries the files chosen by the user.
    /// </summary>
    public class FileInformationTriggerContext : TriggerContext
    {
        #region propertys

        /// <summary>
        /// Gets the full names of the files.
        /// </summary>
        public string[] Files { get; protected set; }

        #endregion

        #region construction and finalization

        public FileInformationTriggerContext(params string[] files)
        {
            this.Files = files;
        }

        #endregion
    }
}
