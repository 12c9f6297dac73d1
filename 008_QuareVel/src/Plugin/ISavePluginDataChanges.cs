namespace QuareVel.Plugin
{
    /// <summary>
    /// Shall be implemented, to save changes of the plugin data
    /// </summary>
    public interface ISavePluginDataChanges
    {
        /// <summary>
        /// Checks whether any changes are valid
        /// </summary>
        /// <param name="validationErros">The validation erros.</param>
        /// <returns>
        ///   <c>true</c> if [are changes valid] [the specified validation erros]; otherwise, <c>false</c>.
        /// </returns>
        bool AreChangesValid(out string validationErros);

        /// <summary>
        /// Saves the changes.
        /// </summary>
        /// <returns></returns>
        string SaveChanges();
    }
}
