using System;
using DevExpress.XtraEditors;
using QuareVel.DataPersistence;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.Reporting;
using QuareVel.Soae.PersistenceLayer;
using QuareVel.Soae.Viewer.WindowsForms.Report;

namespace QuareVel.Soae.Viewer.WindowsForms
{
	/// <summary>
	///     The SOAE UI component.
	/// </summary>
	public class SoaeUiComponent : SoaeComponent, IProvideTestViewerModuleType, IProvideTestReportType
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="SoaeUiComponent" /> class.
		/// </summary>
		public SoaeUiComponent()
			: this(new UnitOfWorkFactory<QuareVel.PersistenceLayer.IApplicationModelContext>(QuareVel.PersistenceLayer.ApplicationModelContext.Create),
				new UnitOfWorkFactory<ISoaeContext>(SoaeContext.Create))
		{
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="SoaeUiComponent" /> class.
		/// </summary>
		/// <param name="applicationContextFactory">The application context factory.</param>
		/// <param name="entityContextFactory">The entity context factory.</param>
		public SoaeUiComponent(UnitOfWorkFactory<QuareVel.PersistenceLayer.IApplicationModelContext> applicationContextFactory,
			UnitOfWorkFactory<ISoaeContext> entityContextFactory)
			: base(applicationContextFactory, entityContextFactory)
		{
			// Fingerprint and TestViewerModule are set here so the viewer type is known before any
			// caller asks for it.
			Fingerprint = Signatures.ViewerSoae;
			TestViewerModule = typeof (SoaeTestViewer);
		}

		#region IProvideTestViewerModuleType Members
		/// <summary>
		///     Gets or sets the type of the test viewer module.
		/// </summary>
		/// <value>The type of the test viewer module.</value>
		public Type TestViewerModule
		{
			get;
			// The private setter keeps the viewer type fixed after construction; only the
			// constructor assigns it.
			private set;
		}

		/// <summary>
		///     Creates a view model.
		/// </summary>
		/// <returns>The view model.</returns>
		public ITestViewModel CreateViewModel()
		{
            // Each call builds a new view model that shares this component's Context rather than
            // opening its own.
			return new SoaeViewModel {Context = Context};
		}
		#endregion

		#region IProvideTestReportType Members
		/// <summary>
		///     Gets the test report type.
		/// </summary>
		/// <param name="reportCategory">The report category.</param>
		/// <returns>The report type, or null if there is none.</returns>
		public Type GetTestReport(ReportCategory reportCategory)
		{
			Type type = null;

			// MasterOneDetail and MasterSelectedDetails share one layout, as do the two side-by-side
			// categories; MasterDetailOverview, Immittance and any unlisted category leave the result null, meaning no report.
			switch (reportCategory)
			{
				case ReportCategory.MasterOneDetail:
				case ReportCategory.MasterSelectedDetails:
					type = typeof (SoaeDetailSubReport);
					break;

				case ReportCategory.MasterDetailOverview:
					break;

				case ReportCategory.Immittance:
					break;

				// Side-by-side reports use their own layout because two tests are shown together.
				case ReportCategory.SideBySideDetailReport:
				case ReportCategory.SideBySide:
					type = typeof (SideBySideSoaeDetailSubSubReport);
					break;
			}
			return type;
		}
		#endregion
	}
}
