/*
 * Maps a key from a fixed set of UI texts to a display string in one of eleven languages. The
 * one-argument lookup reads the two-letter language code of the current thread's UI culture and
 * hands it to the two-argument lookup. That lookup picks one static key-to-text table by exact
 * code and falls back to the English table for any other code. All tables are static fields filled
 * by collection initializers, so they are built once when the type is initialized and shared by
 * every caller and thread afterwards.
 */
using System.Collections.Generic;

namespace Zentadex {
  /// <summary>
  /// Every member is static, so callers use the class name and never need an instance. The tables
  /// live in static field initializers, so the first use of the class runs all of them. If any
  /// initializer throws, the class fails to initialize and every later lookup fails too.
  /// </summary>
  class LocalizationUtil {
    /// <summary>
    /// Returns only the language part of the UI culture, never its region: a UI culture of "de-DE"
    /// or "de-AT" yields "de", and "pt-BR" yields "pt". The culture belongs to the calling thread,
    /// so a worker thread whose UI culture differs from the UI thread's can get texts in another
    /// language.
    /// </summary>
    public static string GetGUIlanguage() {
      return System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
    }


    /// <summary>
    /// The keys shared by every language table, one per UI text. A lookup uses the dictionary
    /// indexer, so any member added here needs an entry in every table. Without one, asking for it
    /// in that language throws KeyNotFoundException instead of returning a string. Key order inside
    /// a table has no effect, since entries are found by key and not by position.
    /// </summary>
    internal enum LocString {
      Unknown,
      None,
      WindowTitle,
      SimRing,
      Forward,
      NoForward,
      FOTTSearch,
      FOTTTransfer,
      ShowOTTWindow,
      HideOTTWindow,
      LyncContact,
      WorkContact,
      MobileContact,
      HomeContact,
      OtherContact,
      VoicemailContact,
      FCForward_Off,
      FCForward_Forward,
      FCForward_Simring,
      Software_found_header,
      NonInitialized,
      FCFound,
      Busylight_Found,
      Busylight_Uninstall,
      ErrorDuplicateStart,
      ErrorUCOfficeIntegration,
      /// <summary>
      /// Its texts carry a "{0}" placeholder, so the caller must fill it, for example with
      /// string.Format and one argument. Shown as returned, the braces appear literally.
      /// </summary>
      CallerHistory,
      incoming,
      outgoing,
      ConfigurationError,
      DuplicateHotkey,
      DuplicateEntry,
      UnknownError,
      ConnectedDevices,
      ConfigurationChanged,
      PleaseRestartIMClient
    }

    /// <summary>
    /// Ties the text to the calling thread's UI culture. With a UI culture of "fr-FR",
    /// GetGUIlanguage returns "fr", and this call then returns the French table's entry for the
    /// key.
    /// </summary>
    internal static string GetLocString(LocString stringToGet) {
      return GetLocString(stringToGet, GetGUIlanguage());
    }

    /// <summary>
    /// Picks a table by language code, then reads the key from it with the indexer. The code must
    /// match a case label exactly and with the same letter case: "de" selects German, but "DE",
    /// "de-DE" or " de" fall through to English. A null language also reaches the default branch,
    /// because a string switch has no matching case for null. The key is not checked, so a key
    /// missing from the chosen table throws KeyNotFoundException.
    /// </summary>
    internal static string GetLocString(LocString stringToGet, string language) {
      string retval = "";

      // Each branch assigns retval from exactly one table, so the result always comes from a
      // single language and never mixes entries from two tables.
      switch (language) {
        case "cs":
            retval = Czech[stringToGet];
            break;
        case "de":
            retval = German[stringToGet];
            break;
        // Both labels lead to the same table. A culture-derived two-letter code for Danish is
        // "da", so "dk" matches only when a caller passes that string to this overload directly.
        case "da":
        case "dk":
            retval = Dk[stringToGet];
            break;
        case "es":
            retval = Spanish[stringToGet];
            break;
        case "it":
            retval = Italian[stringToGet];
            break;          
        case "nl":
          retval = Dutch[stringToGet];
          break;
        case "fr":
          retval = French[stringToGet];
          break;
         case "pt":
            retval = Portuguese[stringToGet];
            break;
         case "sk":
            retval = Slovak[stringToGet];
            break;
         // The two-letter name of a "zh-Hans" or "zh-CN" UI culture is "zh", which the first label
         // catches. The longer, lower-case "zh-hans" label matches only a caller that passes
         // exactly that text.
         case "zh":
         case "zh-hans":
            retval = Chinese[stringToGet];
            break;
        // The catch-all for every code not listed, including "en", null, upper-case codes and full
        // culture names such as "en-US". Any language without its own table therefore gets English
        // text rather than an error.
        default:
            retval = EnglishLang[stringToGet];
          break;
      }
      // Returns the string held in the table itself. Strings are immutable, so a caller cannot
      // change the stored text through the returned value.
      return retval;
    }


