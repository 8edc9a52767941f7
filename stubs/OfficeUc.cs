// Stand-in for the Office UC interop (namespace Microsoft.Office.Uc) and for the meeting client
// acting as the Office IM provider: only the members OfficeIMLib calls. The provider's own contact
// takes its availability (a number) and activity (text) from the host-state file, and has no custom
// activity set; a subscription delivers them once, then each change of either raises
// OnContactInformationChanged. RegisterIMProvider (below) registers it on this machine.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Zentadex.Stubs;

namespace Microsoft.Office.Uc
{
    public enum ContactInformationType
    {
        ucPresenceAvailability, ucPresenceActivity, ucPresenceActivityId, ucPresenceAttributionString,
        ucPresenceCapabilityString, ucPresenceCustomActivity, ucPresenceTitle, ucContactInformationTypeMax,
        ucPresenceDescription
    }

    public enum OIInterface { oiInterfaceILyncClient }

    public enum ContactSubscriptionRefreshRate { ucSubscriptionRefreshRateLow, ucSubscriptionRefreshRateHigh }

    [ComVisible(true), Guid("6A222195-F65E-467F-8F77-EB180BD85288")]
    public interface UCOfficeIntegration
    {
        string GetAuthenticationInfo(string version);
        object GetInterface(string version, OIInterface interfaceType);
    }

    public class ContactInformationDictionary : Dictionary<ContactInformationType, object> { }
    public class ContactInformationChangedEventData : EventArgs { }
    public class ConversationManagerEventData : EventArgs { }
    public delegate void ContactInformationChangedEventHandler(Contact source, ContactInformationChangedEventData eventData);
    public delegate void ConversationAddedEventHandler(ConversationManager source, ConversationManagerEventData eventData);

    public class Contact
    {
        bool subscribed;

        public event ContactInformationChangedEventHandler OnContactInformationChanged;

        /// <summary>A subscription delivers the current presence, and from then on each change.</summary>
        internal void Subscribe()
        {
            HostState.Soon(Report);
            if (subscribed) return;
            subscribed = true;
            HostState.Changed += (key, value) =>
            {
                if (key == "availability" || key == "activity") Report();
            };
        }

        void Report()
        {
            OnContactInformationChanged?.Invoke(this, new ContactInformationChangedEventData());
        }

        public ContactInformationDictionary BatchGetContactInformation(ContactInformationType[] types)
        {
            var result = new ContactInformationDictionary();
            foreach (var type in types)
            {
                if (type == ContactInformationType.ucPresenceAvailability) result[type] = HostState.GetInt("availability", 0);
                else if (type == ContactInformationType.ucPresenceActivityId) result[type] = HostState.Get("activity", "");
                else if (type == ContactInformationType.ucPresenceCustomActivity) result[type] = null; // the user has set no custom activity
            }
            return result;
        }
    }

    public class ContactSubscription
    {
        readonly List<Contact> contacts = new List<Contact>();
        public void AddContact(Contact contact) { contacts.Add(contact); }
        public void Subscribe(ContactSubscriptionRefreshRate rate, ContactInformationType[] types) { contacts.ForEach(c => c.Subscribe()); }
    }

    public class ContactManager
    {
        public ContactSubscription CreateSubscription() { return new ContactSubscription(); }
    }

    public class ConversationManager
    {
#pragma warning disable 67 // no conversations are acted out
        public event ConversationAddedEventHandler OnConversationAdded;
#pragma warning restore 67
    }

    public class Self
    {
        public Contact Contact { get; } = new Contact();
    }

    public class LyncClient
    {
        public Self Self { get; } = new Self();
        public ContactManager ContactManager { get; } = new ContactManager();
        public ConversationManager ConversationManager { get; } = new ConversationManager();
        public void Shutdown(object callback, object state) { }
    }

    /// <summary>The meeting client as IM provider: the class its COM registration names.</summary>
    [ComVisible(true), Guid("0F1C7C5E-3B7A-4E54-9C2D-5A6B7E8F9A01")]
    public class IMProvider : UCOfficeIntegration
    {
        static readonly LyncClient client = new LyncClient(); // one meeting client per machine

        public string GetAuthenticationInfo(string version)
        {
            return version == "15.0.0.0" ? "<authenticationinfo>" : "";
        }

        public object GetInterface(string version, OIInterface interfaceType)
        {
            return client;
        }
    }

    /// <summary>
    /// The registration command: writes what the meeting client writes on Windows for a provider
    /// name, so OfficeIMClient finds IMProvider. Usage: mono Stubs.exe "Cisco Spark" (or "Teams").
    /// </summary>
    public static class RegisterIMProvider
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: mono Stubs.exe <IM provider name, such as \"Cisco Spark\" or \"Teams\">");
                return 2;
            }
            Register(args[0]);
            Console.WriteLine("registered IM provider " + args[0]);
            return 0;
        }

        public static void Register(string name)
        {
            string clsid = typeof(IMProvider).GUID.ToString("B").ToUpperInvariant();
            Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\IM Providers\" + name, "UpAndRunning", 2, Win32.RegistryValueKind.DWord);
            Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\IM Providers\" + name, "GUID", clsid);
            string server = @"HKEY_CLASSES_ROOT\CLSID\" + clsid + @"\InprocServer32";
            Win32.Registry.SetValue(server, "Class", typeof(IMProvider).FullName);
            Win32.Registry.SetValue(server, "Assembly", typeof(IMProvider).Assembly.FullName);
        }
    }
}
