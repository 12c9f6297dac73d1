/*
 * Registers the user interface for the ABR quick test plugin. The constructor sets the
 * fingerprint, adds the plugin's resource manager and fixes AbrViewer as the viewer module.
 * GetTestReport maps a report category to a report class, and CreateViewModel builds an ABR view
 * model that shares this component's Context.
 */
using System;
using QuareVel.ABR.Quick.Viewer.WindowsForms.Report;
using QuareVel.Abr.Viewer.WindowsForms.Viewer;
using QuareVel.AbrQuick.PersistenceLayer;
using QuareVel.DataPersistence;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.Properties;
using QuareVel.ResourceManager;
using QuareVel.Reporting;

namespace QuareVel.AbrQuick.Viewer.WindowsForms
{
	public class AbrQuickUiComponent : AbrQuickComponent, IProvideTestViewerModuleType, IProvideTestReportType
	{
		#region Constructor

		/// <summary>
		/// Builds both unit-of-work factories from the Create methods of the application context
		/// and of the ABR quick context.
		/// </summary>
		public AbrQuickUiComponent()
			: this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<IAbrQuickTestInformationContext>(AbrQuickTestInformationContext.Create))
		{
		}

		public AbrQuickUiComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
			UnitOfWorkFactory<IAbrQuickTestInformationContext> entityContextFactory)
			: base(applicationContextFactory, entityContextFactory)
		{
			Fingerprint = Signatures.ViewerAbrQuick;
			ResourceProviders.Add(ComponentResourceManagementBase<PriroVel>.Instance.ResourceManager);
			TestViewerModule = typeof(AbrViewer);
		}

		#endregion

		#region Methods

		/// <summary>
		/// The detail categories use AbrTestReport and the side-by-side categories the side-by-side
		/// section; MasterDetailOverview and any unlisted category return null.
		/// </summary>
		public Type GetTestReport(ReportCategory reportCategory)
		{
			Type resultType = null;

			switch (reportCategory)
			{
				case ReportCategory.MasterOneDetail:
				case ReportCategory.MasterSelectedDetails:
				{
					resultType = typeof (AbrTestReport);
					break;
				}
				case ReportCategory.SideBySideDetailReport:
				case ReportCategory.SideBySide:
				{
					resultType = typeof(SideBySideAbrQuickDetailSubSubReport);
					break;
				}
				case ReportCategory.MasterDetailOverview:
				{
					break;
				}
			}

			return resultType;
		}

		/// <summary>
		/// Set once in the constructor and exposed through IProvideTestViewerModuleType.
		/// </summary>
		public Type TestViewerModule
		{
			get;
			private set;
		}

		public QuareVel.PatientManagement.ViewModel.ITestViewModel CreateViewModel()
		{
			// Each call returns a new view model with this component's Context.
			return new AbrViewModel() { Context = Context };
		}
		#endregion
	}
}
