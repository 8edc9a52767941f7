/*
 * Connects to the instant-messaging provider named in SelectedIM through its COM integration
 * object, reads the signed-in user's presence and hands it to subscribers of the static
 * OnPresenceChanged event as an availability number and an activity string. Start clears the
 * shutdown flag, calls reconnect once and starts a thread-pool watchdog timer. Each tick reads
 * presence, and when availability is not positive or the read throws, it clears IMClient and calls
 * reconnect again. reconnect must run CheckIMProvider before CheckCOMInterface, because the first
 * finds the provider's GUID in the registry and stores it in myguid, which the second needs to
 * create the COM object.
 */
using Microsoft.Office.Uc;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;

namespace OfficeIMLib
{
    public partial class OfficeIMClient
    {
        /// <summary>
        /// Set by CheckCOMInterface and left set even when its checks fail; reconnect only does
        /// work while this is null, which is why the watchdog clears it before calling reconnect.
        /// </summary>
        private UCOfficeIntegration IMClient = null;
        private LyncClient lyncClient;
        /// <summary>
        /// GetCurrentPresenceStatus reads presence only while this is non-null; otherwise it
        /// returns availability 0, which the watchdog treats as a lost connection.
        /// </summary>
        private Contact Self = null;
        /// <summary>
        /// Backing delegate for OnPresenceChanged; being static, its handlers are shared by every
        /// instance of the class.
        /// </summary>
        private static event Action<int, string> onPresenceChanged;
        // Partner event
        public static event Action<int, string> OnPresenceChanged
        {
            // remove duplicated callbacks (when the eventhandler was initialized several times)
            add { if (onPresenceChanged == null || (!onPresenceChanged.GetInvocationList().Contains(value))) onPresenceChanged += value; }
            remove { onPresenceChanged -= value; }
        }
        private ContactSubscription subscription = null;
        /// <summary>
        /// Filled by CheckIMProvider and parsed as a Guid by CheckCOMInterface, so CheckIMProvider
        /// has to succeed before CheckCOMInterface runs.
        /// </summary>
        private string myguid = String.Empty;
        /// <summary>
        /// Interface ID that CheckCOMInterface asks the created COM object for through
        /// QueryInterface.
        /// </summary>
        private Guid IUCOfficeIntegrationGUID = new Guid("{6A222195-F65E-467F-8F77-EB180BD85288}");
        private System.Threading.Timer timerWatchdog = null;
        /// <summary>
        /// Static, so the most recently constructed instance decides the provider for all
        /// instances.
        /// </summary>
        public static string SelectedIM { get; private set; }
        /// <summary>
        /// Requested in one batch by GetCurrentPresenceStatus; only the availability and activity
        /// ID entries feed the returned tuple.
        /// </summary>
        ContactInformationType[] informationTypes = new[]
        {
          ContactInformationType.ucPresenceAvailability,
          ContactInformationType.ucPresenceActivity,
          ContactInformationType.ucPresenceActivityId,
          ContactInformationType.ucPresenceAttributionString,
          ContactInformationType.ucPresenceCapabilityString,
          ContactInformationType.ucPresenceCustomActivity,
          ContactInformationType.ucPresenceTitle,
          ContactInformationType.ucContactInformationTypeMax,
          ContactInformationType.ucPresenceDescription
        };
        /// <summary>
        /// Set by Stop and cleared by Start; while it is set, watchdog ticks return without
        /// touching the connection.
        /// </summary>
        private bool shutdowninprogress = false;

        public OfficeIMClient(string IMProvider)
        {
            SelectedIM = IMProvider;
            Zentadex.Logger.WriteLine("Busylight: OfficeIMClient initialized. Selected IM Provider: " + SelectedIM);
        }

        /// <summary>
        /// Takes the provider name from DefaultIMApp, which is empty when the registry value is
        /// absent or not a string; connect attempts then fail in CheckIMProvider.
        /// </summary>
        public OfficeIMClient()
        {
            SelectedIM = DefaultIMApp;
            Zentadex.Logger.WriteLine("Busylight: OfficeIMClient initialized. Selected IM Provider: " + SelectedIM);
        }