    /// <summary>
    /// The fallback table, chosen for every code the switch does not list. Because of that, its
    /// keys decide what most users with unlisted languages see. Its collection initializer calls
    /// Add for each pair, so a repeated key throws ArgumentException during type initialization and
    /// breaks every lookup, not just English ones.
    /// </summary>
    static Dictionary<LocString, string> EnglishLang = new Dictionary<LocString, string>() {
    { LocString.Unknown,    "" },
    { LocString.None,    	"None" },
	{ LocString.WindowTitle,	   "Phone tools for Lync/SfB - Settings" },
	{ LocString.SimRing,	"Simultaneously ring" },
	{ LocString.Forward,	"All calls forwarded to" },
	{ LocString.NoForward,	"Turn off call forwarding" },
	{ LocString.FOTTSearch,	"Search" },
	{ LocString.FOTTTransfer,	"Transfer" },
	{ LocString.ShowOTTWindow,	"Show Transfer Window" },
	{ LocString.HideOTTWindow,	"Hide Transfer Window" },
	{ LocString.LyncContact,	"Skype call" },
	{ LocString.WorkContact,	"Work" },
	{ LocString.MobileContact,	"Mobile" },
	{ LocString.HomeContact,	"Home" },
	{ LocString.OtherContact,	"Other phone" },
	{ LocString.VoicemailContact,	"Voicemail" },
	{ LocString.FCForward_Off,	"No Forwarding" },
	{ LocString.FCForward_Forward,	"All calls forwarded to:" },
	{ LocString.FCForward_Simring,	"Simultaneus Ring to:" },
	{ LocString.Software_found_header,	"Busylight for Microsoft Lync/SfB" },
	{ LocString.NonInitialized,	"Communication to Lync/Skype-client cannot be initialized." },
	{ LocString.Busylight_Uninstall,	"Incompatible Busylight software found. Please uninstall it. The incompatible application will be terminated now." },
	{ LocString.FCFound,	"Busylight is started already. Busylight will be terminated now." },
	{ LocString.Busylight_Found,	"A Busylight software is started already. There can be only one Busylight run at the time. This Busylight app will be terminated now." },
	{ LocString.ErrorDuplicateStart,	"Busylight application is already running in your system tray." },
	{ LocString.ErrorUCOfficeIntegration,	"COM interface problem with Microsoft UCOfficeIntegration. Please repair your Microsoft Office or Lync installation with a repair installation and try again." },
	{ LocString.CallerHistory,	"Caller history for {0}" },
	{ LocString.incoming,	"incoming" },
	{ LocString.outgoing,	"outgoing" },
	{ LocString.ConfigurationError,	"Configuration error" },
	{ LocString.DuplicateHotkey,	"Hotkey definition is duplicate." },
	{ LocString.DuplicateEntry,	"Duplicate entry." },
	{ LocString.UnknownError,	"Unknown error." },
	{ LocString.ConnectedDevices,	"Connected devices:" },
	{ LocString.ConfigurationChanged,	"IMClient configuration changed" },
	{ LocString.PleaseRestartIMClient,	"Please restart IM Client for complete Busylight functionality." }

    };

    /// <summary>
    /// Chosen when the language code is exactly "de". For example,
    /// GetLocString(LocString.ConnectedDevices, "de") returns "Angeschlossene Geräte:". As in every
    /// table, a key listed twice here makes the initializer throw when the class is first used.
    /// </summary>
    static Dictionary<LocString, string> German = new Dictionary<LocString, string>() {
    { LocString.Unknown,    "" },
    { LocString.None,    	"Keine" },
	{ LocString.WindowTitle,	   "Telefonie-Einstellungen" },
	{ LocString.SimRing,	"Gleichzeitig anrufen" },
	{ LocString.Forward,	"Alle Anrufe umleiten an" },
	{ LocString.NoForward,	"Rufumleitung deaktivieren" },
	{ LocString.FOTTSearch,	"Suchen" },
	{ LocString.FOTTTransfer,	"Verbinden" },
	{ LocString.ShowOTTWindow,	"Zeige Transferfenster" },
	{ LocString.HideOTTWindow,	"Verberge Transferfenster" },
	{ LocString.LyncContact,	"Skype-Anruf" },
	{ LocString.WorkContact,	"Geschäftlich" },
	{ LocString.MobileContact,	"Mobiltelefon" },
	{ LocString.HomeContact,	"Privat" },
	{ LocString.OtherContact,	"Weiteres Telefon" },
	{ LocString.VoicemailContact,	"Voicemail" },
	{ LocString.FCForward_Off,	"Keine Weiterleitung" },
	{ LocString.FCForward_Forward,	"Alle Anrufe weiterleiten an:" },
	{ LocString.FCForward_Simring,	"Gleichzeitiges Kingeln bei:" },
	{ LocString.Software_found_header,	"Busylight for Microsoft Lync/SfB" },
	{ LocString.NonInitialized,	"Kommunikation zum Lync/SfB-Client kann nicht aufgebaut werden." },
	{ LocString.Busylight_Uninstall,	"Es wurde eine inkompatible Busylight-Software gefunden. Bitte deinstallieren Sie diese. Das inkompatible Programm wird nun beendet." },
	{ LocString.FCFound,	"Busylight läuft bereits. Busylight wird daher beendet." },
	{ LocString.Busylight_Found,	"Eine Busylight App wurde schon gestartet. Es kann nur immer eine Busylight App laufen." },
	{ LocString.ErrorDuplicateStart,	"Busylight Applikation läuft bereits in der Taskleiste." },
	{ LocString.ErrorUCOfficeIntegration,	"COM-Interface-Problem mit Microsoft UCOfficeIntegration. Bitte wenden Sie eine Microsoft Office oder Lync Reparaturinstallation an und versuchen es anschließend noch einmal." },
	{ LocString.CallerHistory,	"Anruferhistorie für {0}" },
	{ LocString.incoming,	"eingehend" },
	{ LocString.outgoing,	"ausgehend" },
	{ LocString.ConfigurationError,	"Konfigurationsfehler" },
	{ LocString.DuplicateHotkey,	"Hotkeys sind identisch." },
	{ LocString.DuplicateEntry,	"Doppelter Eintrag." },
	{ LocString.UnknownError,	"Unbekannter Fehler." },
	{ LocString.ConnectedDevices,	"Angeschlossene Geräte:" },
	{ LocString.ConfigurationChanged,	"IMClient-Konfiguration wurde geändert" },
	{ LocString.PleaseRestartIMClient,	"Bitte starten Sie IM Client neu, um die volle Busylight-Funktion zu erhalten." }
    };


