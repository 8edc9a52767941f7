/*
 * Wraps a Zoom presence feed: ConnectToZoom opens the feed and hooks Report to its changes, Report
 * turns each presence name into a PresenceFor3rd and raises OnPresenceReceived, and Terminate
 * closes the feed, after which GetPresenceStatus reports nothing.
 */
using System;
using Zoom;

namespace com.zentadex.ZoomClient
{
    /// <summary>
    /// Connects to the Zoom client's presence feed and reports each presence it gets through
    /// OnPresenceReceived.
    /// </summary>
    public class ZoomClient
    {
        public enum PresenceFor3rd
        {
            PresenceFor3rd_Unknown,
            PresenceFor3rd_Online,
            PresenceFor3rd_Away,
            PresenceFor3rd_IncomingCall,
            PresenceFor3rd_DND,
            PresenceFor3rd_InMeeting,
            PresenceFor3rd_Offline
        }

        private ZoomPresenceFeed feed;

        public event Action<PresenceFor3rd> OnPresenceReceived;

        public void ConnectToZoom()
        {
            feed = new ZoomPresenceFeed();
            feed.PresenceChanged += Report;
            Zentadex.Logger.WriteLine("ZoomClient: connected to Zoom.");
            // Reports the presence found at connect time, so listeners learn the state before any
            // change arrives.
            GetPresenceStatus();
        }

        /// <summary>Asks Zoom for the current presence; the answer comes through OnPresenceReceived.</summary>
        public void GetPresenceStatus()
        {
            if (feed != null) Report(feed.CurrentPresence);
        }

        public void Terminate()
        {
            feed?.Close();
            // With no feed, GetPresenceStatus does nothing until ConnectToZoom runs again.
            feed = null;
            Zentadex.Logger.WriteLine("ZoomClient: terminated.");
        }

        private void Report(string presence)
        {
            PresenceFor3rd value;
            // A name that matches no member, such as null or an empty string, becomes
            // PresenceFor3rd_Unknown.
            if (!Enum.TryParse(presence, out value)) value = PresenceFor3rd.PresenceFor3rd_Unknown;
            OnPresenceReceived?.Invoke(value);
        }
    }
}
