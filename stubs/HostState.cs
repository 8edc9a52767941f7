// Stand-in plumbing, not part of any real product: the state of the meeting client and of the
// light that the stand-ins in this folder act out. It is read from one file of key=value lines
// (path in ZENTADEX_HOST_STATE, else zentadex-host.txt in the temp folder), polled twice a second;
// each changed key is reported through Changed, and Soon lets a stand-in report what it finds at its start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Zentadex.Stubs
{
    public static class HostState
    {
        static readonly object gate = new object();
        static readonly object polling = new object();
        static Dictionary<string, string> values = Read();
        static Timer poller;
        static event Action<string, string> changed;

        /// <summary>Raised with the key and its new value (null when removed).</summary>
        public static event Action<string, string> Changed
        {
            add { lock (gate) { changed += value; if (poller == null) poller = new Timer(_ => Poll(), null, 500, 500); } }
            remove { lock (gate) { changed -= value; } }
        }

        public static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("ZENTADEX_HOST_STATE") ?? Path.Combine(Path.GetTempPath(), "zentadex-host.txt"); }
        }

        public static string Get(string key, string defaultvalue = null)
        {
            lock (gate) { return values.TryGetValue(key, out string v) ? v : defaultvalue; }
        }

        public static int GetInt(string key, int defaultvalue)
        {
            return int.TryParse(Get(key), out int v) ? v : defaultvalue;
        }

        static Dictionary<string, string> Read()
        {
            var result = new Dictionary<string, string>();
            try
            {
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    int i = line.IndexOf('=');
                    if (i > 0) result[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            return result;
        }

        /// <summary>Runs the action once, a second from now: a real part reports the state it finds when it starts.</summary>
        public static void Soon(Action action)
        {
            Timer once = null;
            once = new Timer(_ => { once.Dispose(); action(); }, null, 1000, Timeout.Infinite);
        }

        /// <summary>Reads the file now and reports what changed since the last read.</summary>
        public static void Poll()
        {
            lock (polling) Report(Read());
        }

        static void Report(Dictionary<string, string> now)
        {
            var diff = new List<KeyValuePair<string, string>>();
            Action<string, string> handlers;
            lock (gate)
            {
                foreach (var kv in now)
                    if (!values.TryGetValue(kv.Key, out string old) || old != kv.Value) diff.Add(kv);
                foreach (var key in values.Keys)
                    if (!now.ContainsKey(key)) diff.Add(new KeyValuePair<string, string>(key, null));
                values = now;
                handlers = changed;
            }
            foreach (var kv in diff) handlers?.Invoke(kv.Key, kv.Value);
        }
    }
}