    /// <summary>
    /// Chosen for the code "cs". Its entries are not listed in the enum's order:
    /// ErrorDuplicateStart and ErrorUCOfficeIntegration come before FCFound. That is harmless,
    /// because lookups go by key. The ShowOTTWindow text contains an '&amp;', which is returned
    /// unchanged as part of the string.
    /// </summary>
    static Dictionary<LocString, string> Czech = new Dictionary<LocString, string>() {
    { LocString.Unknown,    "" },
    { LocString.None,    	"Žádný" },
	{ LocString.WindowTitle,	   "Telefon nástroje pro Lync/SfB - Vlastnosti" },
	{ LocString.SimRing,	"Vyzvánet soubežne" },
	{ LocString.Forward,	"Všechny hovory přesměrovány na" },
	{ LocString.NoForward,	"Vypnout presmerovávání volání" },
	{ LocString.FOTTSearch,	"Zjistit" },
	{ LocString.FOTTTransfer,	"Přenos" },
	{ LocString.ShowOTTWindow,	"Zobrazit &tlačítko pro  přepojení" },
	{ LocString.HideOTTWindow,	"Skrýt okno převodu" },
	{ LocString.LyncContact,	"Skype" },
	{ LocString.WorkContact,	"Zaměstnání" },
	{ LocString.MobileContact,	"Mobilní" },
	{ LocString.HomeContact,	"Domů" },
	{ LocString.OtherContact,	"Jiný telefon" },
	{ LocString.VoicemailContact,	"Hlasová schránka" },
	{ LocString.FCForward_Off,	"No spedice" },
	{ LocString.FCForward_Forward,	"Všechny hovory jsou přesměrovány na:" },
	{ LocString.FCForward_Simring,	"Současné vyzvánění na:" },
	{ LocString.Software_found_header,	"Busylight for Microsoft Lync/SfB" },
	{ LocString.NonInitialized,	"Nelze inicializovat komunikaci klienta Lync/SfB." },
	{ LocString.Busylight_Uninstall,	"Nekompatibilní Busylight software k dispozici. Prosím odinstalujte. Proces bude nyní ukončena." },
	{ LocString.ErrorDuplicateStart,	"Busylight aplikace je již spuštěna." },
	{ LocString.ErrorUCOfficeIntegration,	"COM interface problem with Microsoft UCOfficeIntegration. Please repair your Microsoft Office or Lync installation with a repair installation and try again." },
	{ LocString.FCFound,	"Busylight aplikace je spuštěna již. Busylight bude nyní ukončena." },
	{ LocString.Busylight_Found,	"A Busylight software is started already. There can be only one Busylight run at the time. Busylight will be terminated now." },
	{ LocString.CallerHistory,	"Historie volajícího na {0}" },
	{ LocString.incoming,	"příchozí" },
	{ LocString.outgoing,	"odchozí" },
	{ LocString.ConfigurationError,	"Chyba konfigurace" },
	{ LocString.DuplicateHotkey,	"Klávesová zkratka definice je duplicitní." },
	{ LocString.DuplicateEntry,	"Duplicitní konfigurace." },
	{ LocString.UnknownError,	"Neznámá chyba." },
	{ LocString.ConnectedDevices,	"Připojená zařízení:" },
	{ LocString.ConfigurationChanged,	"IMClient konfigurace byla změněna" },
	{ LocString.PleaseRestartIMClient,	"Restartujte IM Client, dostat plné funkci Busylight." }
    };

