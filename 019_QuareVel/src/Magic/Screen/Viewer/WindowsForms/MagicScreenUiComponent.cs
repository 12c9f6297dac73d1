using System;
using QuareVel.Magic.Screen.PersistenceLayer;
using QuareVel.PersistenceLayer;
using QuareVel.ResourceManager;
using QuareVel.Magic.Screen.Viewer.WindowsForms.Report;
using QuareVel.Properties;
using QuareVel.Reporting;
using QuareVel.DataPersistence;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;

namespace QuareVel.Magic.Screen.Viewer.WindowsForms
{
	public class MagicScreenUiComponent : MagicScreenComponent, IProvideTestViewerModuleType, IProvideTestReportType
	{
		/// <summary>
		/// The parameterless form builds default unit-of-work factories from each context's Create
		/// method.
		/// </summary>
		public MagicScreenUiComponent() : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create), new UnitOfWorkFactory<IMagicScreenContext>(MagicScreenContext.Create)) { }

		public MagicScreenUiComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<IMagicScreenContext> entityContextFactory)
			: base(applicationContextFactory, entityContextFactory)
		{
			Fingerprint = Signatures.ViewerMagicScreen;   // component ui always written in application time so that fingerprint must be available as early as constructor is called
			ResourceProviders.Add(ComponentResourceManagementBase<Properties.Resources>.Instance.ResourceManager);    // WARNING! Don't try to pass Resources.ResourceManager as an item to the constructor above

			this.TestViewerModule = typeof(MagicScreenTestViewer);
		}

		#region IProvideTestViewerModuleType Members

		/// <summary>
		/// Only the constructor sets this, because the setter is private.
		/// </summary>
		public Type TestViewerModule { get; private set; }

		#endregion

		#region IProvideTestReportType Members

		/// <summary>
		/// return the right report type for report category
		/// </summary>
		public Type GetTestReport(ReportCategory reportCategory)
		{
			Type reportViewModelType = null;
			switch (reportCategory)
			{
				// MasterOneDetail and MasterSelectedDetails share the single-test layout;
				// SideBySideDetailReport and SideBySide share the side-by-side layout.
				case ReportCategory.MasterOneDetail:
				case ReportCategory.MasterSelectedDetails:
					reportViewModelType = typeof(MagicScreenDetailSubSubReport);
					break;
				case ReportCategory.SideBySideDetailReport:
				case ReportCategory.SideBySide:
					{
						reportViewModelType = typeof(SideBySideMagicScreenDetailSubSubReport);
						break;
					}
				case ReportCategory.MasterDetailOverview:
					break;
				case ReportCategory.Immittance:
					break;
			}
			// MasterDetailOverview, Immittance and any category not listed leave the type null, so the caller gets
			// null for them.
			return reportViewModelType;
		}
		#endregion

		public ITestViewModel CreateViewModel()
		{
			MagicScreenViewModel res = new MagicScreenViewModel();
			// The view model is handed this component's Context rather than a new one.
			res.Context = this.Context;

			return res;
		}

	}
}
