/*
 * Drives a Kuando Busylight through the KuandoSDK on behalf of a main form, turning presence
 * changes, calls, messages and tests into lights, pulses, jingles and sounds. The constructor
 * calls ResetDevice, which builds the SDK object, wires its two events, picks brightness and
 * volume defaults and fixes which SDK event type each kind of signal is sent under. The presence
 * methods read their colours from Registry, falling back to BusylightDefaults. They record the
 * shown state in _actualPresence, which Ringing, NewIM, StopIM, NewPickup and the in-call methods
 * consult to skip or suppress signals. When the hub connects, the data source and two priorities
 * are registered once per SDK object, and BusyLightChanged is raised on every hub or device
 * change.
 */
namespace Zentadex
{
    using Busylight;
    using System;
    using System.Reflection;

    /// <summary>
    /// Klasse für die Steuerung des Busylights.
    /// </summary>
    internal class BusyLight
    {
        /// <summary>
        /// Passed to each new KuandoSDK in ResetDevice; it holds the same text as the
        /// DataSourceName of bls_msteams and the sender of both priority objects below.
        /// </summary>
        private const string mydatasourcename = "MS Teams";
        /// <summary>
        /// Values cached in _actualPresence and dispatched by DisplayPresence. Ring is handled only
        /// there, as a plain red light. In_A_Meeting stores BusyInCallSequence, so Meeting reaches
        /// this class only as a DisplayPresence input.
        /// </summary>
        internal enum PresenceState { Unknown, Available, Ringing, Ring, Busy, Away, DoNotDisturb, BusyInCallSequence, Meeting }
        /// <summary>
        /// Inputs for Color, each mapped to a fixed SDK colour and a presence event name.
        /// </summary>
        internal enum PresenceColor { Green, Yellow, Red }
        /// <summary>
        /// Static, so shared by every BusyLight instance. While true, Busy, Free, Away and
        /// doNotDisturb show their colour with a flash of the MissedCallAlert colour instead of a
        /// steady light. Setting it sends nothing; it only changes the next such call.
        /// </summary>
        internal static bool MissedSignalling = false;
        /// <summary>
        /// Fallback colours, pulse steps and volume used whenever a Registry value is missing.
        /// SetBrightness replaces it on each ResetDevice and SetDefaultVolume then adjusts it, so
        /// it holds meaningful values only after ResetDevice has run.
        /// </summary>
        internal BusylightDefaults defaultvalues;
        /// <summary>
        /// Brightness level chosen in SetBrightness, always set together with defaultvalues.
        /// </summary>
        internal BusylightBrigthness selectedBrightness;
        /// <summary>
        /// Fallback for IMVolume in NewIM and LogDefaultValues, and for whichever volume value
        /// SetIMSoundCheck reads.
        /// </summary>
        internal int default_IM_volume = 100;
        /// <summary>
        /// Data source registered with the hub on the first connected hub-mode change of each SDK
        /// object. Version keeps three parts of the running assembly version, e.g. 2.1.7 from
        /// 2.1.7.0. The Presence names match the names passed to Light, Pulse and ColorWithFlash
        /// here; the Alert names match those passed by Ringing, SilentRinging, NewIM, SetSoundCheck
        /// and SMSTextMessage.
        /// </summary>
        internal static BusylightHubDataSourceParameter bls_msteams = new BusylightHubDataSourceParameter
        {
            DataSourceName = "MS Teams",
            Version = Assembly.GetExecutingAssembly().GetName().Version.ToString(3),
            eventnames = new System.Collections.Generic.Dictionary<string, BusylightEventType>
            { { "Presence",
                new BusylightEventType{
                    IsAlertPriority= false,
                    EventNames = new System.Collections.Generic.List<string>
                    { "Available", "Busy", "On-The-Phone", "Away", "Do-Not-Disturb", "In-A-Meeting" }
                }
                },
              {
            "Alert",
                new BusylightEventType{
                    IsAlertPriority=true,
                    EventNames=new System.Collections.Generic.List<string>{ "Call Alert", "New IM", "Test", "Text" }
                }
                }
            }
        };

        /// <summary>
        /// Objekt für die Ansteuerung des Geräts
        /// </summary>
        internal KuandoSDK busylight;

        /// <summary>
        /// Ereignis beim Wechsel des Driver-Status.
        /// </summary>
        internal event EventHandler BusyLightChanged;

        /// <summary>
        /// Last presence this class showed or is about to show. null means nothing since
        /// construction, ResetDevice or ResetInternalPresence. It drives the guards in Ringing,
        /// BusyInCallSequence, In_A_Meeting, NewIM, StopIM and NewPickup, and SetSoundCheck
        /// restores it after its test alert.
        /// </summary>
        private PresenceState? _actualPresence = null;
        /// <summary>
        /// Main form that owns this object, set once in the constructor.
        /// </summary>
        private frmBusylightMain _parent = null;

        /// <summary>
        /// Non-alert priority for the Presence event type of the MS Teams sender, created on the
        /// hub after the alert priority; its event name list starts empty.
        /// </summary>
        private BusylightHubPriorityParameter priority_MSTeamsPresence = new BusylightHubPriorityParameter
        {
            enabled = true,
            IsAlertPriority = false,
            sender = "MS Teams",
            eventtype = "Presence",
            eventnames = new System.Collections.Generic.List<string>()
        };

        /// <summary>
        /// Alert counterpart of the presence priority, created first in Busylight_OnHubModeChanged.
        /// </summary>
        private BusylightHubPriorityParameter priority_MSTeamsAlert = new BusylightHubPriorityParameter
        {
            enabled = true,
            IsAlertPriority = true,
            sender = "MS Teams",
            eventtype = "Alert",
            eventnames = new System.Collections.Generic.List<string>()
        };

        /// <summary>
        /// This flag ensures the data source and the priorities are registered only once per
        /// SDK object, even when the hub mode changes repeatedly. ResetDevice sets it again for
        /// its new SDK object.
        /// </summary>
        bool firsthubchangedcall = true;

        #region Konstruktor

        /// <summary>
        /// Initialisiert ein neu instanziertes Objekt, das auf die Steuerung des Busylights zugreift..
        /// </summary>
        internal BusyLight(frmBusylightMain parent)
        {
            this._parent = parent;
            // ResetDevice comes first: it creates the SDK object and fills defaultvalues, which
            // SetSoundCheck and LogDefaultValues both read.
            ResetDevice();
            // With false this only logs and reads the SoundClip setting; no test signal is played
            // at start-up.
            SetSoundCheck(false);
            // Writes the effective settings to the log once, using the defaults just chosen for
            // the connected device.
            LogDefaultValues();
        }