    /// <summary>
    /// Reached through either the "da" or the "dk" label. So GetLocString(LocString.FOTTSearch,
    /// "da") and GetLocString(LocString.FOTTSearch, "dk") both return "Søg". A key missing here
    /// would throw for both codes at once.
    /// </summary>
    static Dictionary<LocString, string> Dk = new Dictionary<LocString, string>() {
    { LocString.Unknown,    "" },
    { LocString.None,    	"Ingen" },
	{ LocString.WindowTitle,	   "Telefon værktøjer til Lync/SfB - Properties" },
	{ LocString.SimRing,	"Simultaneously ring" },
	{ LocString.Forward,	"All calls forwarded to" },
	{ LocString.NoForward,	"Turn off call forwarding" },
	{ LocString.FOTTSearch,	"Søg" },
	{ LocString.FOTTTransfer,	"Overførsel" },
	{ LocString.ShowOTTWindow,	"Vis transfervinduet" },
	{ LocString.HideOTTWindow,	"Skjule transfervinduet" },
	{ LocString.LyncContact,	"Skype call" },
	{ LocString.WorkContact,	"Work" },
	{ LocString.MobileContact,	"Mobile" },
	{ LocString.HomeContact,	"Home" },
	{ LocString.OtherContact,	"Other number" },
	{ LocString.VoicemailContact,	"Voicemail" },
	{ LocString.FCForward_Off,	"Ingen videresendelse" },
	{ LocString.FCForward_Forward,	"Alle opkald viderestilles til:" },
	{ LocString.FCForward_Simring,	"Parallelringning på:" },
	{ LocString.Software_found_header,	"Busylight for Microsoft Lync/SfB" },
	{ LocString.NonInitialized,	"Meddelelse til Lync/SfB kan ikke initialiseres." },
	{ LocString.Busylight_Uninstall,	"Inkompatibel software Busylight fundet. Venligst afinstallere. Processen standses nu." },
	{ LocString.FCFound,	"Busylight startes allerede. Busylight vil blive opsagt nu." },
	{ LocString.Busylight_Found,	"En Busylight-software er allerede startet. Der kan kun være én Busylight-løb på det tidspunkt. Denne Busylight app vil være nu." },
	{ LocString.ErrorDuplicateStart,	"Busylight er allerede begyndt." },
	{ LocString.ErrorUCOfficeIntegration,	"COM interface problem with Microsoft UCOfficeIntegration. Please repair your Microsoft Office or Lync installation with a repair installation and try again." },
	{ LocString.CallerHistory,	"Kalderen historie for {0}" },
	{ LocString.incoming,	"indgående" },
	{ LocString.outgoing,	"udgående" },
	{ LocString.ConfigurationError,	"Konfigurationsfejl" },
	{ LocString.DuplicateHotkey,	"Genvejstast definition er identiske." },
	{ LocString.DuplicateEntry,	"Dublerede konfiguration." },
	{ LocString.UnknownError,	"Ukendt fejl." },
	{ LocString.ConnectedDevices,	"Tilsluttede enheder:" },
	{ LocString.ConfigurationChanged,	"IMClient konfiguration er ændret" },
	{ LocString.PleaseRestartIMClient,	"Genstart venligst IM Client, for at få den fulde funktion af Busylight." }
    };

    /// <summary>
    /// Chosen for the code "es". Because the match is on the two-letter code alone, a UI culture of
    /// "es-ES" or "es-MX" resolves to this one table. Its CallerHistory text keeps the "{0}"
    /// placeholder, so callers format it the same way as in the other languages.
    /// </summary>
    static Dictionary<LocString, string> Spanish = new Dictionary<LocString, string>() {
    { LocString.Unknown,    "" },
    { LocString.None,    	"Ninguno" },
	{ LocString.WindowTitle,	   "Herramientas del teléfono para Lync/Skype - Propriedades" },
	{ LocString.SimRing,	"Llamar simultáneamente a" },
	{ LocString.Forward,	"Todas las llamadas reenviadas a" },
	{ LocString.NoForward,	"Desactivar desvío de llamadas" },
	{ LocString.FOTTSearch,	"Buscar" },
	{ LocString.FOTTTransfer,	"Transferencia" },
	{ LocString.ShowOTTWindow,	"Mostrar ventana de transferencia" },
	{ LocString.HideOTTWindow,	"Ocultar la ventana de transferencia" },
	{ LocString.LyncContact,	"Skype" },
	{ LocString.WorkContact,	"Trabajo" },
	{ LocString.MobileContact,	"Móvil" },
	{ LocString.HomeContact,	"Casa" },
	{ LocString.OtherContact,	"Otro teléfono" },
	{ LocString.VoicemailContact,	"Correo de voz" },
	{ LocString.FCForward_Off,	"No desvío" },
	{ LocString.FCForward_Forward,	"Todas las llamadas se desvían a:" },
	{ LocString.FCForward_Simring,	"Timbre simultáneo en:" },
	{ LocString.Software_found_header,	"Busylight for Microsoft Lync/Skype" },
	{ LocString.NonInitialized,	"Comunicación de Lync/Skype no puede ser inicializada." },
	{ LocString.Busylight_Uninstall,	"Software incompatible Busylight encontrado. Por favor, desinstale. Proceso se detendrá ahora." },
	{ LocString.ErrorDuplicateStart,	"Busylight ya se ha iniciado." },
	{ LocString.ErrorUCOfficeIntegration,	"Problema de interfaz COM de Microsoft UCOfficeIntegration. Por favor reparar su instalación de Microsoft Office o Lync con una instalación de reparación e inténtelo de nuevo." },
	{ LocString.FCFound,	"Aplicación Busylight ya se ha iniciado. Busylight se dará por terminado ahora." },
	{ LocString.Busylight_Found,	"Ya se ha iniciado un software Busylight. Sólo puede haber una carrera de Busylight en ese momento. Esta aplicación de Busylight quiere ser ahora." },
	{ LocString.CallerHistory,	"Historial de llamadas de {0}" },
	{ LocString.incoming,	"entrante" },
	{ LocString.outgoing,	"saliente" },
	{ LocString.ConfigurationError,	"Error de configuración" },
	{ LocString.DuplicateHotkey,	"Definición de tecla rápido es duplicado." },
	{ LocString.DuplicateEntry,	"Configuración duplicada." },
	{ LocString.UnknownError,	"Error desconocido." },
	{ LocString.ConnectedDevices,	"Dispositivos conectados:" },
	{ LocString.ConfigurationChanged,	"configuración de IMClient modificado" },
	{ LocString.PleaseRestartIMClient,	"Por favor reinicie IM Client, para obtener la función completa de Busylight." }
    };