        /// <summary>
        /// Runs on a thread-pool thread from timerWatchdog; the outer catch keeps any failure,
        /// including one from reconnect, from escaping the timer callback.
        /// </summary>
        void WatchDog_Tick(object state)
        {
            Zentadex.Logger.WriteLine("Busylight: Watchdog tick.");
            if (!shutdowninprogress)
            {
                try
                {
                    bool connectiongood = false;
                    try
                    {
                        // try to access the current COM instance
                        var presence = GetCurrentPresenceStatus();
                        // The 0 returned while Self is null counts as a broken connection too, so
                        // it also leads to a reconnect.
                        if (presence.Item1 > 0)
                        {
                            connectiongood = true;
                        }

                    }
                    catch (Exception e)
                    {
                        Zentadex.Logger.WriteLine("Busylight: Watchdog encountered an exception at GetPresenceStatus: " + e);
                        // Forcibly set status to release hold on the device if a mutex was set
                        if (onPresenceChanged != null) onPresenceChanged(-1, ""); // event handler is called if it is initialized by the main thread
                    }
                    // try to reestablish the COM connection
                    if (!connectiongood)
                    {
                        // reconnect skips all work while IMClient is non-null, so it must be
                        // cleared first; this also drops an object that failed CheckCOMInterface.
                        IMClient = null;
                        reconnect();
                    }
                }
                catch (Exception e)
                {
                    Zentadex.Logger.WriteLine("Busylight: Watchdog encountered an exception: " + e);
                }
            }
        }

        /// <summary>
        /// The first tick comes 5 s after start, then every 10 s. Calling this again replaces the
        /// timer.
        /// </summary>
        public void StartWatchdog()
        {
            // Set up timer
            timerWatchdog?.Dispose();
            // Callbacks run on thread-pool threads, so WatchDog_Tick reads and writes the same
            // fields as the thread that calls Start or Stop.
            timerWatchdog = new System.Threading.Timer(new TimerCallback(WatchDog_Tick), null, 5000, 10000);
        }

        /// <summary>
        /// Starts OfficeIMClient
        /// </summary>
        public void Start()
        {
            // Cleared first so that the ticks of the watchdog started below are not skipped after
            // an earlier Stop.
            shutdowninprogress = false;
            // The result is ignored; if this first attempt fails, the watchdog retries at its
            // first tick after 5 s.
            reconnect();
            StartWatchdog();
        }

        /// <summary>
        /// Tries to reconnect to the IM client session
        /// </summary>
        /// <returns></returns>
        private bool reconnect()
        {
            bool result = false;
            try
            {
                // Returns false without doing anything when IMClient is already set, so a later
                // call only reconnects after the watchdog has nulled IMClient.
                if (IMClient == null)
                {
                    if (!CheckIMProvider(SelectedIM))
                    {
                        throw new Exception("Busylight: IM Provider is not correctly configured.", null);
                    }
                    if (!CheckCOMInterface())
                    {
                        throw new Exception("Busylight: IM Provider issue.", null);
                    }
                    ConnectToIMClientClientInterface();
                    result = true;
                }
            }
            catch (Exception e)
            {
                result = false;
                Zentadex.Logger.WriteLine("Busylight: IM Client not found! Sleep some seconds. Reason:" + e);
                // The failure path blocks the calling thread, either Start's caller or a watchdog
                // tick, for 2 s before returning false.
                System.Threading.Thread.Sleep(2000);
            }
            return result;
        }