        /// <summary>
        /// Löst das gerät und initialisiert neu
        /// </summary>
        internal void ResetDevice()
        {
            Logger.WriteLine("Busylight.ResetDevice called");

            // An existing SDK object is logged out before it is replaced, so its session ends
            // before the new object takes over.
            if (busylight != null)
            {
                busylight.Logout();
            }
            // Cleared because the new SDK object shows nothing yet; otherwise Ringing or
            // BusyInCallSequence could skip their first call after a reset.
            _actualPresence = null;
            busylight = new KuandoSDK(mydatasourcename);
            firsthubchangedcall = true;
            // Handlers go on the new object; a hub-mode change leads to registration and, like a
            // device change, to BusyLightChanged.
            busylight.OnBusylightChanged += Busylight_OnBusylightChanged;
            busylight.OnHubModeChanged += Busylight_OnHubModeChanged;
            // SetBrightness replaces defaultvalues with a new object, so SetDefaultVolume must
            // follow it or its volume would be lost. Both read IsOmegaConnected on the fresh SDK
            // object.
            SetBrightness();
            SetDefaultVolume();
            // Alerts, blinks and jingles are sent under the Alert event type, steady light, pulse
            // and colour-with-flash under Presence. Some methods switch a type to Alert for one
            // call and set Presence again right after, so these values are the resting state they
            // return to.
            busylight.AlertEventType = "Alert";
            busylight.BlinkEventType = "Alert";
            busylight.LightEventType = "Presence";
            busylight.PulseEventType = "Presence";
            busylight.ColorWithFlashEventType = "Presence";
            busylight.JingleEventType = "Alert";
            busylight.AutomaticEndEventMode = true;
        }

        /// <summary>
        /// Forgets the cached presence without touching the device, so the next Ringing or
        /// BusyInCallSequence call runs even if it repeats the current state; DisplayPresence uses
        /// it that way.
        /// </summary>
        internal void ResetInternalPresence()
        {
            _actualPresence = null;
        }

        /// <summary>
        /// True while a presence is set, that is, since the last ResetInternalPresence something
        /// was shown.
        /// </summary>
        internal bool InternalPresenceSet()
        {
            return _actualPresence != null;
        }

        /// <summary>
        /// Logs each setting with the same keys and fallbacks the display methods use, so the log
        /// shows what the device would be given. Nothing is sent to the device. The MissedCallAlert
        /// colour appears twice, under the flash and missedcall labels, because both read the same
        /// keys. The In_A_Meeting, PickupAlert and SMSTextMessage sections are not logged.
        /// </summary>
        internal void LogDefaultValues()
        {
            Logger.WriteLine(" Value for DefaultBrightness: " + Registry.GetDwordValue("DefaultBrightness", -1));
            Logger.WriteLine(" Value for busy.RedRgbValue: " + Registry.GetDwordValue("Busy", "Red", this.defaultvalues.default_busy_red));
            Logger.WriteLine(" Value for busy.GreenRgbValue: " + Registry.GetDwordValue("Busy", "Green", 0));
            Logger.WriteLine(" Value for busy.BlueRgbValue: " + Registry.GetDwordValue("Busy", "Blue", 0));
            Logger.WriteLine(" Value for free.RedRgbValue: " + Registry.GetDwordValue("Free", "Red", 0));
            Logger.WriteLine(" Value for free.GreenRgbValue: " + Registry.GetDwordValue("Free", "Green", this.defaultvalues.default_free_green));
            Logger.WriteLine(" Value for free.BlueRgbValue: " + Registry.GetDwordValue("Free", "Blue", 0));
            Logger.WriteLine(" Value for away.RedRgbValue: " + Registry.GetDwordValue("Away", "Red", this.defaultvalues.default_away_red));
            Logger.WriteLine(" Value for away.GreenRgbValue: " + Registry.GetDwordValue("Away", "Green", this.defaultvalues.default_away_green));
            Logger.WriteLine(" Value for away.BlueRgbValue: " + Registry.GetDwordValue("Away", "Blue", 0));
            Logger.WriteLine(" Value for doNotDisturb.RedRgbValue: " + Registry.GetDwordValue("DoNotDisturb", "Red", this.defaultvalues.default_dnd_red));
            Logger.WriteLine(" Value for doNotDisturb.GreenRgbValue: " + Registry.GetDwordValue("DoNotDisturb", "Green", this.defaultvalues.default_dnd_green));
            Logger.WriteLine(" Value for doNotDisturb.BlueRgbValue: " + Registry.GetDwordValue("DoNotDisturb", "Blue", this.defaultvalues.default_dnd_blue));
            Logger.WriteLine(" Value for BusyInCallSequence.RedRgbValue: " + Registry.GetDwordValue("BusyInCallSequence", "Red", this.defaultvalues.default_busyincall_red));
            Logger.WriteLine(" Value for BusyInCallSequence.GreenRgbValue: " + Registry.GetDwordValue("BusyInCallSequence", "Green", 0));
            Logger.WriteLine(" Value for BusyInCallSequence.BlueRgbValue: " + Registry.GetDwordValue("BusyInCallSequence", "Blue", 0));
            Logger.WriteLine(" Value for BusyInACallColor: " + Registry.GetStringValue("BusyInACallColor", "Pulse"));
            Logger.WriteLine(" Value for BusyInCallSequence.Step1: " + Registry.GetDwordValue("BusyInCallSequence", "Step1", this.defaultvalues.default_busyincall_step1));
            Logger.WriteLine(" Value for BusyInCallSequence.Step2: " + Registry.GetDwordValue("BusyInCallSequence", "Step2", this.defaultvalues.default_busyincall_step2));
            Logger.WriteLine(" Value for BusyInCallSequence.Step3: " + Registry.GetDwordValue("BusyInCallSequence", "Step3", this.defaultvalues.default_busyincall_step3));
            Logger.WriteLine(" Value for BusyInCallSequence.Step4: " + Registry.GetDwordValue("BusyInCallSequence", "Step4", this.defaultvalues.default_busyincall_step4));
            Logger.WriteLine(" Value for BusyInCallSequence.Step5: " + Registry.GetDwordValue("BusyInCallSequence", "Step5", this.defaultvalues.default_busyincall_step5));
            Logger.WriteLine(" Value for BusyInCallSequence.Step6: " + Registry.GetDwordValue("BusyInCallSequence", "Step6", this.defaultvalues.default_busyincall_step6));
            Logger.WriteLine(" Value for BusyInCallSequence.Step7: " + Registry.GetDwordValue("BusyInCallSequence", "Step7", this.defaultvalues.default_busyincall_step7));
            Logger.WriteLine(" Value for ringing.RedRgbValue: " + Registry.GetDwordValue("Ringing", "Red", 0));
            Logger.WriteLine(" Value for ringing.GreenRgbValue: " + Registry.GetDwordValue("Ringing", "Green", 0));
            Logger.WriteLine(" Value for ringing.BlueRgbValue: " + Registry.GetDwordValue("Ringing", "Blue", this.defaultvalues.default_ringing_blue));
            Logger.WriteLine(" Value for flash.RedRgbValue: " + Registry.GetDwordValue("MissedCallAlert", "Red", 0));
            Logger.WriteLine(" Value for flash.GreenRgbValue: " + Registry.GetDwordValue("MissedCallAlert", "Green", 0));
            Logger.WriteLine(" Value for flash.BlueRgbValue: " + Registry.GetDwordValue("MissedCallAlert", "Blue", this.defaultvalues.default_missedConversationAlert_blue));
            Logger.WriteLine(" Value for volume: " + Registry.GetDwordValue("Volume", this.defaultvalues.default_volume));
            Logger.WriteLine(" Value for soundClip: " + Registry.GetDwordValue("SoundClip", 5));
            Logger.WriteLine(" Value for IMAlert: " + Registry.GetDwordValue("IMAlert", 1));
            Logger.WriteLine(" Value for IMAlertWithSound: " + Registry.GetDwordValue("IMAlertWithSound", 1));
            Logger.WriteLine(" Value for IMVolume: " + Registry.GetDwordValue("IMVolume", this.default_IM_volume));
            Logger.WriteLine(" Value for NewIMAlert.RedRgbValue: " + Registry.GetDwordValue("IMAlert", "Red", 0));
            Logger.WriteLine(" Value for NewIMAlert.GreenRgbValue: " + Registry.GetDwordValue("IMAlert", "Green", 0));
            Logger.WriteLine(" Value for NewIMAlert.BlueRgbValue: " + Registry.GetDwordValue("IMAlert", "Blue", this.defaultvalues.default_IMAlert_blue));
            Logger.WriteLine(" Value for MissedCallNotification: " + Registry.GetDwordValue("MissedCallNotification", 0));
            Logger.WriteLine(" Value for missedcall.RedRgbValue: " + Registry.GetDwordValue("MissedCallAlert", "Red", 0));
            Logger.WriteLine(" Value for missedcall.GreenRgbValue: " + Registry.GetDwordValue("MissedCallAlert", "Green", 0));
            Logger.WriteLine(" Value for missedcall.BlueRgbValue: " + Registry.GetDwordValue("MissedCallAlert", "Blue", this.defaultvalues.default_missedConversationAlert_blue));
            Logger.WriteLine(" Value for UseTeamsIconInfo: " + Registry.GetDwordValue("UseTeamsIconInfo", 0));
        }

