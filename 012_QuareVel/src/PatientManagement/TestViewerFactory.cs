using System;
using System.Diagnostics.Contracts;

using QuareVel.Reflection;
using QuareVel.Logging;
using QuareVel.Properties;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Used to create ITestViewer for different BaseTestType at runtime.
    /// </summary>
    public class TestViewerFactory
    {
        #region Fields

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PatientManagement);

        #endregion

        #region Methods

        /// <summary>
        /// Creates an instance of the requested <typeparamref name="TViewerType"/> with the given <paramref name="testViewerConfiguration"/>.
        /// </summary>
        /// <typeparam name="TViewerType">Indicates the type for which an instance to be created.</typeparam>
        /// <param name="testViewerConfiguration">Indicates how to create the instance of <typeparamref name="TViewerType"/>.</param>
        /// <returns>An instance of the given <typeparamref name="TViewerType"/>.</returns>
        /// <exception cref="ArgumentNullException">The argument <paramref name="testViewerConfiguration"/> is <c>null</c>.</exception>
        public static TViewerType CreateInstance<TViewerType>(TestViewerConfiguration testViewerConfiguration) where TViewerType : class
        {
            Contract.Requires<ArgumentNullException>(testViewerConfiguration != null, "testViewerConfiguration != null");
            TViewerType result;

            try
            {
                result = ReflectionHelper.GetClass<TViewerType>(new object[] { testViewerConfiguration });
            }
            catch (System.Exception ex)
            {
                // The original exception is logged with the full type name and kept as
                // InnerException.
                Logger.Error(ex, "A failure occured while creating a viewer of type {0}", typeof(TViewerType));
                // Any failure becomes a plain System.Exception that uses the short type name, so
                // callers cannot catch specific exception types.
                throw new System.Exception(string.Format(AppResources.ViewerFactory_ViewerCreationFailed, typeof(TViewerType).Name), ex);
            }

            return result;
        }

        #endregion
    }
}
