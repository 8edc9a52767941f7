/*
 * Runs as a hidden tray form that drives a status light from presence changes, incoming calls and
 * incoming chats reported by the two client objects. Presence ids are mapped to a colour band by
 * DecodePresence and applied by SetBusyLight, while IsTelephonyState holds back plain presence
 * updates during call signalling. Menu clicks write settings to the registry, and the matching
 * Set...Checked method then reads them back to set check marks and to disable items whose value
 * the registry reports as managed. Callbacks from timers, hooks and system events reach the UI
 * thread through Invoke or through syncContext.Post, which always lands in SynchronizeLight to
 * re-read the current presence.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Zentadex.GlobalHook;
using System.Threading;
using System.Diagnostics;
using System.Timers;
using System.Reflection;
using Busylight;
using BusylightSDK;

namespace Zentadex
{
    public partial class frmBusylightMain : Form
    {
        /// <summary>
        /// Light wrapper built in the constructor with this form as owner; its BusyLightChanged
        /// event drives menu refresh and resync.
        /// </summary>
        BusyLight busyLight;
        /// <summary>
        /// Single instance kept for the static mouse-hook handler, which has no other way to reach
        /// the form; it is set in the constructor right after InitializeComponent.
        /// </summary>
        private static frmBusylightMain me = null;
        /// <summary>
        /// Context captured in the constructor; Post queues work back onto that thread, so timer
        /// and hook callbacks can safely call SynchronizeLight on UI objects.
        /// </summary>
        private static System.Threading.SynchronizationContext syncContext;
        /// <summary>
        /// Missed-call flag kept in static state on BusyLight, so every form shares one value;
        /// setting it also attaches or detaches the global mouse-move hook that clears it.
        /// </summary>
        private bool MissedSignalling
        {
            get
            {
                // Reads the shared static flag rather than any field on this form.
                return BusyLight.MissedSignalling;
            }
            set
            {
                // The flag is stored before the hook work, so HookManager_MouseMove sees true as
                // soon as it can fire.
                BusyLight.MissedSignalling = value;
                if (value)
                {
                    // A non-zero DisableMouseHook value turns the feature off; the default 0
                    // allows the hook.
                    if (Registry.GetDwordValue("DisableMouseHook", 0) == 0)
                    {
                        // Removed first, so a flag set again before the mouse moves keeps one handler.
                        HookManager.MouseMove -= new MouseEventHandler(HookManager_MouseMove);
                        HookManager.MouseMove += new MouseEventHandler(HookManager_MouseMove);
                        // If the hook could not be registered there is nothing to clear the flag,
                        // so missed-call notification is switched off in the registry and the
                        // menu, though the flag itself stays as set.
                        if (!HookManager.MouseMoveOK)
                        {
                            Logger.WriteLine("Disabling Missed Call Information due to problems registering MouseMove.");
                            // This writes MissedCallNotification=0, which also stops Busylight_IM
                            // from setting the flag again later.
                            SetMissedCallNotification(false);
                        }
                    }
                    else
                    {
                        Logger.WriteLine("Disabling Missed Call Information due to registry setting.");
                        SetMissedCallNotification(false);
                    }
                }
                else
                {
                    // Unsubscribing is guarded so that a hook problem while clearing the flag only
                    // gets logged and never stops the setter.
                    try
                    {
                        HookManager.MouseMove -= new MouseEventHandler(HookManager_MouseMove);
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLine("Exception on unsubscribing Mouse Events: " + e?.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Default Do Not Disturb colour as red, green and blue components (100, 0, 0);
        /// SetDoNotDisturbColorChecked counts only an exact match as the red choice.
        /// </summary>
        private int default_dnd_red = 100;
        private int default_dnd_green = 0;
        private int default_dnd_blue = 0;
        /// <summary>
        /// Purple Do Not Disturb components, written by tsmiDnDPurple_Click.
        /// </summary>
        private int purple_red = 67;
        private int purple_green = 2;
        private int purple_blue = 100;

        /// <summary>
        /// Red component written for the red meeting choice, with green and blue set to 0.
        /// </summary>
        private int default_busy_red = 100;


        /// <summary>
        /// Default meeting colour (98, 74, 0), treated as the yellow choice.
        /// </summary>
        private int default_meeting_red = 98;
        private int default_meeting_green = 74;
        private int default_meeting_blue = 0;

        /// <summary>
        /// Volume used when the registry has no Volume value; 75 checks the 75 item.
        /// </summary>
        private int default_volume = 75;
        

        /// <summary>
        /// True while call signalling owns the light; SetBusyLight then ignores updates that are
        /// not marked as telephony events, so a presence change cannot cover the ringing pattern.
        /// </summary>
        bool IsTelephonyState = false;

        /// <summary>
        /// IM Related handling
        /// </summary>
        System.Timers.Timer tmrStopIM = new System.Timers.Timer();
        /// <summary>
        /// IM client created with the same application name that CheckWebexConfig compares against
        /// DefaultIMApp.
        /// </summary>
        OfficeIMLib.OfficeIMClient IMClientClient = new OfficeIMLib.OfficeIMClient("Cisco Spark");
        kuandoGUIClient guiClient = new kuandoGUIClient();

        /// <summary>
        /// One-shot timer whose Elapsed handler stops ringing and resyncs the light.
        /// </summary>
        System.Timers.Timer endringingTimer = null;

        /// <summary>
        /// Builds the form, the light wrapper and the timers; event sources are not started here,
        /// but in InitIMClient once the load check passes.
        /// </summary>
        public frmBusylightMain()
        {
            // Set UI Language, if the registry setting exists
            string gui_language = Registry.GetStringValue("GUILanguage");
            // An unset or empty GUILanguage leaves the thread's UI culture as it is; an invalid
            // culture name is logged and ignored.
            if (!string.IsNullOrEmpty(gui_language))
            {
                try
                {
                    // Set before InitializeComponent, so the ApplyResources calls there pick up
                    // the localized resources for this culture.
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(gui_language);
                }
                catch (Exception e)
                {
                    Logger.WriteLine("Exception on setting UI Language: " + e?.ToString());
                }
            }
            // Builds the tray icon, context menu and status grid.
            InitializeComponent();

            // Assigned early so the static hook handler can reach this instance as soon as
            // MissedSignalling is set.
            me = this;
            Logger.WriteLine("Busylight for WebEx Release " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(3) + ": Initialization started.");
            Logger.WriteLine("Busylight: Running on " + Registry.WindowsVersion());

            // Keeps the grid to the designer's columns only when a data source is bound.
            dgStatus.AutoGenerateColumns = false;

            // The form is passed as owner of the light wrapper.
            busyLight = new BusyLight(this);

            // Subscribed before SetMenus so the first menu state and later device changes go
            // through the same refresh path.
            busyLight.BusyLightChanged += busyLight_BusyLightChanged;
            SetMenus();


            // Locking the session can switch the light to Away.
            Microsoft.Win32.SystemEvents.SessionSwitch += new Microsoft.Win32.SessionSwitchEventHandler(SystemEvents_SessionSwitch);
            // Suspend turns the light off and restarts the application.
            Microsoft.Win32.SystemEvents.PowerModeChanged += new Microsoft.Win32.PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);


            // Taken here on the thread that created the form, so later Post calls from pool
            // threads return to it.
            syncContext = AsyncOperationManager.SynchronizationContext;

            /// IM Timer

            tmrStopIM.Elapsed += new ElapsedEventHandler(tmrStopIM_Elapsed);
            // The timer keeps its default AutoReset, so its handler stops it itself; each new IM
            // restarts the 5-second window.
            tmrStopIM.Interval = 5000;      //5 Seconds of Flashing blue

            /// Telephony Timer
            endringingTimer = new System.Timers.Timer(6000);
            // AutoReset false makes this timer fire once per Start.
            endringingTimer.Elapsed += new ElapsedEventHandler(EndringingTimer_Elapsed);
            endringingTimer.AutoReset = false;
        }
        /// <summary>
        /// Raised when the device situation changes; refreshes the menus, then queues a resync
        /// marked as a telephony event, which also clears IsTelephonyState.
        /// </summary>
        private void busyLight_BusyLightChanged(object sender, EventArgs e)
        {
            SetMenus();
            Logger.WriteLine("BusyLightChanged: synchronizing Busylight");
            // Posted rather than called, so the resync runs on the UI thread after the current
            // event returns.
            syncContext.Post(x => SynchronizeLight(true), null);
        }
        /// <summary>
        /// Shows or hides whole submenus by whether a light exists, then refreshes every check mark
        /// from the registry; it re-enters itself on the UI thread when called from elsewhere.
        /// </summary>
        private void SetMenus()
        {
            if (this.InvokeRequired)
            { this.Invoke((MethodInvoker)(() => { SetMenus(); })); }
            else
            {
                Logger.WriteLine("Busylight SetMenus called");
                // With a device present, the meeting, reset and missed-call items stay hidden, and
                // the sound menu depends on IsSoundSupported.
                if (busyLight.BusyLightExists)
                {
                    cmsMenu.Items["tsmiSound"].Visible = true;
                    cmsMenu.Items["tsmiColours"].Visible = true;
                    tsmiBusyInACall.Visible = true;
                    tsmiMeeting.Visible = false;
                    tsmiResetLight.Visible = false;

                    // The sound menu's final visibility is decided here by device support.
                    if (busyLight.IsSoundSupported)
                    { cmsMenu.Items["tsmiSound"].Visible = true; }
                    else
                    { cmsMenu.Items["tsmiSound"].Visible = false; }

                    cmsMenu.Items["tsmiNotifications"].Visible = true;
                    tsmiMissedCall.Visible = false;

                    // Each of these reads its registry values and sets check and enabled states
                    // for one submenu.
                    SetDoNotDisturbColorChecked();
                    SetBrightnessChecked();
                    SetBusyOnCallColorChecked();
                    SetSoundChecked();
                    SetVolumeChecked();
                    SetMCNChecked();
                    SetIMChecked();
                }
                else
                {
                    // Without a device the sound, colour and reset entries are hidden, while the
                    // Notifications, About and Exit entries keep their current visibility.
                    cmsMenu.Items["tsmiSound"].Visible = false;
                    cmsMenu.Items["tsmiColours"].Visible = false;
                    cmsMenu.Items["tsmiResetLight"].Visible = false;
                }
            }
        }

        /// <summary>
        /// Handles power changes on the UI thread; only Suspend does anything.
        /// </summary>
        private void SystemEvents_PowerModeChanged(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
        {
            if (this.InvokeRequired)
            { this.Invoke((MethodInvoker)(() => { SystemEvents_PowerModeChanged(sender, e); })); }
            else
            {
                Logger.WriteLine("SystemEvents_PowerModeChanged called. New mode: " + e.Mode.ToString());
                if (e.Mode == Microsoft.Win32.PowerModes.Suspend)
                {
                    // The light is turned off first so it does not keep showing a status while the
                    // machine sleeps.
                    this.busyLight.Off();
                    //Restart Application
                    IAsyncResult res = System.Threading.Tasks.Task.Run(() => IMClientClient.Stop());
                    // This waits up to 20 s for Stop() on a pool thread, as this UI thread cannot run
                    // it while waiting. The result goes only to debug output, and the restart below
                    // goes ahead either way.
                    if (res.AsyncWaitHandle.WaitOne(20000, true))
                    { Debug.WriteLine("Stop() was finished."); }
                    else
                    { Debug.WriteLine("Stop() was not finished."); }

                    // Copies WebExRestartDelay (default 10000) into WebExOneTimeStartDelay, so the
                    // restarted instance can read a one-time start delay.
                    Registry.SetDwordValue("WebExOneTimeStartDelay", Registry.GetDwordValue("WebExRestartDelay", 10000));

                    // Application.Restart closes this instance and starts a new one.
                    Application.Restart();

                }
                else if (e.Mode == Microsoft.Win32.PowerModes.Resume)
                { }
            }
        }


        /// <summary>
        /// Only SessionLock acts; unlocking leaves the light as it is until the next presence or
        /// sync event.
        /// </summary>
        private void SystemEvents_SessionSwitch(object sender, Microsoft.Win32.SessionSwitchEventArgs e)
        {
            Logger.WriteLine("SystemEvents_SessionSwitch called. Reason: " + e.Reason.ToString());
            if (e.Reason == Microsoft.Win32.SessionSwitchReason.SessionLock)
            {
                // Defaults to 1, so Away on lock is on unless the registry sets it to 0.
                int AwayOnLockedScreen = Registry.GetDwordValue("AwayOnLockedScreen", 1);
                if (AwayOnLockedScreen > 0)
                { this.busyLight.Away(); }
            }
            else if (e.Reason == Microsoft.Win32.SessionSwitchReason.SessionUnlock)
            { }
        }

        // Busylight for IM handling
        private void tmrStopIM_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on a timer pool thread 5 seconds after the last IM started the flash.
            Logger.WriteLine("tmrStopIM_Elapsed called: ");
            // Stopped because AutoReset is left on and the handler would otherwise repeat every 5
            // seconds.
            tmrStopIM.Stop();
            busyLight.StopIM();
            // Posted to the UI thread to put the presence colour back after the IM flash.
            syncContext.Post(x => SynchronizeLight(), null);
        }
        /// <summary>
        /// Starts the event sources only when the default IM app matches; otherwise shows the
        /// configuration dialog modally and closes the form.
        /// </summary>
        private void frmBusylightMain_Load(object sender, EventArgs e)
        {
            // Check if Webex is configured correctly
            if (!CheckWebexConfig())
            {
                frmWebexConfig webex_configuration = new frmWebexConfig();
                webex_configuration.ShowDialog();
                this.Close();
            }
            else
            {
                // Subscribes to and starts both clients; from here presence, call and chat events
                // begin to arrive.
                InitIMClient();
            }

            // Hide Mainform
            Hide();
            Logger.WriteLine("frmBusylightMain_Load ended.");
        }
        /// <summary>
        /// Static hook callback reached through me; the first mouse move while the missed flag is
        /// set clears it and restores the presence colour.
        /// </summary>
        private static void HookManager_MouseMove(object sender, MouseEventArgs e)
        {
            if (me.MissedSignalling)
            {
                // Setting false also unsubscribes this handler, so later moves cost nothing until
                // the flag is set again.
                me.MissedSignalling = false;
                Logger.WriteLine("HookManager_MouseMove: Synchronizing Busylight");
                // Posted because the hook callback may not run on the UI thread.
                syncContext.Post(x => me.SynchronizeLight(), null);
            }
        }
        private Boolean CheckWebexConfig()
        {
            // Exact, case-sensitive comparison against the name the IM client was constructed
            // with.
            return OfficeIMLib.OfficeIMClient.DefaultIMApp == "Cisco Spark";
        }
        /// <summary>
        /// Handlers are attached before Start, so events raised at startup are not lost; the
        /// presence and GUI events are static, so they subscribe the method of this single
        /// instance.
        /// </summary>
        private void InitIMClient()
        {
            OfficeIMLib.OfficeIMClient.OnPresenceChanged += IMClientClient_OnPresenceChange;
            kuandoGUIClient.OnIncomingCall += kuandoGUIClient_OnIncomingCall;
            kuandoGUIClient.OnIncomingChat += GUIClient_OnIncomingChat;

            IMClientClient.Start();
            guiClient.Start();
        }

        /// <summary>
        /// True starts the IM flash; false stops it at once without waiting for tmrStopIM.
        /// </summary>
        private void GUIClient_OnIncomingChat(bool obj)
        {
            Logger.WriteLine("GUIClient_OnIncomingChat: Status: (" + obj.ToString() +")");
            if (obj)
            {  Busylight_IM(); 
            }
            else
            {  busyLight.StopIM(); 
            }
        }

        /// <summary>
        /// True starts ringing; false ends call signalling and restores presence.
        /// </summary>
        private void kuandoGUIClient_OnIncomingCall(bool obj)
        {
            Logger.WriteLine("kuandoGUIClient_OnIncomingCall: Status: (" + obj.ToString() + ")");
            if (obj)
            {  Busylight_Notified();
            }
            else
            {
                // Cleared before posting, because the resync is marked as non-telephony and
                // SetBusyLight would otherwise skip it while IsTelephonyState is true.
                IsTelephonyState = false;
                busyLight.StopRinging();
                syncContext.Post(x => SynchronizeLight(false), null);
            }
        }
        /// <summary>
        /// Runs on a pool thread when the one-shot timer fires; stops ringing and posts a
        /// non-telephony resync.
        /// </summary>
        private void EndringingTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Logger.WriteLine("EndringingTimer_Elapsed.");
            endringingTimer.Stop();
            busyLight.StopRinging();
            syncContext.Post(x => SynchronizeLight(false), null);
        }
        /// <summary>
        /// Presence updates apply only when Registry.UseIconInfo is false.
        /// </summary>
        private void IMClientClient_OnPresenceChange(int presence, string activity)
        {
            Logger.WriteLine("IMClientClient_OnPresenceChange: new Presence (" + presence.ToString() + "): " +activity);

            if (!Registry.UseIconInfo)
            {
                // Any ringing is stopped before the new presence is shown.
                busyLight.StopRinging();
                // Passed as a telephony event, so it goes through even while IsTelephonyState is
                // set.
                SetBusyLight(presence, false, false, activity, true);
            }
        }
        /// <summary>
        /// Asks the IM client for the current presence (id, activity) and applies it; a telephony
        /// resync also ends telephony state, and any exception, such as a failed presence query, is
        /// logged and leaves the light as it was.
        /// </summary>
        private void SynchronizeLight(bool telephonyevent)
        {
            try
            {
                Tuple<int, string> presence = IMClientClient.GetCurrentPresenceStatus();
                // Item1 is the numeric presence id decoded by DecodePresence, and Item2 is the
                // activity text checked for call and meeting activities.
                SetBusyLight(presence.Item1, false, false, presence.Item2, telephonyevent);
                if (telephonyevent)
                { IsTelephonyState = false; }
            }
            catch (Exception e)
            {
                Logger.WriteLine(": SynchronizeLight: Exception: " + e?.ToString());
            }
        }
        /// <summary>
        /// Non-telephony resync used by menu clicks and IM or hook callbacks; it is skipped by
        /// SetBusyLight while IsTelephonyState is true.
        /// </summary>
        private void SynchronizeLight()
        {
            SynchronizeLight(false);
        }

        /// <summary>
        /// Flashes the light for a new IM and restarts the 5-second stop timer; runs on the UI
        /// thread via Invoke.
        /// </summary>
        private void Busylight_IM()
        {
            if (this.InvokeRequired)
            { this.Invoke((MethodInvoker)(() => { Busylight_IM(); })); }
            else
            {
                // see if we should also signal the event back from this method

                bool MissedCallTimerRunning = (Registry.GetDwordValue("IMAlert", 1) == 1) && (Registry.GetDwordValue("MissedCallNotification", 1) == 1);
                // Missed signalling starts only when both IMAlert and MissedCallNotification are
                // 1, and each defaults to 1 when unset.
                if (MissedCallTimerRunning)
                {
                    Logger.WriteLine("Busylight_IM called, MissedCallNotification enabled.");
                    MissedSignalling = true;
                }

                // Stop before Start resets the timer, so a burst of messages keeps the flash until
                // 5 seconds after the last one.
                this.tmrStopIM.Stop();
                this.busyLight.NewIM();
                this.tmrStopIM.Start();
                Logger.WriteLine("Busylight_IM called, IM timer started.");
            }
        }

        /// <summary>
        /// Marks telephony state before ringing, so presence updates without the telephony mark
        /// cannot override the ringing pattern.
        /// </summary>
        private void Busylight_Notified()
        {
            if (this.InvokeRequired)
            { this.Invoke((MethodInvoker)(() => { Busylight_Notified(); })); }
            else
            {
                Logger.WriteLine("Notified -> Set BL to Ringing");
                IsTelephonyState = true;
                this.busyLight.Ringing();
            }
        }

        /// <summary>
        /// Marks telephony state and shows the busy-in-call sequence on the UI thread.
        /// </summary>
        private void Busylight_InACall()
        {
            if (this.InvokeRequired)
            { this.Invoke((MethodInvoker)(() => { Busylight_InACall(); })); }
            else
            {
                Logger.WriteLine("Notified -> Set BL to Ringing");
                IsTelephonyState = true;
                this.busyLight.BusyInCallSequence();
            }
        }

        // Handle form closing anyway
        private void frmBusylightMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Logs the light out before the clients stop.
            busyLight.Logout();
            // Queued on the message loop rather than run inline, so the close handler returns
            // without waiting on the IM client.
            this.BeginInvoke(new Action(() => IMClientClient.Stop()));
            this.guiClient.Stop();
            niMain.Dispose(); // Mono's NotifyIcon(components) is not in components, so the designer's Dispose misses it
        }
        private void tsmiExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Non-left clicks fall through to the NotifyIcon's normal right-click menu handling.
        /// </summary>
        private void niMain_Click(object sender, EventArgs e)
        {
            // NotifyIcon delivers MouseEventArgs (Mono's delivers plain EventArgs). A left click
            // opens the same context menu as a right click instead of showing the form.
            if ((e as MouseEventArgs)?.Button == System.Windows.Forms.MouseButtons.Left)
            { //show menu and not the form
                // NotifyIcon has no public way to open its context menu, so the non-public
                // instance method is found by name through reflection.
                var methodInfo = typeof(NotifyIcon)
                            .GetMethod("ShowContextMenu",
                                       BindingFlags.Instance | BindingFlags.NonPublic);

                methodInfo.Invoke(niMain, null);
            }
        }
        /// <summary>
        /// Hides rather than closes, so the tray icon and event handling keep running.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// Maps presence to a light state on the UI thread; ringingPresence and in_a_call are not
        /// read here.
        /// </summary>
        private void SetBusyLight(int presenceid, bool ringingPresence, bool in_a_call, string activity, bool telephonyEvent)
        {
            if (this.InvokeRequired)
            { this.Invoke((MethodInvoker)(() => { SetBusyLight(presenceid, ringingPresence, in_a_call, activity, telephonyEvent); })); }
            else
            {
                // Non-telephony updates are dropped while call signalling owns the light, for
                // example a menu-click resync during ringing.
                if (!telephonyEvent && IsTelephonyState)
                { return; }

                // These two activity strings choose the busy-in-call sequence whatever the
                // presence id is.
                if (activity == "on-the-phone" || activity == "in-a-meeting")
                { busyLight.BusyInCallSequence(); }
                else
                {
                    // Example: id 7500 decodes to "Red", which also runs the busy-in-call
                    // sequence; 20000 decodes to "Off".
                    string color = DecodePresence(presenceid);
                    Logger.WriteLine("Setbusylight called [" + color + "]");
                    switch (color)
                    {
                        case "Green":
                            busyLight.Free();
                            break;
                        case "Yellow":
                            busyLight.Away();
                            break;
                        case "Red":
                            busyLight.BusyInCallSequence();
                            break;
                        case "DND":
                            busyLight.doNotDisturb();
                            break;
                        case "Off":
                            busyLight.Off();
                            break;
                        default:
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Bands are tested in this order: 0–5999 Green, 12000–17999 Yellow, 6000–8999 Red,
        /// 9000–11999 DND. Negative ids and ids of 18000 or more keep the initial "Off".
        /// </summary>
        private string DecodePresence(int item)
        {
            string device_color = "Off";

            if ((item >= 0) && (item <= 5999))
                device_color = "Green";
            else if ((item >= 12000) && (item <= 17999))
                device_color = "Yellow";
            else if ((item >= 6000) && (item <= 8999))
                device_color = "Red";
            else if ((item >= 9000) && (item <= 11999))
                device_color = "DND";

            return device_color;
        }

        /// <summary>
        /// Each ringtone item stores its clip and then refreshes the check marks, so exactly the
        /// chosen item is ticked.
        /// </summary>
        private void tsmiOpenOffice_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.OpenOffice, true);
            SetSoundChecked();
        }

        private void tsmiQuiet_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.Quiet, true);
            SetSoundChecked();
        }

        private void tsmiFunky_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.Funky, true);
            SetSoundChecked();
        }
        private void tsmiFairytale_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.Fairytale, true);
            SetSoundChecked();
        }

        private void tsmiKuandoTrain_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.KuandoTrain, true);
            SetSoundChecked();
        }

        private void tsmiTelephoneNordic_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.TelephoneNordic, true);
            SetSoundChecked();
        }

        private void tsmiTelephoneOriginal_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.TelephoneOriginal, true);
            SetSoundChecked();
        }

        private void tsmiTelephonePickMeUp_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.Telephone, true);
            SetSoundChecked();
        }

        /// <summary>
        /// Stores the clip id as a DWORD, then calls SetSoundCheck with playSound; the light
        /// wrapper receives the clip only through the registry value written first.
        /// </summary>
        private void SetSound(BusylightSoundClip sound, bool playSound)
        {
            Registry.SetDwordValue("SoundClip", (int)sound);
            busyLight.SetSoundCheck(playSound);
        }


        /// <summary>
        /// Reads SoundClip (default 1) and ticks the item whose enum value matches; a stored value
        /// matching none leaves every item unchecked.
        /// </summary>
        private void SetSoundChecked()
        {
            int sound = Registry.GetDwordValue("SoundClip", 1, out bool managed);
            BusylightSoundClip busylightSound = (Busylight.BusylightSoundClip)(sound);

            tsmiOpenOffice.Checked = (busylightSound == BusylightSoundClip.OpenOffice);
            tsmiQuiet.Checked = (busylightSound == BusylightSoundClip.Quiet);
            tsmiFunky.Checked = (busylightSound == BusylightSoundClip.Funky);
            tsmiFairytale.Checked = (busylightSound == BusylightSoundClip.Fairytale);
            tsmiKuandoTrain.Checked = (busylightSound == BusylightSoundClip.KuandoTrain);
            tsmiTelephoneNordic.Checked = (busylightSound == BusylightSoundClip.TelephoneNordic);
            tsmiTelephoneOriginal.Checked = (busylightSound == BusylightSoundClip.TelephoneOriginal);
            tsmiTelephonePickMeUp.Checked = (busylightSound == BusylightSoundClip.Telephone);

            // A managed registry value locks all ringtone items.
            tsmiOpenOffice.Enabled = !managed;
            tsmiQuiet.Enabled = !managed;
            tsmiFunky.Enabled = !managed;
            tsmiFairytale.Enabled = !managed;
            tsmiKuandoTrain.Enabled = !managed;
            tsmiTelephoneNordic.Enabled = !managed;
            tsmiTelephoneOriginal.Enabled = !managed;
            tsmiTelephonePickMeUp.Enabled = !managed;
        }

        /// <summary>
        /// Only 100, 75, 50, 25 and 0 tick an item, so any other stored volume leaves all five
        /// unchecked.
        /// </summary>
        private void SetVolumeChecked()
        {
            int workvolume = Registry.GetDwordValue("Volume", default_volume, out bool managed);

            tsmiVol100.Checked = workvolume == 100;
            tsmiVol075.Checked = workvolume == 75;
            tsmiVol050.Checked = workvolume == 50;
            tsmiVol025.Checked = workvolume == 25;
            tsmiVol000.Checked = workvolume == 0;

            tsmiVol100.Enabled = !managed;
            tsmiVol075.Enabled = !managed;
            tsmiVol050.Enabled = !managed;
            tsmiVol025.Enabled = !managed;
            tsmiVol000.Enabled = !managed;


        }
        private void SetIMVolumeChecked()
        {
        }

        /// <summary>
        /// Writes the volume first, then calls SetSoundCheck with playSound.
        /// </summary>
        private void SetVolume(int volume, bool playSound)
        {
            Registry.SetDwordValue("Volume", volume);
            busyLight.SetSoundCheck(playSound);
        }

        /// <summary>
        /// Writes IMVolume, triggers an IM flash, waits 2 seconds on the calling thread, then
        /// resyncs to presence; playSound is not read.
        /// </summary>
        private void SetIMVolume(int volume, bool playSound)
        {
            Registry.SetDwordValue("IMVolume", volume);
            busyLight.NewIM();
            Thread.Sleep(2000);
            SynchronizeLight();
        }


        /// <summary>
        /// Persists the choice as 1 or 0 and refreshes the two on/off items.
        /// </summary>
        private void SetMissedCallNotification(bool activated)
        {
            Registry.SetDwordValue("MissedCallNotification", activated ? 1 : 0);
            SetMCNChecked();
        }

        // Set checked and enabled status
        private void SetMCNChecked()
        {
            // Defaults to 1, so missed-call notification is on when unset; only exactly 1 counts
            // as on.
            int managed_missedcallnotification = Registry.GetDwordValue("MissedCallNotification", 1, out bool managed);
            bool mcn = (managed_missedcallnotification == 1);

            tsmiNotificationOn.Checked = mcn;
            tsmiNotificationOff.Checked = !mcn;

            tsmiNotificationOn.Enabled = !managed;
            tsmiNotificationOff.Enabled = !managed;
        }

        private void tsmiVol100_Click(object sender, EventArgs e)
        {
            SetVolume(100, true);
            SetVolumeChecked();
        }

        private void tsmiVol075_Click(object sender, EventArgs e)
        {
            SetVolume(75, true);
            SetVolumeChecked();
        }

        private void tsmiVol050_Click(object sender, EventArgs e)
        {
            SetVolume(50, true);
            SetVolumeChecked();
        }

        private void tsmiVol025_Click(object sender, EventArgs e)
        {
            SetVolume(25, true);
            SetVolumeChecked();
        }

        private void tsmiVol000_Click(object sender, EventArgs e)
        {
            SetVolume(0, true);
            SetVolumeChecked();
        }

        private void tsmiIMVol100_Click(object sender, EventArgs e)
        {
            SetIMVolume(100, true);
            SetIMVolumeChecked();
        }

        private void tsmiIMVol075_Click(object sender, EventArgs e)
        {
            SetIMVolume(75, true);
            SetIMVolumeChecked();
        }

        private void tsmiIMVol050_Click(object sender, EventArgs e)
        {
            SetIMVolume(50, true);
            SetIMVolumeChecked();
        }

        private void tsmiIMVol025_Click(object sender, EventArgs e)
        {
            SetIMVolume(25, true);
            SetIMVolumeChecked();
        }

        private void tsmiIMVol000_Click(object sender, EventArgs e)
        {
            SetIMVolume(0, true);
            SetIMVolumeChecked();
        }


        /// <summary>
        /// Stores the text key read back by SetBusyOnCallColorChecked; it does not touch the light
        /// itself.
        /// </summary>
        private void SetBusyInCallColor(string busyInCallColor)
        {
            Registry.SetStringValue("BusyInACallColor", busyInCallColor);
        }

        private void SetBusyOnCallColorChecked()
        {
            // Defaults to "Pulse" when unset; the comparison is case-sensitive.
            string BiCColor = Registry.GetStringValue("BusyInACallColor", "Pulse", out bool managed);
            if (BiCColor.Equals("Pulse"))
            {
                this.tsmiBiCPulse.Checked = true;
                this.tsmiBiCRed.Checked = false;
                this.tsmiBiCYellow.Checked = false;
            }
            else if (BiCColor.Equals("Yellow"))
            {
                this.tsmiBiCPulse.Checked = false;
                this.tsmiBiCRed.Checked = false;
                this.tsmiBiCYellow.Checked = true;
            }
            else // Everything else = red
            {
                this.tsmiBiCPulse.Checked = false;
                this.tsmiBiCRed.Checked = true;
                this.tsmiBiCYellow.Checked = false;
            }
            tsmiBiCPulse.Enabled = !managed;
            tsmiBiCRed.Enabled = !managed;
            tsmiBiCYellow.Enabled = !managed;
        }

        /// <summary>
        /// Parameters come in red, blue, green order, unlike the red, green, blue order used when
        /// reading.
        /// </summary>
        private void SetMeetingColor(int red, int blue, int green)
        {
            Registry.SetDwordValue("Meeting", "Red", red);
            Registry.SetDwordValue("Meeting", "Blue", blue);
            Registry.SetDwordValue("Meeting", "Green", green);
        }

        private void SetMeetingColorChecked()
        {
            // Each component is read with its own managed flag; any managed one locks both meeting
            // items.
            int r = Registry.GetDwordValue("Meeting", "Red", default_meeting_red, out bool managed_r);
            int g = Registry.GetDwordValue("Meeting", "Green", default_meeting_green, out bool managed_g);
            int b = Registry.GetDwordValue("Meeting", "Blue", default_meeting_blue, out bool managed_b);

            // Yellow is ticked only on an exact (98, 74, 0) match; any other stored colour ticks
            // red.
            if (((b == default_meeting_blue) && (r == default_meeting_red) && (g == default_meeting_green)))
            {
                tsmiMeetingYellow.Checked = true;
                tsmiMeetingRed.Checked = false;
            }
            else
            {
                tsmiMeetingYellow.Checked = false;
                tsmiMeetingRed.Checked = true;
            }
            if (managed_r || managed_g || managed_b)
            {
                this.tsmiMeetingYellow.Enabled = false;
                this.tsmiMeetingRed.Enabled = false;
            }
            else
            {
                this.tsmiMeetingYellow.Enabled = true;
                this.tsmiMeetingRed.Enabled = true;
            }
        }

        /// <summary>
        /// Stores the choice, sets the three ticks directly without re-reading the registry, and
        /// resyncs so a current busy state shows the new pattern.
        /// </summary>
        private void tsmiBiCPulse_Click(object sender, EventArgs e)
        {
            SetBusyInCallColor("Pulse");
            this.tsmiBiCPulse.Checked = true;
            this.tsmiBiCRed.Checked = false;
            this.tsmiBiCYellow.Checked = false;
            SynchronizeLight();
        }

        private void tsmiBiCRed_Click(object sender, EventArgs e)
        {
            SetBusyInCallColor("Red");
            this.tsmiBiCPulse.Checked = false;
            this.tsmiBiCRed.Checked = true;
            this.tsmiBiCYellow.Checked = false;
            SynchronizeLight();

        }

        private void tsmiBiCYellow_Click(object sender, EventArgs e)
        {
            SetBusyInCallColor("Yellow");
            this.tsmiBiCPulse.Checked = false;
            this.tsmiBiCRed.Checked = false;
            this.tsmiBiCYellow.Checked = true;
            SynchronizeLight();
        }

        /// <summary>
        /// Same red, blue, green parameter order as SetMeetingColor.
        /// </summary>
        private void SetDoNotDisturbColor(int red, int blue, int green)
        {
            Registry.SetDwordValue("DoNotDisturb", "Red", red);
            Registry.SetDwordValue("DoNotDisturb", "Blue", blue);
            Registry.SetDwordValue("DoNotDisturb", "Green", green);
        }

        /// <summary>
        /// Red is ticked only for exactly (100, 0, 0); any other stored colour, including a custom
        /// one, shows as purple.
        /// </summary>
        private void SetDoNotDisturbColorChecked()
        {
            int r = Registry.GetDwordValue("DoNotDisturb", "Red", default_dnd_red, out bool managed_r);
            int g = Registry.GetDwordValue("DoNotDisturb", "Green", default_dnd_green, out bool managed_g);
            int b = Registry.GetDwordValue("DoNotDisturb", "Blue", default_dnd_blue, out bool managed_b);

            if ((b == default_dnd_blue) && (r == default_dnd_red) && (g == default_dnd_green))
            {
                tsmiDnDPurple.Checked = false;
                tsmiDnDRed.Checked = true;
            }
            else
            {
                tsmiDnDPurple.Checked = true;
                tsmiDnDRed.Checked = false;
            }

            if (managed_r || managed_g || managed_b)
            {
                this.tsmiDnDPurple.Enabled = false;
                this.tsmiDnDRed.Enabled = false;
            }
            else
            {
                this.tsmiDnDPurple.Enabled = true;
                this.tsmiDnDRed.Enabled = true;
            }
        }

        private void tsmiDnDPurple_Click(object sender, EventArgs e)
        {
            // Arguments follow the red, blue, green parameter order, so the stored colour is (67,
            // 2, 100) as red, green, blue.
            SetDoNotDisturbColor(purple_red, purple_blue, purple_green);
            this.tsmiDnDRed.Checked = false;
            this.tsmiDnDPurple.Checked = true;
            SynchronizeLight();
        }

        private void tsmiDnDRed_Click(object sender, EventArgs e)
        {
            // Writes (100, 0, 0) back, which SetDoNotDisturbColorChecked recognises as the red
            // choice.
            SetDoNotDisturbColor(default_dnd_red, default_dnd_blue, default_dnd_green);
            this.tsmiDnDRed.Checked = true;
            this.tsmiDnDPurple.Checked = false;

            SynchronizeLight();
        }

        /// <summary>
        /// Resets the device, then resyncs so it shows the current presence again.
        /// </summary>
        private void tsmiResetLight_Click(object sender, EventArgs e)
        {
            this.busyLight.ResetDevice();

            SynchronizeLight();
        }

        private void tsmiAbout_Click(object sender, EventArgs e)
        {
            // Hands the wrapper's inner busylight member to the About dialog, which opens modally.
            frmAboutBox frm = new frmAboutBox(this.busyLight.busylight);
            frm.ShowDialog();
        }

        private void tsmiMeetingYellow_Click(object sender, EventArgs e)
        {
            // Writes the default (98, 74, 0) meeting colour in red, blue, green argument order.
            SetMeetingColor(default_meeting_red, default_meeting_blue, default_meeting_green);
            this.tsmiMeetingYellow.Checked = true;
            this.tsmiMeetingRed.Checked = false;
            SynchronizeLight();

        }

        private void tsmiMeetingRed_Click(object sender, EventArgs e)
        {
            // Stores a red meeting colour of (100, 0, 0).
            SetMeetingColor(default_busy_red, 0, 0);
            this.tsmiMeetingYellow.Checked = false;
            this.tsmiMeetingRed.Checked = true;
            SynchronizeLight();
        }

        private void tsmiNotificationOn_Click(object sender, EventArgs e)
        {
            SetMissedCallNotification(true);
        }

        private void tsmiNotificationOff_Click(object sender, EventArgs e)
        {
            SetMissedCallNotification(false);
        }

        private void tsmiBrightnessHigh_Click(object sender, EventArgs e)
        {
            this.Setbrightness(BusylightBrigthness.High);
        }

        private void tsmiBrightnessNormal_Click(object sender, EventArgs e)
        {
            this.Setbrightness(BusylightBrigthness.Normal);
        }

        private void tsmiBrightnessLow_Click(object sender, EventArgs e)
        {
            this.Setbrightness(BusylightBrigthness.Low);
        }


        /// <summary>
        /// The registry read is only for its managed flag; the ticks come from the wrapper's
        /// selectedBrightness, so they show what the device wrapper is set to.
        /// </summary>
        private void SetBrightnessChecked()
        {
            Registry.GetDwordValue("DefaultBrightness", -1, out bool managed);
            this.tsmiBrightnessHigh.Checked = this.busyLight.selectedBrightness == BusylightBrigthness.High;
            this.tsmiBrightnessNormal.Checked = this.busyLight.selectedBrightness == BusylightBrigthness.Normal;
            this.tsmiBrightnessLow.Checked = this.busyLight.selectedBrightness == BusylightBrigthness.Low;

            this.tsmiBrightnessHigh.Enabled = !managed;
            this.tsmiBrightnessNormal.Enabled = !managed;
            this.tsmiBrightnessLow.Enabled = !managed;
        }

        /// <summary>
        /// Writes DefaultBrightness first, since SetBrightness takes no argument, then refreshes
        /// the ticks and resyncs the light so the new level shows.
        /// </summary>
        private void Setbrightness(BusylightBrigthness brightness)
        {
            Registry.SetDwordValue("DefaultBrightness", (int)brightness);

            this.busyLight.SetBrightness();

            SetBrightnessChecked();
            SynchronizeLight();
        }

        private void tsmiIMFlashAndSound_Click(object sender, EventArgs e)
        {
            SetIMAlert(true, true);
            SetIMChecked();
        }

        private void tsmiIMFlash_Click(object sender, EventArgs e)
        {
            SetIMAlert(true, false);
            SetIMChecked();
        }

        private void tsmiIMOff_Click(object sender, EventArgs e)
        {
            SetIMAlert(false, false);
            SetIMChecked();
        }

        /// <summary>
        /// Stores both flags as 1 or 0; SetIMChecked is called here and again by each click
        /// handler.
        /// </summary>
        private void SetIMAlert(bool activated, bool playSound)
        {
            Registry.SetDwordValue("IMAlert", activated ? 1 : 0);
            Registry.SetDwordValue("IMAlertWithSound", playSound ? 1 : 0);
            SetIMChecked();
        }

        /// <summary>
        /// IMAlert (default 1) picks between off and on; when on, IMAlertWithSound (default 1)
        /// picks flash-and-sound over flash. Only IMAlert's managed flag decides whether the three
        /// items are enabled.
        /// </summary>
        private void SetIMChecked()
        {
            bool managed = false;
            bool imv = (Registry.GetDwordValue("IMAlert", 1, out managed) == 1);

            bool snd_managed = false;
            bool snd = (Registry.GetDwordValue("IMAlertWithSound", 1, out snd_managed) == 1);

            if (imv)
            {
                tsmiIMFlashAndSound.Checked = snd;
                tsmiIMFlash.Checked = !snd;
                tsmiIMOff.Checked = false;
            }
            else
            {
                tsmiIMFlashAndSound.Checked = false;
                tsmiIMFlash.Checked = false;
                tsmiIMOff.Checked = true;
            }
            tsmiIMFlashAndSound.Enabled = !managed;
            tsmiIMFlash.Enabled = !managed;
            tsmiIMOff.Enabled = !managed;
        }
    }
}
