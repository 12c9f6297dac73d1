/*
 * Hooks the audio test viewer into the application. The constructors pass persistence factories to
 * the base component, then set the fingerprint, add the resource provider and record the viewer
 * type. The component then hands out view models that share its Context, and picks a report type
 * for each report category.
 */
using System;
using System.Windows.Forms;
using QuareVel.Magic.Audio.Viewer.WindowsForms.Report;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.Properties;
using QuareVel.Reporting;

namespace QuareVel.Magic.Audio.Viewer.WindowsForms
{
    public class MagicAudioUiComponent : MagicAudioComponent, IProvideTestViewerModuleType, IProvideTestReportType
    {
        /// <summary>
        /// The parameterless constructor builds both unit-of-work factories from the contexts'
        /// Create methods.
        /// </summary>
        public MagicAudioUiComponent()
            : this(new DataPersistence.UnitOfWorkFactory<QuareVel.PersistenceLayer.IApplicationModelContext>(QuareVel.PersistenceLayer.ApplicationModelContext.Create),
                   new DataPersistence.UnitOfWorkFactory<Audio.PersistenceLayer.IMagicAudioContext>(Audio.PersistenceLayer.MagicAudioContext.Create))
        {

        }

        public MagicAudioUiComponent(DataPersistence.UnitOfWorkFactory<QuareVel.PersistenceLayer.IApplicationModelContext> applicationContextFactory,
            DataPersistence.UnitOfWorkFactory<Audio.PersistenceLayer.IMagicAudioContext> entityContextFactory)
            : base(applicationContextFactory, entityContextFactory)
        {
            Fingerprint = Signatures.ViewerMagicAudio;
            // Adds this assembly's Resources to the providers the base component collects.
            ResourceProviders.Add(ResourceManager.ComponentResourceManagementBase<Resources>.Instance.ResourceManager);
            TestViewerModule = typeof(MagicAudioTestViewer);

        }

        public Type TestViewerModule { get; private set; }

        public ITestViewModel CreateViewModel()
        {
            // The view model gets the component's Context, so both work on the same data context.
            return new MagicAudioViewModel { Context = Context };
        }

        /// <summary>
        /// Master and side-by-side categories get their own detail subreport types;
        /// MasterDetailOverview, Immittance and any other category return null.
        /// </summary>
        public Type GetTestReport(ReportCategory reportCategory)
        {
            Type type = null;
            switch (reportCategory)
            {
                case ReportCategory.MasterOneDetail:
                case ReportCategory.MasterSelectedDetails:
                    type = typeof(MagicAudioDetailSubSubReport);
                    break;
                case ReportCategory.SideBySideDetailReport:
                case ReportCategory.SideBySide:
                    type = typeof(SideBySideMagicAudioDetailSubSubReport);
                    break;
                case ReportCategory.MasterDetailOverview:
                    break;
                case ReportCategory.Immittance:
                    break;
                default:
                    break;
            }
            return type;
        }


    }
}
