/*
 * Runs the tray program end to end through a shared Host, against a registered provider and a
 * German UI. The WebexProgram fixture starts the program once and records the light output of the
 * start. Before each test, the WebexTests constructor clears the registry settings and policies
 * and feeds a neutral device, call, chat and presence state. Each test then feeds inputs, clicks
 * menu items or edits settings, and checks the light commands, registry values and menu state that
 * follow. All tests share one running program, so the constructor skips feeding once Exit has
 * disposed the form.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Uc;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zentadex.Tests
{
    /// <summary>The Webex program as a user starts it: provider registered, German UI, a hub and Do-Not-Disturb already there.</summary>
    public sealed class WebexProgram : IDisposable
    {
        /// <summary>
        /// The initial inputs are a connected light, a hub and availability 9500, which Job6 also
        /// expects to show as Do-Not-Disturb.
        /// </summary>
        public readonly Host Host = new Host("light=1", "hub=1", "availability=9500", "activity=");
        public readonly frmBusylightMain Form;
        public readonly string StartLight;

        public WebexProgram()
        {
            // The provider is registered and made the default IM app before the form starts,
            // because Job9 shows that a start with another default app opens the configuration
            // dialog instead.
            RegisterIMProvider.Register("Cisco Spark");
            OfficeIMLib.OfficeIMClient.DefaultIMApp = "Cisco Spark";
            // A German UI lets Job8 check the About box for its German text.
            Registry.SetStringValue("GUILanguage", "de-DE");
            Form = Host.Start<frmBusylightMain>(typeof(frmBusylightMain).Assembly);
            Host.WaitForLog("connected to IM provider");
            // The start output is gathered up to the Do-Not-Disturb light plus a further 2.5 s, so
            // Job1 can also count a hub registration that arrives late.
            StartLight = Host.Light("RegisterDataSource Webex", "name=Do-Not-Disturb") + Host.LightAfter(2500);
        }

        public void Dispose() { Host.Dispose(); }
    }

    [TestCaseOrderer("Zentadex.Tests.ByName", "Webex.Tests")]
    public class WebexTests : IClassFixture<WebexProgram>
    {
        readonly Host host;
        readonly frmBusylightMain form;
        readonly string startLight;

        /// <summary>
        /// Runs before every test against the same fixture, so every change a test made to inputs
        /// or settings is reset here.
        /// </summary>
        public WebexTests(WebexProgram program)
        {
            host = program.Host;
            form = program.Form;
            startLight = program.StartLight;
            // The false argument keeps a missing key from throwing, so a test may leave no
            // settings behind.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Zentadex", false);
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Policies\Zentadex", false);
            if (form.IsDisposed) return; // after Exit
            host.MoveMouse(); // ends a missed-chat flash that a failed test left
            // The baseline is a light with sound, no hub, no call and no chat; the following
            // availability 3500 is the presence that the tests expect to read as Available.
            host.Feed("light=1", "sound=1", "hub=0", "call=0", "chat=0", "availability=1", "activity=");
            host.Feed("availability=3500");
            // The output of the next 300 ms is discarded, so that a test's first expectation sees
            // only light commands caused by the test itself.
            host.LightAfter(300);
        }

        [Fact]
        public void Job1_StartShowsThePresenceAndTheMenuForTheConnectedLightAndFollowsDeviceChanges()
        {
            // the hub and the presence that are there at the start: registered once, Do-Not-Disturb and nothing else
            Assert.Equal(2, startLight.Split('\n').Count(l => l.Contains("CreateInitialPriority")));
            // Every colour line of the start must be the Do-Not-Disturb red, so no other presence
            // was shown on the way.
            Assert.All(startLight.Split('\n').Where(l => l.Contains("colour")), l => Assert.Contains("Light colour=100,0,0 event=Presence name=Do-Not-Disturb", l));
            Assert.True(host.Shown("tsmiSound") && host.Shown("tsmiColours") && host.Shown("tsmiNotifications") && host.Shown("tsmiAbout") && host.Shown("tsmiExit"));
            Assert.False(host.Shown("tsmiResetLight"));
            // These are the defaults with no settings stored: volume 75, the first sound clip, a
            // pulsing busy-in-a-call light and a red Do-Not-Disturb.
            Assert.True(host.Checked("tsmiVol075") && host.Checked("tsmiOpenOffice") && host.Checked("tsmiBiCPulse") && host.Checked("tsmiDnDRed"));

            // Without sound the sound menu goes, but the colour menu stays because the light is
            // still connected.
            host.Feed("sound=0");
            host.Light("Available");
            Assert.False(host.Shown("tsmiSound"));
            Assert.True(host.Shown("tsmiColours"));

            host.Feed("light=0");
            host.LightAfter(500);
            Assert.False(host.Shown("tsmiSound") || host.Shown("tsmiColours"));

            // Reconnecting the devices must bring the menu back without registering the data
            // source a second time.
            host.Feed("light=1", "sound=1", "hub=1");
            Assert.DoesNotContain("RegisterDataSource", host.Light("name=Available"));
            Assert.True(host.Shown("tsmiSound"));
        }

        [Fact]
        public void Job3_PresenceFromTheProviderDrivesTheLight()
        {
            // Traces the availability values through presence: 7000 pulses On-The-Phone, 9000
            // gives Do-Not-Disturb, 17999 is still Away, 18000 turns the light off and 5999 is
            // Available.
            host.Feed("availability=7000");
            host.Light("Pulse colour=100,0,0 steps=100,80,60,40,60,80,100 event=Presence name=On-The-Phone");
            host.Feed("availability=9000");
            host.Light("Light colour=100,0,0 event=Presence name=Do-Not-Disturb");
            host.Feed("availability=17999");
            host.Light("Light colour=98,74,0 event=Presence name=Away");
            host.Feed("availability=18000");
            host.Light("light: Off");
            host.Feed("availability=5999");
            host.Light("name=Available");
            // A non-empty activity overrides availability: both in-a-meeting and on-the-phone show
            // On-The-Phone, and clearing it returns to Available.
            host.Feed("activity=in-a-meeting");
            host.Light("name=On-The-Phone");
            host.Feed("activity=");
            host.Light("name=Available");
            host.Feed("activity=on-the-phone");
            host.Light("name=On-The-Phone");

            // With UseTeamsIconInfo set, a presence change must bring no colour at all within 1.5
            // s.
            Registry.SetDwordValue("UseTeamsIconInfo", 1);
            host.Feed("activity=", "availability=9100");
            Assert.DoesNotContain("colour", host.LightAfter(1500));
        }

        [Fact]
        public void Job3_AProviderNotUpAndRunningIsLoggedAndRetriedByTheWatchdog()
        {
            // The current log counts are passed to the waits below, so only lines logged after
            // this point satisfy them.
            int failures = Host.Count("IM Provider is not correctly configured"), connects = Host.Count("connected to IM provider");
            // Marking the provider as not up and running makes the next presence read fail with
            // the configuration message.
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\IM Providers\Cisco Spark", "UpAndRunning", 0);
            host.Feed("availability=0");
            Host.WaitForLog("IM Provider is not correctly configured", failures);
            // Registering the provider again restores it, and the test passes only when a new
            // connection is logged.
            RegisterIMProvider.Register("Cisco Spark");
            Host.WaitForLog("connected to IM provider", connects);
        }

        [Fact]
        public void Job4_IncomingCallRingsAndEndsBackOnThePresence()
        {
            // The stored clip and volume must reach the alert as sound=3 and volume=50.
            Registry.SetDwordValue("SoundClip", 3);
            Registry.SetDwordValue("Volume", 50);
            host.Feed("call=1");
            host.Light("Alert colour=0,0,100 sound=3 volume=50 event=Alert name=Call Alert");
            host.Feed("call=0");
            // Ending the call must end the alert and then return the light to the current
            // presence.
            host.Light("EndEvent event=Alert name=Call Alert", "name=Available");
        }

        [Fact]
        public void Job4_RingLengthAndMuteOnAway()
        {
            // With MaxRingingAlertLength 5, the test expects the alert to carry length=40.
            Registry.SetDwordValue("MaxRingingAlertLength", 5);
            host.Feed("call=1");
            host.Light("length=40 event=Alert name=Call Alert");
            host.Feed("call=0");
            host.Light("EndEvent");
            Registry.SetDwordValue("MaxRingingAlertLength", 0);

            // With MuteOnAway set while Away, an incoming call pulses blue and carries no sound.
            Registry.SetDwordValue("MuteOnAway", 1);
            host.Feed("availability=15000");
            host.Light("name=Away");
            host.Feed("call=1");
            string light = host.Light("Pulse colour=0,0,100 event=Alert name=Call Alert");
            Assert.DoesNotContain("sound=", light);
            host.Feed("call=0");
            host.Light("name=Away");
            Registry.SetDwordValue("MuteOnAway", 0);
        }

        [Fact]
        public void Job5_IncomingChatFlashesUntilTheMouseMoves()
        {
            // The chat alert takes its volume from IMVolume, here 25.
            Registry.SetDwordValue("IMVolume", 25);
            host.Feed("chat=1");
            host.Light("Jingle colour=0,0,100 sound=1 volume=25 event=Alert name=New IM");
            // After the jingle ends, presence is shown with a blue flash as a sign of the missed
            // chat.
            host.Light("EndEvent event=Alert name=New IM", "ColorWithFlash colour=0,100,0 flash=0,0,100 event=Presence name=Available");
            // The first mouse move clears the flash back to steady green; the second must change
            // nothing within 500 ms.
            host.MoveMouse();
            host.Light("Light colour=0,100,0 event=Presence name=Available");
            host.MoveMouse();
            Assert.DoesNotContain("colour", host.LightAfter(500));

            // With IMAlertWithSound 0 the jingle still plays, but at volume=0; chat is fed 0 and
            // then 1 so that a new chat arrives.
            Registry.SetDwordValue("IMAlertWithSound", 0);
            host.Feed("chat=0");
            host.Feed("chat=1");
            host.Light("Jingle colour=0,0,100 sound=1 volume=0 event=Alert name=New IM");
            host.Feed("chat=0");
            host.Light("EndEvent event=Alert name=New IM");
            // The wait and mouse move clear the missed-chat flash, so the next test does not start
            // with one.
            host.LightAfter(5500);
            host.MoveMouse();
        }

        [Fact]
        public void Job5_IMAndCallGuards()
        {
            // while ringing, an IM neither shows nor ends, and the timer's resync is dropped
            host.Feed("call=1");
            host.Light("name=Call Alert");
            host.Feed("chat=1");
            // The 5.8 s window is long enough to include the resync, yet no colour may appear
            // while the call rings.
            Assert.DoesNotContain("colour", host.LightAfter(5800));
            host.Feed("call=0", "chat=0");
            host.Light("EndEvent event=Alert name=Call Alert", "name=Available");
            host.MoveMouse();

            // with the hook disabled the missed-chat flash is switched off in the settings
            Registry.SetDwordValue("DisableMouseHook", 1);
            host.Feed("chat=1");
            host.Light("name=New IM");
            // Reading with a default of 1 shows that the value was really written as 0, not just
            // left missing.
            Assert.Equal(0, Registry.GetDwordValue("MissedCallNotification", 1));
            host.Feed("chat=0");
            host.LightAfter(5500);
        }

        [Fact]
        public void Job6_MenusStoreCheckAndShow()
        {
            // Picking a ringtone plays it once as a test alert, then returns to presence and
            // stores clip 6.
            host.Click("tsmiTelephoneNordic");
            host.Light("AlertAndReturn colour=100,0,0 sound=6 volume=75 event=Alert name=Test", "EndEvent event=Alert name=Test", "name=Available");
            Assert.Equal(6, Registry.GetDwordValue("SoundClip", 0));
            Assert.True(host.Checked("tsmiTelephoneNordic"));
            Assert.False(host.Checked("tsmiOpenOffice"));

            host.Click("tsmiVol025");
            host.Light("sound=6 volume=25");
            Assert.True(host.Checked("tsmiVol025") && !host.Checked("tsmiVol075"));

            // A busy-in-a-call colour is chosen while On-The-Phone, so the change applies to the
            // presence that is showing.
            host.Feed("availability=7000");
            host.Light("name=On-The-Phone");
            host.Click("tsmiBiCYellow");
            Assert.Equal("Yellow", Registry.GetStringValue("BusyInACallColor"));
            Assert.True(host.Checked("tsmiBiCYellow") && !host.Checked("tsmiBiCPulse"));
            host.Click("tsmiBiCRed");
            Assert.True(host.Checked("tsmiBiCRed"));

            host.Feed("availability=9500");
            host.Light("Light colour=100,0,0 event=Presence name=Do-Not-Disturb");
            // Purple changes the Do-Not-Disturb light to 67,2,100, and choosing red brings back
            // 100,0,0.
            host.Click("tsmiDnDPurple");
            host.Light("Light colour=67,2,100 event=Presence name=Do-Not-Disturb");
            Assert.True(host.Checked("tsmiDnDPurple") && !host.Checked("tsmiDnDRed"));
            host.Click("tsmiDnDRed");
            host.Light("Light colour=100,0,0 event=Presence name=Do-Not-Disturb");

            host.Feed("availability=3000");
            // Low brightness halves the Available green from 100 to 50; normal is clicked
            // afterwards to restore it.
            host.Click("tsmiBrightnessLow");
            host.Light("Light colour=0,50,0 event=Presence name=Available");
            Assert.Equal((int)BusylightBrigthness.Low, Registry.GetDwordValue("DefaultBrightness", -1));
            Assert.True(host.Checked("tsmiBrightnessLow") && !host.Checked("tsmiBrightnessNormal"));
            host.Click("tsmiBrightnessNormal");

            // With IM alerts off, a chat brings no jingle within 800 ms.
            host.Click("tsmiIMOff");
            Assert.True(host.Checked("tsmiIMOff") && !host.Checked("tsmiIMFlashAndSound"));
            host.Feed("chat=1");
            Assert.DoesNotContain("Jingle", host.LightAfter(800));
            host.Feed("chat=0");
            // Flash-only IM alerts are stored as IMAlertWithSound 0; the wait lets the chat
            // handling finish before the next test.
            host.Click("tsmiIMFlash");
            Assert.True(host.Checked("tsmiIMFlash"));
            Assert.Equal(0, Registry.GetDwordValue("IMAlertWithSound", 1));
            host.LightAfter(5000);
        }

        [Fact]
        public void Job7_ASettingSetByPolicyIsShownAndLocked()
        {
            // A policy value for Volume is set, and the sound device is then reconnected so the
            // volume menu is rebuilt under the policy.
            Host.SetPolicy("Volume", 50);
            host.Feed("sound=0");
            host.Feed("sound=1");
            host.Light("name=Available");
            // Gives the menu time to update after the presence light.
            Thread.Sleep(300);
            Assert.True(host.Checked("tsmiVol050"));
            // The volume items are checked at the policy value and disabled, while items that no
            // policy sets stay enabled.
            Assert.False(host.Ui(() => host.Item("tsmiVol050").Enabled || host.Item("tsmiVol100").Enabled));
            Assert.True(host.Ui(() => host.Item("tsmiBiCRed").Enabled));
        }

        [Fact]
        public void Job8_AboutShowsTheConnectedDevicesInTheChosenLanguageThenExitEnds()
        {
            var aboutEnded = new ManualResetEventSlim();
            // The About box blocks the UI thread until it closes, so it is opened with UiBegin and
            // its end is signalled through aboutEnded.
            host.UiBegin(() => { host.Item("tsmiAbout").PerformClick(); aboutEnded.Set(); });
            var about = host.Dialog<frmAboutBox>();
            Assert.Contains("Angeschlossene Geräte:\r\nBusylight", host.Ui(() => about.lblInfo.Text));
            host.Ui(() => about.Close());
            Assert.True(aboutEnded.Wait(5000)); // Exit while the dialog's own message loop still runs would end that loop, not the program's

            host.UiBegin(() => host.Item("tsmiExit").PerformClick());
            // Exit must log out the data source before the program ends.
            host.Light("Logout Webex");
            host.Ended();
        }

        /// <summary>Last, as it ends its program in Load: a start without "Cisco Spark" as default IM app.</summary>
        [Fact]
        public void Job9_ConfigDialogOnAStartWithAnotherIMAppAndAnUnknownLanguage()
        {
            // Another default IM app and an unknown culture name lead the next start to the
            // configuration dialog and to a logged language error.
            OfficeIMLib.OfficeIMClient.DefaultIMApp = "Teams";
            Registry.SetStringValue("GUILanguage", "no-such-culture");
            int languageErrors = Host.Count("Exception on setting UI Language");
            host.Start<frmBusylightMain>(typeof(frmBusylightMain).Assembly);
            var dialog = host.Dialog<frmWebexConfig>();
            Host.WaitForLog("Exception on setting UI Language", languageErrors);
            // The first OK makes the provider the default IM app and shows a message to restart
            // the IM client; the second OK closes the dialog and the program ends.
            host.Ui(() => dialog.btnOK.PerformClick());
            Assert.Equal("Cisco Spark", OfficeIMLib.OfficeIMClient.DefaultIMApp);
            // the unknown name kept the default culture, so the texts come in its language
            Assert.Equal(System.Globalization.CultureInfo.CurrentUICulture.Name, host.Ui(() => Thread.CurrentThread.CurrentUICulture.Name));
            Assert.Contains(LocalizationUtil.GetLocString(LocalizationUtil.LocString.PleaseRestartIMClient), host.Ui(() => dialog.lblMessage.Text));
            host.Ui(() => dialog.btnOK.PerformClick());
            host.Ended();
        }

        [Fact]
        public void LocalizationChoosesTheTableByLanguageCode()
        {
            // The table is chosen by the code as given: "dk" finds the Danish table, while "DE" in
            // upper case finds none and falls back to English.
            Assert.Equal("Tilsluttede enheder:", LocalizationUtil.GetLocString(LocalizationUtil.LocString.ConnectedDevices, "dk"));
            Assert.Equal("Angeschlossene Geräte:", LocalizationUtil.GetLocString(LocalizationUtil.LocString.ConnectedDevices, "de"));
            Assert.Equal("Connected devices:", LocalizationUtil.GetLocString(LocalizationUtil.LocString.ConnectedDevices, "DE"));
            Assert.Equal("příchozí", LocalizationUtil.GetLocString(LocalizationUtil.LocString.incoming, "cs"));
            Assert.Equal("prichádzajúce", LocalizationUtil.GetLocString(LocalizationUtil.LocString.incoming, "sk"));

            // the program's own lookup goes by its UI culture
            var culture = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("da-DK");
            Assert.Equal("Tilsluttede enheder:", LocalizationUtil.GetLocString(LocalizationUtil.LocString.ConnectedDevices));
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-CN");
            Assert.Equal("同时拨打", LocalizationUtil.GetLocString(LocalizationUtil.LocString.SimRing));
            // Restores the culture so tests that follow are not affected.
            Thread.CurrentThread.CurrentUICulture = culture;
        }
    }
}