    /// <summary>
    /// Chosen for the code "fr", so GetLocString(LocString.FOTTTransfer, "fr") returns "Connecter".
    /// The ShowOTTWindow text begins with an '&amp;', and the lookup returns that character as part
    /// of the string.
    /// </summary>
    static Dictionary<LocString, string> French = new Dictionary<LocString, string>() {
    { LocString.Unknown,    "" },
    { LocString.None,    	"Aucun" },
	{ LocString.WindowTitle,	   "Outils de téléphone pour Lync/Skype - Propriétés" },
	{ LocString.SimRing,	"Faire sonner simultanément" },
	{ LocString.Forward,	"Tous les appel acheminés à" },
	{ LocString.NoForward,	"Désactiver le transfert d'appel" },
	{ LocString.FOTTSearch,	"Trouver" },
	{ LocString.FOTTTransfer,	"Connecter" },
	{ LocString.ShowOTTWindow,	"&Ouvre la fenêtre de transfert" },
	{ LocString.HideOTTWindow,	"Masquer la fenêtre de transfert" },
	{ LocString.LyncContact,	"Skype" },
	{ LocString.WorkContact,	"Travail" },
	{ LocString.MobileContact,	"Mobile" },
	{ LocString.HomeContact,	"Privé" },
	{ LocString.OtherContact,	"Autre téléphone" },
	{ LocString.VoicemailContact,	"messagerie vocale" },
	{ LocString.FCForward_Off,	"Aucune expédition" },
	{ LocString.FCForward_Forward,	"Tous les appels sont renvoyés vers:" },
	{ LocString.FCForward_Simring,	"Sonnerie simultanée à:" },
	{ LocString.Software_found_header,	"Busylight pour Microsoft Lync/Skype" },
	{ LocString.NonInitialized,	"Communication à Lync/Skype ne peut pas être initialisée." },
	{ LocString.Busylight_Uninstall,	"Logiciel incompatible de Busylight trouvé. Veuillez désinstaller. L'application incompatible sera terminée maintenant." },
	{ LocString.FCFound,	"Busylight est déjà démarré. Busylight sera résilié maintenant." },
	{ LocString.Busylight_Found,	"Un logiciel Busylight est déjà lancé. Il ne peut y avoir qu'un seul Busylight à la fois. Cette application Busylight veut être maintenant." },
	{ LocString.ErrorDuplicateStart,	"Busylight est déjà démarré." },
	{ LocString.ErrorUCOfficeIntegration,	"Problème d'interface COM avec Microsoft UCOfficeIntegration. Réparez votre installation de Microsoft Office ou Lync avec une installation de réparation, puis réessayez." },
	{ LocString.CallerHistory,	"Histoire de l'appelant pour {0}" },
	{ LocString.incoming,	"en attente" },
	{ LocString.outgoing,	"sortant" },
	{ LocString.ConfigurationError,	"Erreur de configuration" },
	{ LocString.DuplicateHotkey,	"Définition de raccourci clavier est en double." },
	{ LocString.DuplicateEntry,	"Configuration en double." },
	{ LocString.UnknownError,	"Erreur inconnue." },
	{ LocString.ConnectedDevices,	"Appareils connectés:" },
	{ LocString.ConfigurationChanged,	"IMClient configuration a été modifiée" },
	{ LocString.PleaseRestartIMClient,	"S'il vous plaît redémarrer IM Client, pour obtenir la pleine fonction du Busylight." }
    };

