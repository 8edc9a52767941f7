/*
 * Shows a read-only snapshot of the default IM app, whether Teams reports itself running and the
 * two Teams registry flags, all read once when the form is built and not refreshed while it stays
 * open.
 */
using System.Windows.Forms;
using OfficeIMLib;

namespace Zentadex
{
    /// <summary>
    /// The configuration that CheckTeamsConfig and the choice of presence source read.
    /// </summary>
    internal class frmShowConfigDetails : Form
    {
        internal readonly Label lblDetails = new Label { Dock = DockStyle.Fill, Padding = new Padding(10) };

        internal frmShowConfigDetails()
        {
            Text = "Configuration details";
            lblDetails.Text = "DefaultIMApp: " + OfficeIMClient.DefaultIMApp
                + "\r\nTeams UpAndRunning: " + OfficeIMClient.IsUpAndRunning("Teams")
                + "\r\nUseTeamsIconInfo: " + Registry.UseIconInfo
                + "\r\nIgnoreTeamsConfigIssue: " + Registry.IgnoreTeamsConfigIssue;
            var btnClose = new Button { Text = "Close", Dock = DockStyle.Bottom };
            // Close is wired by hand because the button sets no DialogResult and the form has no
            // CancelButton, so Escape does not close it either.
            btnClose.Click += (sender, e) => Close();
            Controls.Add(lblDetails);
            Controls.Add(btnClose);
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(320, 140);
        }
    }
}
