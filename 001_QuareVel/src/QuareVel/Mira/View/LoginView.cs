/*
 * A fixed-size login dialog that sends the typed name and password to the shared LoginManager when
 * OK is clicked or Enter is pressed. Only a successful result sets DialogResult.OK. Any other
 * result keeps the dialog open, shows a localized reason for the result kind and selects the
 * password for retyping. Cancel or Escape ends the dialog with DialogResult.Cancel.
 */
namespace QuareVel.Mira.View
{
    using System;
    using System.Globalization;
    using System.Windows.Forms;
    using QuareVel.Extensions;
    using QuareVel.Login;

    /// <summary>
    /// Asks for the login name and password of a user account until the login verifier accepts
    /// them (OK) or the user gives up (Cancel); a refused login shows why.
    /// </summary>
    public class LoginView : Form
    {
        private readonly TextBox loginName = new TextBox { Dock = DockStyle.Fill };

        private readonly TextBox password = new TextBox { Dock = DockStyle.Fill, UseSystemPasswordChar = true };

        private readonly Label message = new Label { Dock = DockStyle.Fill, AutoSize = true, ForeColor = System.Drawing.Color.DarkRed };

        public LoginView()
        {
            // OK has no DialogResult of its own, so clicking it never closes the form; OnLogin
            // decides whether the dialog ends.
            var ok = new Button { Text = "OK", Anchor = AnchorStyles.Right };
            var cancel = new Button { Text = "Cancel", Anchor = AnchorStyles.Right, DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(10) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            layout.Controls.Add(new Label { Text = "Login name:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            layout.Controls.Add(this.loginName, 1, 0);
            layout.Controls.Add(new Label { Text = "Password:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            layout.Controls.Add(this.password, 1, 1);
            layout.Controls.Add(this.message, 1, 2);
            layout.Controls.Add(buttons, 1, 3);

            this.Text = Application.ProductName;
            this.ClientSize = new System.Drawing.Size(360, 150);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            // Enter runs OnLogin through the OK button, and Escape presses Cancel.
            this.AcceptButton = ok;
            this.CancelButton = cancel;
            this.Controls.Add(layout);
            ok.Click += this.OnLogin;
        }

        /// <summary>
        /// Logs the user in; a refused login stays in the view.
        /// </summary>
        private void OnLogin(object sender, EventArgs e)
        {
            var result = LoginManager.Instance.Login(this.loginName.Text, this.password.Text);
            if (result.Kind == LoginResultKind.Successful)
            {
                // For a form shown with ShowDialog, setting DialogResult closes it and returns OK
                // to the caller.
                this.DialogResult = DialogResult.OK;
                return;
            }

            // The reason text is the resource found for the result kind; when that gives no
            // string, the enum name itself is shown.
            this.message.Text = QuareVel.Properties.Resources.ResourceManager.GetResourceByResourceName(result.Kind, CultureInfo.CurrentUICulture) as string ?? result.Kind.ToString();
            // Selecting the old password lets the next keystrokes replace it instead of appending
            // to it.
            this.password.SelectAll();
            this.password.Focus();
        }
    }
}
