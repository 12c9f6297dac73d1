/*
 * Registers the UST test type with the viewer. The constructor passes the application and
 * test-data unit-of-work factories to the base component and sets the fingerprint, resources and
 * viewer module type. The component also creates view models that share its context, and maps
 * report categories to the sub-report types that print a test.
 */
namespace QuareVel.Ust.Viewer.WindowsForms
{
	using QuareVel.Reporting;
	using System;
	using QuareVel.DataPersistence;
	using QuareVel.PersistenceLayer;
	using QuareVel.PatientManagement;
	using QuareVel.PatientManagement.ViewModel;
	using QuareVel.ResourceManager;
	using QuareVel.Properties;
	using QuareVel.SystemConfiguration;
	using QuareVel.UST.PersistenceLayer;
	using QuareVel.UST.Viewer.WindowsForms;
	using QuareVel.UST.Viewer.WindowsForms.Report;
	using QuareVel.Ust.Viewer.WindowsForms.Report;
	using UST;

	public class UstUiComponent : UstComponent, IProvideTestViewerModuleType, IProvideTestReportType
	{
		/// <summary>
		/// The default constructor builds both factories from the contexts' Create methods.
		/// </summary>
		public UstUiComponent()
			: this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
					new UnitOfWorkFactory<IUstTestInformationContext>((UstTestInformationContext.Create)))
		{
		}

		public UstUiComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
			UnitOfWorkFactory<IUstTestInformationContext> entityContextFactory)
			: base(applicationContextFactory, entityContextFactory)
		{
			Fingerprint = Signatures.ViewerUstTest;

			// Adds this component's resource manager to the resource providers.
			ResourceProviders.Add(ComponentResourceManagementBase<Resources>.Instance.ResourceManager);

			TestViewerModule = typeof(UstTestViewer);
		}

		public Type TestViewerModule { get; private set; }

		public ITestViewModel CreateViewModel()
		{
			return new UstViewModel {Context = Context};
		}

		/// <summary>
		/// Single-detail and selected-detail reports get UstDetailSubReport, and both side-by-side
		/// categories get SideBySideUstDetailSubSubReport. Group, overview and any other category
		/// return null.
		/// </summary>
		public Type GetTestReport(ReportCategory reportCategory)
		{
			Type result=null;
			switch (reportCategory)
			{
				case ReportCategory.MasterOneDetail:
				case ReportCategory.MasterSelectedDetails:
					result = typeof(UstDetailSubReport);
					break;
				case ReportCategory.GroupReport:
					break;
				case ReportCategory.MasterDetailOverview:
					break;
				case ReportCategory.SideBySideDetailReport:
				case ReportCategory.SideBySide:
					result = typeof(SideBySideUstDetailSubSubReport);
					break;
				default:
					break;
			}

			return result;
		}



	}
}
