/*
 * Runs a tray form that drives a status light from presence reports and call, chat and SMS events.
 * Presence comes from IMClientClient, or from guiClient when Registry.UseIconInfo is set, and each
 * path ends in one of the SetBusyLight overloads, which turn a state into a call on busyLight.
 * Call and message events switch the light to ringing or notification patterns. Afterwards, two
 * System.Timers timers and a global mouse-move hook post SynchronizeLight to the UI thread through
 * syncContext so the light returns to the current presence. IsTelephonyState holds back ordinary
 * presence updates while a call is ringing or active. Menu clicks write preferences to the
 * registry, and the Set*Checked methods read them back to set ticks and disable items whose values
 * are locked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using System.Windows;
using System.Reflection;
using Microsoft.Win32;
using BusylightSDK;
using System.Runtime.InteropServices;
using Zentadex.GlobalHook;
using OfficeIMLib;
using System.Diagnostics;
using Zentadex;
using frmTeamsSettings = Zentadex.frmWebexConfig;

namespace Zentadex
{
    public partial class frmBusylightMain : Form
    {
        /// <summary>
        /// The flag is stored in the static BusyLight.MissedSignalling, so every form shares it.
        /// Setting it true also hooks global mouse movement, so the next mouse move ends the
        /// notification. Setting it false removes the hook handler.
        /// </summary>
        bool MissedSignalling { 
            get { 
                return BusyLight.MissedSignalling;
            }
            set
            {
                BusyLight.MissedSignalling = value;
                if (value)
                {
                    // A non-zero DisableMouseHook value, or a failed hook, writes
                    // MissedCallNotification = 0 through SetMissedCallNotification. Later calls to
                    // Busylight_IM then no longer turn signalling on. The flag set above stays
                    // true in both cases.
                    if (Registry.GetDwordValue("DisableMouseHook", 0) == 0)
                    { 
                        // Removed first, so the handler is subscribed once however often this is set.
                        HookManager.MouseMove -= new MouseEventHandler(HookManager_MouseMove);
                        HookManager.MouseMove += new MouseEventHandler(HookManager_MouseMove);
                        // MouseMoveOK is checked only after subscribing, because the subscription
                        // is what installs the hook.
                        if (!HookManager.MouseMoveOK)
                        {
                            Logger.WriteLine("Disabling Missed Call Information due to problems registering MouseMove.");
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
                    // Removing a handler that was never added is allowed for a normal C# event.
                    // The try block covers whatever the HookManager event accessor itself may
                    // throw.
                    try
                    {
                        HookManager.MouseMove -= new MouseEventHandler(HookManager_MouseMove);
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLine("Exception on unsubscribing Mouse Events: " + e);
                    }
                }
        } }


        /// <summary>
        /// Works like MissedSignalling, with two differences: the flag lives only in this form, and
        /// the DisableMouseHook setting is not consulted. If the hook fails, the flag stays true
        /// and the failure is only logged. Both properties subscribe and unsubscribe the same
        /// HookManager_MouseMove handler.
        /// </summary>
        bool TextSignalling
        {
            get
            {
                return _textSignalling;
            }
            set
            {
                _textSignalling = value;
                if (value)
                {
                    HookManager.MouseMove -= new MouseEventHandler(HookManager_MouseMove);
                    HookManager.MouseMove += new MouseEventHandler(HookManager_MouseMove);
                    if (!HookManager.MouseMoveOK)
                    {
                        Logger.WriteLine("Disabling Text Information due to problems registering MouseMove.");
                    }
                }
                else
                {
                    try
                    {
                        HookManager.MouseMove -= new MouseEventHandler(HookManager_MouseMove);
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLine("Exception on unsubscribing Mouse Events: " + e);
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the device and raises BusyLightChanged. Every light change in this form goes
        /// through it.
        /// </summary>
        BusyLight busyLight;
        /// <summary>
        /// Default do-not-disturb colour written to the registry. SetDoNotDisturbColorChecked
        /// treats only this exact triple as the "red" choice.
        /// </summary>
        const int default_dnd_red = 100;
        const int default_dnd_green = 0;
        const int default_dnd_blue = 0;

        /// <summary>
        /// Alternative do-not-disturb colour written by tsmiDnDPurple_Click.
        /// </summary>
        const int purple_red = 67;
        const int purple_green = 2;
        const int purple_blue = 100;

        const int default_busy_red = 100;
        const int default_meeting_red = 98;
        const int default_meeting_green = 74;
        const int default_meeting_blue = 0;
        /// <summary>
        /// Registry default for Volume. It matches the tsmiVol075 item, so an unset value shows
        /// that item as ticked.
        /// </summary>
        const int default_volume = 75;

        /// <summary>
        /// Most recently constructed form. HookManager_MouseMove is static and reaches the form's
        /// state through this field.
        /// </summary>
        static frmBusylightMain me;
        /// <summary>
        /// Context captured in the constructor. Timer, hook and device callbacks Post
        /// SynchronizeLight through it so the work runs on the UI thread.
        /// </summary>
        static System.Threading.SynchronizationContext syncContext;

        /// <summary>
        /// True from ringing or an accepted call until the call ends or a telephony sync runs.
        /// While it is true, SetBusyLight ignores presence updates that are not telephony events.
        /// </summary>
        bool IsTelephonyState = false;

        /// <summary>
        /// Ends the IM flash. Busylight_IM restarts it, and its Elapsed handler stops it, so it
        /// fires once per IM burst.
        /// </summary>
        System.Timers.Timer tmrStopIM = new System.Timers.Timer();
        /// <summary>
        /// Created only when Registry.UseIconInfo is false. Every use is guarded by the same check,
        /// and FormClosing checks it for null.
        /// </summary>
        OfficeIMClient IMClientClient = null;

        /// <summary>
        /// Always created, but its events are subscribed and it is started only in InitIMClient,
        /// after the configuration check passes.
        /// </summary>
        kuandoGUIClient guiClient = new kuandoGUIClient();
        /// <summary>
        /// One-shot 6 s delay after a call stops ringing, before the light is synchronised back to
        /// presence.
        /// </summary>
        private System.Timers.Timer endringingTimer = null;

        private bool _textSignalling = false;
        /// <summary>
        /// Set from the constructor argument. The Load handler uses it to decide between hiding the
        /// form and showing it normally.
        /// </summary>
        private bool _visible = false;

        /// <summary>
        /// Builds the device wrapper and the menus and hooks system events. The IM clients are
        /// started later, in the Load handler, so nothing reports presence before the configuration
        /// check.
        /// </summary>
        public frmBusylightMain(bool visible)
        {
            _visible = visible;
            InitializeComponent();

            me = this;

            Logger.WriteLine("frmBusylightMain Initialization started.");
            Logger.WriteLine("Busylight: Running on " + Registry.WindowsVersion());

            // In icon mode there is no IMClientClient, and presence comes only from guiClient.
            if (!Registry.UseIconInfo)
            {
                IMClientClient = new OfficeIMClient("Teams");
            }
            // The device must exist before SetMenus, which reads BusyLightExists and the current
            // brightness.
            busyLight = new BusyLight(this);
            busyLight.BusyLightChanged += busyLight_BusyLightChanged;
            SetMenus();

            SystemEvents.SessionSwitch += new Microsoft.Win32.SessionSwitchEventHandler(SystemEvents_SessionSwitch);
            SystemEvents.PowerModeChanged += new Microsoft.Win32.PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);

            // Captured after InitializeComponent has created controls on this thread, so posted
            // delegates run on this UI thread.
            syncContext = AsyncOperationManager.SynchronizationContext;

            tmrStopIM.Elapsed += tmrStopIM_Elapsed;
            // AutoReset is left at its default of true. The Elapsed handler stops the timer so
            // that it fires only once.
            tmrStopIM.Interval = 5000;

            endringingTimer = new System.Timers.Timer(6000);
            endringingTimer.Elapsed += EndringingTimer_Elapsed;
            // AutoReset false makes each Start fire exactly once, 6 s later, unless a presence
            // change stops it first.
            endringingTimer.AutoReset = false;

        }

        /// <summary>
        /// Can arrive off the UI thread. SetMenus marshals itself, and the sync is posted with
        /// telephonyevent true. That clears IsTelephonyState and repaints the light even during a
        /// call.
        /// </summary>
        void busyLight_BusyLightChanged(object sender, EventArgs e)
        {
            SetMenus();
            Logger.WriteLine("BusyLightChanged: synchronizing Busylight");
            syncContext.Post(delegate (object x) { this.SynchronizeLight(true); }, null);
        }

        /// <summary>
        /// Runs at construction and whenever the device changes. It shows or hides the sound and
        /// colour menus by device presence and re-reads every setting from the registry into the
        /// menu ticks.
        /// </summary>
        void SetMenus()
        {
            // Invoke blocks the calling thread until the recursive call has run on the UI thread.
            // The method then returns, so the body below runs only once, on the right thread.
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate {
                    SetMenus();
                });

                return;
            }
            Logger.WriteLine("Busylight SetMenus called");

            // With no device attached, only the sound, colour and reset items are hidden. The
            // notification items keep their previous visibility.
            if (busyLight.BusyLightExists)
            {
                cmsMenu.Items["tsmiSound"].Visible = true;
                cmsMenu.Items["tsmiColours"].Visible = true;

                tsmiBusyInACall.Visible = true;
                tsmiMeeting.Visible = true;

                tsmiResetLight.Visible = true;

                // The sound menu is hidden on devices that report no sound support, even though it
                // was made visible just above.
                if (busyLight.IsSoundSupported)
                {
                    cmsMenu.Items["tsmiSound"].Visible = true;
                }
                else
                {
                    cmsMenu.Items["tsmiSound"].Visible = false;
                }

                cmsMenu.Items["tsmiNotifications"].Visible = true;
                tsmiMissedCall.Visible = false;   // Irrelevant in Teams MSI

                // The label comes from the localizer rather than the resource file, so it follows
                // that lookup's language.
                tsmiIMAlert.Text = TeamsLocalizer.GetLocalizedkuandoPresenceString(TeamsPresenceStates.new_activity);

                SetDoNotDisturbColorChecked();
                SetBrightnessChecked();
                SetMeetingColorChecked();
                SetBusyOnCallColorChecked();
                SetSoundChecked();
                SetVolumeChecked();
                SetMCNChecked();            // Irrelevant on Teams, but set anyway
                SetIMChecked();
                
                SetCallQueueAlertChecked();     
            }
            else
            {
                // These items are looked up by name in the menu's top-level Items. That lookup
                // works because the designer sets Name to the same strings.
                cmsMenu.Items["tsmiSound"].Visible = false;
                cmsMenu.Items["tsmiColours"].Visible = false;

                tsmiResetLight.Visible = false;
            }
        }

        /// <summary>
        /// Marshalled with Invoke because SystemEvents may raise this on another thread. Suspend
        /// turns the light off. Resume posts a plain sync, which a call in progress
        /// (IsTelephonyState) still holds back.
        /// </summary>
        void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate {
                    SystemEvents_PowerModeChanged(sender, e);

                });

                return;
            }

            Logger.WriteLine("SystemEvents_PowerModeChanged called. New mode: " + e.Mode.ToString());

            if (e.Mode == PowerModes.Suspend)
            {
                busyLight.Off();
            }
            else if (e.Mode == PowerModes.Resume)
            {
                // Posted rather than called directly, so the sync runs after the current message
                // finishes.
                syncContext.Post(delegate (object x) { this.SynchronizeLight(); }, null);
            }
        }

        /// <summary>
        /// Not marshalled, so busyLight.Away runs on the thread that raised the event. Unlock posts
        /// a sync to the UI thread.
        /// </summary>
        void SystemEvents_SessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            Logger.WriteLine("SystemEvents_SessionSwitch called. Reason: " + e.Reason.ToString());

            if (e.Reason == SessionSwitchReason.SessionLock)
            {             
                // AwayOnLockedScreen defaults to 1, so the light goes to away on lock unless the
                // value is set to 0 or less.
                int AwayOnLockedScreen = Registry.GetDwordValue("AwayOnLockedScreen", 1);

                if (AwayOnLockedScreen > 0)
                {
                    busyLight.Away();
                }

            }

            else if (e.Reason == SessionSwitchReason.SessionUnlock)
            {
                syncContext.Post(delegate (object x) { this.SynchronizeLight(); }, null);
            }
        }


        /// <summary>
        /// Runs on a thread-pool thread, because the timer has no SynchronizingObject. The device
        /// calls happen here, and only the presence sync is posted.
        /// </summary>
        void tmrStopIM_Elapsed(object sender, ElapsedEventArgs e)
        {
            Logger.WriteLine("tmrStopIM_Elapsed called: ");

            // Stopped first so that the auto-resetting timer does not fire again every 5 s.
            tmrStopIM.Stop();
            busyLight.StopIM();
            // Post to UI Thread
            syncContext.Post(delegate (object x) { this.SynchronizeLight(); }, null);
        }

        /// <summary>
        /// When CheckTeamsConfig fails, the settings dialog is shown modally and the main form
        /// closes. In that case InitIMClient never runs and no presence source is started.
        /// </summary>
        private void frmBusylightMain_Load(object sender, EventArgs e)
        {

            if (!CheckTeamsConfig())
            {
                frmTeamsSettings frmSettings = new frmTeamsSettings();
                frmSettings.ShowDialog();
                Close();
                return; // the form is disposed now
            }
            else
            {
                InitIMClient();
            }

            // The designer starts the form minimised and hidden from the taskbar. This chooses
            // between staying a tray-only app and appearing as a normal window.
            if (!_visible)
            {
                this.Hide();
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
                this.Show();
            }

            Logger.WriteLine("frmBusylightMain_Load ended.");
        }


        /// <summary>
        /// Static because HookManager is static. Each mouse move is checked against both flags, and
        /// each flag that is set is cleared and triggers its own posted resync, so the first move
        /// after an IM or SMS ends that signal.
        /// </summary>
        static void HookManager_MouseMove(object sender, MouseEventArgs e)
        {

            // This runs on the hook's thread, and the resync is posted to the UI thread through
            // syncContext.
            if (me.MissedSignalling)
            {
                // Setting the property to false also unsubscribes this handler, which either flag
                // subscribes once.
                me.MissedSignalling = false;
                me.busyLight.StopNotification();

                Logger.WriteLine("HookManager_MouseMove: Synchronizing Busylight");
                // Post to UI Thread
                syncContext.Post(delegate (object x) { me.SynchronizeLight(); }, null);
            }
            // Also runs when MissedSignalling was just cleared, because each flag is checked
            // separately.
            if (me.TextSignalling)
            {
                me.TextSignalling = false;
                Logger.WriteLine("HookManager_TextMouseMove: Synchronizing Busylight");
                // Post to UI Thread
                syncContext.Post(delegate (object x) { me.SynchronizeLight(); }, null);
            }
        }

        /// <summary>
        /// Icon mode and the IgnoreTeamsConfigIssue override both skip the check. Otherwise the
        /// result depends on OfficeIMClient.DefaultIMApp equalling the expected app name exactly; a
        /// different case or a null value fails.
        /// </summary>
        bool CheckTeamsConfig()
        {
            if (Registry.UseIconInfo)
            {
                return true;
            }
            if (Registry.IgnoreTeamsConfigIssue)
            {
                return true;
            }

            return OfficeIMClient.DefaultIMApp == "Teams";
        }

        /// <summary>
        /// Handlers are attached before Start on both clients. The kuandoGUIClient events are
        /// static, so they are subscribed on the type, while guiClient is the instance that is
        /// started.
        /// </summary>
        void InitIMClient()
        {
            if (!Registry.UseIconInfo)
            {
                // OnPresenceChanged is a static event of OfficeIMClient, and IMClientClient is the
                // instance started.
                OfficeIMClient.OnPresenceChanged += new Action<int, string>(IMClientClient_OnPresenceChange);
                IMClientClient.Start();
            }

            kuandoGUIClient.OnPresenceChanged += new Action<TeamsPresenceStates>(GUIClient_OnPresenceChanged);
            kuandoGUIClient.OnIncomingCall += new Action<bool>(kuandoGUIClient_OnIncomingCall);
            kuandoGUIClient.OnIncomingCallQueueCall += new Action<bool>(KuandoGUIClient_OnIncomingCallQueueCall);
            kuandoGUIClient.OnIncomingChat += new Action<bool>(GUIClient_OnIncomingChat);
            kuandoGUIClient.OnIncomingSMS += new Action<bool>(KuandoGUIClient_OnIncomingSMS);
            // guiClient is started in both modes, so call, chat and SMS events come from it even
            // when presence comes from IMClientClient.
            guiClient.Start();


        }


        /// <summary>
        /// Only a true value acts. A false value is logged and otherwise ignored, and any active
        /// TextSignalling stays until the next mouse move.
        /// </summary>
        private void KuandoGUIClient_OnIncomingSMS(bool obj)
        {
            Logger.WriteLine("GUIClient_OnIncomingSMS: Status: (" + obj.ToString() + ")");

            if (obj)
            {
                Busylight_SMSCommand();
            }
            else
            {
            }
        }

        /// <summary>
        /// True starts the IM flash and timer. False stops the IM directly without resyncing the
        /// light.
        /// </summary>
        private void GUIClient_OnIncomingChat(bool obj)
        {
            Logger.WriteLine("GUIClient_OnIncomingChat: Status: (" + obj.ToString() + ")");

            if (obj)
            {
                Busylight_IM();
            }
            else
            {
                busyLight.StopIM();
            }
        }


        /// <summary>
        /// True rings the light. False clears IsTelephonyState at once, silences the sound, and
        /// arms endringingTimer. If no presence change arrives within 6 s, the timer stops ringing
        /// and resyncs.
        /// </summary>
        private void kuandoGUIClient_OnIncomingCall(bool obj)
        {
            Logger.WriteLine("kuandoGUIClient_OnIncomingCall: Status: (" + obj.ToString() + ")");

            if (obj)
            {
                Busylight_Notified();
            }
            else
            {
                // Cleared here rather than in the timer, so a presence update that arrives before
                // the timer fires is applied.
                IsTelephonyState = false;
                busyLight.SilentRinging();   // Used to stop Ringing Sound
                endringingTimer.Start();    // Starts a timer to allow the state to wind down in Teams
                // After timer expires, synchronizing will make busylight match Teams Icon.
            }

        }

        /// <summary>
        /// Same flow as kuandoGUIClient_OnIncomingCall, but only when CallQueueAlert is exactly 1
        /// (default 0). A value of 2, for example, leaves queue calls ignored.
        /// </summary>
        private void KuandoGUIClient_OnIncomingCallQueueCall(bool obj)
        {
            Logger.WriteLine("KuandoGUIClient_OnIncomingCallQueueCall: Status: (" + obj.ToString() + ")");
            bool locked;
            bool CallQueueAlert = Registry.GetDwordValue("CallQueueAlert", 0, out locked) == 1;

            if (CallQueueAlert)
            {
                if (obj)
                {
                    Busylight_Notified();
                }
                else
                {
                    IsTelephonyState = false;
                    busyLight.SilentRinging();   // Used to stop Ringing Sound
                    endringingTimer.Start();    // Starts a timer to allow the state to wind down in Teams
                                                // After timer expires, synchronizing will make busylight match Teams Icon.
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. The posted sync passes false, which is not held back
        /// because IsTelephonyState was cleared when ringing ended.
        /// </summary>
        private void EndringingTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Logger.WriteLine("EndringingTimer_Elapsed.");

            endringingTimer.Stop();
            busyLight.StopRinging();
                // Post to UI Thread
            syncContext.Post(delegate (object x) { this.SynchronizeLight(false); }, null);
        }



        /// <summary>
        /// Only acts in icon mode. Any presence report cancels the pending end-of-ringing timer and
        /// stops ringing before the new state is shown.
        /// </summary>
        private void GUIClient_OnPresenceChanged(TeamsPresenceStates obj)
        {
            Logger.WriteLine("GUIClient_OnPresenceChange: new Presence (" + obj.ToString() + ")");
            if (Registry.UseIconInfo)
            {
                endringingTimer.Stop();
                busyLight.StopRinging();
                SetBusyLight(obj);
            }
        }


        /// <summary>
        /// Only acts when not in icon mode. Passing telephonyEvent true means IsTelephonyState
        /// never holds this update back, so a presence change during a call is always shown.
        /// </summary>
        private void IMClientClient_OnPresenceChange(int presence, string activity)
        {

            Logger.WriteLine("IMClientClient_OnPresenceChange: new Presence (" + presence.ToString() + "): " + activity);
            if (!Registry.UseIconInfo)   // Don't process if we are using GUI information.
            {
                endringingTimer.Stop();
                busyLight.StopRinging();
                // Last parameter is used to separate telephony event signals from other event signals
                SetBusyLight(presence, false, false, activity, true);

            }
        }


        /// <summary>
        /// Pulls the current presence and repaints the light. With telephonyevent false, the update
        /// is dropped while IsTelephonyState is set. With true, it is applied and then clears
        /// IsTelephonyState. In icon mode the argument has no effect.
        /// </summary>
        void SynchronizeLight(bool telephonyevent)
        {
            if (!Registry.UseIconInfo)
            {
                try
                {
                    // Returns the presence id and activity string, in the same form
                    // OnPresenceChanged delivers.
                    var result = IMClientClient.GetCurrentPresenceStatus();

                    // Last parameter is used to separate telephony event signals from other event signals
                    SetBusyLight(result.Item1, false, false, result.Item2, telephonyevent);
                    //Reset the telephony event
                    if (telephonyevent)
                    {
                        // Cleared after SetBusyLight, whose InvokeRequired branch blocks until the
                        // update has run, so the light is repainted before the gate opens.
                        IsTelephonyState = false;
                    }


                }
                catch (Exception e)
                {
                    // Failures are only logged. The light keeps its previous state.
                    Logger.WriteLine(": SynchronizeLight: Exception: " + e);
                }
            }

            else
            {
                // A null result leaves the light as it was.
                var result = guiClient.GetPresenceState();

                if (result != null)
                {
                    SetBusyLight(result.Value);

                }

            }
        }

        /// <summary>
        /// Non-telephony sync, used by menu actions, timers, the hook and power and session events.
        /// It is dropped while a call holds IsTelephonyState.
        /// </summary>
        void SynchronizeLight()
        {
            SynchronizeLight(false);
        }

        /// <summary>
        /// Teams_SMS_Enabled defaults to 0, so SMS signalling is off unless the value is positive.
        /// TextSignalling is set before the SMS pattern starts, so the hook is installed and the
        /// next mouse move resyncs the light.
        /// </summary>
        void Busylight_SMSCommand()
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate {
                    Busylight_SMSCommand();
                });

                return;
            }

            bool enabled = Registry.GetDwordValue("Teams_SMS_Enabled", 0) > 0;

            if (enabled)
            {
                TextSignalling = true;
                busyLight.SMSTextMessage();

            }

        }

        /// <summary>
        /// Runs the same path as an incoming SMS, including the Teams_SMS_Enabled check.
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            Busylight_SMSCommand();
        }

        /// <summary>
        /// NewIM and the 5 s timer run for every IM, even when IMAlert is off. The IMAlert setting
        /// (default on) only decides whether missed-notification signalling starts. Both IMAlert
        /// and MissedCallNotification must equal 1.
        /// </summary>
        void Busylight_IM()
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate {
                    Busylight_IM();
                });

                return;
            }

            bool IMAlert = Registry.GetDwordValue("IMAlert", 1 /*defaulton*/) == 1;
            if (IMAlert && Registry.GetDwordValue("MissedCallNotification", 1) == 1)
            {
                Logger.WriteLine("Busylight_IM called, MissedCallNotification enabled.");
                MissedSignalling = true;
                busyLight.StartNotification();
            }
            // Stop then Start restarts the 5 s window, so a second IM 3 s after the first ends the
            // flash 5 s after the second.
            tmrStopIM.Stop();

            busyLight.NewIM();

            tmrStopIM.Start();
            Logger.WriteLine("Busylight_IM called, IM timer started.");
        }

        /// <summary>
        /// Marshalled to the UI thread. Setting IsTelephonyState before ringing ensures that
        /// presence updates posted in the meantime cannot overwrite the ringing pattern.
        /// </summary>
        void Busylight_Notified()
        {

            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate {
                    Busylight_Notified();
                });
                return;
            }

            Logger.WriteLine("Notified -> Set BL to Ringing");
            IsTelephonyState = true;
            busyLight.Ringing();

        }

        /// <summary>
        /// Sets the same telephony gate as ringing, then shows the in-call pattern.
        /// </summary>
        void Busylight_InACall()
        {

            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate {
                    Busylight_InACall();
                });
                return;
            }
            Logger.WriteLine("Call accepted -> Set BL to In-A-Call");
            IsTelephonyState = true;
            busyLight.BusyInCallSequence();

        }

        /// <summary>
        /// Releases the device first and then stops the presence clients. IMClientClient is null in
        /// icon mode, so it is checked.
        /// </summary>
        private void frmBusylightMain_FormClosing(object sender, FormClosingEventArgs e)
        {
             busyLight.Logout();

            if (IMClientClient != null)
            {
                IMClientClient.Stop();
            }
            guiClient.Stop();
            niMain.Dispose(); // Mono's NotifyIcon(components) is not in components, so the designer's Dispose misses it
        }

        /// <summary>
        /// Closing runs FormClosing, which releases the device and stops the clients. btnClose only
        /// hides the form.
        /// </summary>
        private void tsmiExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A left click opens the same context menu a right click does, by calling NotifyIcon's
        /// non-public ShowContextMenu through reflection.
        /// </summary>
        private void niMain_Click(object sender, EventArgs e)
        {

            //show contextMenu   
            if ((e as MouseEventArgs)?.Button == MouseButtons.Left) // Mono delivers plain EventArgs
            {
                //Thanks to reflection we can now act as if there had been a right click :)
                MethodInfo mi = typeof(NotifyIcon).GetMethod("ShowContextMenu",
                    BindingFlags.Instance | BindingFlags.NonPublic);
                mi.Invoke(niMain, null);
            }
        }

        /// <summary>
        /// Hides rather than closes, so the tray icon, timers and event handlers stay active.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// Maps guiClient states to device calls. This overload does not consult IsTelephonyState.
        /// The call and meeting states are tested first, and states the switch does not list leave
        /// the light unchanged.
        /// </summary>
        void SetBusyLight(TeamsPresenceStates obj)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate {
                    SetBusyLight(obj);
                });

                return;
            }


            if (obj == TeamsPresenceStates.on_the_phone)
            {
                busyLight.BusyInCallSequence();
            }
            else if (obj == TeamsPresenceStates.in_a_meeting)
            {
                busyLight.In_A_Meeting();
            }
            else

            {
                Logger.WriteLine("Setbusylight called [" + obj + "]");

                // Several states share one light. For example, idle and be_right_back show as
                // away, and presenting and focusing show as do-not-disturb.
                switch (obj)
                {
                    case TeamsPresenceStates.available: 
                        busyLight.Free();
                        break;
                    case TeamsPresenceStates.away: 
                    case TeamsPresenceStates.idle: 
                    case TeamsPresenceStates.be_right_back:
                        busyLight.Away();
                        break;
                    case TeamsPresenceStates.busy:
                        busyLight.Busy();
                        break;
                    case TeamsPresenceStates.do_not_disturb: 
                    case TeamsPresenceStates.presenting: 
                    case TeamsPresenceStates.focusing:
                        
                        busyLight.doNotDisturb();
                        break;
                    case TeamsPresenceStates.offline:
                        busyLight.Off();
                        break;

                }
            }
        }


        /// <summary>
        /// Maps an IMClientClient presence id and activity string to a device call. ringingPresence
        /// and in_a_call are only passed through on re-entry. Example: presence 6500 with activity
        /// "in-a-meeting" shows the meeting pattern, not red, because the activity strings are
        /// tested first.
        /// </summary>
        void SetBusyLight(int presenceid, bool ringingPresence, bool in_a_call, string activity, bool telephonyEvent)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate {
                    SetBusyLight(presenceid, ringingPresence, in_a_call, activity, telephonyEvent);
                });

                return;
            }

            // A non-telephony update while a call is ringing or active returns here without
            // touching the light.
            if (!telephonyEvent)
            {
                if (IsTelephonyState)
                {
                    //Ignore this signal, a call is ongoing.
                    return;
                }


            }

            if (activity == "on-the-phone")
            {
                busyLight.BusyInCallSequence();
            }
            else if (activity == "in-a-meeting")
            {
                busyLight.In_A_Meeting();
            }
            else
            {

                // The id is decoded only when neither activity string matched. Every id yields one
                // of the five switch labels, so one case always runs.
                string item = DecodePresence(presenceid);

                Logger.WriteLine("Setbusylight called [" + item + "]");

                switch (item)
                {
                    case "Green":
                        busyLight.Free();
                        break;
                    case "Yellow":
                        busyLight.Away();
                        break;
                    case "Red":
                        busyLight.Busy();
                        break;
                    case "DND":
                        busyLight.doNotDisturb();
                        break;
                    case "Off":
                        busyLight.Off();
                        break;

                }
            }


        }

        /// <summary>
        /// Maps an id to a label by range: 0–5999 Green, 6000–8999 Red, 9000–11999 DND, 12000–17999
        /// Yellow, anything else Off. For example, 7000 gives Red, while 18000 and -1 give Off. The
        /// ranges do not overlap, so the order of the tests does not matter.
        /// </summary>
        string DecodePresence(int item)
        {
            string response = "Off";

            if ((0 <= item) && (item <= 5999))
                response = "Green";
            else if ((12000 <= item) && (item <= 17999))
                response = "Yellow";
            else if ((6000 <= item) && (item <= 8999))
                response = "Red";
            else if ((9000 <= item) && (item <= 11999))
                response = "DND";

            return response;
        }


        /// <summary>
        /// Each ringtone item stores its clip and then refreshes all eight ticks, so exactly one
        /// clip appears selected.
        /// </summary>
        private void tsmiOpenOffice_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.OfficeIM, true);
            this.SetSoundChecked();
        }

        private void tsmiQuiet_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.Quiet, true);
            this.SetSoundChecked();
        }

        private void tsmiFunky_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.Funky, true);
            this.SetSoundChecked();
        }

        private void tsmiFairytale_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.FairyTale, true);
            this.SetSoundChecked();
        }

        private void tsmiKuandoTrain_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.kuandoTrain, true);
            this.SetSoundChecked();
        }

        private void tsmiTelephoneNordic_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.TelephoneNordic, true);
            this.SetSoundChecked();
        }

        private void tsmiTelephoneOriginal_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.TelephoneOriginal, true);
            this.SetSoundChecked();
        }

        private void tsmiTelephonePickMeUp_Click(object sender, EventArgs e)
        {
            SetSound(Busylight.BusylightSoundClip.TelephonePickMeUp, true);
            this.SetSoundChecked();
        }

        /// <summary>
        /// The clip's enum value is written to SoundClip before the device is asked to check the
        /// sound, so the device step sees the new choice.
        /// </summary>
        void SetSound(Busylight.BusylightSoundClip sound, bool playSound)
        {
            Registry.SetDwordValue("SoundClip", (int)sound);
            this.busyLight.SetSoundCheck(playSound);
        }

        /// <summary>
        /// Reads SoundClip (default 1) and ticks the item whose enum value matches. A stored number
        /// that matches no listed clip leaves every item unticked. The lock state of the registry
        /// value enables or disables all eight items.
        /// </summary>
        void SetSoundChecked()
        {
            int soundClip;
            bool locked;

            soundClip = Registry.GetDwordValue("SoundClip", 1, out locked);

            Busylight.BusylightSoundClip soundToCheck = (Busylight.BusylightSoundClip)soundClip;

            this.tsmiOpenOffice.Checked = soundToCheck == Busylight.BusylightSoundClip.OfficeIM;
            this.tsmiQuiet.Checked = soundToCheck == Busylight.BusylightSoundClip.Quiet;
            this.tsmiFunky.Checked = soundToCheck == Busylight.BusylightSoundClip.Funky;
            this.tsmiFairytale.Checked = soundToCheck == Busylight.BusylightSoundClip.FairyTale;
            this.tsmiKuandoTrain.Checked = soundToCheck == Busylight.BusylightSoundClip.kuandoTrain;
            this.tsmiTelephoneNordic.Checked = soundToCheck == Busylight.BusylightSoundClip.TelephoneNordic;
            this.tsmiTelephoneOriginal.Checked = soundToCheck == Busylight.BusylightSoundClip.TelephoneOriginal;
            this.tsmiTelephonePickMeUp.Checked = soundToCheck == Busylight.BusylightSoundClip.TelephonePickMeUp;

            // "Locked" comes from the registry helper. A locked value keeps its items visible but
            // makes them unclickable.
            this.tsmiOpenOffice.Enabled = !locked;
            this.tsmiQuiet.Enabled = !locked;
            this.tsmiFunky.Enabled = !locked;
            this.tsmiFairytale.Enabled = !locked;
            this.tsmiKuandoTrain.Enabled = !locked;
            this.tsmiTelephoneNordic.Enabled = !locked;
            this.tsmiTelephoneOriginal.Enabled = !locked;
            this.tsmiTelephonePickMeUp.Enabled = !locked;

        }

        /// <summary>
        /// Only the exact values 0, 25, 50, 75 and 100 get a tick. For example, a stored 60 leaves
        /// all five unticked.
        /// </summary>
        void SetVolumeChecked()
        {
            int volume;
            bool locked;

            volume = Registry.GetDwordValue("Volume", default_volume, out locked);

            this.tsmiVol100.Checked = volume == 100;
            this.tsmiVol075.Checked = volume == 75;
            this.tsmiVol050.Checked = volume == 50;
            this.tsmiVol025.Checked = volume == 25;
            this.tsmiVol000.Checked = volume == 0;

            this.tsmiVol100.Enabled = !locked;
            this.tsmiVol075.Enabled = !locked;
            this.tsmiVol050.Enabled = !locked;
            this.tsmiVol025.Enabled = !locked;
            this.tsmiVol000.Enabled = !locked;

        }

        void SetIMVolumeChecked()
        {
        }

        /// <summary>
        /// Stores the volume, then passes playSound to the device's sound check so the change can
        /// be heard.
        /// </summary>
        void SetVolume(int volume, bool playSound)
        {
            Registry.SetDwordValue("Volume", volume);
            this.busyLight.SetSoundCheck(playSound);
        }

        /// <summary>
        /// Stores IMVolume and shows a new-IM signal. It then blocks the calling thread, which is
        /// the UI thread for menu clicks, for 2 s before resyncing the light. playSound is not
        /// used.
        /// </summary>
        void SetIMVolume(int volume, bool playSound)
        {
            Registry.SetDwordValue("IMVolume", volume);
            this.busyLight.NewIM();
            System.Threading.Thread.Sleep(2000);
            this.SynchronizeLight();
        }

        /// <summary>
        /// Writes 1 or 0 and refreshes the On and Off ticks. It is also called from the
        /// MissedSignalling setter when the mouse hook cannot be used.
        /// </summary>
        void SetMissedCallNotification(bool activated)
        {
            Registry.SetDwordValue("MissedCallNotification", activated ? 1 : 0);

            SetMCNChecked();
        }

        /// <summary>
        /// Any stored value other than 1 shows as Off. For example, 2 ticks Off, not On.
        /// </summary>
        void SetMCNChecked()
        {
            bool activated;
            bool locked;
            activated = Registry.GetDwordValue("MissedCallNotification", 1, out locked) == 1;

            this.tsmiNotificationOn.Checked = activated;
            this.tsmiNotificationOff.Checked = !activated;

            this.tsmiNotificationOn.Enabled = !locked;
            this.tsmiNotificationOff.Enabled = !locked;
        }

        /// <summary>
        /// Each volume item stores its level with playSound true and then re-reads the registry, so
        /// the ticks reflect what was actually stored.
        /// </summary>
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
        /// Stored as a string that SetBusyOnCallColorChecked later compares with case-sensitive
        /// Equals.
        /// </summary>
        void SetBusyInCallColor(string busyInCallColor)
        {
            Registry.SetStringValue("BusyInACallColor", busyInCallColor);
        }

        /// <summary>
        /// "Pulse" and "Yellow" tick their items, and any other string, including "red" in lower
        /// case, ticks Red. The default when unset is "Pulse".
        /// </summary>
        void SetBusyOnCallColorChecked()
        {
            string busyInACallBehavior;
            bool locked;
            busyInACallBehavior = Registry.GetStringValue("BusyInACallColor", "Pulse", out locked);

            if (busyInACallBehavior.Equals("Pulse"))
            {
                this.tsmiBiCPulse.Checked = true;
                this.tsmiBiCRed.Checked = false;
                this.tsmiBiCYellow.Checked = false;
            }
            else if (busyInACallBehavior.Equals("Yellow"))
            {
                this.tsmiBiCPulse.Checked = false;
                this.tsmiBiCRed.Checked = false;
                this.tsmiBiCYellow.Checked = true;
            }
            else
            {
                this.tsmiBiCPulse.Checked = false;
                this.tsmiBiCRed.Checked = true;
                this.tsmiBiCYellow.Checked = false;
            }

            this.tsmiBiCPulse.Enabled = !locked;
            this.tsmiBiCRed.Enabled = !locked;
            this.tsmiBiCYellow.Enabled = !locked;

        }
        /// <summary>
        /// Stored under In_A_Meeting as "Pulse" or "Solid". SetMeetingColorChecked shows any value
        /// other than "Pulse" as Solid.
        /// </summary>
        void SetIn_A_MeetingColor(string MeetingBehavior)
        {
            Registry.SetStringValue("In_A_Meeting", MeetingBehavior);
        }


        void SetMeetingColorChecked()
        {

            string meetingbehavior;
            bool locked;

            meetingbehavior = Registry.GetStringValue("In_A_Meeting", "Pulse", out locked);

            if (meetingbehavior.Equals("Pulse"))
            {
                this.tsmiMeetingPulse.Checked = true;
                this.tsmiMeetingSolid.Checked = false;
            }
            else
            {
                this.tsmiMeetingPulse.Checked = false;
                this.tsmiMeetingSolid.Checked = true;
            }

            this.tsmiMeetingPulse.Enabled = !locked;
            this.tsmiMeetingSolid.Enabled = !locked;

        }


        void SetMeetingColorChecked_old()
        {
            int r;
            int g;
            int b;

            bool locked;
            bool lockedGreen;
            bool lockedBlue;

            r = Registry.GetDwordValue("In_A_Meeting", "Red", default_meeting_red, out locked);
            g = Registry.GetDwordValue("In_A_Meeting", "Green", default_meeting_green, out lockedGreen);
            b = Registry.GetDwordValue("In_A_Meeting", "Blue", default_meeting_blue, out lockedBlue);

            if ((b == default_meeting_blue) && (r == default_meeting_red) && (g == default_meeting_green))
            {
                this.tsmiMeetingPulse.Checked = true;
                this.tsmiMeetingSolid.Checked = false;
            }
            else
            {
                this.tsmiMeetingPulse.Checked = false;
                this.tsmiMeetingSolid.Checked = true;
            }

            if (locked || lockedGreen || lockedBlue)
            {
                this.tsmiMeetingPulse.Enabled = false;
                this.tsmiMeetingSolid.Enabled = false;
            }
            else
            {
                this.tsmiMeetingPulse.Enabled = true;
                this.tsmiMeetingSolid.Enabled = true;
            }

        }

        /// <summary>
        /// The parameters are ordered red, blue, green, not RGB, and both callers pass their
        /// arguments in that same order.
        /// </summary>
        void SetDoNotDisturbColor(int red, int blue, int green)
        {
            Registry.SetDwordValue("DoNotDisturb", "Red", red);
            Registry.SetDwordValue("DoNotDisturb", "Blue", blue);
            Registry.SetDwordValue("DoNotDisturb", "Green", green);
        }

        /// <summary>
        /// Reads three separate values. Only the exact triple 100, 0, 0 ticks Red; any other
        /// combination ticks Purple, not only 67, 2, 100. A lock on any one of the three disables
        /// both items.
        /// </summary>
        void SetDoNotDisturbColorChecked()
        {
            int r;
            int g;
            int b;

            bool locked;
            bool lockedGreen;
            bool lockedBlue;
            r = Registry.GetDwordValue("DoNotDisturb", "Red", default_dnd_red, out locked);
            g = Registry.GetDwordValue("DoNotDisturb", "Green", default_dnd_green, out lockedGreen);
            b = Registry.GetDwordValue("DoNotDisturb", "Blue", default_dnd_blue, out lockedBlue);

            if ((b == default_dnd_blue) && (r == default_dnd_red) && (g == default_dnd_green))
            {
                this.tsmiDnDPurple.Checked = false;
                this.tsmiDnDRed.Checked = true;
            }
            else
            {
                this.tsmiDnDPurple.Checked = true;
                this.tsmiDnDRed.Checked = false;
            }

            if (locked || lockedGreen || lockedBlue)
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

        /// <summary>
        /// Ticks are set by hand here, because the items use CheckOnClick and a click alone would
        /// toggle them. The light is then resynced so it can show the new colour.
        /// </summary>
        private void tsmiDnDPurple_Click(object sender, EventArgs e)
        {
            SetDoNotDisturbColor(purple_red, purple_blue, purple_green);
            this.tsmiDnDRed.Checked = false;
            this.tsmiDnDPurple.Checked = true;
            this.SynchronizeLight();

        }

        private void tsmiDnDRed_Click(object sender, EventArgs e)
        {
            SetDoNotDisturbColor(default_dnd_red, default_dnd_blue, default_dnd_green);
            this.tsmiDnDRed.Checked = true;
            this.tsmiDnDPurple.Checked = false;
            this.SynchronizeLight();
        }

        /// <summary>
        /// Resets the device and immediately resyncs so the light shows the current presence.
        /// During a call, the sync is held back.
        /// </summary>
        private void tsmiResetLight_Click(object sender, EventArgs e)
        {
            busyLight.ResetDevice();
            SynchronizeLight();
        }

        /// <summary>
        /// Modal. The dialog receives the underlying device object from busyLight.
        /// </summary>
        private void tsmiAbout_Click(object sender, EventArgs e)
        {
            frmAboutBox frmAboutBox = new frmAboutBox(busyLight.busylight);
            frmAboutBox.ShowDialog();
        }

        /// <summary>
        /// The meeting, busy-in-call and do-not-disturb items all store the choice, set the ticks
        /// by hand and resync, so the light can show the new colour.
        /// </summary>
        private void tsmiMeetingPulse_Click(object sender, EventArgs e)
        {
            SetIn_A_MeetingColor("Pulse");
            this.tsmiMeetingPulse.Checked = true;
            this.tsmiMeetingSolid.Checked = false;
            this.SynchronizeLight();

        }

        private void tsmiMeetingSolid_Click(object sender, EventArgs e)
        {
            SetIn_A_MeetingColor("Solid");
            this.tsmiMeetingPulse.Checked = false;
            this.tsmiMeetingSolid.Checked = true;
            this.SynchronizeLight();
        }

        /// <summary>
        /// Only the registry and ticks change here. The new value takes effect the next time
        /// Busylight_IM reads it.
        /// </summary>
        private void tsmiNotificationOn_Click(object sender, EventArgs e)
        {
            this.SetMissedCallNotification(true);
        }

        private void tsmiNotificationOff_Click(object sender, EventArgs e)
        {
            this.SetMissedCallNotification(false);
        }

        /// <summary>
        /// The ticks are set explicitly so that exactly one of the three stays checked, whatever
        /// CheckOnClick toggled.
        /// </summary>
        private void tsmiBiCPulse_Click(object sender, EventArgs e)
        {
            SetBusyInCallColor("Pulse");
            this.tsmiBiCPulse.Checked = true;
            this.tsmiBiCRed.Checked = false;
            this.tsmiBiCYellow.Checked = false;
            this.SynchronizeLight();
        }

        private void tsmiBiCRed_Click(object sender, EventArgs e)
        {
            SetBusyInCallColor("Red");
            this.tsmiBiCPulse.Checked = false;
            this.tsmiBiCRed.Checked = true;
            this.tsmiBiCYellow.Checked = false;
            this.SynchronizeLight();
        }

        private void tsmiBiCYellow_Click(object sender, EventArgs e)
        {
            SetBusyInCallColor("Yellow");
            this.tsmiBiCPulse.Checked = false;
            this.tsmiBiCRed.Checked = false;
            this.tsmiBiCYellow.Checked = true;
            this.SynchronizeLight();
        }

        /// <summary>
        /// Each brightness item passes its level to Setbrightness, which stores it, applies it and
        /// refreshes the ticks.
        /// </summary>
        private void tsmiBrightnessHigh_Click(object sender, EventArgs e)
        {
            Setbrightness(BusylightBrigthness.High);
        }

        private void tsmiBrightnessNormal_Click(object sender, EventArgs e)
        {
            Setbrightness(BusylightBrigthness.Normal);
        }

        private void tsmiBrightnessLow_Click(object sender, EventArgs e)
        {
            Setbrightness(BusylightBrigthness.Low);
        }

        /// <summary>
        /// The registry read is made only for its lock flag. The ticks come from
        /// busyLight.selectedBrightness, so they show the level the device wrapper holds.
        /// </summary>
        void SetBrightnessChecked()
        {
            bool locked;
            Registry.GetDwordValue("DefaultBrightness", -1, out locked);

            this.tsmiBrightnessHigh.Checked = busyLight.selectedBrightness == BusylightBrigthness.High;
            this.tsmiBrightnessNormal.Checked = busyLight.selectedBrightness == BusylightBrigthness.Normal;
            this.tsmiBrightnessLow.Checked = busyLight.selectedBrightness == BusylightBrigthness.Low;

            this.tsmiBrightnessHigh.Enabled = !locked;
            this.tsmiBrightnessNormal.Enabled = !locked;
            this.tsmiBrightnessLow.Enabled = !locked;

        }

        /// <summary>
        /// Stores the level first, then has the device apply its brightness, then refreshes the
        /// ticks and resyncs the light.
        /// </summary>
        void Setbrightness(BusylightBrigthness brightness)
        {
            Registry.SetDwordValue("DefaultBrightness", (int)brightness);
            busyLight.SetBrightness();
            SetBrightnessChecked();
            SynchronizeLight();    // Force light update to take effect right away
        }

        /// <summary>
        /// The three IM items map to the pairs (on, sound), (on, no sound) and (off, no sound),
        /// which SetIMChecked reads back.
        /// </summary>
        private void tsmiIMFlashAndSound_Click(object sender, EventArgs e)
        {
            SetIMAlert(true, true);
        }

        private void tsmiIMFlash_Click(object sender, EventArgs e)
        {
             SetIMAlert(true, false);
        }

        private void tsmiIMOff_Click(object sender, EventArgs e)
        {
            SetIMAlert(false, false);
        }


        /// <summary>
        /// Writes both values and then re-reads them, so the ticks follow the stored values.
        /// </summary>
        void SetIMAlert(bool activated, bool playSound)
        {
            Registry.SetDwordValue("IMAlert", activated ? 1 : 0);
            Registry.SetDwordValue("IMAlertWithSound", playSound ? 1 : 0);


            SetIMChecked();
        }

        /// <summary>
        /// With IMAlert on, IMAlertWithSound picks Flash-and-sound or Flash. With it off, only Off
        /// is ticked. Both values default to 1.
        /// </summary>
        void SetIMChecked()
        {
            bool activated;
            bool locked;
            activated = Registry.GetDwordValue("IMAlert", 1, out locked) == 1;
            bool playSound;
            bool soundLocked;

            playSound = Registry.GetDwordValue("IMAlertWithSound", 1, out soundLocked) == 1;

            if (activated)
            {
                this.tsmiIMFlashAndSound.Checked = playSound;
                this.tsmiIMFlash.Checked = !playSound;
                this.tsmiIMOff.Checked = false;
            }
            else
            {
                this.tsmiIMFlashAndSound.Checked = false;
                this.tsmiIMFlash.Checked = false;
                this.tsmiIMOff.Checked = true;
            }

            // Only IMAlert's lock controls whether the three items can be clicked.
            this.tsmiIMFlashAndSound.Enabled = !locked;
            this.tsmiIMFlash.Enabled = !locked;
            this.tsmiIMOff.Enabled = !locked;
        }


        /// <summary>
        /// Opens a help page in the default browser.
        /// </summary>
        private void tsmiNotificationHelp_Click(object sender, EventArgs e)
        {
            Process.Start("https://support.microsoft.com/en-us/office/manage-notifications-in-teams-1cc31834-5fe5-412b-8edb-43fecc78413d?ui=en-us&rs=en-us&ad=us");
        }

        /// <summary>
        /// Writes 1 or 0 and re-reads, so the tick follows the stored value and
        /// KuandoGUIClient_OnIncomingCallQueueCall sees it on the next queue call.
        /// </summary>
        void SetCallQueueAlert(bool activated)
        {
            Registry.SetDwordValue("CallQueueAlert", activated ? 1 : 0);
            SetCallQueueAlertChecked();
        }

        void SetCallQueueAlertChecked()
        {
            bool activated;
            bool locked;
            activated = Registry.GetDwordValue("CallQueueAlert", 0, out locked) == 1;

            this.tsmiAlertCallQueue.Checked = activated;
            this.tsmiAlertCallQueue.Enabled = !locked;
        }


        /// <summary>
        /// Toggles from the current tick. The item has no CheckOnClick, so the tick still shows the
        /// last registry read when the click arrives.
        /// </summary>
        private void tsmiAlertCallQueue_Click(object sender, EventArgs e)
        {
            SetCallQueueAlert(!this.tsmiAlertCallQueue.Checked);
        }

        /// <summary>
        /// Opens the details window without blocking, so the main form keeps handling events.
        /// </summary>
        private void btnConfigDetails_Click(object sender, EventArgs e)
        {
            frmShowConfigDetails fsc = new frmShowConfigDetails();

            fsc.Show();
        }
    }
}
