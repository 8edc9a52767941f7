// Stand-in for the Zoom client's presence feed for third-party devices, which 002's own
// ZoomClient connects to. The presence (a PresenceFor3rd name such as PresenceFor3rd_InMeeting)
// comes from the host-state key zoom; each change is sent to the connected listener.
using System;
using Zentadex.Stubs;

namespace Zoom
{
    public sealed class ZoomPresenceFeed
    {
        /// <summary>Raised with the presence name whenever Zoom's presence changes.</summary>
        public event Action<string> PresenceChanged;

        public ZoomPresenceFeed()
        {
            HostState.Changed += HostState_Changed;
        }

        /// <summary>The presence Zoom shows now; PresenceFor3rd_Unknown before it has said.</summary>
        public string CurrentPresence
        {
            get { return HostState.Get("zoom", "PresenceFor3rd_Unknown"); }
        }

        public void Close()
        {
            HostState.Changed -= HostState_Changed;
        }

        void HostState_Changed(string key, string value)
        {
            if (key == "zoom") PresenceChanged?.Invoke(CurrentPresence);
        }
    }
}
