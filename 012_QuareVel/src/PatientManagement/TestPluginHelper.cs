using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.Logging;
using QuareVel.Plugin;
using QuareVel.Reporting;
using QuareVel.SystemConfiguration.Component;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.PatientManagement.ViewModel;
using System;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// TestPluginHelper to find ITestPlugin supporting plugins and assign the related usercontrol.
    /// </summary>
    public static class TestPluginHelper
    {
        #region Fields

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);

        #endregion

        #region Methods

        /// <summary>
        /// Gets all the components which implements the interface IProvideTestPlugin.
        /// </summary>
        public static IEnumerable<T> GetTestPlugins<T>()
        {
            // Stays null, not an empty sequence, when there is no plugin list or no plugin
            // matches, so callers must check for null before enumerating.
            IEnumerable<T> result = null;
            if (ComponentManager.Instance.Plugins != null)
            {
                // Only components that implement both IProvideTestPlugin and T are returned. T has
                // no constraint, so any interface a test plugin also implements can be used as the
                // filter.
                var testPluginTypes = ComponentManager.Instance.Plugins.OfType<IProvideTestPlugin>().OfType<T>();
                if (testPluginTypes != null && testPluginTypes.Any())
                {
                    // ToList takes a snapshot, so later changes to the plugin list do not change
                    // the returned result.
                    result = testPluginTypes.ToList();
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the <see cref="IProvideTestPlugin"/> with the given <paramref name="testTypeSignature"/>.
        /// </summary>
        public static IProvideTestPlugin GetTestPlugin(Guid testTypeSignature)
        {
            IProvideTestPlugin result = null;
            if (ComponentManager.Instance.Plugins != null)
            {
                IEnumerable<IProvideTestPlugin> testPluginProviders = ComponentManager.Instance.Plugins.OfType<IProvideTestPlugin>();
                if (testPluginProviders != null && testPluginProviders.Any())
                {
                    // If several providers share a signature, the first one in plugin order wins.
                    // The result is null when none matches.
                    result = testPluginProviders.FirstOrDefault(p => p.TestTypeSignature == testTypeSignature);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the <see cref="IProvideTestViewerModuleType"/> with the given <paramref name="testTypeSignature"/>.
        /// </summary>
        public static IProvideTestViewerModuleType GetTestViewerPlugin(Guid testTypeSignature)
        {
            IProvideTestViewerModuleType result = null;
            if (ComponentManager.Instance.Plugins != null)
            {
                IEnumerable<IProvideTestViewerModuleType> testPluginProviders = ComponentManager.Instance.Plugins.OfType<IProvideTestViewerModuleType>();
                if (testPluginProviders != null && testPluginProviders.Any())
                {
                    // Every IProvideTestViewerModuleType plugin must also implement
                    // IProvideTestPlugin, or Cast throws InvalidCastException while it enumerates.
                    result = testPluginProviders.Cast<IProvideTestPlugin>().FirstOrDefault(p => p.TestTypeSignature == testTypeSignature) as IProvideTestViewerModuleType;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the <see cref="IProvideUserInterfaceModule"/> for the <paramref name="testPluginProvider"/>.
        /// </summary>
        /// <param name="testPluginProvider">Used to retrieved the <see cref="IProvideUserInterfaceModule"/>.</param>
        /// <param name="testViewModel">Test to be handled in <see cref="IProvideUserInterfaceModule"/>.</param>
        /// <returns>Returns a registered instance of <see cref="IProvideUserInterfaceModule"/> or <c>null</c>.</returns>
        /// <exception cref="System.ArgumentNullException">The argument <paramref name="testPluginProvider"/> is <c>null</c>.</exception>
        public static IProvideUserInterfaceModule GetTestViewerModuleType(IProvideTestPlugin testPluginProvider, ITestViewModel testViewModel)
        {
            Contract.Requires<ArgumentNullException>(testPluginProvider != null, "testPluginProvider != null");
            IProvideUserInterfaceModule result = null;

            // A provider without a viewer module gives null here, not an error.
            var testViewProvider = testPluginProvider as IProvideTestViewerModuleType;
            if (testViewProvider != null && testViewProvider.TestViewerModule != null)
            {
                // The viewer type is registered against the manifest module file of the provider's
                // own assembly.
                string moduleFileName = testViewProvider.GetType().Assembly.ManifestModule.Name;
                string moduleTypeFullName = testViewProvider.TestViewerModule.FullName;

                // A failed registration is only logged, and the method returns null instead of
                // throwing.
                if (TypeManager.Instance.RegisterType(moduleFileName, moduleTypeFullName))
                {
					object[] args = new object[] { testViewModel };
					// The view model is the only constructor argument. If the created type is not
					// an IProvideUserInterfaceModule, the as cast yields null.
					result = TypeManager.Instance.CreateInstance(moduleTypeFullName, args) as IProvideUserInterfaceModule;
                }
                else
                {
                    Logger.Error("A viewer shall be provided but the test plugin {0} in assembly {1} hasn't been configured in application configuration.", moduleTypeFullName, moduleFileName);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets all the <see cref="IProvideTestPlugin"/> and report types corresponding to the given <paramref name="reportCategory"/>.
        /// </summary>
        /// <param name="testPluginSignatures">All the signatures defining the selected tests.</param>
        /// <param name="reportCategory">The category defining the type of report (<see cref="Reporting.ReportCategory"/>).</param>
        /// <param name="testPluginProviders">The report based <see cref="IProvideTestPlugin"/> objects.</param>
        /// <param name="testPluginReportTypes">A dictionary containing the test signature and it's corresponding report type. In case of a product report no report type shall be provided.</param>
        /// <exception cref="ArgumentNullException">The argument <paramref name="testPluginSignatures"/> is <c>null</c>.</exception>
        public static void GetTestReportPlugins(List<Guid?> testPluginSignatures, ReportCategory reportCategory,
        out List<IProvideTestPlugin> testPluginProviders, out Dictionary<Guid, Type> testPluginReportTypes)
        {
            Contract.Requires<ArgumentNullException>(testPluginSignatures != null, "testPluginSignatures != null");

            // Both out collections are always assigned, so callers get empty collections rather
            // than null when nothing matches.
            testPluginProviders = new List<IProvideTestPlugin>();
            testPluginReportTypes = new Dictionary<Guid, Type>();

            // In case of individual ReportCategory use the Group Report
            var innerReportCategory = reportCategory;
            // Individual label, code label and code report all ask plugins for the group report
            // type. Other categories pass through unchanged.
            switch (reportCategory)
            {
                case ReportCategory.IndividualLabel:
                case ReportCategory.IndividualCodeLabel:
                case ReportCategory.IndividualCodeReport:
                    innerReportCategory = ReportCategory.GroupReport;
                    break;
            }

            foreach (var testPluginSignature in testPluginSignatures)
            {
                // Null signatures and signatures with no registered plugin are skipped without
                // notice.
                if (testPluginSignature.HasValue)
                {
                    var testPluginProvider = GetTestPlugin(testPluginSignature.Value);
                    if (testPluginProvider != null)
                    {
                        // The provider is added even when it has no report type, so this list can
                        // hold more entries than the dictionary.
                        testPluginProviders.Add(testPluginProvider);
                        var testReportTypePlugin = testPluginProvider as IProvideTestReportType;
                        if (testReportTypePlugin != null)
                        {
                            var testReportType = testReportTypePlugin.GetTestReport(innerReportCategory);
                            if (testReportType != null)
                            {
                                // A signature that appears twice in the input and has a report
                                // type keeps a single entry in the dictionary.
                                testPluginReportTypes[testPluginSignature.Value] = testReportType;
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
