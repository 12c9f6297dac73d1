using System.IO;
using System.Threading;
using QuareVel.Infrastructure;
using QuareVel.Singleton;

namespace QuareVel.SystemConfiguration
{
  /// <summary>
  /// Keeps a program from running twice. A program that starts marks itself active under its name
  /// until it ends: by the named mutex that the print tray watches (MutexSpy), and by a lock on the
  /// file of that name in the temp folder, since Mono keeps named mutexes inside one process.
  /// </summary>
  public class ApplicationHelper
  {
    #region Private members

    private Mutex _applicationMutex;
    private FileStream _applicationLockFile;

    #endregion

    #region Ctor

    private ApplicationHelper()
    {
    }

    #endregion

    #region Singleton

    public static ApplicationHelper Instance { get { return Singleton<ApplicationHelper>.Instance; } }

    #endregion

    #region Public members

    /// <summary>
    /// Marks the program active, unless another instance of it is active already.
    /// </summary>
    /// <param name="applicationName">The name of the program; without one, the full name of the entry assembly.</param>
    /// <returns>True when another instance is active; this one is then not marked.</returns>
    public bool IsApplicationAlreadyActive(string applicationName)
    {
      string name = string.IsNullOrEmpty(applicationName) ? System.Reflection.Assembly.GetEntryAssembly().FullName : applicationName;
      if (!MutexHelper.CreateMutex(out _applicationMutex, name))
      {
        return true;
      }

      try
      {
        _applicationLockFile = new FileStream(LockFileName(name), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
        _applicationLockFile.Lock(0, 1);
        return false;
      }
      catch (IOException)
      {
        DeactivateApplication();
        return true;
      }
    }

    /// <summary>
    /// Ends the mark of the program, so it can be started again.
    /// </summary>
    public void DeactivateApplication()
    {
      _applicationLockFile?.Dispose();
      _applicationLockFile = null;
      MutexHelper.DestroyMutex(_applicationMutex);
      _applicationMutex = null;
    }

    /// <summary>
    /// Tells whether another process has marked the program of that name active: its lock file is
    /// locked. Not for the process that holds the lock (probing would release it); that one sees
    /// its own mutex.
    /// </summary>
    /// <param name="applicationName">The name of the program.</param>
    /// <returns>True when another process holds the lock.</returns>
    public static bool IsActiveInAnotherProcess(string applicationName)
    {
      if (!File.Exists(LockFileName(applicationName)))
      {
        return false;
      }

      try
      {
        using (var lockFile = new FileStream(LockFileName(applicationName), FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
        {
          lockFile.Lock(0, 1);
          lockFile.Unlock(0, 1);
        }

        return false;
      }
      catch (IOException)
      {
        return true;
      }
    }

    #endregion

    #region Private methods

    private static string LockFileName(string applicationName)
    {
      return Path.Combine(Path.GetTempPath(), applicationName + ".lock");
    }

    #endregion
  }
}
