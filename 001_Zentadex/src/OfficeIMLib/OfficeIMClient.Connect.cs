using Microsoft.Office.Uc;
using System;

namespace OfficeIMLib
{
    public partial class OfficeIMClient
    {
        /// <summary>
        /// Gets the LyncClient from the provider, takes its own contact as Self and subscribes to
        /// that contact's presence, so changes reach OnPresenceChanged.
        /// </summary>
        private void ConnectToIMClientClientInterface()
        {
            lyncClient = (LyncClient)IMClient.GetInterface("15.0.0.0", OIInterface.oiInterfaceILyncClient);
            Self = lyncClient.Self.Contact;
            subscription = lyncClient.ContactManager.CreateSubscription();
            subscription.AddContact(Self);
            subscription.Subscribe(ContactSubscriptionRefreshRate.ucSubscriptionRefreshRateHigh, informationTypes);
            Self.OnContactInformationChanged += contact_OnContactInformationChanged;
            lyncClient.ConversationManager.OnConversationAdded += ConversationManager_OnConversationAdded;
            Zentadex.Logger.WriteLine("Busylight: connected to IM provider " + SelectedIM);
        }

        /// <summary>
        /// The provider's COM class. Mono cannot activate a CLSID, so there the class that the
        /// registration (HKCR\CLSID\{guid}\InprocServer32, Class and Assembly) names is used.
        /// </summary>
        private static Type GetProviderType(Guid clsid)
        {
            if (Type.GetType("Mono.Runtime") == null)
            {
                return Type.GetTypeFromCLSID(clsid);
            }
            string server = @"HKEY_CLASSES_ROOT\CLSID\" + clsid.ToString("B").ToUpperInvariant() + @"\InprocServer32";
            return Type.GetType(Microsoft.Win32.Registry.GetValue(server, "Class", "") + ", " + Microsoft.Win32.Registry.GetValue(server, "Assembly", ""), true);
        }
    }
}
