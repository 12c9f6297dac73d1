/*
 * Hosts the detail view for one audiology test by showing the content control of the detail-viewer
 * module that belongs to the full-test plugin whose type signature matches the test. Updates come
 * either directly through UpdateDetailViewer or from the model's Changed event, which is
 * marshalled onto the UI thread first. The currentViewerModule field tracks the module being
 * shown. That module is deactivated and forgotten when the test is null, has no matching plugin or
 * viewer module, or is replaced by a module with a different content control.
 * HandleUnsavedViewerChanges lets callers ask that module whether its pending edits are dealt
 * with.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using QuareVel.Automaton;
using QuareVel.SystemConfiguration.Component;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.ModelViewController;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser
{
    [ToolboxItem(false)]
    public class KidsTestDetailViewer : MvcView
    {
        /// <summary>
        /// Module whose content is currently hosted; null when nothing is shown or after
        /// RemoveCurrentDetailViewer.
        /// </summary>
        private IApplicationComponentModule currentViewerModule;
        private delegate void UpdateModelDataCallBack(AudiologyTestInformation audiologyTestInformation);

        public KidsTestDetailViewer()
        {
            InitializeComponent();
        }

        public KidsTestDetailViewer(IModel model)
            :this()
        {
            // Only this constructor listens to model changes; with the parameterless one, the view
            // changes only through UpdateDetailViewer.
            model.Changed += OnModelChanged;
        }

        public void UpdateDetailViewer(AudiologyTestInformation audiologyTestInformation)
        {
            UpdateModelChanges(audiologyTestInformation);
        }

        public bool HandleUnsavedViewerChanges()
        {
            // True when no module is shown; otherwise the shown module decides.
            return currentViewerModule == null || currentViewerModule.AreModificationsHandled();
        }

        private void OnModelChanged(object sender, ModelChangedEventArgs e)
        {
            // Events that arrive before the window handle exists are dropped, because BeginInvoke
            // needs a handle.
            if (!IsHandleCreated)
                return;

            if (e.Type != typeof(AudiologyTestInformation))
                return;

            if (InvokeRequired)
            {
                var callBack = new UpdateModelDataCallBack(UpdateModelChanges);
                // Queues the update on the UI thread without waiting; a null ChangedObject arrives
                // as null and clears the view.
                BeginInvoke(callBack, new object[] { e.ChangedObject as AudiologyTestInformation });
            }
            else
            {
                UpdateModelChanges(e.ChangedObject as AudiologyTestInformation);
            }
        }

        private void UpdateModelChanges(AudiologyTestInformation audiologyTestInformation)
        {
            if (audiologyTestInformation == null)
            {
                // A null test empties the view entirely, unlike the no-plugin case below.
                RemoveCurrentDetailViewer();
                Controls.Clear();
                return;
            }

            var plugin = ComponentManager.Instance.Get<IFullTestPlugin>().FirstOrDefault(p =>
            {
                var test = audiologyTestInformation.TestTypeSignature;
                return p.TestTypeSignature == test;
            });
            if (plugin == null)
            {
                // Deactivates the current module but leaves its control on screen.
                RemoveCurrentDetailViewer();
                return;
            }

            try
            {
                SuspendLayout();
                var viewerModule = ApplicationComponentModuleManager.Instance.Get(plugin.DetailViewerComponentModuleType);
                if (viewerModule == null)
                {
                    RemoveCurrentDetailViewer();
                    return;
                }

                var viewerContent = viewerModule.ContentControl as TestDetailMvcView;
                // The old module is deactivated only when its content differs from the new one; a
                // reused control stays active and is restarted with the new data.
                if (currentViewerModule != null)
                {
                    var currentViewerContent = currentViewerModule.ContentControl as TestDetailMvcView;
                    if (currentViewerContent != null && currentViewerContent != viewerContent)
                        RemoveCurrentDetailViewer();
                }

                currentViewerModule = viewerModule;

                // Quick ABR tests are passed by their detail id, while every other test passes the
                // whole information object as its data source.
                if (audiologyTestInformation.TestTypeSignature == Signatures.TestAbrQuick)
                {
                    viewerModule.Start(new TriggerEventArgs(Triggers.UpdateDataSource, new EntityIdTriggerContext(audiologyTestInformation.TestDetailId)));
                }
                else
                {
                    viewerModule.Start(new TriggerEventArgs(Triggers.UpdateDataSource, new DataSourceTriggerContext(audiologyTestInformation)));
                }

                // Clearing before adding keeps at most one viewer content hosted.
                Controls.Clear();
                if (viewerContent != null)
                {
                    viewerContent.Dock = DockStyle.Fill;
                    if (!viewerContent.IsActive) 
                        viewerContent.IsActive = true;

                    Controls.Add(viewerContent);
                }
            }
            finally
            {
                // Runs in finally, so layout resumes even after the early returns above or an
                // exception.
                ResumeLayout();
            }
        }

        private void RemoveCurrentDetailViewer()
        {
            if (currentViewerModule == null)
                return;

            var viewerContent = currentViewerModule.ContentControl as TestDetailMvcView;
            if (viewerContent == null)
                return;

            viewerContent.IsActive = false;
            currentViewerModule = null;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KidsTestDetailViewer));
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "KidsTestDetailViewer";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