    /// <summary>
    /// Chosen for the code "it". Like the other tables, it must contain every key the enum defines.
    /// A caller asking for a key absent here would get KeyNotFoundException only when the UI
    /// language is Italian, which other languages would not reveal.
    /// </summary>
    static Dictionary<LocString, string> Italian = new Dictionary<LocString, string>() {
    { LocString.Unknown,    "" },
    { LocString.None,    	"Nessuno" },
	{ LocString.WindowTitle,	   "Strumenti di telefono per Lync/SfB - Proprietá" },
	{ LocString.SimRing,	"Chiamata contemporanea" },
	{ LocString.Forward,	"Deviazione di chiamata" },
	{ LocString.NoForward,	"Disattiva Deviazione di chiamata" },
	{ LocString.FOTTSearch,	"Trova" },
	{ LocString.FOTTTransfer,	"Connetti" },
	{ LocString.ShowOTTWindow,	"Apri la finestra di trasferimento" },
	{ LocString.HideOTTWindow,	"Nascondi la finestra di trasferimento" },
	{ LocString.LyncContact,	"Skype" },
	{ LocString.WorkContact,	"Lavoro" },
	{ LocString.MobileContact,	"Cellulare" },
	{ LocString.HomeContact,	"Casa" },
	{ LocString.OtherContact,	"Altro telefono" },
	{ LocString.VoicemailContact,	"Voicemail" },
	{ LocString.FCForward_Off,	"Inoltro di chiamata disattivo" },
	{ LocString.FCForward_Forward,	"Inoltrare tutte le chiamate al:" },
	{ LocString.FCForward_Simring,	"Chiama simultaneamente:" },
	{ LocString.Software_found_header,	"Busylight per Microsoft Lync/SfB" },
	{ LocString.NonInitialized,	"Comunicazione con Lync/SfB non può essere inizializzata." },
	{ LocString.Busylight_Uninstall,	"Trovato Software incompatibile con Busylight. Disinstalla l’applicazione. Il Programma incompatibile verrá chiuso." },
	{ LocString.ErrorDuplicateStart,	"Busylight è già avviato." },
	{ LocString.ErrorUCOfficeIntegration,	"Problema d'interfaccia COM con Microsoft UCOfficeIntegration. Ripristinare l'installazione di Microsoft Office o Lync con un'installazione di ripristino e riprovare." },
	{ LocString.FCFound,	"Busylight é già in esecuzione. Busylight verrà chiuso." },
	{ LocString.Busylight_Found,	"Un software Busylight è già stato avviato. Può esserci solo una corsa Busylight alla volta. Questa app Busylight vuole essere adesso." },
	{ LocString.CallerHistory,	"Registro chiamate {0}" },
	{ LocString.incoming,	"in arrivo" },
	{ LocString.outgoing,	"uscente" },
	{ LocString.ConfigurationError,	"Errore di configurazione" },
	{ LocString.DuplicateHotkey,	"Definizione di tasti di scelta rapida è duplicato." },
	{ LocString.DuplicateEntry,	"Configurazione duplicata." },
	{ LocString.UnknownError,	"Errore sconosciuto." },
	{ LocString.ConnectedDevices,	"Dispositivi collegati:" },
	{ LocString.ConfigurationChanged,	"Configurazione IMClient modificata" },
	{ LocString.PleaseRestartIMClient,	"Si prega di avviare nuovi IM Client per ricevere la funzione completa del Busylight." }
    };

    /// <summary>
    /// Chosen for the code "nl". For example, GetLocString(LocString.incoming, "nl") returns
    /// "inkomend". Its entries follow the same key order as the Spanish and Italian tables, which
    /// has no effect on lookup.
    /// </summary>
    static Dictionary<LocString, string> Dutch = new Dictionary<LocString, string>() {
    { LocString.Unknown,    "" },
    { LocString.None,    	"Geen" },
	{ LocString.WindowTitle,	   "Busylight - Instellingen" },
	{ LocString.SimRing,	"Simultaan bellen" },
	{ LocString.Forward,	"Alle oproepen doorschakelen naar" },
	{ LocString.NoForward,	"Oproepen doorschakelen annuleren" },
	{ LocString.FOTTSearch,	"Zoeken" },
	{ LocString.FOTTTransfer,	"Doorverbinden" },
	{ LocString.ShowOTTWindow,	"Doorverbindvenster tonen" },
	{ LocString.HideOTTWindow,	"Doorverbindvenster verbergen" },
	{ LocString.LyncContact,	"Skype oproep" },
	{ LocString.WorkContact,	"Werk" },
	{ LocString.MobileContact,	"Mobiel" },
	{ LocString.HomeContact,	"Thuis" },
	{ LocString.OtherContact,	"Ander telefoonnummer" },
	{ LocString.VoicemailContact,	"Voicemail" },
	{ LocString.FCForward_Off,	"Geen doorschakeling" },
	{ LocString.FCForward_Forward,	"Alle oproepen doorschakelen naar:" },
	{ LocString.FCForward_Simring,	"Simultaan bellen met:" },
	{ LocString.Software_found_header,	"Busylight for Microsoft Lync/Skype voor Bedrijven" },
	{ LocString.NonInitialized,	"Mededeling aan Lync/SfB kan niet worden vastgesteld." },
	{ LocString.Busylight_Uninstall,	"Incompatibele Busylight software gevonden. De-installeer a.u.b.. De incompatibele toepassing wordt nu beëindigd." },
	{ LocString.ErrorDuplicateStart,	"Busylight is reeds opgestart." },
	{ LocString.ErrorUCOfficeIntegration,	"COM interface probleem met Microsoft UCOfficeIntegration. Gelieve het repareren van uw installatie van het Microsoft Office- of Lync met een herstelinstallatie en probeer het opnieuw." },
	{ LocString.FCFound,	"Busylight wordt al uitgevoerd. Busylight is daarom beëindigd." },
	{ LocString.Busylight_Found,	"Een Busylight-software is al gestart. Er kan op dat moment slechts één Busylight worden uitgevoerd. Deze Busylight-app wil nu zijn." },
	{ LocString.CallerHistory,	"Voorgaande contacten van {0}" },
	{ LocString.incoming,	"inkomend" },
	{ LocString.outgoing,	"uitgaand" },
	{ LocString.ConfigurationError,	"Configuratiefout" },
	{ LocString.DuplicateHotkey,	"Sneltoetsen zijn identiek." },
	{ LocString.DuplicateEntry,	"Dubbele configuratie." },
	{ LocString.UnknownError,	"Onbekende Fout." },
	{ LocString.ConnectedDevices,	"Aangesloten apparaten:" },
	{ LocString.ConfigurationChanged,	"Gewijzigd IMClient configuratie" },
	{ LocString.PleaseRestartIMClient,	"Start opnieuw IM Client, om het volledig functioneren van de Busylight." }
    };


