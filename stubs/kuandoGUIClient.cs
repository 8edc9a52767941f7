// Stand-in for the vendor's GUI client (namespace BusylightSDK), which on Windows watches the
// meeting client's windows for calls, chats, texts and the presence icon. Here it takes them from
// the host-state file: call, queuecall, chat, sms (1 raises the event with true, back to 0 or
// absent with false, each only on a change of that on/off state) and teams (a TeamsPresenceStates
// name), while started; the icon's state at the start is reported too.
using System;
using System.Collections.Generic;
using Zentadex.Stubs;

namespace BusylightSDK
{
    public enum TeamsPresenceStates
    {
        available, away, idle, be_right_back, busy, do_not_disturb, presenting, focusing, offline,
        on_the_phone, in_a_meeting, new_activity
    }

    public static class TeamsLocalizer
    {
        static readonly Dictionary<TeamsPresenceStates, string> english = new Dictionary<TeamsPresenceStates, string>
        {
            { TeamsPresenceStates.available, "Available" }, { TeamsPresenceStates.away, "Away" },
            { TeamsPresenceStates.idle, "Idle" }, { TeamsPresenceStates.be_right_back, "Be right back" },
            { TeamsPresenceStates.busy, "Busy" }, { TeamsPresenceStates.do_not_disturb, "Do not disturb" },
            { TeamsPresenceStates.presenting, "Presenting" }, { TeamsPresenceStates.focusing, "Focusing" },
            { TeamsPresenceStates.offline, "Offline" }, { TeamsPresenceStates.on_the_phone, "On a call" },
            { TeamsPresenceStates.in_a_meeting, "In a meeting" }, { TeamsPresenceStates.new_activity, "New activity" }
        };
        static readonly Dictionary<TeamsPresenceStates, string> german = new Dictionary<TeamsPresenceStates, string>
        {
            { TeamsPresenceStates.available, "Verfügbar" }, { TeamsPresenceStates.away, "Abwesend" },
            { TeamsPresenceStates.idle, "Inaktiv" }, { TeamsPresenceStates.be_right_back, "Bin gleich zurück" },
            { TeamsPresenceStates.busy, "Beschäftigt" }, { TeamsPresenceStates.do_not_disturb, "Nicht stören" },
            { TeamsPresenceStates.presenting, "Präsentiert" }, { TeamsPresenceStates.focusing, "Konzentriert" },
            { TeamsPresenceStates.offline, "Offline" }, { TeamsPresenceStates.on_the_phone, "Im Anruf" },
            { TeamsPresenceStates.in_a_meeting, "In einer Besprechung" }, { TeamsPresenceStates.new_activity, "Neue Aktivität" }
        };

        /// <summary>The meeting client's word for a state in the thread's UI language.</summary>
        public static string GetLocalizedkuandoPresenceString(TeamsPresenceStates state)
        {
            var table = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "de" ? german : english;
            return table[state];
        }
    }

    public class kuandoGUIClient
    {
        public static event Action<bool> OnIncomingCall;
        public static event Action<bool> OnIncomingCallQueueCall;
        public static event Action<bool> OnIncomingChat;
        public static event Action<bool> OnIncomingSMS;
        public static event Action<TeamsPresenceStates> OnPresenceChanged;
        readonly HashSet<string> incoming = new HashSet<string>(); // the keys reported as on

        public void Start()
        {
            HostState.Changed += HostState_Changed;
            HostState.Soon(ReportPresence);
        }

        public void Stop()
        {
            HostState.Changed -= HostState_Changed;
        }

        /// <summary>The state the meeting client's icon shows, null when unknown.</summary>
        public TeamsPresenceStates? GetPresenceState()
        {
            return Enum.TryParse(HostState.Get("teams", ""), out TeamsPresenceStates state) ? state : (TeamsPresenceStates?)null;
        }

        void ReportPresence()
        {
            var state = GetPresenceState();
            if (state != null) OnPresenceChanged?.Invoke(state.Value);
        }

        void HostState_Changed(string key, string value)
        {
            bool on = value == "1";
            if (key != "teams" && (on ? !incoming.Add(key) : !incoming.Remove(key))) return; // on/off unchanged
            switch (key)
            {
                case "call": OnIncomingCall?.Invoke(on); break;
                case "queuecall": OnIncomingCallQueueCall?.Invoke(on); break;
                case "chat": OnIncomingChat?.Invoke(on); break;
                case "sms": OnIncomingSMS?.Invoke(on); break;
                case "teams": ReportPresence(); break;
            }
        }
    }
}
