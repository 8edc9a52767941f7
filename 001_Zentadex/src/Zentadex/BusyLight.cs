/*
 * Drives a busylight device through a KuandoSDK object from Webex presence and alert calls, and
 * raises BusyLightChanged whenever the SDK reports a light or hub change. The constructor runs
 * ResetDevice, which creates the SDK object, hooks its two change events, builds the colour and
 * volume defaults and maps each kind of SDK output to the "Presence" or "Alert" event type.
 * Presence methods such as Free, Busy and Away record _actualPresence, read their colours from the
 * Registry each time with defaultvalues as fallbacks, and light the device, flashing the
 * missed-call colour when the static MissedSignalling is set. Ringing, NewIM and NewPickup send
 * alert events. _actualPresence stops Ringing and BusyInCallSequence from repeating and keeps IM
 * and pickup alerts from cutting into call signalling. On the first connected hub notification
 * after each ResetDevice, the Webex data source and two priorities are registered with the hub.
 */
using Busylight;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace Zentadex
{
    internal class BusyLight
    {
        /// <summary>
        /// Static, so it is shared by every instance. When true, Busy, Meeting, Free, Away and
        /// doNotDisturb call ColorWithFlash with the MissedCallAlert colour as the second colour
        /// instead of a plain Light.
        /// </summary>
        internal static bool MissedSignalling = false;
        // Webex
        internal static BusylightHubDataSourceParameter bls_webex = new BusylightHubDataSourceParameter
        {
            DataSourceName = mydatasourcename,
            Version = Assembly.GetExecutingAssembly().GetName().Version.ToString(3),
            eventnames = new Dictionary<string, BusylightEventType> {
                { "Presence", new BusylightEventType
                    {
                        IsAlertPriority = false,
                        EventNames = new List<string> {
                            "Available",
                            "On-The-Phone",
                            "Away",
                            "Do-Not-Disturb",
                        }
                    }
                },
                { "Alert", new BusylightEventType
                    {IsAlertPriority = true,
                        EventNames = new List<string> {
                            "Call Alert",
                            "New IM",
                            "Test",
                        }
                    }
                }
            }
        };
        /// <summary>
        /// The value kept in _actualPresence. Ringing and BusyInCallSequence are the two states
        /// that block repeats and block IM and pickup alerts. Ring is handled only in
        /// DisplayPresence, where it shows plain red. Unknown is what Logout and Off store.
        /// </summary>
        internal enum PresenceState
        {
            Unknown = 0,
            Available = 1,
            Ringing = 2,
            Ring = 3,
            Busy = 4,
            Away = 5,
            DoNotDisturb = 6,
            BusyInCallSequence = 7,
            Meeting = 8
        }
        /// <summary>
        /// Input to Color(), which maps each value to a built-in SDK colour and a presence event
        /// name.
        /// </summary>
        internal enum PresenceColor
        {
            Green = 0,
            Yellow = 1,
            Red = 2,
        }
        /// <summary>
        /// Used both as the name the KuandoSDK object is created with and as DataSourceName in
        /// bls_webex. Being a const, it is already available when the static bls_webex initializer
        /// runs.
        /// </summary>
        private const string mydatasourcename = "Webex";
        /// <summary>
        /// Raised by Busylight_OnBusylightChanged for every SDK light change and every hub mode
        /// change, connected or not.
        /// </summary>
        internal event System.EventHandler BusyLightChanged;
        /// <summary>
        /// Replaced by SetBrightness on each ResetDevice, after which SetDefaultVolume writes
        /// default_volume into it. LogDefaultValues and every presence method read their fallback
        /// colours and volume from here, so it must be set before any of them runs.
        /// </summary>
        internal BusylightDefaults defaultvalues;
        /// <summary>
        /// Fallback for the IMVolume registry value in NewIM and SetIMSoundCheck.
        /// </summary>
        internal int default_IM_volume = 100;
        /// <summary>
        /// Always set together with defaultvalues in SetBrightness, to the same brightness that
        /// object was built with.
        /// </summary>
        internal BusylightBrigthness selectedBrightness;
        /// <summary>
        /// Replaced by a new SDK object on each ResetDevice call. The capability properties,
        /// StopSilentRinging, StopRinging, StopIM, DoFlash, PulseInACall, SetSoundCheck, Color,
        /// Detach, SetBrightness and SetDefaultVolume use it without a null check.
        /// </summary>
        internal KuandoSDK busylight;
        /// <summary>
        /// Null means no state has been recorded yet, or ResetInternalPresence cleared it. The
        /// presence methods set it before checking for a device, so the state changes even when no
        /// command is sent.
        /// </summary>
        private PresenceState? _actualPresence = null;
        private frmBusylightMain _parent = null;
        /// <summary>
        /// Registered with the hub on the first connected notification. It covers the "Presence"
        /// event type for sender "Webex" and starts with an empty event name list.
        /// </summary>
        private BusylightHubPriorityParameter priority_WebexPresence = new BusylightHubPriorityParameter { enabled = true, IsAlertPriority = false, sender = "Webex", eventtype = "Presence", eventnames = new List<string>() };
        /// <summary>
        /// Same as the presence priority but for the "Alert" event type, with IsAlertPriority set.
        /// It is created before the presence priority in Busylight_OnHubModeChanged.
        /// </summary>
        private BusylightHubPriorityParameter priority_WebexAlert = new BusylightHubPriorityParameter { enabled = true, IsAlertPriority = true, sender = "Webex", eventtype = "Alert", eventnames = new List<string>() };
        /// <summary>
        /// Makes the hub registration in Busylight_OnHubModeChanged happen only on the first
        /// connected notification of each SDK object. Later hub changes only wait and re-raise the
        /// change event.
        /// </summary>
        private bool firsthubchangedcall = true;

        /// <summary>
        /// The order matters. ResetDevice creates the SDK object and defaultvalues.
        /// SetSoundCheck(false) only reads the sound clip setting and plays nothing.
        /// LogDefaultValues then reads the defaults built by ResetDevice.
        /// </summary>
        internal BusyLight(frmBusylightMain parent)
        {
            _parent = parent;
            ResetDevice();
            SetSoundCheck(false);
            LogDefaultValues();
        }

        /// <summary>
        /// Can be called again later to start over with a fresh SDK object. Because
        /// firsthubchangedcall is reset, the new object registers the data source and priorities on
        /// its own first hub connection.
        /// </summary>
        internal void ResetDevice()
        {
            Logger.WriteLine("Busylight.ResetDevice called");
            busylight = new KuandoSDK(mydatasourcename);
            firsthubchangedcall = true;
            // Both handlers are attached to the newly created object, so change notifications come
            // from the object currently held in busylight.
            busylight.OnBusylightChanged += new BusylightChangedDelegate(Busylight_OnBusylightChanged);
            busylight.OnHubModeChanged += new BusylightChangedDelegate(Busylight_OnHubModeChanged);
            // SetBrightness replaces defaultvalues and SetDefaultVolume then writes its volume
            // into it. Calling them in the other order would let the new defaults object replace
            // the volume set here.
            SetBrightness();
            SetDefaultVolume();
            // Alert and Jingle calls go out as "Alert" events, while Light, Pulse and
            // ColorWithFlash go out as "Presence" events. SilentRinging and Ringing switch
            // PulseEventType to "Alert" for a single pulse and then set it back.
            busylight.AlertEventType = "Alert";
            busylight.LightEventType = "Presence";
            busylight.PulseEventType = "Presence";
            busylight.ColorWithFlashEventType = "Presence";
            busylight.JingleEventType = "Alert";
            busylight.AutomaticEndEventMode = true;
        }

        /// <summary>
        /// Clearing the state lets the next Ringing or BusyInCallSequence call pass its same-state
        /// check and redraw the light. DisplayPresence relies on this.
        /// </summary>
        internal void ResetInternalPresence()
        {
            _actualPresence = null;
        }

        /// <summary>
        /// Only reads and logs each setting, using the same registry key, colour name and fallback
        /// as the methods that use it. Nothing is sent to the device. It needs defaultvalues, so it
        /// must run after SetBrightness and SetDefaultVolume.
        /// </summary>
        internal void LogDefaultValues()
        {
            Logger.WriteLine(" value for DefaultBrightness: " + Registry.GetDwordValue("DefaultBrightness", -1));
            Logger.WriteLine(" value for busy.RedRgbValue: " + Registry.GetDwordValue("Busy", "Red", defaultvalues.default_busy_red));
            Logger.WriteLine(" value for busy.GreenRgbValue: " + Registry.GetDwordValue("Busy", "Green", 0));
            Logger.WriteLine(" value for busy.BlueRgbValue: " + Registry.GetDwordValue("Busy", "Blue", 0));
            Logger.WriteLine(" value for free.RedRgbValue: " + Registry.GetDwordValue("Free", "Red", 0));
            Logger.WriteLine(" value for free.GreenRgbValue: " + Registry.GetDwordValue("Free", "Green", defaultvalues.default_free_green));
            Logger.WriteLine(" value for free.BlueRgbValue: " + Registry.GetDwordValue("Free", "Blue", 0));
            Logger.WriteLine(" value for away.RedRgbValue: " + Registry.GetDwordValue("Away", "Red", defaultvalues.default_away_red));
            Logger.WriteLine(" value for away.GreenRgbValue: " + Registry.GetDwordValue("Away", "Green", defaultvalues.default_away_green));
            Logger.WriteLine(" value for away.BlueRgbValue: " + Registry.GetDwordValue("Away", "Blue", 0));
            Logger.WriteLine(" value for doNotDisturb.RedRgbValue: " + Registry.GetDwordValue("DoNotDisturb", "Red", defaultvalues.default_dnd_red));
            Logger.WriteLine(" value for doNotDisturb.GreenRgbValue: " + Registry.GetDwordValue("DoNotDisturb", "Green", defaultvalues.default_dnd_green));
            Logger.WriteLine(" value for doNotDisturb.BlueRgbValue: " + Registry.GetDwordValue("DoNotDisturb", "Blue", defaultvalues.default_dnd_blue));
            Logger.WriteLine(" value for BusyInCallSequence.RedRgbValue: " + Registry.GetDwordValue("BusyInCallSequence", "Red", defaultvalues.default_busyincall_red));
            Logger.WriteLine(" value for BusyInCallSequence.GreenRgbValue: " + Registry.GetDwordValue("BusyInCallSequence", "Green", 0));
            Logger.WriteLine(" value for BusyInCallSequence.BlueRgbValue: " + Registry.GetDwordValue("BusyInCallSequence", "Blue", 0));
            Logger.WriteLine(" value for BusyInACallColor: " + Registry.GetStringValue("BusyInACallColor", "Pulse"));
            Logger.WriteLine(" DefaultValue for ringing.RedRgbValue: " + Registry.GetDwordValue("Ringing", "Red", 0));
            Logger.WriteLine(" DefaultValue for ringing.GreenRgbValue: " + Registry.GetDwordValue("Ringing", "Green", 0));
            Logger.WriteLine(" DefaultValue for ringing.BlueRgbValue: " + Registry.GetDwordValue("Ringing", "Blue", defaultvalues.default_ringing_blue));
            Logger.WriteLine(" DefaultValue for flash.RedRgbValue: " + Registry.GetDwordValue("MissedCallAlert", "Red", 0));
            Logger.WriteLine(" DefaultValue for flash.GreenRgbValue: " + Registry.GetDwordValue("MissedCallAlert", "Green", 0));
            Logger.WriteLine(" DefaultValue for flash.BlueRgbValue: " + Registry.GetDwordValue("MissedCallAlert", "Blue", defaultvalues.default_missedConversationAlert_blue));
            Logger.WriteLine(" DefaultValue for BusyInCallSequence.Step1: " + Registry.GetDwordValue("BusyInCallSequence", "Step1", defaultvalues.default_busyincall_step1));
            Logger.WriteLine(" DefaultValue for BusyInCallSequence.Step2: " + Registry.GetDwordValue("BusyInCallSequence", "Step2", defaultvalues.default_busyincall_step2));
            Logger.WriteLine(" DefaultValue for BusyInCallSequence.Step3: " + Registry.GetDwordValue("BusyInCallSequence", "Step3", defaultvalues.default_busyincall_step3));
            Logger.WriteLine(" DefaultValue for BusyInCallSequence.Step4: " + Registry.GetDwordValue("BusyInCallSequence", "Step4", defaultvalues.default_busyincall_step4));
            Logger.WriteLine(" DefaultValue for BusyInCallSequence.Step5: " + Registry.GetDwordValue("BusyInCallSequence", "Step5", defaultvalues.default_busyincall_step5));
            Logger.WriteLine(" DefaultValue for BusyInCallSequence.Step6: " + Registry.GetDwordValue("BusyInCallSequence", "Step6", defaultvalues.default_busyincall_step6));
            Logger.WriteLine(" DefaultValue for BusyInCallSequence.Step7: " + Registry.GetDwordValue("BusyInCallSequence", "Step7", defaultvalues.default_busyincall_step7));
            // This fallback is the value SetDefaultVolume put into defaultvalues: 25 with an Omega
            // connected, else 75.
            Logger.WriteLine(" DefaultValue for volume: " + Registry.GetDwordValue("Volume", defaultvalues.default_volume));
            // The fallback sound clip is 5 here and in Ringing and SetSoundCheck.
            Logger.WriteLine(" DefaultValue for soundClip: " + Registry.GetDwordValue("SoundClip", 5));
            Logger.WriteLine(" DefaultValue for IMAlert: " + Registry.GetDwordValue("IMAlert", 1));
            Logger.WriteLine(" DefaultValue for IMAlertWithSound: " + Registry.GetDwordValue("IMAlertWithSound", 1));
            Logger.WriteLine(" DefaultValue for IMVolume: " + Registry.GetDwordValue("IMVolume", default_IM_volume));
            Logger.WriteLine(" DefaultValue for NewIMAlert.RedRgbValue: " + Registry.GetDwordValue("IMAlert", "Red", 0));
            Logger.WriteLine(" DefaultValue for NewIMAlert.GreenRgbValue: " + Registry.GetDwordValue("IMAlert", "Green", 0));
            Logger.WriteLine(" DefaultValue for NewIMAlert.BlueRgbValue: " + Registry.GetDwordValue("IMAlert", "Blue", defaultvalues.default_IMAlert_blue));
        }

        /// <summary>
        /// Write-only. Each setting maps to a pair of SDK input values. For example, 1 gives
        /// sensitivity 5 with trigger time 85. 0 and any value other than 1 or 2 take the default
        /// pair of 2 and 250.
        /// </summary>
        internal int KuandoboxSensivity
        {
            set
            {
                switch (value)
                {
                    case 1:
                        busylight.DPI_Sensivity = 5;
                        busylight.DPI_Triggertime = 85;
                        break;
                    case 2:
                        busylight.DPI_Sensivity = 3;
                        busylight.DPI_Triggertime = 250;
                        break;
                    case 0:
                    default:
                        busylight.DPI_Sensivity = 2;
                        busylight.DPI_Triggertime = 250;
                        break;
                }
            }
        }

        /// <summary>
        /// Runs on every hub mode change of the current SDK object. A disconnected notification
        /// skips straight to raising the change event.
        /// </summary>
        void Busylight_OnHubModeChanged()
        {
            if (busylight.IsHubConnected)
            {
                // Registration happens once per SDK object. ResetDevice sets the flag back to
                // true, so a device reset registers again. The data source is registered before
                // the priorities that name its sender and event types.
                if (firsthubchangedcall)
                {
                    firsthubchangedcall = false;
                    busylight.RegisterDataSource(bls_webex);
                    busylight.CreateInitialPriority(priority_WebexAlert);
                    busylight.CreateInitialPriority(priority_WebexPresence);
                }
                // Blocks the thread that delivered the notification for one second on every
                // connected notification, not only the first, before listeners are told.
                Thread.Sleep(1000);
            }
            Busylight_OnBusylightChanged();
        }

        /// <summary>
        /// Forwards SDK notifications to BusyLightChanged subscribers with empty EventArgs. The
        /// null check skips raising when no one has subscribed.
        /// </summary>
        void Busylight_OnBusylightChanged()
        {
            // raise the event
            if (BusyLightChanged != null)
            {
                BusyLightChanged(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// Write-only. The value is cast to byte, so only 0 to 255 pass through as given. In the
        /// default unchecked context, 300 would become 44.
        /// </summary>
        internal int KuandoboxFadeouttime
        {
            set
            {
                busylight.DPI_Timeout = (byte)value;
            }
        }
        /// <summary>
        /// This and the next two properties pass SDK capability flags straight through from the
        /// current SDK object.
        /// </summary>
        internal bool BusyLightExists
        {
            get
            {
                return busylight.IsLightSupported;
            }
        }
        internal bool IsSoundSupported
        {
            get
            {
                return busylight.IsSoundSupported;
            }
        }
        internal bool KuandoBoxExists
        {
            get
            {
                return busylight.IsInputEventSupported;
            }
        }
        /// <summary>
        /// The colour is read from the Registry on every call, so a changed setting takes effect on
        /// the next presence update. Without saved values, red comes from defaultvalues and green
        /// and blue are 0.
        /// </summary>
        internal void Busy()
        {
            Logger.WriteLine("Busylight.Busy called");
            _actualPresence = PresenceState.Busy;
            if (busylight != null)
            {
                Logger.WriteLine("Busylight.Busy device found, proceeding");
                BusylightColor busylightColor = new BusylightColor();
                busylightColor.BlueRgbValue = Registry.GetDwordValue("Busy", "Blue", 0);
                busylightColor.RedRgbValue = Registry.GetDwordValue("Busy", "Red", defaultvalues.default_busy_red);
                busylightColor.GreenRgbValue = Registry.GetDwordValue("Busy", "Green", 0);
                BusylightColor missedconversationcolor = new BusylightColor();
                missedconversationcolor.BlueRgbValue = Registry.GetDwordValue("MissedCallAlert", "Blue", defaultvalues.default_missedConversationAlert_blue);
                missedconversationcolor.RedRgbValue = Registry.GetDwordValue("MissedCallAlert", "Red", 0);
                missedconversationcolor.GreenRgbValue = Registry.GetDwordValue("MissedCallAlert", "Green", 0);
                // The missed-call colour is read even when MissedSignalling is off and then goes
                // unused. This pattern repeats in Meeting, Free, Away and doNotDisturb.
                if (MissedSignalling)
                {
                    busylight.ColorWithFlash(busylightColor, missedconversationcolor, "Busy");
                }
                else
                {
                    busylight.Light(busylightColor, "Busy");
                }
            }
            else
            {
                Logger.WriteLine("Busylight.Busy no device found.");
            }
        }

        /// <summary>
        /// Unlike Busy, all three channels of the meeting colour fall back to defaultvalues, under
        /// the "Meeting" registry key.
        /// </summary>
        internal void Meeting()
        {
            Logger.WriteLine("Busylight.Meeting called");
            _actualPresence = PresenceState.Meeting;
            if (busylight != null)
            {
                Logger.WriteLine("Busylight.Meeting device found, proceeding");
                BusylightColor busylightColor = new BusylightColor();
                busylightColor.RedRgbValue = Registry.GetDwordValue("Meeting", "Red", defaultvalues.default_meeting_red);
                busylightColor.GreenRgbValue = Registry.GetDwordValue("Meeting", "Green", defaultvalues.default_meeting_green);
                busylightColor.BlueRgbValue = Registry.GetDwordValue("Meeting", "Blue", defaultvalues.default_meeting_blue);
                BusylightColor missedconversationcolor = new BusylightColor();
                missedconversationcolor.RedRgbValue = Registry.GetDwordValue("MissedCallAlert", "Red", 0);
                missedconversationcolor.GreenRgbValue = Registry.GetDwordValue("MissedCallAlert", "Green", 0);
                missedconversationcolor.BlueRgbValue = Registry.GetDwordValue("MissedCallAlert", "Blue", defaultvalues.default_missedConversationAlert_blue);
                if (MissedSignalling)
                {
                    busylight.ColorWithFlash(busylightColor, missedconversationcolor, "Meeting");
                }
                else
                {
                    busylight.Light(busylightColor, "Meeting");
                }
            }
            else
            {
            Logger.WriteLine("Busylight.Meeting no device found.");
            }
        }

        /// <summary>
        /// Records Available, not a state named Free. DisplayPresence maps Available back to this
        /// method. The event name is "Available", which matches the registered presence names.
        /// </summary>
        internal void Free()
        {
            Logger.WriteLine("Busylight.Free called");
            _actualPresence = PresenceState.Available;
            if (busylight != null)
            {
                Logger.WriteLine("Busylight.Free device found, proceeding");
                BusylightColor busylightColor = new BusylightColor();
                busylightColor.BlueRgbValue = Registry.GetDwordValue("Free", "Blue", 0);
                busylightColor.RedRgbValue = Registry.GetDwordValue("Free", "Red", 0);
                busylightColor.GreenRgbValue = Registry.GetDwordValue("Free", "Green", defaultvalues.default_free_green);
                BusylightColor missedconversationcolor = new BusylightColor();
                missedconversationcolor.BlueRgbValue = Registry.GetDwordValue("MissedCallAlert", "Blue", defaultvalues.default_missedConversationAlert_blue);
                missedconversationcolor.RedRgbValue = Registry.GetDwordValue("MissedCallAlert", "Red", 0);
                missedconversationcolor.GreenRgbValue = Registry.GetDwordValue("MissedCallAlert", "Green", 0);
                if (MissedSignalling)
                {
                    busylight.ColorWithFlash(busylightColor, missedconversationcolor, "Available");
                }
                else
                {
                    busylight.Light(busylightColor, "Available");
                }
            }
            else
            {
                Logger.WriteLine("Busylight.Free no device found.");
            }
        }

        /// <summary>
        /// Sends the ringing colour as a soundless "Call Alert" pulse. It leaves _actualPresence
        /// unchanged, so StopRinging will not end it. StopSilentRinging is the matching call.
        /// </summary>
        internal void SilentRinging()
        {
            Logger.WriteLine("Busylight.SilentRinging called");
            if (busylight != null)
            {
                Logger.WriteLine("Busylight.Ringing device found, proceeding");
                BusylightColor busylightColor = new BusylightColor();
                busylightColor.BlueRgbValue = Registry.GetDwordValue("Ringing", "Blue", defaultvalues.default_ringing_blue);
                busylightColor.RedRgbValue = Registry.GetDwordValue("Ringing", "Red", 0);
                busylightColor.GreenRgbValue = Registry.GetDwordValue("Ringing", "Green", 0);
                // The pulse goes out as an Alert event for the duration of this one call.
                // PulseEventType is then restored so later pulses, such as PulseInACall, stay
                // Presence events.
                busylight.PulseEventType = "Alert";
                busylight.Pulse(busylightColor, "Call Alert");
                busylight.PulseEventType = "Presence";
            }
        }

        /// <summary>
        /// Ends the "Call Alert" event whatever the current state is. It covers both silent and
        /// audible ringing.
        /// </summary>
        internal void StopSilentRinging()
        {
            Logger.WriteLine("Busylight.StopSilentRinging called");
            busylight.EndEvent("Alert", "Call Alert");
        }

        /// <summary>
        /// Ends the call alert only when the recorded state is Ringing, so a null or other state
        /// sends nothing. The state itself is left as Ringing, so a following Ringing() call is
        /// skipped until another method changes the state.
        /// </summary>
        internal void StopRinging()
        {
            Logger.WriteLine("Busylight.StopRinging called. Actual presence is " + _actualPresence.ToString());
            if (_actualPresence == PresenceState.Ringing)
            {
                busylight.EndEvent("Alert", "Call Alert");
            }
        }

        /// <summary>
        /// Any call while the state is already Ringing does nothing, so a repeated ring
        /// notification does not restart the alert.
        /// </summary>
        internal void Ringing()
        {
            Logger.WriteLine("Busylight.Ringing called");
            // 20150506 avoid repeated ringing
            if (_actualPresence != PresenceState.Ringing)
            {
                // Read before the state is overwritten on the next line. It is what lets
                // MuteOnAway see that the user was away before the call.
                bool wasAway = _actualPresence == PresenceState.Away;
                _actualPresence = PresenceState.Ringing;
                if (busylight != null)
                {
                    Logger.WriteLine("Busylight.Ringing device found, proceeding");
                    BusylightColor busylightColor = new BusylightColor();
                    busylightColor.BlueRgbValue = Registry.GetDwordValue("Ringing", "Blue", defaultvalues.default_ringing_blue);
                    busylightColor.RedRgbValue = Registry.GetDwordValue("Ringing", "Red", 0);
                    busylightColor.GreenRgbValue = Registry.GetDwordValue("Ringing", "Green", 0);
                    // Any positive registry value turns this on; the default is 0, which is off.
                    // When on and the previous state was Away, the call is shown as a silent pulse
                    // in the ringing colour.
                    bool muteonAway = Registry.GetDwordValue("MuteOnAway", 0) > 0;
                    if (wasAway && muteonAway)
                    {
                        busylight.PulseEventType = "Alert";
                        busylight.Pulse(busylightColor, "Call Alert");
                        busylight.PulseEventType = "Presence";
                    }
                    else
                    {
                        // The registry integer is cast straight to the SDK volume enum, so the
                        // stored number must be one of its values.
                        BusylightVolume busylightVolume = (BusylightVolume)Registry.GetDwordValue("Volume", defaultvalues.default_volume);
                        BusylightSoundClip busylightSoundClip = (BusylightSoundClip)Registry.GetDwordValue("SoundClip", 5);
                        // The registry value is multiplied by 8 before being passed as the alert
                        // length. For example, 5 gives 40. The byte it is passed as holds at most
                        // 255, so registry values above 31 give that longest length.
                        int alertLength = Registry.GetDwordValue("MaxRingingAlertLength", 0) * 8;
                        // A stored value of 0, which is also the default, uses Alert without a
                        // length. Any other value uses Alert2 with the capped length.
                        if (alertLength == 0)
                        {
                            busylight.Alert(busylightColor, busylightSoundClip, busylightVolume, "Call Alert");
                        }
                        else
                        {
                            busylight.Alert2(busylightColor, busylightSoundClip, busylightVolume, (byte)System.Math.Min(alertLength, 255), "Call Alert");
                        }
                    }
                }
                else
                {
                    Logger.WriteLine("Busylight.Ringing no device found.");
                }
            }
        }

        /// <summary>
        /// Alerts only when IMAlert is exactly 1, its default. Any other value, such as 2, turns
        /// the alert off. The state is not changed, so the light returns to presence handling once
        /// the event ends.
        /// </summary>
        internal void NewIM()
        {
            Logger.WriteLine("Busylight.NewIM called");
            bool newIMAlert = Registry.GetDwordValue("IMAlert", 1) == 1;
            if (newIMAlert)
            {
                Logger.WriteLine("NewIM activated");
                // A null state passes this check, so an IM alert before any presence is set is
                // still sent. During ringing or the in-call sequence it is dropped, so call
                // signalling is not overridden.
                if (_actualPresence != PresenceState.Ringing && _actualPresence != PresenceState.BusyInCallSequence)
                {
                    Logger.WriteLine("Busylight NewIM sent, because actualpresence is " + _actualPresence.ToString());
                    if (busylight != null)
                    {
                        Logger.WriteLine("NewIM device found, now sending commands.");
                        bool newIMAlertWithSound = Registry.GetDwordValue("IMAlertWithSound", 1) == 1;
                        BusylightColor busylightColor = new BusylightColor();
                        busylightColor.BlueRgbValue = Registry.GetDwordValue("IMAlert", "Blue", defaultvalues.default_IMAlert_blue);
                        busylightColor.RedRgbValue = Registry.GetDwordValue("IMAlert", "Red", 0);
                        busylightColor.GreenRgbValue = Registry.GetDwordValue("IMAlert", "Green", 0);
                        // 20160213: support volume parameter
                        BusylightVolume busylightVolume = (BusylightVolume)0;
                        if (newIMAlertWithSound)
                        {
                            // A dedicated IMVolume value takes precedence. Without one, IMs use
                            // the general Volume setting and its default from defaultvalues.
                            if (Registry.ValueExists("IMVolume"))
                            {
                                busylightVolume = (BusylightVolume)Registry.GetDwordValue("IMVolume", default_IM_volume);
                            }
                            else
                            {
                                busylightVolume = (BusylightVolume)Registry.GetDwordValue("Volume", defaultvalues.default_volume);
                            }
                        }
                        Logger.WriteLine("NewIM, volume: " + busylightVolume.ToString());
                        // The "New IM" event name is what StopIM ends later.
                        busylight.Jingle(busylightColor, BusylightJingleClip.MessageReceived, busylightVolume, "New IM");
                    }
                }
                else
                {
                    Logger.WriteLine("Busylight NewIM not sent, because actualpresence is " + _actualPresence.ToString());
                }
            }
            else
            {
                Logger.WriteLine("Busylight NewIM deactivated in registry");
            }
        }
        /// <summary>
        /// Uses the same state check as NewIM, so during ringing or the in-call sequence no end
        /// command is sent. AlertEventType is "Alert", as set in ResetDevice.
        /// </summary>
        internal void StopIM()
        {
            Logger.WriteLine("Busylight.StopIM called");
            if (_actualPresence != PresenceState.Ringing && _actualPresence != PresenceState.BusyInCallSequence)
            {
                Logger.WriteLine("Busylight StopIM sent, because actualpresence is " + _actualPresence.ToString());
                busylight.EndEvent(busylight.AlertEventType, "New IM");
            }
            else
            {
                Logger.WriteLine("Busylight StopIM not sent, because actualpresence is " + _actualPresence.ToString());
            }
        }

        internal void MissedCall()
        {
        }
        /// <summary>
        /// The Away state recorded here is what Ringing checks for MuteOnAway.
        /// </summary>
        internal void Away()
        {
            Logger.WriteLine("Busylight.Away called");
            _actualPresence = PresenceState.Away;
            if (busylight != null)
            {
                Logger.WriteLine("Busylight.Away device found, proceeding");
                BusylightColor busylightColor = new BusylightColor();
                busylightColor.BlueRgbValue = Registry.GetDwordValue("Away", "Blue", 0);
                busylightColor.RedRgbValue = Registry.GetDwordValue("Away", "Red", defaultvalues.default_away_red);
                busylightColor.GreenRgbValue = Registry.GetDwordValue("Away", "Green", defaultvalues.default_away_green);
                BusylightColor missedconversationcolor = new BusylightColor();
                missedconversationcolor.BlueRgbValue = Registry.GetDwordValue("MissedCallAlert", "Blue", defaultvalues.default_missedConversationAlert_blue);
                missedconversationcolor.RedRgbValue = Registry.GetDwordValue("MissedCallAlert", "Red", 0);
                missedconversationcolor.GreenRgbValue = Registry.GetDwordValue("MissedCallAlert", "Green", 0);
                if (MissedSignalling)
                {
                    busylight.ColorWithFlash(busylightColor, missedconversationcolor, "Away");
                }
                else
                {
                    busylight.Light(busylightColor, "Away");
                }
            }
            else
            {
                Logger.WriteLine("Busylight.Away no device found.");
            }
        }
        /// <summary>
        /// Sets the state to Unknown and hands off to the SDK's Logout. Unlike Off, nothing is
        /// logged when busylight is null.
        /// </summary>
        internal void Logout()
        {
            Logger.WriteLine("Busylight.Logout called");
            _actualPresence = PresenceState.Unknown;
            if (busylight != null)
            {
                Logger.WriteLine("Busylight.Logout device found, proceeding");
                busylight.Logout();
            }
        }

        /// <summary>
        /// DisplayPresence calls this for Unknown and for a null state.
        /// </summary>
        internal void Off()
        {
            Logger.WriteLine("Busylight.Off called");
            _actualPresence = PresenceState.Unknown;
            if (busylight != null)
            {
                Logger.WriteLine("Busylight.Off device found, proceeding");
                busylight.Off();
            }
            else
            {
                Logger.WriteLine("Busylight.Off no device found.");
            }
        }

        /// <summary>
        /// All three channels fall back to defaultvalues. The event name "Do-Not-Disturb" matches
        /// the registered presence name.
        /// </summary>
        internal void doNotDisturb()
        {
            Logger.WriteLine("Busylight.doNotDisturb called");
            _actualPresence = PresenceState.DoNotDisturb;
            if (busylight != null)
            {
                Logger.WriteLine("Busylight.doNotDisturb device found, proceeding");
                BusylightColor busylightColor = new BusylightColor();
                busylightColor.BlueRgbValue = Registry.GetDwordValue("DoNotDisturb", "Blue", defaultvalues.default_dnd_blue);
                busylightColor.RedRgbValue = Registry.GetDwordValue("DoNotDisturb", "Red", defaultvalues.default_dnd_red);
                busylightColor.GreenRgbValue = Registry.GetDwordValue("DoNotDisturb", "Green", defaultvalues.default_dnd_green);
                BusylightColor missedconversationcolor = new BusylightColor();
                missedconversationcolor.BlueRgbValue = Registry.GetDwordValue("MissedCallAlert", "Blue", defaultvalues.default_missedConversationAlert_blue);
                missedconversationcolor.RedRgbValue = Registry.GetDwordValue("MissedCallAlert", "Red", 0);
                missedconversationcolor.GreenRgbValue = Registry.GetDwordValue("MissedCallAlert", "Green", 0);
                if (MissedSignalling)
                {
                    busylight.ColorWithFlash(busylightColor, missedconversationcolor, "Do-Not-Disturb");
                }
                else
                {
                    busylight.Light(busylightColor, "Do-Not-Disturb");
                }
            }
            else
            {
                Logger.WriteLine("Busylight.doNotDisturb no device found.");
            }
        }

        /// <summary>
        /// Builds a seven-step pulse from the MissedCallSequence registry keys. Without saved
        /// values, Step1 is 100 and the other steps are 0. The pulse is sent without an event name.
        /// </summary>
        internal void DoFlash(BusylightColor color)
        {
            Logger.WriteLine("Busylight.DoPulseTest called");
            PulseSequence pulseSequence = new PulseSequence()
            {
                Color = color,
                Step1 = Registry.GetDwordValue("MissedCallSequence", "Step1", 100),
                Step2 = Registry.GetDwordValue("MissedCallSequence", "Step2", 0),
                Step3 = Registry.GetDwordValue("MissedCallSequence", "Step3", 0),
                Step4 = Registry.GetDwordValue("MissedCallSequence", "Step4", 0),
                Step5 = Registry.GetDwordValue("MissedCallSequence", "Step5", 0),
                Step6 = Registry.GetDwordValue("MissedCallSequence", "Step6", 0),
                Step7 = Registry.GetDwordValue("MissedCallSequence", "Step7", 0),
            };
            busylight.Pulse(pulseSequence);
        }

        /// <summary>
        /// The seven steps come from the BusyInCallSequence registry keys, with defaultvalues as
        /// fallbacks. Since PulseEventType is "Presence" here, the pulse is sent as the
        /// "On-The-Phone" presence event.
        /// </summary>
        internal void PulseInACall(BusylightColor busylightColor)
        {
            Logger.WriteLine("Busylight.PulseInACall called");
            PulseSequence pulseSequence = new PulseSequence()
            {
                Color = busylightColor,
                Step1 = Registry.GetDwordValue("BusyInCallSequence", "Step1", defaultvalues.default_busyincall_step1),
                Step2 = Registry.GetDwordValue("BusyInCallSequence", "Step2", defaultvalues.default_busyincall_step2),
                Step3 = Registry.GetDwordValue("BusyInCallSequence", "Step3", defaultvalues.default_busyincall_step3),
                Step4 = Registry.GetDwordValue("BusyInCallSequence", "Step4", defaultvalues.default_busyincall_step4),
                Step5 = Registry.GetDwordValue("BusyInCallSequence", "Step5", defaultvalues.default_busyincall_step5),
                Step6 = Registry.GetDwordValue("BusyInCallSequence", "Step6", defaultvalues.default_busyincall_step6),
                Step7 = Registry.GetDwordValue("BusyInCallSequence", "Step7", defaultvalues.default_busyincall_step7),
            };
            busylight.Pulse(pulseSequence, "On-The-Phone");
        }

        /// <summary>
        /// Like Ringing, this does nothing while the state is already BusyInCallSequence, so
        /// repeated in-call notifications do not restart the pulse.
        /// </summary>
        internal void BusyInCallSequence()
        {
            Logger.WriteLine("Busylight.BusyInCallSequence called");
            if (_actualPresence != PresenceState.BusyInCallSequence)
            {
                _actualPresence = PresenceState.BusyInCallSequence;
                if (busylight != null)
                {
                    Logger.WriteLine("Busylight.BusyInCallSequence device found, proceeding");
                    BusylightColor busylightColor = new BusylightColor();
                    busylightColor.BlueRgbValue = Registry.GetDwordValue("BusyInCallSequence", "Blue", 0);
                    busylightColor.RedRgbValue = Registry.GetDwordValue("BusyInCallSequence", "Red", defaultvalues.default_busyincall_red);
                    busylightColor.GreenRgbValue = Registry.GetDwordValue("BusyInCallSequence", "Green", 0);
                    string pulse = Registry.GetStringValue("BusyInACallColor", "Pulse");
                    // The comparison is an exact, case-sensitive match. Only "Pulse", which is
                    // also the default, gives the pulsing sequence; any other string, such as
                    // "pulse" or "Solid", shows a steady light.
                    if (pulse.Equals("Pulse"))
                    {
                        PulseInACall(busylightColor);
                    }
                    else
                    {
                        busylight.Light(busylightColor, "On-The-Phone");
                    }
                }
                else
                {
                    Logger.WriteLine("Busylight.BusyInCallSequence no device found.");
                }
            }
        }

        /// <summary>
        /// The sound clip is read even when playSound is false, which is how the constructor calls
        /// it. With true, it plays a red test alert, blocks the calling thread for two seconds,
        /// ends the "Test" event and redraws the recorded presence.
        /// </summary>
        internal void SetSoundCheck(bool playSound)
        {
            Logger.WriteLine("Busylight.SetSoundCheck called");
            BusylightSoundClip busylightSoundClip = (BusylightSoundClip)Registry.GetDwordValue("SoundClip", 5);
            if (playSound)
            {
                int volume = Registry.GetDwordValue("Volume", defaultvalues.default_volume);
                // The volume is read from the Registry and cast to the volume enum, in the same
                // way as in Ringing.
                busylight.AlertAndReturn(BusylightColor.Red, busylightSoundClip, (BusylightVolume)volume, "Test");
                Thread.Sleep(2000);
                busylight.EndEvent("Alert", "Test");
                // Redraws the state that was recorded before the test. A null state turns the
                // light off.
                DisplayPresence(this._actualPresence);
            }
        }
        /// <summary>
        /// Ignores the IMAlert switch and the current presence state, so the test jingle plays even
        /// when IM alerts are off or a call is ringing. It is sent without an event name.
        /// </summary>
        internal void SetIMSoundCheck()
        {
            Logger.WriteLine("Busylight.SetIMSoundCheck called");
            if (busylight != null)
            {
                bool newIMAlertWithSound = Registry.GetDwordValue("IMAlertWithSound", 1) == 1;
                BusylightColor busylightColor = new BusylightColor();
                busylightColor.BlueRgbValue = Registry.GetDwordValue("IMAlert", "Blue", defaultvalues.default_IMAlert_blue);
                busylightColor.RedRgbValue = Registry.GetDwordValue("IMAlert", "Red", 0);
                busylightColor.GreenRgbValue = Registry.GetDwordValue("IMAlert", "Green", 0);
                BusylightVolume busylightVolume = (BusylightVolume)0;
                if (newIMAlertWithSound)
                {
                    // IMVolume is read when it exists, as in NewIM; else the general Volume setting,
                    // with the IM default used only as its fallback.
                    busylightVolume = (BusylightVolume)Registry.GetDwordValue(Registry.ValueExists("IMVolume") ? "IMVolume" : "Volume", default_IM_volume);
                }
                busylight.Jingle(busylightColor, BusylightJingleClip.MessageReceived, busylightVolume);
            }
            else
            {
                Logger.WriteLine("Busylight.SetImSoundCheck no device found.");
            }
        }

        /// <summary>
        /// Sets the state first, but then calls the presence methods. Ringing and
        /// BusyInCallSequence skip all output when already in their state, so it is cleared before
        /// those two are redrawn.
        /// </summary>
        private void DisplayPresence(PresenceState? presence)
        {
            Logger.WriteLine("Busylight.DisplayPresence called");
            // This assignment only matters when the called method does not set the state itself,
            // as in the Ring case. Free, Busy and the others overwrite it with the same value.
            this._actualPresence = presence;
            if (presence != null)
            {
                switch (presence)
                {
                    case PresenceState.Available:
                        Free();
                        break;
                    case PresenceState.Busy:
                        Busy();
                        break;
                    // Shows plain red without an event name and leaves the recorded state as Ring.
                    case PresenceState.Ring:
                        busylight.Light(BusylightColor.Red);
                        break;
                    case PresenceState.Ringing:
                        ResetInternalPresence();
                        Ringing();
                        break;
                    case PresenceState.Unknown:
                        Off();
                        break;
                    case PresenceState.DoNotDisturb:
                        doNotDisturb();
                        break;
                    case PresenceState.BusyInCallSequence:
                        ResetInternalPresence();
                        BusyInCallSequence();
                        break;
                    case PresenceState.Away:
                        Away();
                        break;
                    case PresenceState.Meeting:
                        Meeting();
                        break;
                    // Every PresenceState member has its own case, so only a number cast to the
                    // enum outside its defined values lands here.
                    default:
                        Logger.WriteLine("DisplayPresence: presence " + presence.ToString() + " ignored.");
                        break;
                }
            }
            else
            {
                Off();
            }
        }

        /// <summary>
        /// Pickup alerts are on unless PickupAlert is set to something other than 1. Sound is off
        /// unless PickupAlertWithSound is exactly 1. The colour falls back to blue 100, with no
        /// value from defaultvalues.
        /// </summary>
        internal void NewPickup()
        {
            Logger.WriteLine("Busylight.NewPickup called");
            bool pickupalert = Registry.GetDwordValue("PickupAlert", 1) == 1;
            if (pickupalert)
            {
                Logger.WriteLine("Busylight NewPickup activated");
                // Same check as NewIM, so with a null state the alert is sent, and during ringing
                // or the in-call sequence it is dropped.
                if (_actualPresence != PresenceState.Ringing && _actualPresence != PresenceState.BusyInCallSequence)
                {
                    Logger.WriteLine("NewPickup sent, because actualpresence is " + _actualPresence.ToString());
                    if (busylight != null)
                    {
                        Logger.WriteLine("NewPickup device found, now sending commands.");
                        bool pickupalertwithsound = Registry.GetDwordValue("PickupAlertWithSound", 0) == 1;
                        BusylightColor busylightColor = new BusylightColor();
                        busylightColor.BlueRgbValue = Registry.GetDwordValue("PickupAlert", "Blue", 100);
                        busylightColor.RedRgbValue = Registry.GetDwordValue("PickupAlert", "Red", 0);
                        busylightColor.GreenRgbValue = Registry.GetDwordValue("PickupAlert", "Green", 0);
                        BusylightVolume busylightVolume = (BusylightVolume)0;
                        if (pickupalertwithsound)
                        {
                            // Pickup sound has no volume setting of its own; it always uses the
                            // general Volume value.
                            busylightVolume = (BusylightVolume)Registry.GetDwordValue("Volume", defaultvalues.default_volume);
                        }
                        // No event name is passed, so no method here ends this jingle by name.
                        busylight.Jingle(busylightColor, BusylightJingleClip.MessagePickup, busylightVolume);
                    }
                }
                else
                {
                    Logger.WriteLine("NewPickup not sent, because actualpresence is " + _actualPresence.ToString());
                }
            }
            else
            {
                Logger.WriteLine("NewPickup deactivated in registry");
            }
        }

        /// <summary>
        /// Of these event names, "Busy" is not among the presence names registered in bls_webex.
        /// </summary>
        internal void Color(PresenceColor color)
        {
            Logger.WriteLine("Busylight.Color called");
            // Uses the SDK's built-in colours, not the registry colours. Any value outside the
            // three members sends nothing.
            switch (color)
            {
                case PresenceColor.Green:
                    busylight.Light(BusylightColor.Green, "Available");
                    break;
                case PresenceColor.Yellow:
                    busylight.Light(BusylightColor.Yellow, "Away");
                    break;
                case PresenceColor.Red:
                    busylight.Light(BusylightColor.Red, "Busy");
                    break;
            }
        }

        /// <summary>
        /// Ends the current SDK object. ResetDevice is the method that creates a new one.
        /// </summary>
        internal void Detach()
        {
            Logger.WriteLine("Busylight.Detach called");
            busylight.Terminate();
        }

        /// <summary>
        /// A DefaultBrightness of -1, which is also the default when unset, means no saved choice.
        /// Then the brightness depends on the device: High when an Omega is connected, else Normal.
        /// A value of 0 or more is cast straight to the brightness enum.
        /// </summary>
        internal void SetBrightness()
        {
            int iBrightnessSetting = Registry.GetDwordValue("DefaultBrightness", -1);
            if (iBrightnessSetting >= 0)
            {
                // A new defaults object replaces the old one, so SetDefaultVolume must run after
                // this to set its volume.
                defaultvalues = new BusylightDefaults((BusylightBrigthness)iBrightnessSetting);
                selectedBrightness = (BusylightBrigthness)iBrightnessSetting;
            }
            else
            {
                if (busylight.IsOmegaConnected)
                {
                    defaultvalues = new BusylightDefaults(BusylightBrigthness.High);
                    selectedBrightness = BusylightBrigthness.High;
                }
                else
                {
                    defaultvalues = new BusylightDefaults(BusylightBrigthness.Normal);
                    selectedBrightness = BusylightBrigthness.Normal;
                }
            }
        }

        /// <summary>
        /// Overwrites default_volume in the defaults object that SetBrightness just built: 25 with
        /// an Omega connected, else 75. This is the fallback wherever the Volume registry value is
        /// read.
        /// </summary>
        private void SetDefaultVolume()
        {
            // 20160317: Lower default volumes by one step on Omegas
            if (busylight.IsOmegaConnected)
            {
                defaultvalues.default_volume = 25; // 50 -> 25
            }
            else
            {
                defaultvalues.default_volume = 75;
            }
        }
    }
}
