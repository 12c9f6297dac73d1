// Stand-in of the remote control program RemoteControl.exe, see README "Stand-ins". The program that
// remote-controls an instrument is another vendor's tool and is not rebuilt: the stand-in is a plain
// window that shows the arguments it was started with (the instrument's port) and its working folder.
namespace RemoteControl
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The program: one window with its command line.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            var form = new Form { Text = "Remote Control", Width = 480, Height = 160 };
            form.Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                Text = "Arguments: " + string.Join(" ", args) + Environment.NewLine + "Working folder: " + Environment.CurrentDirectory,
            });
            Application.Run(form);
        }
    }
}