        /// <summary>
        /// Write-only tuning of the input sensitivity and trigger time on the current SDK object. 0
        /// leaves both as they are, 1 sets 5 and 85, 2 sets 3 and 250, and any other value,
        /// negatives included, sets 2 and 250. ResetDevice does not re-apply it.
        /// </summary>
        internal int KuandoboxSensivity
        {
            set
            {
                switch (value)
                {
                    case 0: // Auto
                        break;
                    case 1: // Terminal
                        this.busylight.DPI_Sensivity = 5;
                        this.busylight.DPI_Triggertime = 85;
                        break;
                    case 2: // Normal
                        this.busylight.DPI_Sensivity = 3;
                        this.busylight.DPI_Triggertime = 250;
                        break;
                    default:
                        this.busylight.DPI_Sensivity = 2;
                        this.busylight.DPI_Triggertime = 250;
                        break;
                }
            }
        }
        #endregion



        #region Methoden
        /// <summary>
        /// Handles the SDK hub-mode event. While the hub is connected, the first call per SDK
        /// object registers bls_msteams and then the alert and presence priorities, so the source
        /// exists before priorities naming its sender; every connected call then waits two seconds.
        /// BusyLightChanged is raised in all cases, also when the hub is not connected.
        /// </summary>
        private void Busylight_OnHubModeChanged()
        {
            Logger.WriteLine("Busylight_OnHubModeChanged");
            if (busylight.IsHubConnected)
            {
                if (firsthubchangedcall)
                {
                    // Cleared before registering, so a later hub change on the same SDK object
                    // skips registration even if one of the calls below throws.
                    firsthubchangedcall = false;
                    busylight.RegisterDataSource(bls_msteams);
                    busylight.CreateInitialPriority(priority_MSTeamsAlert);
                    busylight.CreateInitialPriority(priority_MSTeamsPresence);
                }
                System.Threading.Thread.Sleep(2000); // damit die komplette Struktur, vor allem auf dem Omega, erstellt ist, x Sekunden warten
            }
            Busylight_OnBusylightChanged();
        }
        /// <summary>
        /// Forwards SDK change events to BusyLightChanged with empty EventArgs; nothing is raised
        /// when no handler is attached.
        /// </summary>
        private void Busylight_OnBusylightChanged()
        {
            if (this.BusyLightChanged != null) this.BusyLightChanged(this, new EventArgs());
        }

        /// <summary>
        /// Write-only; the value is cast to a byte for DPI_Timeout, so only 0 to 255 pass through
        /// unchanged. Like the sensitivity, ResetDevice does not re-apply it.
        /// </summary>
        internal int KuandoboxFadeouttime
        {
            set { this.busylight.DPI_Timeout = (byte)value; }
        }

        /// <summary>
        /// Asks the current SDK object on each read, so the answer follows the device after a
        /// reset.
        /// </summary>
        internal bool BusyLightExists
        {
            get
            {
                return this.busylight.IsLightSupported;
            }
        }

        internal bool IsSoundSupported
        {
            get
            {
                return this.busylight.IsSoundSupported;
            }
        }