    /// <summary>
    /// Chosen for the code "pt", so Brazilian and European Portuguese UI cultures both land here
    /// through their shared two-letter name. The ShowOTTWindow text starts with an '&amp;', which
    /// is returned as is.
    /// </summary>
    static Dictionary<LocString, string> Portuguese = new Dictionary<LocString, string>() {
    { LocString.Unknown,    "" },
    { LocString.None,    	"Nenhum" },
	{ LocString.WindowTitle,	   "Ferramentas de telefone para Lync/Skype - Propriedades" },
	{ LocString.SimRing,	"Ligar simultaneamente para" },
	{ LocString.Forward,	"Todas chamadas desviadas para" },
	{ LocString.NoForward,	"Desativar encaminhamento de chamadas" },
	{ LocString.FOTTSearch,	"Encontrar" },
	{ LocString.FOTTTransfer,	"Conectar" },
	{ LocString.ShowOTTWindow,	"&Mostrar a janela de transferência" },
	{ LocString.HideOTTWindow,	"Ocultar a janela de transferência" },
	{ LocString.LyncContact,	"Skype" },
	{ LocString.WorkContact,	"Trabalho" },
	{ LocString.MobileContact,	"Móvel" },
	{ LocString.HomeContact,	"Casa" },
	{ LocString.OtherContact,	"outro telefone" },
	{ LocString.VoicemailContact,	"Correio de voz" },
	{ LocString.FCForward_Off,	"No encaminhamento" },
	{ LocString.FCForward_Forward,	"Todas as chamadas são encaminhadas para:" },
	{ LocString.FCForward_Simring,	"Toques simultâneos em:" },
	{ LocString.Software_found_header,	"Busylight for Microsoft Lync/Skype" },
	{ LocString.NonInitialized,	"Comunicação ao Lync/Skype não pode ser inicializada." },
	{ LocString.Busylight_Uninstall,	"Software incompatível de Busylight encontrado. Por favor, desinstale. Processo vai ser parado agora." },
	{ LocString.FCFound,	"Aplicação Busylight já foi iniciado. Busylight será encerrado agora." },
	{ LocString.Busylight_Found,	"Um software Busylight já foi iniciado. Pode haver apenas uma corrida Busylight no momento. Este aplicativo Busylight quer ser agora." },
	{ LocString.ErrorDuplicateStart,	"Busylight já foi iniciado." },
	{ LocString.ErrorUCOfficeIntegration,	"Problema interface COM com Microsoft UCOfficeIntegration. Por favor, repare a instalação do Microsoft Office ou o Lync com uma instalação de reparo e tente novamente." },
	{ LocString.CallerHistory,	"História do chamador para {0}" },
	{ LocString.incoming,	"entrada" },
	{ LocString.outgoing,	"cessante" },
	{ LocString.ConfigurationError,	"Erro de configuração" },
	{ LocString.DuplicateHotkey,	"Definição de hotkey é duplicada." },
	{ LocString.DuplicateEntry,	"Configuração duplicada." },
	{ LocString.UnknownError,	"Erro desconhecido." },
	{ LocString.ConnectedDevices,	"Dispositivos conectados:" },
	{ LocString.ConfigurationChanged,	"Configuração de IMClient modificada" },
	{ LocString.PleaseRestartIMClient,	"Por favor reinicie o IM Client, para obter a função completa do Busylight." }
    };

