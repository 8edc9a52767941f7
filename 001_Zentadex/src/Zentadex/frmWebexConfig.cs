/*
 * A two-step dialog: the first OK stores the selected IM provider as the default IM app, replaces
 * the question with a restart notice and hides Cancel, and the second OK closes with OK. Cancel at
 * the first step closes with Cancel and changes nothing. Whether Cancel is visible is the only
 * state that tells the two steps apart.
 */
using System;
using System.Windows.Forms;
using OfficeIMLib;

namespace Zentadex
{
    /// <summary>
    /// Shown when the selected IM provider is not the default IM app: offers to make it the
    /// default, then tells that the IM client must be restarted.
    /// </summary>
    internal class frmWebexConfig : Form
    {
        internal readonly Label lblMessage = new Label { Dock = DockStyle.Fill, Padding = new Padding(10) };
        /// <summary>
        /// btnOK has no DialogResult, so a click does not close the form by itself; btnOK_Click
        /// decides.
        /// </summary>
        internal readonly Button btnOK = new Button { Text = "OK", Dock = DockStyle.Right };
        internal readonly Button btnCancel = new Button { Text = "Cancel", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };

        internal frmWebexConfig()
        {
            Text = LocalizationUtil.GetLocString(LocalizationUtil.LocString.ConfigurationError);
            lblMessage.Text = "DefaultIMApp: \"" + OfficeIMClient.DefaultIMApp + "\"\r\n\r\nMake \"" + OfficeIMClient.SelectedIM
                + "\" the default IM application?";
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(btnOK);
            buttons.Controls.Add(btnCancel);
            btnOK.Click += btnOK_Click;
            Controls.Add(lblMessage);
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(380, 160);
        }

        internal void btnOK_Click(object sender, EventArgs e)
        {
            if (btnCancel.Visible)
            {
                // The change is written at the first OK, before the notice, so closing the window
                // afterwards in any way keeps it.
                OfficeIMClient.DefaultIMApp = OfficeIMClient.SelectedIM;
                lblMessage.Text = LocalizationUtil.GetLocString(LocalizationUtil.LocString.ConfigurationChanged) + "\r\n\r\n"
                    + LocalizationUtil.GetLocString(LocalizationUtil.LocString.PleaseRestartIMClient);
                btnCancel.Visible = false;
            }
            else
            {
                // On a modal form, setting DialogResult closes it and makes ShowDialog return OK.
                DialogResult = DialogResult.OK;
            }
        }
    }
}