        /// <summary>
        /// Reports whether the SDK object supports input events.
        /// </summary>
        internal bool KuandoBoxExists
        {
            get
            {
                return this.busylight.IsInputEventSupported;
            }
        }
        /// <summary>
        /// Stellt das Busylight auf den Busy-Status.
        /// </summary>
        internal void Busy()
        {
            Logger.WriteLine("Busylight.Busy called");
            // The state is recorded before the device check, so the guards elsewhere see Busy even
            // when no SDK object exists.
            this._actualPresence = PresenceState.Busy;

            if (this.busylight != null)
            {
                Logger.WriteLine("Busylight.Busy device found, proceeding");
                // Red falls back to the brightness-dependent default, green and blue to 0.
                BusylightColor busyBL = new BusylightColor();
                busyBL.BlueRgbValue = Registry.GetDwordValue("Busy", "Blue", 0);
                busyBL.RedRgbValue = Registry.GetDwordValue("Busy", "Red", this.defaultvalues.default_busy_red);
                busyBL.GreenRgbValue = Registry.GetDwordValue("Busy", "Green", 0);

                // The MissedCallAlert colour is read on every call, also when MissedSignalling is
                // off and the flash is not used.
                BusylightColor missedCA = new BusylightColor();
                missedCA.BlueRgbValue = Registry.GetDwordValue("MissedCallAlert", "Blue", this.defaultvalues.default_missedConversationAlert_blue);
                missedCA.RedRgbValue = Registry.GetDwordValue("MissedCallAlert", "Red", 0);
                missedCA.GreenRgbValue = Registry.GetDwordValue("MissedCallAlert", "Green", 0);

                // MissedSignalling is read at call time, so a change takes effect with the next
                // presence update.
                if (MissedSignalling)
                {
                    busylight.ColorWithFlash(busyBL, missedCA, "Busy");
                }
                else
                {
                    busylight.Light(busyBL, "Busy");
                }
            }
            else
            {
                Logger.WriteLine("Busylight.Busy no device found.");
            }
        }

        /// <summary>
        /// Stellt das Busylight auf den Available-Status.
        /// </summary>
        internal void Free()
        {
            Logger.WriteLine("Busylight.Free called");
            // Recorded even without a device, as in Busy.
            this._actualPresence = PresenceState.Available;

            if (this.busylight != null)
            {
                Logger.WriteLine("Busylight.Free device found, proceeding");
                BusylightColor freeBL = new BusylightColor();
                freeBL.BlueRgbValue = Registry.GetDwordValue("Free", "Blue", 0);
                freeBL.RedRgbValue = Registry.GetDwordValue("Free", "Red", 0);
                // Only green has a brightness-dependent default; red and blue fall back to 0.
                freeBL.GreenRgbValue = Registry.GetDwordValue("Free", "Green", this.defaultvalues.default_free_green);

                BusylightColor missedCA = new BusylightColor();
                missedCA.BlueRgbValue = Registry.GetDwordValue("MissedCallAlert", "Blue", this.defaultvalues.default_missedConversationAlert_blue);
                missedCA.RedRgbValue = Registry.GetDwordValue("MissedCallAlert", "Red", 0);
                missedCA.GreenRgbValue = Registry.GetDwordValue("MissedCallAlert", "Green", 0);
                if (MissedSignalling)
                {
                    busylight.ColorWithFlash(freeBL, missedCA, "Available");
                }
                else
                {
                    busylight.Light(freeBL, "Available");
                }
            }
            else
            {
                Logger.WriteLine("Busylight.Free no device found.");
            }
        }

        /// <summary>
        /// Signalisiert einen eingehenden Anruf ohne Ton
        /// </summary>
        internal void SilentRinging()
        {
            // Unlike Ringing, this leaves _actualPresence unchanged, so NewIM and StopIM are not
            // held back by it and a following Ringing call is not skipped.
            Logger.WriteLine("Busylight.SilentRinging called");

            if (this.busylight != null)
            {
                Logger.WriteLine("Busylight.Ringing device found, proceeding");
                BusylightColor busylightColor = new BusylightColor();
                busylightColor.BlueRgbValue = Registry.GetDwordValue("Ringing", "Blue", this.defaultvalues.default_ringing_blue);
                busylightColor.RedRgbValue = Registry.GetDwordValue("Ringing", "Red", 0);
                busylightColor.GreenRgbValue = Registry.GetDwordValue("Ringing", "Green", 0);

                // The Ringing colour is pulsed with the step values of the BusyInCallSequence
                // section, the same steps PulseInACall uses.
                PulseSequence sequence = new PulseSequence
                {
                    Color = busylightColor,
                    Step1 = Registry.GetDwordValue("BusyInCallSequence", "Step1", this.defaultvalues.default_busyincall_step1),
                    Step2 = Registry.GetDwordValue("BusyInCallSequence", "Step2", this.defaultvalues.default_busyincall_step2),
                    Step3 = Registry.GetDwordValue("BusyInCallSequence", "Step3", this.defaultvalues.default_busyincall_step3),
                    Step4 = Registry.GetDwordValue("BusyInCallSequence", "Step4", this.defaultvalues.default_busyincall_step4),
                    Step5 = Registry.GetDwordValue("BusyInCallSequence", "Step5", this.defaultvalues.default_busyincall_step5),
                    Step6 = Registry.GetDwordValue("BusyInCallSequence", "Step6", this.defaultvalues.default_busyincall_step6),
                    Step7 = Registry.GetDwordValue("BusyInCallSequence", "Step7", this.defaultvalues.default_busyincall_step7)
                };
                // The pulse is sent under Alert with the Call Alert name, the pair StopRinging
                // ends; PulseEventType then returns to Presence for later presence pulses.
                busylight.PulseEventType = "Alert";
                busylight.Pulse(sequence, "Call Alert");
                busylight.PulseEventType = "Presence";

            }
        }
        /// <summary>
        /// Beendet ein zuvor aktiviertes Ringing
        /// </summary>
        internal void StopRinging()
        {
            // Ends the Call Alert event of the Alert type, covering both the alert from Ringing
            // and the pulse from SilentRinging. _actualPresence stays Ringing, so a new presence
            // or ResetInternalPresence is needed before Ringing runs again.
            Logger.WriteLine("Busylight.StopRinging called. Actual presence is " + _actualPresence.ToString());
            busylight.EndEvent("Alert", "Call Alert");
        }