    /// <summary>
    /// Chosen for the code "sk". It is one of the two tables also placed in the list below, so it
    /// must be declared, and thus initialized, before that list's initializer runs.
    /// </summary>
    static Dictionary<LocString, string> Slovak = new Dictionary<LocString, string>() {
    { LocString.Unknown,    "" },
    { LocString.None,    	"None" },
	{ LocString.WindowTitle,	   "Telefón nástroje pre Lync/SfB - Properties" },
	{ LocString.SimRing,	"Simultaneously ring" },
	{ LocString.Forward,	"All calls forwarded to" },
	{ LocString.NoForward,	"Turn off call forwarding" },
	{ LocString.FOTTSearch,	"Search" },
	{ LocString.FOTTTransfer,	"Transfer" },
	{ LocString.ShowOTTWindow,	"Zobraziť okno" },
	{ LocString.HideOTTWindow,	"Skryť okno" },
	{ LocString.LyncContact,	"Skype call" },
	{ LocString.WorkContact,	"Práce" },
	{ LocString.MobileContact,	"Mobilný" },
	{ LocString.HomeContact,	"Domov" },
	{ LocString.OtherContact,	"Iný telefón" },
	{ LocString.VoicemailContact,	"Odkazová schránka" },
	{ LocString.FCForward_Off,	"No špedícia" },
	{ LocString.FCForward_Forward,	"Všetky hovory sú presmerované na:" },
	{ LocString.FCForward_Simring,	"Súčasné zvonenie na:" },
	{ LocString.Software_found_header,	"Busylight for Microsoft Lync/SfB" },
	{ LocString.NonInitialized,	"Oznámenie Lync/SfB sa nedá inicializovať." },
	{ LocString.Busylight_Uninstall,	"Nekompatibilný softvér Busylight nájdených. Prosím odinštalujte. Proces bude teraz ukončená." },
	{ LocString.FCFound,	"Busylight aplikácia je spustená už. Busylight bude teraz ukončená." },
	{ LocString.Busylight_Found,	"Spustí sa už softvér Busylight. V tom čase môže byť len jeden Busylight beh. Táto aplikácia Busylight chce byť teraz." },
	{ LocString.ErrorDuplicateStart,	"Busylight je už spustená." },
	{ LocString.ErrorUCOfficeIntegration,	"COM interface problem with Microsoft UCOfficeIntegration. Please repair your Microsoft Office or Lync installation with a repair installation and try again." },
	{ LocString.CallerHistory,	"História volajúceho na {0}" },
	{ LocString.incoming,	"prichádzajúce" },
	{ LocString.outgoing,	"odchádzajúce" },
	{ LocString.ConfigurationError,	"Chyba konfigurácie" },
	{ LocString.DuplicateHotkey,	"Hotkey definícia je duplicitné." },
	{ LocString.DuplicateEntry,	"Duplicitné konfigurácie." },
	{ LocString.UnknownError,	"Neznáma chyba." },
	{ LocString.ConnectedDevices,	"Pripojené zariadenia:" },
	{ LocString.ConfigurationChanged,	"Modifikované IMClient konfigurácie" },
	{ LocString.PleaseRestartIMClient,	"Reštartujte aplikáciu IM Client, aby plne funkčný Busylight." }
    };


    /// <summary>
    /// Reached through the "zh" label, which covers Chinese UI cultures whose two-letter name is
    /// "zh", or through the exact string "zh-hans". It is declared before the list below, which
    /// stores it, for the same initialization-order reason as the Slovak table.
    /// </summary>
    static Dictionary<LocString, string> Chinese = new Dictionary<LocString, string>() {
    { LocString.Unknown,    "" },
    { LocString.None,    	"None" },
	{ LocString.WindowTitle,	   "Busylight - 特性" },
	{ LocString.SimRing,	"同时拨打" },
	{ LocString.Forward,	"所有来电转接" },
	{ LocString.NoForward,	"关闭呼叫转接" },
	{ LocString.FOTTSearch,	"找到" },
	{ LocString.FOTTTransfer,	"转让" },
	{ LocString.ShowOTTWindow,	"显示传输窗" },
	{ LocString.HideOTTWindow,	"隐藏转移窗" },
	{ LocString.LyncContact,	"Skype call" },
	{ LocString.WorkContact,	"Work" },
	{ LocString.MobileContact,	"Mobile" },
	{ LocString.HomeContact,	"Home" },
	{ LocString.OtherContact,	"Other number" },
	{ LocString.VoicemailContact,	"Voicemail" },
	{ LocString.FCForward_Off,	"No Forwarding" },
	{ LocString.FCForward_Forward,	"All calls forwarded to:" },
	{ LocString.FCForward_Simring,	"Simultaneus Ring to:" },
	{ LocString.Software_found_header,	"Busylight for Microsoft Lync/Skype for Business" },
	{ LocString.NonInitialized,	"Communication to Lync/SfB client cannot be initialized." },
	{ LocString.Busylight_Uninstall,	"Incompatible Busylight software found. Please uninstall. Process will be stopped now." },
	{ LocString.ErrorDuplicateStart,	"Busylight is already started." },
	{ LocString.ErrorUCOfficeIntegration,	"COM interface problem with Microsoft UCOfficeIntegration. Please repair your Microsoft Office or Lync installation with a repair installation and try again." },
	{ LocString.FCFound,	"Busylight is started already. Busylight will be terminated now." },
	{ LocString.Busylight_Found,	"A Busylight software is started already. There can be only one Busylight run at the time. This Busylight app will be terminated now." },
	{ LocString.CallerHistory,	"Caller History for {0}" },
	{ LocString.incoming,	"incoming" },
	{ LocString.outgoing,	"outgoing" },
	{ LocString.ConfigurationError,	"Configuration error" },
	{ LocString.DuplicateHotkey,	"Hotkey definition is duplicate." },
	{ LocString.DuplicateEntry,	"Duplicate entry." },
	{ LocString.UnknownError,	"Unknown error." },
	{ LocString.ConnectedDevices,	"Connected devices:" },
	{ LocString.ConfigurationChanged,	"IMClient configuration changed" },
	{ LocString.PleaseRestartIMClient,	"Please restart IM Client for complete Busylight functionality." }
    };


    /// <summary>
    /// Static field initializers run in the order they appear in the file. So when this list is
    /// built, Chinese and Slovak already refer to filled dictionaries. Moved above those
    /// declarations, the list would capture null entries instead. It holds references to the same
    /// dictionary objects, so a change made through the list would show up in lookups as well.
    /// </summary>
    static List<Dictionary<LocString, string>> li = new List<Dictionary<LocString, string>> {Chinese, Slovak};

  }
}
