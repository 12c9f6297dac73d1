#region Using directives

using System.IO;
using System.Linq;
using DevExpress.XtraBars.Docking;
using QuareVel.Logging;

#endregion

namespace QuareVel.UserInterface.WindowsForms.Docking.Services
{
    /// <summary>
    /// Reads the layout of the dock panels of a dock manager as bytes (to store it) and applies
    /// stored layouts.
    /// </summary>
    public class DockLayoutService
    {
        #region Fields

        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create("UserInterface");

        #endregion

        #region Methods

        /// <summary>
        /// Reads the current layout of <paramref name="dockManager"/>.
        /// </summary>
        /// <param name="dockManager">The dock manager.</param>
        /// <param name="layout">The layout read (null when it failed).</param>
        /// <returns><c>true</c> if it was read.</returns>
        public bool TryGetCurrentLayout(DockManager dockManager, out byte[] layout)
        {
            layout = null;
            if (dockManager == null)
            {
                return false;
            }

            try
            {
                using (var stream = new MemoryStream())
                {
                    dockManager.SaveLayoutToStream(stream);
                    layout = stream.ToArray();
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "The dock layout can't be read.");
                return false;
            }
        }

        /// <summary>
        /// Applies a stored layout to <paramref name="dockManager"/>.
        /// </summary>
        /// <param name="dockManager">The dock manager.</param>
        /// <param name="layout">The layout.</param>
        /// <returns><c>true</c> if it was applied.</returns>
        public bool TrySetLayout(DockManager dockManager, System.Collections.Generic.IEnumerable<byte> layout)
        {
            if (dockManager == null || layout == null)
            {
                return false;
            }

            try
            {
                using (var stream = new MemoryStream(layout.ToArray()))
                {
                    dockManager.RestoreFromStream(stream);
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "The dock layout can't be applied.");
                return false;
            }
        }

        #endregion
    }
}
