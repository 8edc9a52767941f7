// Stand-in for the light's SDK and the USB light itself (namespace Busylight): the members the
// programs call, nothing more. It shows each command it gets as one line on standard output
// ("light: <method> colour=r,g,b sound=n volume=n event=<type> name=<name>") while a light is
// connected. Which devices are connected comes from the host-state file (keys light, sound, omega,
// kuandobox, hub); a change raises OnBusylightChanged, a hub change OnHubModeChanged, and a device
// connected when the SDK starts is reported the same way.
using System;
using System.Collections.Generic;
using Zentadex.Stubs;

namespace Busylight
{
    public delegate void BusylightChangedDelegate();

    public enum BusylightVolume { Mute = 0, Low = 25, Middle = 50, High = 75, Max = 100 }

    public enum BusylightSoundClip
    {
        OpenOffice = 1, OfficeIM = 1, MeetingAlert1 = 1,
        Quiet = 2, MeetingAlert2 = 2,
        Funky = 3, MeetingAlert3 = 3,
        Fairytale = 4, FairyTale = 4, MeetingAlert4 = 4,
        KuandoTrain = 5, kuandoTrain = 5, MeetingAlert5 = 5,
        TelephoneNordic = 6, MeetingAlert6 = 6,
        TelephoneOriginal = 7, MeetingAlert7 = 7,
        Telephone = 8, TelephonePickMeUp = 8, MeetingAlert8 = 8
    }

    public enum BusylightJingleClip { MessageReceived = 1, MessagePickup = 2, Chime3 = 3, Pickup = 4 }

    public class BusylightColor
    {
        public int RedRgbValue { get; set; }
        public int GreenRgbValue { get; set; }
        public int BlueRgbValue { get; set; }

        public static BusylightColor Red { get { return new BusylightColor { RedRgbValue = 100 }; } }
        public static BusylightColor Green { get { return new BusylightColor { GreenRgbValue = 100 }; } }
        public static BusylightColor Blue { get { return new BusylightColor { BlueRgbValue = 100 }; } }
        public static BusylightColor Yellow { get { return new BusylightColor { RedRgbValue = 100, GreenRgbValue = 100 }; } }

        public override string ToString()
        {
            return RedRgbValue + "," + GreenRgbValue + "," + BlueRgbValue;
        }
    }

    public class PulseSequence
    {
        public BusylightColor Color { get; set; }
        public int Step1 { get; set; }
        public int Step2 { get; set; }
        public int Step3 { get; set; }
        public int Step4 { get; set; }
        public int Step5 { get; set; }
        public int Step6 { get; set; }
        public int Step7 { get; set; }
    }

    public class BusylightEventType
    {
        public bool IsAlertPriority { get; set; }
        public List<string> EventNames { get; set; }
    }

    public class BusylightHubDataSourceParameter
    {
        public string DataSourceName { get; set; }
        public string Version { get; set; }
        public Dictionary<string, BusylightEventType> eventnames { get; set; }
    }

    public class BusylightHubPriorityParameter
    {
        public bool enabled { get; set; }
        public bool IsAlertPriority { get; set; }
        public string sender { get; set; }
        public string eventtype { get; set; }
        public List<string> eventnames { get; set; }
    }

    public class KuandoSDK
    {
        readonly string datasource;
        byte dpiSensivity, dpiTriggertime, dpiTimeout;

        public event BusylightChangedDelegate OnBusylightChanged;
        public event BusylightChangedDelegate OnHubModeChanged;

        public string AlertEventType { get; set; }
        public string LightEventType { get; set; }
        public string PulseEventType { get; set; }
        public string ColorWithFlashEventType { get; set; }
        public string JingleEventType { get; set; }
        public string BlinkEventType { get; set; }
        public bool AutomaticEndEventMode { get; set; }

        public KuandoSDK(string datasourcename)
        {
            datasource = datasourcename;
            HostState.Changed += HostState_Changed;
            HostState.Soon(() =>
            {
                if (IsHubConnected) OnHubModeChanged?.Invoke();
                if (IsLightSupported || IsInputEventSupported) OnBusylightChanged?.Invoke();
            });
        }

        void HostState_Changed(string key, string value)
        {
            if (key == "hub") OnHubModeChanged?.Invoke();
            else if (key == "light" || key == "sound" || key == "omega" || key == "kuandobox") OnBusylightChanged?.Invoke();
        }

