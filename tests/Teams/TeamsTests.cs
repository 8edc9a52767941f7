using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Uc;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zentadex.Tests
{
    /// <summary>The Teams program started with /visible, the IM provider "Teams" registered and set as default, Busy already there.</summary>
    public sealed class TeamsProgram : IDisposable
    {
        /// <summary>
        /// The Host field initializer runs before the constructor body, so the Host first clears
        /// the IM provider registry values and only then are they written below; the start line
        /// expects availability 7000 to show Busy.
        /// </summary>
        public readonly Host Host = new Host("light=1", "availability=7000", "activity=");
        public readonly frmBusylightMain Form;
        public readonly string StartLight;

        public TeamsProgram()
        {
            // The provider must be registered and made the default before Start, as the program
            // connects to it while starting.
            RegisterIMProvider.Register("Teams");
            OfficeIMLib.OfficeIMClient.DefaultIMApp = "Teams";
            Form = Host.Start<frmBusylightMain>(typeof(frmBusylightMain).Assembly, "/visible");
            Host.WaitForLog("connected to IM provider");
            // Kept because each test's constructor drains the light output, so Job1 could no
            // longer see what the start printed.
            StartLight = Host.Light("Light colour=100,0,0 event=Presence name=Busy");
        }

        public void Dispose() { Host.Dispose(); }
    }

    /// <summary>
    /// The orderer is named by type and assembly name, so renaming either silently changes the
    /// order back to the runner's own.
    /// </summary>
    [TestCaseOrderer("Zentadex.Tests.ByName", "Teams.Tests")]
    public class TeamsTests : IClassFixture<TeamsProgram>
    {
        readonly Host host;
        readonly frmBusylightMain form;
        readonly string startLight;

        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test against
        /// the same program.
        /// </summary>
        public TeamsTests(TeamsProgram program)
        {
            host = program.Host;
            form = program.Form;
            startLight = program.StartLight;
            // Removing the user settings brings back defaults such as tsmiVol075, which Job1
            // checks and later tests change.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Zentadex", false);
            // Past this point every call goes through the form's UI thread, which a disposed form
            // no longer has.
            if (form.IsDisposed) return; // after Exit
            host.MoveMouse(); // ends a notification that a failed test left
            // Setting call, queuecall, chat and sms to 0 makes kuandoGUIClient report an end only
            // for keys it had reported as on, and an empty teams key gives no icon presence.
            host.Feed("light=1", "sound=1", "call=0", "queuecall=0", "chat=0", "sms=0", "teams=", "availability=1", "activity=");
            // Feeding 1 first makes 3500 a change even when a test left availability at 3500, so
            // the program reports Available again.
            host.Feed("availability=3500");
            // Drains what the reset printed, so each test's Light calls see only its own lines.
            host.LightAfter(300);
        }

        [Fact]
        public void Job1_StartShowsThePresenceTheFormAndTheMenuForTheConnectedLight()
        {
            Assert.Contains("Light colour=100,0,0 event=Presence name=Busy", startLight);
            Assert.True(host.Ui(() => form.Visible && Host.Field<Button>(form, "btnTest").Visible && Host.Field<Button>(form, "btnConfigDetails").Visible));
            foreach (var item in new[] { "tsmiSound", "tsmiColours", "tsmiNotifications", "tsmiAbout", "tsmiResetLight", "tsmiExit", "tsmiMeeting", "tsmiAlertCallQueue" })
                Assert.True(host.Shown(item), item);
            // The text is the English name of TeamsPresenceStates.new_activity, read in the
            // program thread's UI culture.
            Assert.Equal("New activity", host.Ui(() => host.Item("tsmiIMAlert").Text));
            Assert.True(host.Checked("tsmiVol075") && host.Checked("tsmiOpenOffice") && host.Checked("tsmiMeetingPulse") && host.Checked("tsmiIMFlashAndSound"));
            Assert.False(host.Checked("tsmiAlertCallQueue"));

            // With no light the light-dependent items are hidden; reconnecting reports the
            // presence again.
            host.Feed("light=0");
            host.LightAfter(500);
            Assert.False(host.Shown("tsmiSound") || host.Shown("tsmiColours") || host.Shown("tsmiResetLight"));
            host.Feed("light=1");
            host.Light("name=Available");
            Assert.True(host.Shown("tsmiSound"));
        }

        [Fact]
        public void Job3_PresenceFromTheIMProvider()
        {
            host.Feed("availability=6000");
            host.Light("Light colour=100,0,0 event=Presence name=Busy");
            // 11999 and 12000 sit on either side of the Do-Not-Disturb to Away boundary that the
            // tests expect.
            host.Feed("availability=11999");
            host.Light("Light colour=100,0,0 event=Presence name=Do-Not-Disturb");
            host.Feed("availability=12000");
            host.Light("Light colour=98,74,0 event=Presence name=Away");
            host.Feed("availability=18000");
            host.Light("light: Off");
            // An activity overrides the availability, and a call or meeting pulses instead of
            // lighting.
            host.Feed("activity=on-the-phone");
            host.Light("Pulse colour=100,0,0 steps=100,80,60,40,60,80,100 event=Presence name=On-The-Phone");
            host.Feed("activity=", "availability=100");
            host.Light("name=Available");
            host.Feed("activity=in-a-meeting");
            host.Light("Pulse colour=100,0,0 steps=100,80,60,40,60,80,100 event=Presence name=In-A-Meeting");
            // The meeting style is stored in the registry and used at the next meeting, not on the
            // one now shown.
            host.Click("tsmiMeetingSolid");
            Assert.Equal("Solid", Registry.GetStringValue("In_A_Meeting"));
            Assert.True(host.Checked("tsmiMeetingSolid") && !host.Checked("tsmiMeetingPulse"));
            host.Feed("activity=", "availability=100");
            host.Light("name=Available");
            host.Feed("activity=in-a-meeting");
            host.Light("Light colour=100,0,0 event=Presence name=In-A-Meeting");
        }

        [Fact]
        public void Job4_PresenceFromTheTeamsIcon()
        {
            // With the icon info on, presence comes from the teams key, so the availability feed
            // below must print no colour.
            Registry.SetDwordValue("UseTeamsIconInfo", 1);
            host.Feed("availability=9500");
            Assert.DoesNotContain("colour", host.LightAfter(800));
            foreach (var state in new[] { "available:name=Available", "away:name=Away", "idle:name=Away", "be_right_back:name=Away",
                "busy:Light colour=100,0,0 event=Presence name=Busy", "do_not_disturb:name=Do-Not-Disturb", "presenting:name=Do-Not-Disturb",
                "focusing:name=Do-Not-Disturb", "offline:light: Off", "on_the_phone:name=On-The-Phone", "available:name=Available", "in_a_meeting:name=In-A-Meeting" })
            {
                // Each entry is "key:expected"; the expected text may hold a colon itself, so
                // "offline:light: Off" gives key offline and text "light: Off".
                host.Feed("teams=" + state.Split(':')[0]);
                host.Light(state.Substring(state.IndexOf(':') + 1));
            }
            host.Feed("teams=busy");
            host.Light("name=Busy");
            host.Feed("sound=0"); // a device change resyncs from the icon's state
            host.Light("Light colour=100,0,0 event=Presence name=Busy");
        }

        [Fact]
        public void Job5_CallRingsThenEndsSilentlyAndResyncsAfterSixSeconds()
        {
            // An empty value is off and call was never on, so HashSet.Remove returns false and no
            // event is raised.
            host.Feed("call="); // no call began, so none ends
            Assert.DoesNotContain("Call Alert", host.LightAfter(800));
            host.Feed("call=1");
            host.Light("Alert colour=0,0,100 sound=5 volume=75 event=Alert name=Call Alert");
            host.Feed("call=0");
            // The ended call first pulses; Available must not come back before the delayed resync.
            Assert.DoesNotContain("name=Available", host.Light("Pulse colour=0,0,100 steps=100,80,60,40,60,80,100 event=Alert name=Call Alert"));
            host.Light("EndEvent event=Alert name=Call Alert", "name=Available");

            // a presence change during the wait cancels it
            host.Feed("call=1");
            host.Light("name=Call Alert");
            host.Feed("call=0");
            host.Feed("availability=9500");
            host.Light("name=Do-Not-Disturb");
            // Seven seconds outlasts the six-second resync, which the presence change cancelled,
            // so nothing more is lit.
            Assert.DoesNotContain("colour", host.LightAfter(7000));
        }

        [Fact]
        public void Job6_CallQueueCallsRingOnlyWithTheirAlertOn()
        {
            // Call queue calls are ignored until tsmiAlertCallQueue is checked.
            host.Feed("queuecall=1");
            Assert.DoesNotContain("Call Alert", host.LightAfter(800));
            host.Feed("queuecall=0");
            host.Click("tsmiAlertCallQueue");
            Assert.Equal(1, Registry.GetDwordValue("CallQueueAlert", 0));
            Assert.True(host.Checked("tsmiAlertCallQueue"));
            host.Feed("queuecall=1");
            host.Light("Alert colour=0,0,100 sound=5 volume=75 event=Alert name=Call Alert");
            host.Feed("queuecall=0");
            host.Light("Pulse colour=0,0,100 steps=100,80,60,40,60,80,100 event=Alert name=Call Alert");
            host.Light("EndEvent event=Alert name=Call Alert", "name=Available");
            host.Click("tsmiAlertCallQueue");
            Assert.Equal(0, Registry.GetDwordValue("CallQueueAlert", 1));
        }

        [Fact]
        public void Job7_ChatNotifiesUntilTheMouseMoves()
        {
            host.Feed("chat=1");
            host.Light("StartNotification colour=0,0,100 event=Notification name=Missed Call", "Jingle colour=0,0,100 sound=3 volume=75 event=Alert name=New IM");
            host.Feed("chat=0");
            // Going 0 then 1 raises a second incoming-chat event while the first notification
            // still waits for the mouse.
            host.Feed("chat=1"); // a second chat before the mouse moves
            host.Light("EndEvent event=Alert name=New IM", "name=Available");
            host.MoveMouse();
            host.Light("StopNotification event=Notification name=Missed Call", "Light colour=0,100,0 event=Presence name=Available");
            // Reads the hook's private static event field to prove the move handler was removed,
            // not merely ignored.
            Assert.Null(typeof(Zentadex.GlobalHook.HookManager).GetField("mouseMove", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)); // no handler left to the next move
            host.Feed("chat=0");
            host.Feed("chat=1");
            host.Light("name=New IM");
            host.Feed("chat=0");
            host.Light("EndEvent event=Alert name=New IM");
            // Waits out and drains what the ended chat still prints, so it does not appear in the
            // next test.
            host.LightAfter(5500);
        }

        [Fact]
        public void Job8_TextMessagesRunTheStoredCommand()
        {
            // Text messages give no alert until Teams_SMS_Enabled is set.
            host.Feed("sms=1");
            Assert.DoesNotContain("Text", host.LightAfter(800));
            host.Feed("sms=0");
            Registry.SetDwordValue("Teams_SMS_Enabled", 1);
            host.Feed("sms=1");
            host.Light("Alert colour=255,69,0 sound=5 volume=75 event=Alert name=Text");
            host.MoveMouse();
            host.Light("name=Available");
            foreach (var command in new[] { "blink:Blink colour=255,69,0 on=10 off=10 event=Alert name=Text", "light:Light colour=255,69,0 event=Alert name=Text",
                "pulse:Pulse colour=255,69,0 event=Alert name=Text", "ColorWithFlash:ColorWithFlash colour=255,69,0 flash=0,0,100 event=Alert name=Text" })
            {
                // Each stored Command is replayed with btnTest and must print its own light line,
                // then end on a mouse move.
                Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\Zentadex\Busylight\SMSTextMessage", "Command", command.Split(':')[0]);
                host.Ui(() => Host.Field<Button>(form, "btnTest").PerformClick());
                host.Light(command.Substring(command.IndexOf(':') + 1));
                host.MoveMouse();
                host.Light("name=Available");
            }
        }

        [Fact]
        public void Job9_MenusStoreCheckAndShow()
        {
            host.Click("tsmiTelephoneNordic");
            // Choosing a ring tone plays it once as a test alert that returns to the presence.
            host.Light("AlertAndReturn colour=100,0,0 sound=6 volume=75 event=Alert name=Test", "EndEvent event=Alert name=Test", "name=Available");
            Assert.True(host.Checked("tsmiTelephoneNordic") && !host.Checked("tsmiOpenOffice"));
            host.Click("tsmiVol050");
            host.Light("sound=6 volume=50");
            Assert.True(host.Checked("tsmiVol050"));

            host.Feed("availability=9500");
            host.Light("Light colour=100,0,0 event=Presence name=Do-Not-Disturb");
            host.Click("tsmiDnDPurple");
            host.Light("Light colour=67,2,100 event=Presence name=Do-Not-Disturb");
            Assert.True(host.Checked("tsmiDnDPurple"));

            host.Feed("activity=on-the-phone");
            host.Light("name=On-The-Phone");
            host.Click("tsmiBiCRed");
            Assert.Equal("Red", Registry.GetStringValue("BusyInACallColor"));
            Assert.True(host.Checked("tsmiBiCRed") && !host.Checked("tsmiBiCPulse"));

            host.Feed("activity=", "availability=200");
            host.Light("name=Available");
            host.Click("tsmiBrightnessHigh");
            host.Light("Light colour=0,200,0 event=Presence name=Available");
            Assert.True(host.Checked("tsmiBrightnessHigh"));

            host.Click("tsmiIMOff");
            Assert.True(host.Checked("tsmiIMOff"));
            Assert.Equal(0, Registry.GetDwordValue("IMAlert", 1));

            // Counted before the reset, so the wait below only passes on a report from the newly
            // made SDK.
            int reports = Host.Count("BusyLightChanged: synchronizing Busylight");
            host.Click("tsmiResetLight");
            host.Light("Logout MS Teams", "Light colour=0,200,0 event=Presence name=Available");
            Host.WaitForLog("BusyLightChanged: synchronizing Busylight", reports); // the new SDK reports the light

            // The About box is modal, so Invoke would block until it closed; BeginInvoke lets the
            // test reach it.
            host.UiBegin(() => host.Item("tsmiAbout").PerformClick());
            var about = host.Dialog<frmAboutBox>();
            Assert.Contains("Connected devices:\r\nBusylight", host.Ui(() => about.lblInfo.Text));
            host.Ui(() => about.Close());
        }

        [Fact]
        public void Job9_ZExitLogsTheLightOutThenTheConfigCheckOnLaterStarts()
        {
            // Exit may run modally on the UI thread, so it is started without waiting for it.
            host.UiBegin(() => host.Item("tsmiExit").PerformClick());
            host.Light("Logout MS Teams");
            host.Ended();
            // Unhooks the ended form from the static client events before the next start in this
            // process.
            Forget(form);

            // passes with IgnoreTeamsConfigIssue, then with the icon info (no IM client made)
            OfficeIMLib.OfficeIMClient.DefaultIMApp = "Cisco Spark";
            Registry.SetDwordValue("IgnoreTeamsConfigIssue", 1);
            int presences = Host.Count("IMClientClient_OnPresenceChange");
            // Started without /visible; the config check passes because of IgnoreTeamsConfigIssue
            // despite the other default IM app.
            var second = host.Start<frmBusylightMain>(typeof(frmBusylightMain).Assembly);
            Host.WaitForLog("IMClientClient_OnPresenceChange", presences); // connected and subscribed
            host.UiBegin(() => second.Close());
            Host.Closed(second);
            Forget(second);

            // (no host-state changes from here but the icon's, which no stopped client hears)
            Registry.SetDwordValue("IgnoreTeamsConfigIssue", 0);
            Registry.SetDwordValue("UseTeamsIconInfo", 1);
            // Fed before the start, so the icon's state is reported when the new client starts.
            host.Feed("teams=away");
            var third = host.Start<frmBusylightMain>(typeof(frmBusylightMain).Assembly);
            // With the icon info on, no IM client is created at all.
            Assert.Null(Host.Field<OfficeIMLib.OfficeIMClient>(third, "IMClientClient"));
            host.Light("Light colour=98,74,0 event=Presence name=Away");
            host.UiBegin(() => third.Close());
            Host.Closed(third);
            Forget(third);

            // else the settings dialog, and the program closes, also when shown (last: it ends its program in Load)
            Registry.SetDwordValue("UseTeamsIconInfo", 0);
            // The form is not kept, as cancelling the dialog ends the program from its Load.
            host.Start<frmBusylightMain>(typeof(frmBusylightMain).Assembly, "/visible");
            var dialog = host.Dialog<frmWebexConfig>();
            host.Ui(() => dialog.btnCancel.PerformClick());
            host.Ended();
            // Cancelling leaves the default IM app as it was.
            Assert.Equal("Cisco Spark", OfficeIMLib.OfficeIMClient.DefaultIMApp);
        }

        /// <summary>
        /// What the end of a closed program's process does: its form leaves the clients' static
        /// events, which would otherwise hand a later program's reports to it in this process.
        /// </summary>
        static void Forget(Form closed)
        {
            // Field-like static events keep their handlers in private static fields; each handler
            // bound to the closed form is removed, and the field is read again each time because
            // Delegate.Remove returns a new delegate.
            foreach (var field in new[] { typeof(OfficeIMLib.OfficeIMClient), typeof(BusylightSDK.kuandoGUIClient) }.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.NonPublic)))
                if (field.GetValue(null) is Delegate handlers)
                    foreach (var handler in handlers.GetInvocationList().Where(h => h.Target == closed))
                        field.SetValue(null, Delegate.Remove((Delegate)field.GetValue(null), handler));
        }
    }
}
