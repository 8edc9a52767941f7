/*
 * Builds a fixed dialog that shows the product name and version and lists the connected kuando
 * devices one per line, worked out once from the SDK's support flags when the form is constructed.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Busylight;

namespace Zentadex
{
    /// <summary>The program's name and version, and the devices the SDK reports as connected.</summary>
    internal class frmAboutBox : Form
    {
        internal readonly Label lblInfo = new Label { Dock = DockStyle.Fill, Padding = new Padding(10) };

        internal frmAboutBox(KuandoSDK busylight)
        {
            var devices = new List<string>();
            // An Omega counts as the light, so at most one light line appears; with nothing
            // connected, the list holds only the localised None text.
            if (busylight.IsLightSupported) devices.Add(busylight.IsOmegaConnected ? "Busylight Omega" : "Busylight");
            if (busylight.IsInputEventSupported) devices.Add("kuando box");
            if (busylight.IsHubConnected) devices.Add("kuando hub");
            if (devices.Count == 0) devices.Add(LocalizationUtil.GetLocString(LocalizationUtil.LocString.None));

            Text = Application.ProductName;
            lblInfo.Text = Application.ProductName + "\r\nVersion " + Application.ProductVersion + "\r\n\r\n"
                + LocalizationUtil.GetLocString(LocalizationUtil.LocString.ConnectedDevices) + "\r\n" + string.Join("\r\n", devices);
            var btnOK = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            // Docking lays out the later-added OK button first along the bottom, then the label
            // fills what is left.
            Controls.Add(lblInfo);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(340, 200);
        }
    }
}
