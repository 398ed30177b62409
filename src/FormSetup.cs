using System;
using System.Windows.Forms;
using FSXIODesktop.Helpers;

namespace FSXIODesktop
{
    public class FormSetup : Form
    {
        private ListBox listUsers = new ListBox { Dock = DockStyle.Fill };
        private Button buttonSetShell = new Button { Text = "Set as shell", Dock = DockStyle.Bottom };
        private Label labelStatus = new Label { Dock = DockStyle.Bottom, Height = 40 };

        public FormSetup()
        {
            this.listUsers.Items.AddRange(RegistryHelper.ListUsers().ToArray());
            this.buttonSetShell.Click += this.ButtonSetShell_Click;
            this.Controls.AddRange(new Control[] { this.listUsers, this.buttonSetShell, this.labelStatus });
        }

        private void ButtonSetShell_Click(object sender, EventArgs e)
        {
            try
            {
                // With no user selected, SelectedItem is null and the cast passes null on to
                // SetUserShell.
                RegistryHelper.SetUserShell((RegistryHelper.UserRegistryInfo)this.listUsers.SelectedItem, Application.ExecutablePath);
                this.labelStatus.Text = "Done";
            }
            catch (Exception ex)
            {
                // Failures are shown, not thrown. Each click overwrites the status, so only the
                // last user's outcome stays visible.
                this.labelStatus.Text = ex.Message;
            }
        }
    }
}