        /// <summary>
        /// Checks the configuration of the IM provider
        /// </summary>
        /// <returns></returns>
        private bool CheckIMProvider(string SelectedIM)
        {
            // Succeeds only when the name is non-empty, IsUpAndRunning returns true and a GUID
            // value is found under one of four registry paths; on success it stores that GUID in
            // myguid.
            if (!String.IsNullOrEmpty(SelectedIM))
            {
                Zentadex.Logger.WriteLine("CheckIMProvider: SelectedIM is set to " + SelectedIM);
                // First check if IMProvider is configured and is "UpAndRunning"
                if (IsUpAndRunning(SelectedIM))
                {
                    using RegistryKey localmachine32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                    // now find the GUID. Native first, then older stuff
                    Object myguidtmp = null;
                    // The four lookups run in this order and stop at the first key that has a GUID
                    // value, so for example a GUID under the native key wins over one under
                    // Wow6432Node.
                    RegistryKey regkey = localmachine32.OpenSubKey(@"SOFTWARE\IM Providers\" + SelectedIM);
                    if (regkey != null)
                    {
                        myguidtmp = regkey.GetValue("GUID");
                        Zentadex.Logger.WriteLine(@"CheckIMProvider: GUID from HKLM:SOFTWARE\IM Providers\" + SelectedIM + @" is set to " + (string)myguidtmp);
                        regkey.Dispose();
                    }
                    if (myguidtmp == null)
                    {
                        regkey = localmachine32.OpenSubKey(@"SOFTWARE\Wow6432Node\IM Providers\" + SelectedIM);
                        if (regkey != null)
                        {
                            myguidtmp = regkey.GetValue("GUID");
                            Zentadex.Logger.WriteLine(@"CheckIMProvider: GUID from HKLM:SOFTWARE\Wow6432Node\IM Providers\" + SelectedIM + @" is set to " + (string)myguidtmp);
                            regkey.Dispose();
                        }
                    }
                    if (myguidtmp == null)
                    {
                        // Try Office CTR registry keys
                        regkey = localmachine32.OpenSubKey(@"SOFTWARE\Microsoft\Office\ClickToRun\REGISTRY\MACHINE\Software\IM Providers\" + SelectedIM);
                        if (regkey != null)
                        {
                            myguidtmp = regkey.GetValue("GUID");
                            Zentadex.Logger.WriteLine(@"CheckIMProvider: GUID from HKLM:SOFTWARE\Microsoft\Office\ClickToRun\REGISTRY\MACHINE\Software\IM Providers\" + SelectedIM + @" is set to " + (string)myguidtmp);
                            regkey.Dispose();
                        }
                    }
                    if (myguidtmp == null)
                    {
                        // Try Office CTR registry keys
                        regkey = localmachine32.OpenSubKey(@"SOFTWARE\Microsoft\Office\ClickToRun\REGISTRY\MACHINE\Software\Wow6432Node\IM Providers\" + SelectedIM);
                        if (regkey != null)
                        {
                            myguidtmp = regkey.GetValue("GUID");
                            Zentadex.Logger.WriteLine(@"CheckIMProvider: GUID from HKLM:SOFTWARE\Microsoft\Office\ClickToRun\REGISTRY\MACHINE\Software\Wow6432Node\IM Providers\" + SelectedIM + @" is set to " + (string)myguidtmp);
                            regkey.Dispose();
                        }
                    }

                    // A missing GUID in all four paths is logged and falls through to return
                    // false.
                    if (myguidtmp != null)
                    {
                        myguid = (string)myguidtmp;
                        Zentadex.Logger.WriteLine("CheckIMProvider: Check suceeded.");
                        return true; // exit here when everything seems to be alright
                    }
                    else Zentadex.Logger.WriteLine("CheckIMProvider: FATAL ERROR: GUID for IM Provider " + SelectedIM + " not found. Check failed!");
                }
            }
            else Zentadex.Logger.WriteLine("CheckIMProvider: SelectedIM is not set! Check failed!");
            return false;
        }


        /// <summary>
        /// Only logs; it neither reads presence nor raises OnPresenceChanged.
        /// </summary>
        private void ConversationManager_OnConversationAdded(ConversationManager source, ConversationManagerEventData e)
        {
            Zentadex.Logger.WriteLine("Busylight: Conversation was added.");
        }

        /// <summary>
        /// Ignores _eventData and re-reads the whole batch, then calls the OnPresenceChanged
        /// handlers synchronously on the thread that raised this event.
        /// </summary>
        private void contact_OnContactInformationChanged(Contact sender, ContactInformationChangedEventData _eventData)
        {
            try
            {
                var presence = GetCurrentPresenceStatus(informationTypes);
                // Partner Event
                if (onPresenceChanged != null) onPresenceChanged(presence.Item1, presence.Item2);
            }
            catch (Exception e)
            {
                // Rethrown as a plain Exception carrying only the message, so the original
                // exception type and stack trace do not reach the caller.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Checks the IM Provider COM Interface
        /// </summary>
        /// <returns></returns>
        private bool CheckCOMInterface()
        {
            bool result = false;
            // instantiate the OfficeIMClient interface
            IMClient = (UCOfficeIntegration)Activator.CreateInstance(GetProviderType(new Guid(myguid)));
            try
            {
                // check against the integration interface
                IntPtr comInterface = Marshal.GetIUnknownForObject(IMClient);
                IntPtr officeIntegrationComponent = IntPtr.Zero;
                // QueryInterface returns an HRESULT, and any nonzero value means the interface is
                // not supported; comInterface is released before throwing because the releases
                // below are then skipped.
                if (Marshal.QueryInterface(comInterface, ref IUCOfficeIntegrationGUID, out officeIntegrationComponent) != 0)
                {
                    Marshal.Release(comInterface);
                    throw new Exception("Busylight: IM Provider doesn't support the IUCOfficeIntegration COM interface", null);
                }
                // Both references taken above are released; they were only needed to prove that
                // the interface is supported.
                Marshal.Release(officeIntegrationComponent);
                Marshal.Release(comInterface);
                // check both app versions
                if (IMClient.GetAuthenticationInfo("15.0.0.0") != "<authenticationinfo>")
                {
                    if (IMClient.GetAuthenticationInfo("14.0.0.0") != "<authenticationinfo>")
                    {
                        throw new Exception("Busylight: IM Provider doesn't support office integration version 15.0.0.0 or 14.0.0.0", null);
                    }
                }
                result = true;
            }
            catch (Exception e)
            {
                // Failures are logged and reported as false while IMClient stays set, and
                // reconnect then throws its provider-issue exception.
                Zentadex.Logger.WriteLine(e.Message);
            }
            return result;
        }

        /// <summary>
        /// Returns the common presence status information (availability and activity)
        /// </summary>
        /// <returns>Availability and Activity status</returns>
        public Tuple<int, string> GetCurrentPresenceStatus()
        {
            return GetCurrentPresenceStatus(informationTypes);
        }
        /// <summary>
        /// Returns (0, empty string) when Self is null. Otherwise every returned key is logged and
        /// two are copied, so a dictionary holding availability 7 and activity ID "a" yields (7,
        /// "a"). A null availability entry throws when unboxed to int, and a null activity ID is
        /// returned as null.
        /// </summary>
        public Tuple<int, string> GetCurrentPresenceStatus(ContactInformationType[] aoContactInformationType)
        {
            int currentAvailability = 0;
            string currentActivity = String.Empty;
            if (Self != null)
            {
                ContactInformationDictionary contactInformationDictionary = Self.BatchGetContactInformation(aoContactInformationType);
                foreach (ContactInformationType info in contactInformationDictionary.Keys)
                {
                    // Helpful for debugging
                    object value = contactInformationDictionary[info];
                    // The substitute is for logging only; the switch below reads the dictionary
                    // again, not this value, so a null entry stays null there.
                    if (value == null) value = "null";
                    Zentadex.Logger.WriteLine("ContactInformation " + info.ToString() + ": [" + value.ToString() + "]");

                    switch (info)
                    {
                        case ContactInformationType.ucPresenceAvailability:
                            currentAvailability = (int)contactInformationDictionary[info];
                            break;
                        case ContactInformationType.ucPresenceActivityId:
                            currentActivity = (string)contactInformationDictionary[info];
                            break;
                        case ContactInformationType.ucPresenceCustomActivity:
                            {
                                // The custom activity arrives as an object array, or null when none
                                // is set; its first element is read but not returned.
                                object custom = ((object[])contactInformationDictionary[info])?[0];
                            }
                            break;
                        default:
                            break;
                    }
                }
                Zentadex.Logger.WriteLine("Busylight: Got presence information: Availability: [" + currentAvailability.ToString() + "] Activity: ["+ currentActivity + "]");
            }
            return new Tuple<int, string>(currentAvailability, currentActivity);
        }

        /// <summary>
        /// Registry.GetValue returns null when the key is missing, which gives an empty name. When
        /// only the value is missing it returns the default 0, whose cast to String throws and is
        /// caught, which also gives an empty name.
        /// </summary>
        internal static String DefaultIMApp
        {
            get
            {
                string defaultapp = String.Empty;
                var value = Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\IM Providers", "DefaultIMApp", 0);
                try
                {
                    if (value != null) defaultapp = (String)value;
                }
                catch (Exception e)
                {
                    Zentadex.Logger.WriteLine("Busylight: Exception accessing DefaultIMApp. Value: [" + value?.ToString() + "] Exception: " + e);
                }
                return defaultapp;
            }
            set
            {
                try
                {
                    // Write errors are only logged, so after a failed set the caller is not told
                    // and the old value stays.
                    Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\IM Providers", "DefaultIMApp", value, Microsoft.Win32.RegistryValueKind.String);
                }
                catch (Exception e)
                {
                    Zentadex.Logger.WriteLine("Busylight: Exception writing DefaultIMApp. Value: [" + value + "] Exception: " + e);
                }
            }
        }

        /// <summary>
        /// True only when the provider's per-user UpAndRunning value is 2; a missing key gives null
        /// and a missing value gives the default 0, and both return false.
        /// </summary>
        internal static bool IsUpAndRunning(string SelectedIM)
        {
            var value = Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\IM Providers\" + SelectedIM, "UpAndRunning", 0);
            return value != null && (Int32)value == 2;
        }

        /// <summary>
        /// Stops IM Client Session
        /// </summary>
        public void Stop()
        {
            // Every later watchdog tick becomes a no-op, but the timer itself keeps firing until
            // Start replaces it.
            shutdowninprogress = true;
            // lyncClient is null when no provider was ever connected.
            lyncClient?.Shutdown(null, Type.Missing);
        }
    }
}
