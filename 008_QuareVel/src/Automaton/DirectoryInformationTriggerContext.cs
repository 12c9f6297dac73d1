/*
 * Carries a folder path and a recursion flag for a directory-related trigger; the path is stored
 * without any check, so a null or empty folder passes through unchanged.
 */
using System.Diagnostics.Contracts;

namespace QuareVel.Automaton
{
    public class DirectoryInformationTriggerContext : TriggerContext
    {
        #region propertys
        /// <summary>
        /// Gets the folder.
        /// </summary>
        public string Folder { get; protected set; }
        /// <summary>
        /// Gets the recursive.
        /// </summary>
        public bool Recursive { get; protected set; }
        #endregion

        #region construction and finalization
        public DirectoryInformationTriggerContext(string folder, bool recursive)
        {
            this.Folder = folder;
            this.Recursive = recursive;
        }
        #endregion
    }
}
