/*
 * Runs the tray program end to end against a meeting client's presence feed that reports Online,
 * with a hub connected. The ZoomProgram fixture starts the program once and records its start
 * output. Before each test, the ZoomTests constructor clears the stored settings and feeds Offline
 * and then Online, so each test starts from Available. Tests feed presence and device changes,
 * click menu items, and check the light commands, registry values and menu state that follow.
 * Tests that come after Exit skip the feeding, because the form is disposed.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zentadex.Tests
{
    /// <summary>The Zoom program as a user starts it, with Zoom showing Online and a hub there.</summary>
    public sealed class ZoomProgram : IDisposable
    {
        public readonly Host Host = new Host("light=1", "hub=1", "zoom=PresenceFor3rd_Online");
        public readonly frmBusylightMain Form;
        public readonly string StartLight;

        public ZoomProgram()
        {
            // The test waits for the client connection before the start light is gathered, so the
            // connection to the client is in place.
            Form = Host.Start<frmBusylightMain>(typeof(frmBusylightMain).Assembly);
            Host.WaitForLog("ZoomClient: connected to Zoom.");
            // The start output runs up to the Available light plus 2.5 s, so Job1 can count late
            // registrations.
            StartLight = Host.Light("RegisterDataSource MS Teams", "name=Available") + Host.LightAfter(2500);
        }

        public void Dispose() { Host.Dispose(); }
    }

    [TestCaseOrderer("Zentadex.Tests.ByName", "Zoom.Tests")]
    public class ZoomTests : IClassFixture<ZoomProgram>
    {
        readonly Host host;
        readonly frmBusylightMain form;
        readonly string startLight;

        public ZoomTests(ZoomProgram program)
        {
            host = program.Host;
            form = program.Form;
            startLight = program.StartLight;
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Zentadex", false);
            if (form.IsDisposed) return; // after Exit
            // Feeding Offline and then Online makes the presence change, so every test starts from
            // a freshly shown Available.
            host.Feed("light=1", "sound=1", "kuandobox=0", "zoom=PresenceFor3rd_Offline");
            host.Feed("zoom=PresenceFor3rd_Online");
            host.LightAfter(300);
        }

        [Fact]
        public void Job1_StartRegistersTheHubOnceAndShowsTheMenuAndTheKuandoBoxItems()
        {
            // The hub's start must create the initial priority exactly twice, counted over all
            // start lines.
            Assert.Equal(2, startLight.Split('\n').Count(l => l.Contains("CreateInitialPriority")));
            foreach (var item in new[] { "tsmiSound", "tsmiColours", "tsmiAbout", "tsmiResetLight", "tsmiExit", "tsmiMuteOnAway" })
                Assert.True(host.Shown(item), item);
            // In this program the notification, properties and device-specific menus start hidden.
            Assert.False(host.Shown("tsmiNotifications") || host.Shown("tsmiProperties") || host.Shown("tsmiFadeoutTime") || host.Shown("tsmiVoiceSensitivity"));
            Assert.True(host.Checked("tsmiOpenOffice") && host.Checked("tsmiVol075") && host.Checked("tsmiBiCPulse") && host.Checked("tsmiDnDPurple"));

            // Connecting the box shows its fadeout and sensitivity menus and sends their defaults:
            // a 4 s timeout and the lowest sensitivity.
            host.Feed("kuandobox=1");
            Assert.DoesNotContain("DPI_Sensivity", host.Light("DPI_Timeout 4")); // sensitivity 0 leaves the device's own
            Assert.True(host.Shown("tsmiFadeoutTime") && host.Shown("tsmiVoiceSensitivity"));
            Assert.True(host.Checked("tsmi4sec") && host.Checked("tsmiMinSensivity"));
            host.Click("tsmi20sec");
            host.Light("DPI_Timeout 20");
            Assert.Equal(20, Registry.GetDwordValue("KuandoboxFadeoutTime", 0));
            Assert.True(host.Checked("tsmi20sec") && !host.Checked("tsmi4sec"));
            // Medium sensitivity sends a sensitivity of 5 together with a trigger time of 85.
            host.Click("tsmiMedSensivity");
            host.Light("DPI_Sensivity 5", "DPI_Triggertime 85");
            Assert.True(host.Checked("tsmiMedSensivity"));

            // With no light and no box, the device menus and the reset item must all be hidden.
            host.Feed("light=0", "kuandobox=0");
            host.LightAfter(500);
            Assert.False(host.Shown("tsmiSound") || host.Shown("tsmiColours") || host.Shown("tsmiResetLight"));
        }

        [Fact]
        public void Job2_PresenceFromZoom()
        {
            // Each entry is a presence state and its expected output, split at the first colon;
            // for "Offline:light: Off", the test feeds PresenceFor3rd_Offline and expects "light:
            // Off".
            foreach (var presence in new[] { "Away:Light colour=98,74,0 event=Presence name=Away", "DND:Light colour=100,0,0 event=Presence name=Do-Not-Disturb",
                "InMeeting:Pulse colour=100,0,0 steps=100,80,60,40,60,80,100 event=Presence name=In-A-Meeting", "Offline:light: Off",
                "IncomingCall:Alert colour=0,0,100 sound=5 volume=75 event=Alert name=Call Alert", "Online:name=Available", "Unknown:light: Off" })
            {
                host.Feed("zoom=PresenceFor3rd_" + presence.Split(':')[0]);
                host.Light(presence.Substring(presence.IndexOf(':') + 1));
            }
        }

        [Fact]
        public void Job3_RingingStopsWhenTheCallLeavesOrAfterTheLimit()
        {
            // A call that turns into Do-Not-Disturb must end the alert, and no further colour may
            // follow within 1.5 s.
            host.Feed("zoom=PresenceFor3rd_IncomingCall");
            host.Light("name=Call Alert");
            host.Feed("zoom=PresenceFor3rd_DND");
            host.Light("EndEvent event=Alert name=Call Alert", "name=Do-Not-Disturb");
            Assert.DoesNotContain("colour", host.LightAfter(1500));

            // With ringingtimeout 2, the alert is still running 1 s into the call and must then
            // end on its own, back to Away.
            Registry.SetDwordValue("ringingtimeout", 2);
            host.Feed("zoom=PresenceFor3rd_Away");
            host.Light("name=Away");
            host.Feed("zoom=PresenceFor3rd_IncomingCall");
            host.Light("Alert colour=0,0,100");
            Thread.Sleep(1000);
            Assert.DoesNotContain("Call Alert", host.Light());
            host.Light("EndEvent event=Alert name=Call Alert", "Light colour=98,74,0 event=Presence name=Away");

            // Zoom reporting the call again keeps the limit from the first report, which the meeting then ends
            Registry.SetDwordValue("ringingtimeout", 4);
            host.Feed("zoom=PresenceFor3rd_Away");
            host.Light("name=Away");
            host.Feed("zoom=PresenceFor3rd_IncomingCall");
            host.Light("name=Call Alert");
            host.Feed("sound=0"); // a device change asks Zoom again
            host.Light("name=Call Alert");
            host.Feed("zoom=PresenceFor3rd_InMeeting");
            host.Light("name=In-A-Meeting");
            // Within 4.5 s, the limit from the earlier call report must not bring back Away after
            // the meeting has replaced the call.
            Assert.DoesNotContain("name=Away", host.LightAfter(4500));
        }

        [Fact]
        public void Job4_ResyncAsksZoomOnlyWhileNoPresenceIsSet()
        {
            // While the presence is set, the resync must not re-send a colour within 5.5 s.
            Assert.DoesNotContain("colour", host.LightAfter(5500));
            // The private busyLight field is read by reflection so that its internal presence can
            // be cleared.
            var busyLight = Host.Field<BusyLight>(form, "busyLight");
            // Once cleared, the resync asks the client again and shows Available, which sets the
            // internal presence again.
            busyLight.ResetInternalPresence();
            host.Light("Light colour=0,100,0 event=Presence name=Available");
            Assert.True(busyLight.InternalPresenceSet());
        }

        [Fact]
        public void Job5_MenusStoreCheckAndShow()
        {
            host.Click("tsmiTelephoneNordic");
            host.Light("AlertAndReturn colour=100,0,0 sound=6 volume=75 event=Alert name=Test", "EndEvent event=Alert name=Test", "name=Available");
            Assert.Equal(6, Registry.GetDwordValue("SoundClip", 0));
            Assert.True(host.Checked("tsmiTelephoneNordic") && !host.Checked("tsmiOpenOffice"));

            host.Click("tsmiVol025");
            host.Light("sound=6 volume=25");
            Assert.True(host.Checked("tsmiVol025"));

            // Each click toggles MuteOnAway, and the stored value follows: 1 after the first click
            // and 0 after the second.
            host.Click("tsmiMuteOnAway");
            Assert.Equal(1, Registry.GetDwordValue("MuteOnAway", 0));
            Assert.True(host.Checked("tsmiMuteOnAway"));
            host.Feed("zoom=PresenceFor3rd_Away");
            host.Feed("zoom=PresenceFor3rd_IncomingCall");
            Assert.DoesNotContain("sound=", host.Light("Pulse colour=0,0,100 event=Alert name=Call Alert"));
            host.Click("tsmiMuteOnAway");
            Assert.Equal(0, Registry.GetDwordValue("MuteOnAway", 1));

            host.Feed("zoom=PresenceFor3rd_InMeeting");
            host.Light("name=In-A-Meeting");
            host.Click("tsmiBICRed");
            Assert.Equal("Red", Registry.GetStringValue("BusyInACallColor"));
            Assert.True(host.Checked("tsmiBICRed") && !host.Checked("tsmiBiCPulse"));

            // Red Do-Not-Disturb is stored as 100 under DoNotDisturb's Red value, and purple
            // removes that value, so the -1 default is read.
            host.Click("tsmiDnDRed");
            Assert.Equal(100, Registry.GetDwordValue("DoNotDisturb", "Red", -1));
            Assert.True(host.Checked("tsmiDnDRed"));
            host.Click("tsmiDnDPurple");
            Assert.Equal(-1, Registry.GetDwordValue("DoNotDisturb", "Red", -1));
            Assert.True(host.Checked("tsmiDnDPurple") && !host.Checked("tsmiDnDRed"));

            host.Feed("zoom=PresenceFor3rd_Online");
            host.Light("name=Available");
            host.Click("tsmiBrightnessLow");
            host.Light("Light colour=0,50,0 event=Presence name=Available");
            Assert.True(host.Checked("tsmiBrightnessLow"));

            int reports = Host.Count("BusyLightChanged: synchronizing Busylight");
            // Resetting the light logs the data source out and shows presence again at the low
            // brightness that is still chosen.
            host.Click("tsmiResetLight");
            host.Light("Logout MS Teams", "Light colour=0,50,0 event=Presence name=Available");
            Host.WaitForLog("BusyLightChanged: synchronizing Busylight", reports); // the new SDK reports the light

            host.UiBegin(() => host.Item("tsmiAbout").PerformClick());
            var about = host.Dialog<frmAboutBox>();
            // With no GUILanguage stored, the About box shows English text.
            Assert.Contains("Connected devices:\r\nBusylight", host.Ui(() => about.lblInfo.Text));
            host.Ui(() => about.Close());
        }

        [Fact]
        public void Job6_ExitTurnsTheLightOffAndEndsTheZoomConnection()
        {
            // The count of terminations is taken first, so only a termination logged after Exit
            // satisfies the wait.
            int terminated = Host.Count("ZoomClient: terminated.");
            host.UiBegin(() => host.Item("tsmiExit").PerformClick());
            host.Light("light: Off");
            Host.WaitForLog("ZoomClient: terminated.", terminated);
            host.Ended();
        }
    }
}