        /// <summary>
        /// Stellt das Busylight auf den Ringing-Status.
        /// </summary>
        internal void Ringing()
        {
            Logger.WriteLine("Busylight.Ringing called");
            // A repeat call while already Ringing does nothing, so the alert is not restarted.
            if (this._actualPresence != PresenceState.Ringing)
            {
                // Captured before the state is overwritten; it decides whether the ring may be
                // silenced.
                bool wasAway = (this._actualPresence == PresenceState.Away);
                this._actualPresence = PresenceState.Ringing;
                if (this.busylight != null)
                {
                    Logger.WriteLine("Busylight.Ringing device found, proceeding");
                    BusylightColor busylightColor = new BusylightColor();
                    busylightColor.BlueRgbValue = Registry.GetDwordValue("Ringing", "Blue", this.defaultvalues.default_ringing_blue);
                    busylightColor.RedRgbValue = Registry.GetDwordValue("Ringing", "Red", 0);
                    busylightColor.GreenRgbValue = Registry.GetDwordValue("Ringing", "Green", 0);
                    // Any MuteOnAway value above 0 turns muting on; the default 0 leaves it off.
                    bool muteOnAway = Registry.GetDwordValue("MuteOnAway", 0) > 0;
                    // Example: with Away shown and MuteOnAway 1, a silent pulse in the ringing
                    // colour is sent; with Busy shown, or MuteOnAway 0, the alert with sound is
                    // sent.
                    if ((wasAway) && (muteOnAway))
                    {
                        // Same temporary switch to the Alert type as in SilentRinging, so
                        // StopRinging ends this pulse too.
                        busylight.PulseEventType = "Alert";
                        busylight.Pulse(busylightColor, "Call Alert");
                        busylight.PulseEventType = "Presence";
                    }
                    else
                    { 
                        // The stored numbers are cast straight to the SDK volume and clip enums.
                        BusylightVolume busylightVolume = (BusylightVolume)Registry.GetDwordValue("Volume", this.defaultvalues.default_volume);
                        // The sound clip defaults to 5 here, as in SetSoundCheck, when SoundClip
                        // is missing.
                        BusylightSoundClip busylightSoundClip = (BusylightSoundClip)Registry.GetDwordValue("SoundClip", 5);
                        // The registry value is multiplied by 8 and passed as a byte. For example,
                        // 10 gives 80. Any value of 32 or more gives the longest length, 255. A
                        // value of 0 selects the plain Alert without a length.
                        int durationmn = Registry.GetDwordValue("MaxRingingAlertLength", 0) * 8;
                        if (durationmn == 0)
                        {
                            busylight.Alert(busylightColor, busylightSoundClip, busylightVolume, "Call Alert");
                        }
                        else
                        {
                            busylight.Alert2(busylightColor, busylightSoundClip, busylightVolume, (byte)Math.Min(durationmn, 255), "Call Alert");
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
        /// Stellt das Busylight auf den NewIM-Status.
        /// </summary>
        internal void NewIM()
        {
            Logger.WriteLine("Busylight.NewIM called");

            // Only exactly 1 enables the alert; a missing value counts as 1, any other number
            // disables it.
            bool IM_alert = Registry.GetDwordValue("IMAlert", 1) == 1;
            if (IM_alert)
            {
                Logger.WriteLine("NewIM activated");
                // Held back while a call rings or runs; In_A_Meeting also stores
                // BusyInCallSequence, so meetings hold it back too.
                if (_actualPresence != PresenceState.Ringing && this._actualPresence != PresenceState.BusyInCallSequence)
                {
                    Logger.WriteLine("Busylight NewIM sent, because actualpresence is " + this._actualPresence);
                    if (this.busylight != null)
                    {
                        Logger.WriteLine("NewIM device found, now sending commands.");
                        // Same rule as the enable flag: a missing value means sound on, only 1
                        // counts as on.
                        bool IM_sound = Registry.GetDwordValue("IMAlertWithSound", 1) == 1;

                        BusylightColor busylightColor = new BusylightColor();
                        busylightColor.BlueRgbValue = Registry.GetDwordValue("IMAlert", "Blue", this.defaultvalues.default_IMAlert_blue);
                        busylightColor.RedRgbValue = Registry.GetDwordValue("IMAlert", "Red", 0);
                        busylightColor.GreenRgbValue = Registry.GetDwordValue("IMAlert", "Green", 0);

                        // Volume stays 0 when sound is off, leaving only the colour of the jingle.
                        BusylightVolume busylightVolume = (BusylightVolume)0;
                        if (IM_sound) // playing sound if activated
                        {
                            // The existence check decides the fallback: without it a missing
                            // IMVolume would give default_IM_volume instead of the general volume
                            // and its brightness-dependent default.
                            if (Registry.ValueExists("IMVolume"))
                            {
                                busylightVolume = (BusylightVolume)Registry.GetDwordValue("IMVolume", this.default_IM_volume);
                            }
                            else // IMVolume not defined in Registry, defaulting to the standard volume
                            {
                                busylightVolume = (BusylightVolume)Registry.GetDwordValue("Volume", this.defaultvalues.default_volume);
                            }
                        }
                        Logger.WriteLine("NewIM, volume: " + busylightVolume.ToString());
                        busylight.Jingle(busylightColor, BusylightJingleClip.Chime3, busylightVolume, "New IM");
                    }
                }
                else
                {
                    Logger.WriteLine("Busylight NewIM not sent, because actualpresence is " + this._actualPresence);
                }
            }
            else
            {
                Logger.WriteLine("Busylight NewIM deactivated in registry");
            }
        }

        /// <summary>
        /// Beendet ein zuvor aktiviertes NewIM
        /// </summary>
        internal void StopIM()
        {
            Logger.WriteLine("Busylight.StopIM called");
            // Same guard as NewIM, so during a call or meeting the New IM event is left alone; a
            // jingle started before the call began stays until a StopIM after the state has
            // changed.
            if (this._actualPresence != PresenceState.Ringing && this._actualPresence != PresenceState.BusyInCallSequence)
            {
                Logger.WriteLine("Busylight StopIM sent, because actualpresence is " + this._actualPresence);
                // AlertEventType is Alert, set in ResetDevice, the type NewIM's jingle is sent
                // under.
                busylight.EndEvent(busylight.AlertEventType, "New IM");
            }
            else
            {
                Logger.WriteLine("Busylight StopIM not sent, because actualpresence is " + this._actualPresence);
            }
        }

        internal void MissedCall()
        {
        }

        /// <summary>
        /// Starts a notification in the MissedCallAlert colour under the name Missed Call, which
        /// StopNotification ends by that same name. _actualPresence is left unchanged.
        /// </summary>
        internal void StartNotification()
        {
            BusylightColor missedCA = new BusylightColor();
            missedCA.BlueRgbValue = Registry.GetDwordValue("MissedCallAlert", "Blue", this.defaultvalues.default_missedConversationAlert_blue);
            missedCA.RedRgbValue = Registry.GetDwordValue("MissedCallAlert", "Red", 0);
            missedCA.GreenRgbValue = Registry.GetDwordValue("MissedCallAlert", "Green", 0);

            busylight.StartNotification(missedCA, "Missed Call");
        }

        internal void StopNotification()
        {
            busylight.StopNotification("Missed Call");
        }
        /// <summary>
        /// Stellt das Busylight auf den Away-Status.
        /// </summary>
        internal void Away()
        {
            Logger.WriteLine("Busylight.Away called");
            // Recorded even without a device, so a later Ringing sees Away and can apply
            // MuteOnAway.
            this._actualPresence = PresenceState.Away;

            if (this.busylight != null)
            {
                Logger.WriteLine("Busylight.Away device found, proceeding");
                BusylightColor awayBL = new BusylightColor();
                awayBL.BlueRgbValue = Registry.GetDwordValue("Away", "Blue", 0);
                // Red and green both have brightness-dependent defaults; blue falls back to 0.
                awayBL.RedRgbValue = Registry.GetDwordValue("Away", "Red", this.defaultvalues.default_away_red);
                awayBL.GreenRgbValue = Registry.GetDwordValue("Away", "Green", this.defaultvalues.default_away_green);

                BusylightColor missedCA = new BusylightColor();
                missedCA.BlueRgbValue = Registry.GetDwordValue("MissedCallAlert", "Blue", this.defaultvalues.default_missedConversationAlert_blue);
                missedCA.RedRgbValue = Registry.GetDwordValue("MissedCallAlert", "Red", 0);
                missedCA.GreenRgbValue = Registry.GetDwordValue("MissedCallAlert", "Green", 0);
                if (MissedSignalling)
                {
                    busylight.ColorWithFlash(awayBL, missedCA, "Away");
                }
                else
                {
                    busylight.Light(awayBL, "Away");
                }

            }
            else
            {
                Logger.WriteLine("Busylight.Away no device found.");
            }
        }

        /// <summary>
        /// Stellt das Busylight auf den Unknown-Status.
        /// </summary>
        internal void Logout()
        {
            Logger.WriteLine("Busylight.Logout called");
            // The state becomes Unknown, not null, so InternalPresenceSet stays true after a
            // logout.
            this._actualPresence = PresenceState.Unknown;
            if (this.busylight != null)
            {
                Logger.WriteLine("Busylight.Logout device found, proceeding");
                // Ends the session of the current SDK object; only ResetDevice creates a new one.
                busylight.Logout();
            }
        }
        /// <summary>
        /// Stellt das Busylight auf den Unknown-Status.
        /// </summary>
        internal void Off()
        {
            Logger.WriteLine("Busylight.Off called");
            // Also Unknown rather than null; DisplayPresence maps both Unknown and null to this
            // method.
            this._actualPresence = PresenceState.Unknown;
            if (this.busylight != null)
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
        /// All three colour channels here have brightness-dependent defaults, unlike Busy, Free and
        /// Away, which default some channels to 0.
        /// </summary>
        internal void doNotDisturb()
        {
            Logger.WriteLine("Busylight.doNotDisturb called");
            this._actualPresence = PresenceState.DoNotDisturb;
            if (this.busylight != null)
            {
                Logger.WriteLine("Busylight.doNotDisturb device found, proceeding");
                BusylightColor DND = new BusylightColor();
                DND.BlueRgbValue = Registry.GetDwordValue("DoNotDisturb", "Blue", this.defaultvalues.default_dnd_blue);
                DND.RedRgbValue = Registry.GetDwordValue("DoNotDisturb", "Red", this.defaultvalues.default_dnd_red);
                DND.GreenRgbValue = Registry.GetDwordValue("DoNotDisturb", "Green", this.defaultvalues.default_dnd_green);

                BusylightColor missedCA = new BusylightColor();
                missedCA.BlueRgbValue = Registry.GetDwordValue("MissedCallAlert", "Blue", this.defaultvalues.default_missedConversationAlert_blue);
                missedCA.RedRgbValue = Registry.GetDwordValue("MissedCallAlert", "Red", 0);
                missedCA.GreenRgbValue = Registry.GetDwordValue("MissedCallAlert", "Green", 0);

                if (MissedSignalling)
                {
                    busylight.ColorWithFlash(DND, missedCA, "Do-Not-Disturb");
                }
                else
                {
                    busylight.Light(DND, "Do-Not-Disturb");
                }
            }
            else
            {
                Logger.WriteLine("Busylight.doNotDisturb no device found.");
            }
        }

        /// <summary>
        /// Pulses the given colour with the seven step values of the BusyInCallSequence section
        /// under the On-The-Phone name. It neither changes _actualPresence nor checks for a missing
        /// SDK object; BusyInCallSequence does both before calling it.
        /// </summary>
        internal void PulseInACall(BusylightColor busylightColor)
        {
            Logger.WriteLine("Busylight.PulseInACall called");
            PulseSequence sequence = new PulseSequence
            {
                Color = busylightColor,
                Step1 = Registry.GetDwordValue("BusyInCallSequence", "Step1", this.defaultvalues.default_busyincall_step1),
                Step2 = Registry.GetDwordValue("BusyInCallSequence", "Step2", this.defaultvalues.default_busyincall_step2),
                Step3 = Registry.GetDwordValue("BusyInCallSequence", "Step3", this.defaultvalues.default_busyincall_step3),
                Step4 = Registry.GetDwordValue("BusyInCallSequence", "Step4", this.defaultvalues.default_busyincall_step4),
                Step5 = Registry.GetDwordValue("BusyInCallSequence", "Step5", this.defaultvalues.default_busyincall_step5),
                Step6 = Registry.GetDwordValue("BusyInCallSequence", "Step6", this.defaultvalues.default_busyincall_step6),
                Step7 = Registry.GetDwordValue("BusyInCallSequence", "Step7", this.defaultvalues.default_busyincall_step7)
            };
            busylight.Pulse(sequence, "On-The-Phone");
        }

        internal void BusyInCallSequence()
        {
            Logger.WriteLine("Busylight.BusyInCallSequence called");

            // A repeat call while already in this state does nothing, so the pulse is not
            // restarted.
            if (this._actualPresence != PresenceState.BusyInCallSequence)
            {
                this._actualPresence = PresenceState.BusyInCallSequence;
                if (this.busylight != null)
                {
                    Logger.WriteLine("Busylight.BusyInCallSequence device found, proceeding");
                    BusylightColor busylightColor = new BusylightColor();
                    busylightColor.BlueRgbValue = Registry.GetDwordValue("BusyInCallSequence", "Blue", 0);
                    busylightColor.RedRgbValue = Registry.GetDwordValue("BusyInCallSequence", "Red", this.defaultvalues.default_busyincall_red);
                    busylightColor.GreenRgbValue = Registry.GetDwordValue("BusyInCallSequence", "Green", 0);
                    string preSelectedColor = Registry.GetStringValue("BusyInACallColor", "Pulse");
                    // BusyInACallColor must equal Pulse exactly, case included, to pulse; any
                    // other text gives a steady light in the same colour.
                    if (preSelectedColor.Equals("Pulse"))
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
        /// Same as PulseInACall, but the steps come from the In_A_Meeting section, falling back to
        /// the in-call step defaults, and the pulse is sent under In-A-Meeting.
        /// </summary>
        internal void PulseInAMeeting(BusylightColor busylightColor)
        {
            Logger.WriteLine("Busylight.PulseInACall called");
            PulseSequence sequence = new PulseSequence
            {
                Color = busylightColor,
                Step1 = Registry.GetDwordValue("In_A_Meeting", "Step1", this.defaultvalues.default_busyincall_step1),
                Step2 = Registry.GetDwordValue("In_A_Meeting", "Step2", this.defaultvalues.default_busyincall_step2),
                Step3 = Registry.GetDwordValue("In_A_Meeting", "Step3", this.defaultvalues.default_busyincall_step3),
                Step4 = Registry.GetDwordValue("In_A_Meeting", "Step4", this.defaultvalues.default_busyincall_step4),
                Step5 = Registry.GetDwordValue("In_A_Meeting", "Step5", this.defaultvalues.default_busyincall_step5),
                Step6 = Registry.GetDwordValue("In_A_Meeting", "Step6", this.defaultvalues.default_busyincall_step6),
                Step7 = Registry.GetDwordValue("In_A_Meeting", "Step7", this.defaultvalues.default_busyincall_step7)
            };
            busylight.Pulse(sequence, "In-A-Meeting");
        }

        internal void In_A_Meeting()
        {
            Logger.WriteLine("Busylight.In_A_Meeting called");

            // Guard and stored state are BusyInCallSequence, shared with BusyInCallSequence, so
            // calling either right after the other does nothing until the state changes.
            if (this._actualPresence != PresenceState.BusyInCallSequence)
            {
                this._actualPresence = PresenceState.BusyInCallSequence;
                if (this.busylight != null)
                {
                    Logger.WriteLine("Busylight.In_A_Meeting device found, proceeding");
                    BusylightColor busylightColor = new BusylightColor();
                    busylightColor.BlueRgbValue = Registry.GetDwordValue("In_A_Meeting", "Blue", 0);
                    busylightColor.RedRgbValue = Registry.GetDwordValue("In_A_Meeting", "Red", this.defaultvalues.default_busyincall_red);
                    busylightColor.GreenRgbValue = Registry.GetDwordValue("In_A_Meeting", "Green", 0);
                    // The In_A_Meeting value itself selects the mode: exactly Pulse pulses,
                    // anything else gives a steady light.
                    string preSelectedColor = Registry.GetStringValue("In_A_Meeting", "Pulse");
                    if (preSelectedColor.Equals("Pulse"))
                    {
                        PulseInAMeeting(busylightColor);
                    }
                    else
                    {
                        busylight.Light(busylightColor, "In-A-Meeting");
                    }
                }
                else
                {
                    Logger.WriteLine("Busylight.In_A_Meeting no device found.");
                }
            }
        }


        /// <summary>
        /// Löst ein Testsignal aus.
        /// </summary>
        /// <param name="playSound">TRUE, um das Testsignal mit Ton abzuspielen.</param>
        internal void SetSoundCheck(bool playSound)
        {
            Logger.WriteLine("Busylight.SetSoundCheck called");
            // The clip defaults to 5, as in Ringing.
            BusylightSoundClip busylightSoundClip = (BusylightSoundClip)Registry.GetDwordValue("SoundClip", 5);
            // The test sends a red AlertAndReturn, holds it for two seconds on the calling thread,
            // then ends it; DisplayPresence then redraws the cached presence, or turns the light
            // off if none is cached.
            if (playSound)
            {
                int volume = Registry.GetDwordValue("Volume", this.defaultvalues.default_volume);
                // Red is fixed here; only the clip and volume come from the registry.
                busylight.AlertAndReturn(BusylightColor.Red, busylightSoundClip, (BusylightVolume)volume, "Test");
                System.Threading.Thread.Sleep(2000);
                busylight.EndEvent("Alert", "Test");
                DisplayPresence(this._actualPresence);
            }
        }

        /// <summary>
        /// Plays the IM jingle once as a test, with the colour and sound rules of NewIM but without
        /// its enable flag, presence guard or event name.
        /// </summary>
        internal void SetIMSoundCheck()
        {
            Logger.WriteLine("Busylight.SetIMSoundCheck called");
            if (this.busylight != null)
            {
                // Only exactly 1 counts as on; a missing value means on.
                bool IM_sound = Registry.GetDwordValue("IMAlertWithSound", 1) == 1;

                BusylightColor busylightColor = new BusylightColor();
                busylightColor.BlueRgbValue = Registry.GetDwordValue("IMAlert", "Blue", this.defaultvalues.default_IMAlert_blue);
                busylightColor.RedRgbValue = Registry.GetDwordValue("IMAlert", "Red", 0);
                busylightColor.GreenRgbValue = Registry.GetDwordValue("IMAlert", "Green", 0);

                BusylightVolume busylightVolume = (BusylightVolume)0;
                if (IM_sound) // playing sound if activated
                {
                    // The test reads IMVolume when it exists, as NewIM does, else the general Volume
                    // setting, falling back to default_IM_volume (100).
                    busylightVolume = (BusylightVolume)Registry.GetDwordValue(Registry.ValueExists("IMVolume") ? "IMVolume" : "Volume", this.default_IM_volume);
                }

                busylight.Jingle(busylightColor, BusylightJingleClip.Chime3, busylightVolume);
            }
            else
            {
                Logger.WriteLine("Busylight.SetImSoundCheck no device found.");
            }
        }

        /// <summary>
        /// Zeigt die im Kontakt gehinterlegte Presence auf dem Busylight an
        /// </summary>
        /// <param name="presence"></param>
        private void DisplayPresence(PresenceState? presence)
        {
            Logger.WriteLine("Busylight.DisplayPresence called");
            // The cached state is set to the requested presence before the dispatch. Each target
            // method then sets it again itself; Ringing and BusyInCallSequence skip their work when
            // it already matches, so for them it is cleared first.
            this._actualPresence = presence;
            if (presence != null)
            {
                switch (presence.Value)
                {
                    case PresenceState.Available:
                        Free();
                        break;
                    case PresenceState.Busy:
                        Busy();
                        break;
                    case PresenceState.Ring:
                        // Ring has no method of its own: a plain red light with no event name, and
                        // the cached value stays Ring.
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
                    // In_A_Meeting is called without a reset; its guard passes because the cached
                    // value is Meeting, not BusyInCallSequence.
                    case PresenceState.Meeting:
                        In_A_Meeting();
                        break;
                    case PresenceState.Away:
                        Away();
                        break;
                    // Reached only by numbers outside the declared enum values, since every
                    // declared value is handled above.
                    default:
                        Logger.WriteLine("DisplayPresence: presence " + presence.Value.ToString() + " ignored.");
                        break;
                }
            }
            else
            {
                // null, as after a reset, turns the light off and caches Unknown.
                Off();
            }
        }

        internal void NewPickup()
        {
            Logger.WriteLine("Busylight.NewPickup called");

            // PickupAlert defaults to on (1) and PickupAlertWithSound, read below, to off (0);
            // each needs exactly 1 to be on.
            bool pickup_alert = Registry.GetDwordValue("PickupAlert", 1) == 1;
            if (pickup_alert)
            {
                Logger.WriteLine("Busylight NewPickup activated");
                if (_actualPresence != PresenceState.Ringing && this._actualPresence != PresenceState.BusyInCallSequence)
                {
                    Logger.WriteLine("NewPickup sent, because actualpresence is " + this._actualPresence);
                    if (this.busylight != null)
                    {
                        Logger.WriteLine("NewPickup device found, now sending commands.");
                        bool pickup_sound = Registry.GetDwordValue("PickupAlertWithSound", 0) == 1;
                        // Falls back to red 100 with green and blue 0 when the PickupAlert colour
                        // is not stored.
                        BusylightColor busylightColor = readColorFromRegistry("PickupAlert", 100, 0, 0);

                        BusylightVolume busylightVolume = (BusylightVolume)0;
                        if (pickup_sound) // playing sound if activated
                        {
                            busylightVolume = (BusylightVolume)Registry.GetDwordValue("Volume", this.defaultvalues.default_volume);
                        }

                        // Sent with the Pickup jingle clip and no event name.
                        busylight.Jingle(busylightColor, BusylightJingleClip.Pickup, busylightVolume);
                    }
                }
                else
                {
                    Logger.WriteLine("NewPickup not sent, because actualpresence is " + this._actualPresence);
                }
            }
            else
            {
                Logger.WriteLine("NewPickup deactivated in registry");
            }
        }

        internal void Color(PresenceColor color)
        {
            Logger.WriteLine("Busylight.Color called");
            // Fixed SDK colours; the registry and MissedSignalling are ignored and _actualPresence
            // is left unchanged.
            switch (color)
            {
                case PresenceColor.Green:
                    // These fixed colours use event names that are in the presence list of
                    // bls_msteams.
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
        /// Beendet die Verbindung und gibt das Busylight frei.
        /// </summary>
        internal void Detach()
        {
            Logger.WriteLine("Busylight.Detach called");
            // Ends the current SDK object; unlike ResetDevice, no new one is created.
            busylight.Terminate();
        }

        /// <summary>
        /// Builds a colour from the Red, Green and Blue values of one registry section, each with
        /// its own fallback. Example: a PickupAlert section with only Green set to 50 gives red
        /// 100, green 50, blue 0.
        /// </summary>
        private BusylightColor readColorFromRegistry(string section, int red_default, int green_default, int blue_default)
        {
            BusylightColor retVal = new BusylightColor();
            retVal.BlueRgbValue = Registry.GetDwordValue(section, "Blue", blue_default);
            retVal.RedRgbValue = Registry.GetDwordValue(section, "Red", red_default);
            retVal.GreenRgbValue = Registry.GetDwordValue(section, "Green", green_default);
            return retVal;
        }
        #endregion

        internal void SetBrightness()
        {
            // The default -1 marks the value as unset.
            int defaultBrightness = Registry.GetDwordValue("DefaultBrightness", -1);
            // A stored value of 0 or more is cast to the brightness enum and used as is; any
            // negative value lets the connected device decide: High with an Omega, Normal
            // otherwise. The chosen level builds a new defaultvalues, so all colour fallbacks
            // follow it.
            if (defaultBrightness >= 0)
            {
                this.defaultvalues = new BusylightDefaults((BusylightBrigthness)defaultBrightness);
                this.selectedBrightness = (BusylightBrigthness)defaultBrightness;
            }
            else
            {
                if (this.busylight.IsOmegaConnected)
                {
                    this.defaultvalues = new BusylightDefaults(BusylightBrigthness.High);
                    this.selectedBrightness = BusylightBrigthness.High;
                }
                else
                {
                    this.defaultvalues = new BusylightDefaults(BusylightBrigthness.Normal);
                    this.selectedBrightness = BusylightBrigthness.Normal;
                }
            }
        }
        /// <summary>
        /// Sets the fallback volume to 25 with an Omega connected and 75 otherwise; a stored Volume
        /// value still takes precedence wherever it is read.
        /// </summary>
        private void SetDefaultVolume()
        {
            if (this.busylight.IsOmegaConnected)
            {
                this.defaultvalues.default_volume = 25;
            }
            else
            {
                this.defaultvalues.default_volume = 75;
            }
        }

        /// <summary>
        /// Anzeige bei Eingang einer neuen Textnachricht
        /// </summary>
        internal void SMSTextMessage()
        {

            // The registry section is this method's own name, taken at run time, so renaming the
            // method moves its section.
            string valuename = MethodInfo.GetCurrentMethod().Name;
            bool defaultUsed;
            // Command selects how the message is shown and falls back to Alert.
            string Presence = Registry.GetStringValue(valuename, "Command", "Alert", out defaultUsed);
            // Fallback colour is red 255, green 69, blue 0.
            BusylightColor busylightColor = readColorFromRegistry(valuename, 255, 69, 0);
            BusylightVolume busylightVolume = (BusylightVolume)Registry.GetDwordValue(valuename, "Volume", this.defaultvalues.default_volume);
            BusylightSoundClip busylightSoundClip = (BusylightSoundClip)Registry.GetDwordValue(valuename, "SoundClip", 5);
            // Matching is case-insensitive through ToLower; an unknown command shows nothing.
            switch (Presence.ToLower())
            {
                case "alert":
                    busylight.Alert(busylightColor, busylightSoundClip, busylightVolume, "Text");
                    break;
                case "light":
                    // The light runs under the Alert type for this call only, then LightEventType
                    // returns to Presence so later presence lights keep their type.
                    busylight.LightEventType = "Alert";
                    busylight.Light(busylightColor, "Text");
                    busylight.LightEventType = "Presence";
                    break;
                case "blink":
                    busylight.Blink(busylightColor, 10, 10, "Text");
                    break;
                case "pulse":
                    // Same one-call switch to Alert for the pulse, restored to Presence right
                    // after.
                    busylight.PulseEventType = "Alert";
                    busylight.Pulse(busylightColor, "Text");
                    busylight.PulseEventType = "Presence";
                    break;
                case "colorwithflash":
                    // The flash colour is always blue here, not the MissedCallAlert colour. Like
                    // the light and pulse, it runs under the "Alert" event type for this call.
                    busylight.ColorWithFlashEventType = "Alert";
                    busylight.ColorWithFlash(busylightColor, BusylightColor.Blue, "Text");
                    busylight.ColorWithFlashEventType = "Presence";
                    break;
            }
        }
    }

}
