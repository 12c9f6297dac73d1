using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

using QuareVel.Singleton;
using QuareVel.Exception;
using QuareVel.FileSystem;
using QuareVel.Logging;
using QuareVel.Properties;

namespace QuareVel.SystemConfiguration.Assembly
{
    /// <summary>
    /// Represents a thread safe singleton.
    /// Admins or adopters can add their own assemblies to the administration.
    /// When working with assemblies we should never work with assembly paths again.
    /// Use AssemblyManager.Instance to register the assemblies during initialization (Register).
    /// Afterwards the assembly names should be used to reference the assemblies (e.g. ServiceLocator.Instance.GetService).
    /// </summary>
    public class AssemblyManager
    {
        #region Private fields
        /// <summary>
        /// Holds the logger instance for this class
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);

        /// <summary>
        /// Holds the registered assemblies by their file name.
        /// </summary>
        private readonly Dictionary<string, System.Reflection.Assembly> _assemblyRegistration;

        /// <summary>
        /// Holds a list of search paths to locate the assemblies dynamically. For programmatic assembly
        /// loading, the framework asseumbly resolution process can't load the libraries to memory from
        /// a specific configured search path.
        /// </summary>
        private readonly List<string> _assemblySearchPath;
        #endregion

        #region Public properties
        /// <summary>
        /// Gets the single instance.
        /// </summary>
        /// <value>A single instance of the AssemblyManager object.</value>
        public static AssemblyManager Instance
        {
            // Delegates to the generic singleton holder, so every caller shares one registration
            // dictionary and one search path list.
            get { return Singleton<AssemblyManager>.Instance; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyManager"/> class.
        /// </summary>
        private AssemblyManager()
        {
            // Keyed by file name only, so two assemblies with the same file name from different
            // folders cannot both be registered; the first one wins.
            _assemblyRegistration = new Dictionary<string, System.Reflection.Assembly>();
            _assemblySearchPath = new List<string>();
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Adds a folder that Register probes before falling back to LoadFrom. Folders are probed
        /// in the order they were added.
        /// </summary>
        public void AddAssemblySearchPath(string folderName)
        {
            Contract.Requires<System.ArgumentNullException>(!string.IsNullOrEmpty(folderName));

            // Duplicates and folders that do not exist at call time are silently ignored, so a
            // folder created later must be added again.
            if (!_assemblySearchPath.Contains(folderName) && FileSystemHelper.DoesFolderExist(folderName))
            {
                _assemblySearchPath.Add(folderName);
            }
        }

        /// <summary>
        /// Registers the assembly for the given file name.
        /// </summary>
        /// <param name="assemblyFileName">The assembly filename.</param>
        /// <exception cref="AssemblyLoadException">contains the assembly file name which couldn't be loaded.</exception>
        public void Register(string assemblyFileName)
        {
            Contract.Requires<System.ArgumentNullException>(!string.IsNullOrEmpty(assemblyFileName));
            Contract.Requires<System.ArgumentOutOfRangeException>(FileSystemHelper.IsFullFilenameValid(assemblyFileName));

            try
            {
                System.Reflection.Assembly assembly = null;
                // A file name already registered is returned from the dictionary without touching
                // the disk again.
                _assemblyRegistration.TryGetValue(assemblyFileName, out assembly);

                if (assembly == null && _assemblySearchPath.Any())
                {
                    // 1. Try to load from paths contained in _assemblySearchPath list
                    foreach (string path in _assemblySearchPath.ToList())
                    {
                        if (string.IsNullOrEmpty(path))
                        {
                            continue;
                        }

                        try
                        {
                            assembly = Load(Path.Combine(path, assemblyFileName));

                            if (assembly != null)
                            {
                                break;
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // just ignore load failures for envisioned assemblies
                            Logger.Error(ex, "Attempt to load {0} from {1} failed.", assemblyFileName, path);
                        }
                    }
                }

                if (assembly == null)
                {
                    try
                    {
                        // With no search path match, the argument is handed to LoadFrom as is, so
                        // a full path or a path relative to the working directory still works
                        // here.
                        assembly = System.Reflection.Assembly.LoadFrom(assemblyFileName);
                    }
                    // Catch runtime extension DLL loading exceptions
                    catch (ArgumentException argException)
                    {
                        throw ExceptionFactory.Instance.CreateException<AssemblyLoadException>(string.Format(CultureInfo.InvariantCulture, Resources.CantLoadAssembly, assemblyFileName), argException);
                    }
                    catch (FileNotFoundException fileException)
                    {
                        throw ExceptionFactory.Instance.CreateException<AssemblyLoadException>(string.Format(CultureInfo.InvariantCulture, Resources.AssemblyNotFoundException, assemblyFileName), fileException);
                    }
                    catch (BadImageFormatException badImgException)
                    {
                        throw ExceptionFactory.Instance.CreateException<AssemblyLoadException>(string.Format(CultureInfo.InvariantCulture, Resources.AssemblyHasBadFormat, assemblyFileName), badImgException);
                    }
                }

                // Assemblies without a location, such as ones loaded from a byte array, are not
                // registered and only logged.
                if (assembly != null && !string.IsNullOrEmpty(assembly.Location))
                {
                    // The registration key is the file name of the loaded location, not the
                    // argument, so a full path passed in is later looked up by its bare file name
                    // in Get.
                    var fileInfo = new FileInfo(assembly.Location);

                    // An assembly whose file name is already registered is not replaced, and no
                    // exception is raised for the duplicate.
                    if (!_assemblyRegistration.ContainsKey(fileInfo.Name))
                    {
                        // add the resolved assembly in the assembly registration dictionary
                        _assemblyRegistration.Add(fileInfo.Name, assembly);
                        Logger.Info(string.Format(CultureInfo.InvariantCulture, Resources.AssemblyLoadedSuccessfully, fileInfo.Name));
                    }
                }
                else
                {
                    Logger.Info(string.Format(CultureInfo.InvariantCulture, Resources.AssemblyNotFoundException, assemblyFileName));
                }
            }
            catch (System.Exception ex)
            {
                // The search paths are logged with every failure to show which folders were probed
                // before LoadFrom.
                string serachPathsCommaSep = string.Join(", ", _assemblySearchPath.ToArray());
                Logger.Error(ex, "Failure while loading assembly \"{0}\". Configured search path list: {1}", assemblyFileName, serachPathsCommaSep);

                // rethrow
                throw;
            }
        }

        /// <summary>
        /// Gets the <see cref="System.Reflection.Assembly"/> object for the given assembly name.
        /// </summary>
        /// <param name="registeredAssemblyName">Name of the registered assembly.</param>
        /// <returns>
        /// Registered assembly object
        /// </returns>
        public System.Reflection.Assembly Get(string registeredAssemblyName)
        {
            // Lookup is by the file name used as key in Register, including the extension; an
            // unknown name returns null rather than throwing.
            Contract.Requires<System.ArgumentNullException>(!String.IsNullOrEmpty(registeredAssemblyName));

            System.Reflection.Assembly ret = null;
            _assemblyRegistration.TryGetValue(registeredAssemblyName, out ret);
            return ret;
        }

        /// <summary>
        /// Only the registrations are cleared; search paths stay, and loaded assemblies remain in
        /// the application domain.
        /// </summary>
        public void Reset()
        {
            if (_assemblyRegistration != null)
            {
                _assemblyRegistration.Clear();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Loads the specified library/DLL dynamically from the given name.
        /// </summary>
        /// <param name="fullAssemblyName">The full path to the library/DLL.</param>
        /// <returns>The <see cref="System.Reflection.Assembly"/> object for the loaded assembly.</returns>
        /// <exception cref="AssemblyLoadException">Thrown when an envisoned assembly load operation failed.</exception>
        private System.Reflection.Assembly Load(string fullAssemblyName)
        {
            System.Reflection.Assembly tmpAssembly = null;
            try
            {
                // A missing file returns null instead of throwing, so Register can quietly move on
                // to the next folder.
                if (FileSystemHelper.DoesFileExist(fullAssemblyName))
                {
                    // LoadFile loads the exact file at this path, so the same assembly found in
                    // two folders may be loaded twice under different load contexts.
                    tmpAssembly = System.Reflection.Assembly.LoadFile(fullAssemblyName);
                }

                return tmpAssembly;
            }
            // Catch runtime extension DLL loading exceptions
            catch (ArgumentException argException)
            {
                throw ExceptionFactory.Instance.CreateException<AssemblyLoadException>(string.Format(CultureInfo.InvariantCulture, Resources.CantLoadAssembly, fullAssemblyName), argException);
            }
            catch (FileNotFoundException fileException)
            {
                throw ExceptionFactory.Instance.CreateException<AssemblyLoadException>(string.Format(CultureInfo.InvariantCulture, Resources.AssemblyNotFoundException, fullAssemblyName), fileException);
            }
            catch (BadImageFormatException badImgException)
            {
                throw ExceptionFactory.Instance.CreateException<AssemblyLoadException>(string.Format(CultureInfo.InvariantCulture, Resources.AssemblyHasBadFormat, fullAssemblyName), badImgException);
            }
        }
        #endregion Private Methods
    }
}
