/*
 * Exercises two parts of the Windows Forms framework with xUnit. In the first test,
 * DataBindingHelper binds a settings object that raises PropertyChanged from each setter to three
 * editors, and the test checks that values flow into the editors and back into the object. In the
 * second, a module that counts its starts and can refuse to be suspended drives
 * UserInterfaceManager's back navigation.
 */
using System.ComponentModel;
using System.Windows.Forms;
using QuareVel.FileSystem;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using Xunit;

namespace QuareVel.Tests.UserInterface
{
    /// <summary>
    /// The jobs of the Windows Forms framework (QuareVel.UserInterface.WindowsForms).
    /// </summary>
    public class WindowsFormsFrameworkTests
    {
        public enum Paper
        {
            A4,
            Letter
        }

        public class Settings : INotifyPropertyChanged
        {
            /// <summary>
            /// These starting values are what the binding test expects the editors to show: this
            /// folder text and "Letter" in the combo box.
            /// </summary>
            private string folder = @"C:\Data";
            private bool smooth;
            private Paper paper = Paper.Letter;

            public event PropertyChangedEventHandler PropertyChanged;

            public string Folder { get => this.folder; set { this.folder = value; this.Changed(nameof(this.Folder)); } }

            public bool Smooth { get => this.smooth; set { this.smooth = value; this.Changed(nameof(this.Smooth)); } }

            public Paper Paper { get => this.paper; set { this.paper = value; this.Changed(nameof(this.Paper)); } }

            /// <summary>
            /// Every setter raises the event, even when the value stays the same.
            /// </summary>
            private void Changed(string name) => this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private class CountingModule : UserInterfaceModule
        {
            public int Starts { get; private set; }

            public bool MayLeave { get; set; } = true;

            /// <summary>
            /// Counts every start, so a test can tell that going back started the earlier module
            /// again.
            /// </summary>
            public override bool Start(object obj = null)
            {
                this.Starts++;
                return true;
            }

            /// <summary>
            /// Refuses to be left unless MayLeave is set or the caller forces it.
            /// </summary>
            public override bool Suspend(bool force = false) => this.MayLeave || force;
        }

        [Fact]
        public void DataBindingHelperBindsTheEditorsBothWays()
        {
            var settings = new Settings();
            var folder = new DevExpressTextEdit();
            var smooth = new DevExpressCheckedEdit();
            // Each item pairs the text shown with the Paper value stored, so index 0 maps to
            // Paper.A4 and the text "Letter" to Paper.Letter.
            var paper = new DevExpressComboBoxEdit { DataSource = new[] { new ComboBoxEditItemWrapper("A4", Paper.A4), new ComboBoxEditItemWrapper("Letter", Paper.Letter) } };
            using (var form = new Form())
            {
                // The editors sit on a form, which gives them the binding context that Windows
                // Forms data binding takes from the parent.
                form.Controls.AddRange(new Control[] { folder, smooth, paper });
                form.Show();
                var binding = new DataBindingHelper<Settings>();
                binding.AddValue(folder, s => s.Folder);
                binding.AddValue(smooth, s => s.Smooth);
                binding.AddValue(paper, s => s.Paper);
                // The bindings above are only declared; applying the data source connects them,
                // and from here on the editors show the object's values.
                binding.ApplyDataSource(new BindingSource { DataSource = settings });

                Assert.Equal(@"C:\Data", folder.Text);
                Assert.Equal("Letter", paper.Text);

                // Changes made in the editors must reach the object without any explicit save
                // step.
                folder.Text = @"C:\Export";
                smooth.Checked = true;
                paper.SelectedIndex = 0;
                Assert.Equal(@"C:\Export", settings.Folder);
                Assert.True(settings.Smooth);
                Assert.Equal(Paper.A4, settings.Paper);
            }
        }

        [Fact]
        public void UserInterfaceManagerGoesBackOnlyWhenTheModuleMayBeLeft()
        {
            var manager = UserInterfaceManager.Instance;
            var browser = new CountingModule();
            var editor = new CountingModule { MayLeave = false };
            Assert.True(manager.ShowModule(browser, null));
            Assert.True(manager.ShowModule(editor, "edit"));
            Assert.Equal(1, editor.Starts);

            // Going back asks the current module to suspend. The editor refuses, so GoBack fails
            // and the editor stays as the first control of the window's first child.
            Assert.False(manager.GoBack());
            Assert.Same(editor, manager.MainWindow.Controls[0].Controls[0]);

            editor.MayLeave = true;
            Assert.True(manager.GoBack());
            // The browser has now started twice: once when it was first shown and once on going
            // back.
            Assert.Equal(2, browser.Starts);
            Assert.Same(browser, manager.MainWindow.Controls[0].Controls[0]);
        }
    }
}