        public bool IsLightSupported { get { return HostState.GetInt("light", 1) != 0; } }
        public bool IsSoundSupported { get { return IsLightSupported && HostState.GetInt("sound", 1) != 0; } }
        public bool IsOmegaConnected { get { return IsLightSupported && HostState.GetInt("omega", 0) != 0; } }
        public bool IsInputEventSupported { get { return HostState.GetInt("kuandobox", 0) != 0; } }
        public bool IsHubConnected { get { return HostState.GetInt("hub", 0) != 0; } }

        public byte DPI_Sensivity { get { return dpiSensivity; } set { dpiSensivity = value; Show("DPI_Sensivity " + value); } }
        public byte DPI_Triggertime { get { return dpiTriggertime; } set { dpiTriggertime = value; Show("DPI_Triggertime " + value); } }
        public byte DPI_Timeout { get { return dpiTimeout; } set { dpiTimeout = value; Show("DPI_Timeout " + value); } }

        /// <summary>
        /// Where the real SDK sends each command to the connected device, this stub only writes it
        /// to standard output, and drops it when the host-state file reports neither a light nor a
        /// kuando box; a light counts as connected unless the file sets light to 0.
        /// </summary>
        void Show(string command)
        {
            if (IsLightSupported || IsInputEventSupported) Console.WriteLine("light: " + command);
        }

        void Show(string method, BusylightColor color, string eventtype, string eventname, string extra = "")
        {
            Show(method + " colour=" + color + extra + " event=" + eventtype + " name=" + eventname);
        }

        static string Sound(object clip, BusylightVolume volume)
        {
            return " sound=" + Convert.ToInt32(clip) + " volume=" + (int)volume;
        }

        public void RegisterDataSource(BusylightHubDataSourceParameter parameter)
        {
            Show("RegisterDataSource " + parameter.DataSourceName + " " + parameter.Version + " types=" + string.Join(",", parameter.eventnames.Keys));
        }

        public void CreateInitialPriority(BusylightHubPriorityParameter parameter)
        {
            Show("CreateInitialPriority sender=" + parameter.sender + " event=" + parameter.eventtype + " alert=" + parameter.IsAlertPriority);
        }

        public void Light(BusylightColor color, string eventname = "")
        {
            Show("Light", color, LightEventType, eventname);
        }

        public void Pulse(BusylightColor color, string eventname = "")
        {
            Show("Pulse", color, PulseEventType, eventname);
        }

        public void Pulse(PulseSequence sequence, string eventname = "")
        {
            Show("Pulse", sequence.Color, PulseEventType, eventname, " steps=" + string.Join(",", sequence.Step1, sequence.Step2,
                sequence.Step3, sequence.Step4, sequence.Step5, sequence.Step6, sequence.Step7));
        }

        public void ColorWithFlash(BusylightColor color, BusylightColor flashcolor, string eventname = "")
        {
            Show("ColorWithFlash", color, ColorWithFlashEventType, eventname, " flash=" + flashcolor);
        }

        public void Blink(BusylightColor color, int ontime, int offtime, string eventname = "")
        {
            Show("Blink", color, BlinkEventType, eventname, " on=" + ontime + " off=" + offtime);
        }

        public void Jingle(BusylightColor color, BusylightJingleClip clip, BusylightVolume volume, string eventname = "")
        {
            Show("Jingle", color, JingleEventType, eventname, Sound(clip, volume));
        }

        public void Alert(BusylightColor color, BusylightSoundClip clip, BusylightVolume volume, string eventname = "")
        {
            Show("Alert", color, AlertEventType, eventname, Sound(clip, volume));
        }

        public void Alert2(BusylightColor color, BusylightSoundClip clip, BusylightVolume volume, byte length, string eventname = "")
        {
            Show("Alert", color, AlertEventType, eventname, Sound(clip, volume) + " length=" + length);
        }

        public void AlertAndReturn(BusylightColor color, BusylightSoundClip clip, BusylightVolume volume, string eventname = "")
        {
            Show("AlertAndReturn", color, AlertEventType, eventname, Sound(clip, volume));
        }

        public void StartNotification(BusylightColor color, string eventname)
        {
            Show("StartNotification", color, "Notification", eventname);
        }

        public void StopNotification(string eventname)
        {
            Show("StopNotification event=Notification name=" + eventname);
        }

        public void EndEvent(string eventtype, string eventname)
        {
            Show("EndEvent event=" + eventtype + " name=" + eventname);
        }

        public void Off()
        {
            Show("Off");
        }

        public void Logout()
        {
            Show("Logout " + datasource);
        }

        public void Terminate()
        {
            HostState.Changed -= HostState_Changed;
            Show("Terminate " + datasource);
        }
    }
}
