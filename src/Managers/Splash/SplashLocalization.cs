/*
 * Maps a language name and a text key to a display string for the splash screen, with all the text
 * held in memory in one static nested dictionary. GetCurrentLanguage decides the language by
 * asking Localization.instance first, then the PlayerPrefs entry "language", and last the literal
 * English. GetText takes that name, or a caller's override, and looks the key up in the matching
 * table. If that misses, it tries the English table, and failing that it returns the key itself,
 * so no path through it returns null. Language names match without regard to case, while keys must
 * match exactly, and nothing shown here writes to the tables once they are built.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Belriro.Common.Managers.Splash
{
    /// <summary>
    /// Centralized localization dictionary for the splash screen texts.
    /// All languages are embedded directly in code.
    /// </summary>
    internal static class SplashLocalization
    {
        // Localization Keys
        public const string HeaderSysNode = "HEADER_SYS_NODE";
        /// <summary>
        /// Like the other key constants here, this is a compile-time const, and the language tables
        /// below use the constant rather than a repeated literal, so changing its string value
        /// moves every table entry with it. It labels the loaded-mods count, and the stored texts
        /// end in a colon, e.g. MODS LOADED: in English and GELADENE MODS: in German. None holds a
        /// format placeholder, so any number shown next to it has to be supplied separately by the
        /// caller.
        /// </summary>
        public const string HeaderModsLoaded = "HEADER_MODS_LOADED";
        /// <summary>
        /// Header label that precedes a status word, e.g. STATUS: in English, Swedish and German,
        /// ESTADO: in Spanish, and 状态: in Chinese. Several languages keep the same spelling as
        /// English. Each of those tables still lists the key explicitly, so the lookup hits the
        /// chosen language directly and never needs the English fallback for it.
        /// </summary>
        public const string HeaderStatus = "HEADER_STATUS";
        /// <summary>
        /// Status word that pairs with HeaderStatus, e.g. ONLINE in English, EN LIGNE in French and
        /// オンライン in Japanese. This class only stores the text and tests no connection, so the
        /// decision to show this word rather than some other state rests entirely with the caller.
        /// </summary>
        public const string StatusOnline = "STATUS_ONLINE";
        /// <summary>
        /// Each stored value begins with two slashes, e.g. // DIRECTIVE // CREATOR_APPRECIATION in
        /// English. These are ordinary characters inside string literals and not C# comments, so
        /// they are shown on screen exactly as written, slashes and underscores included.
        /// </summary>
        public const string CreatorDirective = "CREATOR_DIRECTIVE";
        /// <summary>
        /// Title line of the creator thanks section, stored as a single sentence, e.g. the English
        /// and German entries both end with an exclamation mark. Because the title and the body
        /// live under separate keys, a language can carry a translated title while its body text
        /// differs in form, as the Abenaki table shows.
        /// </summary>
        public const string CreatorThanksTitle = "CREATOR_THANKS_TITLE";
        /// <summary>
        /// The longest text in each table: a whole paragraph stored as one string with no line
        /// breaks. Any wrapping therefore has to come from whatever displays it. The Abenaki table
        /// stores the same paragraph as English under this key, so selecting Abenaki yields the
        /// English wording here without going through the fallback in GetText.
        /// </summary>
        public const string CreatorThanksBody = "CREATOR_THANKS_BODY";
        /// <summary>
        /// Caption for the support button. Lengths vary widely, from 12 characters in English (FUEL
        /// THE DEV) to 23 in German (ENTWICKLER UNTERSTÜTZEN), and longer still in Greek. This
        /// matters for any control of fixed width, because the class returns the full string with
        /// no shortening.
        /// </summary>
        public const string BtnFuelDev = "BTN_FUEL_DEV";
        /// <summary>
        /// Caption for the website button, e.g. WEBSITE in English, SITE WEB in French and ВЕБ-САЙТ
        /// in Russian. The tables hold only the caption text; no link or address is stored here.
        /// </summary>
        public const string BtnWebsite = "BTN_WEBSITE";
        /// <summary>
        /// Stored as the same uppercase word as English in the tables, e.g. English, Japanese and
        /// Greek, because it is left untranslated. The entry is still listed in each of those
        /// languages, so lookups resolve from the chosen table rather than through the English
        /// fallback.
        /// </summary>
        public const string BtnDiscord = "BTN_DISCORD";
        /// <summary>
        /// Caption for the readme button. Translations range from LÄS MIG in Swedish to 説明書 in
        /// Japanese and README in the English and Abenaki tables. Like the other button captions,
        /// it is plain text with no placeholder.
        /// </summary>
        public const string BtnReadme = "BTN_README";
        /// <summary>
        /// Caption for the changelog button, e.g. CHANGELOG in English, HISTORIQUE in French and
        /// 更新履歴 in Japanese. The caption lengths differ sharply, e.g. REGISTRO DE CAMBIOS in
        /// Spanish against LUK-style short captions elsewhere, so any layout using it has to allow
        /// for the longer forms.
        /// </summary>
        public const string BtnChangelog = "BTN_CHANGELOG";
        /// <summary>
        /// Label for the toggle that controls display at game startup. Unlike the uppercase button
        /// captions, the English value is in title case: Show on Game Startup. Only the label lives
        /// in this class; the toggle's stored on or off state is not read or written anywhere in
        /// it.
        /// </summary>
        public const string ToggleStartup = "TOGGLE_STARTUP";
        /// <summary>
        /// Toggle label paired with TooltipTelemetry, e.g. Enable Telemetry in English and
        /// Telemetrie aktivieren in German. The two keys sit next to each other in each table,
        /// which makes it easier to confirm that a language carries both; if one were missing,
        /// GetText would quietly show that one in English.
        /// </summary>
        public const string ToggleTelemetry = "TOGGLE_TELEMETRY";
        /// <summary>
        /// Explanatory text for the telemetry toggle, one or two sentences per language. The text
        /// is for display only: nothing in this class gathers, stores or sends data. The wording
        /// and the real behaviour elsewhere can only stay in step if they are edited together.
        /// </summary>
        public const string TooltipTelemetry = "TOOLTIP_TELEMETRY";
        /// <summary>
        /// Label for the error-report toggle, e.g. Send Error Reports in English and Fehlerberichte
        /// senden in German. Its explanation sits under TooltipErrorReports, mirroring the
        /// telemetry label and tooltip pair above.
        /// </summary>
        public const string ToggleErrorReports = "TOGGLE_ERROR_REPORTS";
        /// <summary>
        /// Description of what an error report contains, shown next to the error-report toggle. As
        /// with the telemetry tooltip, this class only stores the wording and performs no reporting
        /// itself, so changing what is actually sent needs a matching edit to this text in every
        /// table.
        /// </summary>
        public const string TooltipErrorReports = "TOOLTIP_ERROR_REPORTS";
        /// <summary>
        /// English stores Privacy Policy in title case, while several other tables, e.g. Swedish,
        /// German and Abenaki, store the caption in uppercase. GetText returns whatever casing the
        /// table holds and applies no case conversion of its own.
        /// </summary>
        public const string BtnPrivacyPolicy = "BTN_PRIVACY_POLICY";
        /// <summary>
        /// Caption for returning to the mods view, e.g. Back to Mods in English and Zurück zu Mods
        /// in German. It is stored in sentence or title case rather than the uppercase used by most
        /// button captions.
        /// </summary>
        public const string BtnBackToMods = "BTN_BACK_TO_MODS";
        /// <summary>
        /// Progress text shown while the privacy policy is fetched. The values end with three dots
        /// in the tables shown, e.g. Fetching Privacy Policy... in English. It is a fixed string
        /// with no percentage or placeholder to fill in.
        /// </summary>
        public const string PrivacyLoading = "PRIVACY_LOADING";
        /// <summary>
        /// Whatever the key name suggests, the stored captions are close labels, e.g. CLOSE in
        /// English, FERMER in French and 閉じる in Japanese. Callers get exactly what the table holds,
        /// not text derived from the constant's name.
        /// </summary>
        public const string BtnOkProceed = "BTN_OK_PROCEED";
        /// <summary>
        /// A single generic sentence about the modification. It contains no mod name and no
        /// placeholder, so the same text serves unchanged wherever a caller shows it.
        /// </summary>
        public const string DefaultTagline = "DEFAULT_TAGLINE";

        /// <summary>
        /// Picks the language name in three steps and stops at the first non-empty answer: the
        /// selected language from Localization.instance, then the PlayerPrefs string stored under
        /// "language", then the literal English. It therefore never returns null or an empty
        /// string. The name is returned as found, so it may name a language with no table here;
        /// GetText copes with that by falling back to English. No result is cached, so each call
        /// reads the sources again and a language change takes effect on the next call.
        /// </summary>
        public static string GetCurrentLanguage()
        {
            // The empty catch swallows any exception raised while reading the game's localization
            // object. A failure there only moves control on to the PlayerPrefs step, so the splash
            // text still gets a language instead of the exception propagating to the caller.
            try
            {
                // A null instance skips straight to the PlayerPrefs step without calling into it.
                // This avoids a NullReferenceException that the surrounding catch would otherwise
                // have to absorb.
                if (Localization.instance != null)
                {
                    // The returned name is used as-is as the key into the outer table. Because
                    // that table's comparer ignores case, a name like english still finds the
                    // English table. A differently spelled name, e.g. Portuguese on its own, finds
                    // none and falls back to English.
                    string selectedLang = Localization.instance.GetSelectedLanguage();
                    // A null or empty answer is treated as no answer. The code then falls through
                    // to PlayerPrefs rather than returning an empty name that could never match a
                    // table.
                    if (!string.IsNullOrEmpty(selectedLang))
                    {
                        // Returning here gives the in-game selection priority over the PlayerPrefs
                        // value, even when the two disagree.
                        return selectedLang;
                    }
                }
            }
            catch { }

            // The second source is wrapped in its own try, so a failure while reading PlayerPrefs
            // still leaves the final English return reachable.
            try
            {
                // PlayerPrefs.GetString yields the supplied default when the key is absent, so a
                // missing "language" entry already produces English at this point. Example: with
                // no key stored the result is English; with French stored the result is French.
                // The literal at the end of the method therefore only covers a stored empty string
                // or an exception.
                string playerPrefLang = PlayerPrefs.GetString("language", "English");
                // A key that exists but holds an empty string returns that empty string, not the
                // default. That is why this check is still needed before returning.
                if (!string.IsNullOrEmpty(playerPrefLang))
                {
                    // The stored name is returned without checking it against the tables. An
                    // unknown value such as Klingon passes straight through and is resolved to
                    // English text later by GetText.
                    return playerPrefLang;
                }
            }
            catch { }

            // Last resort when both sources failed or were empty. English is also the table
            // GetText itself falls back to, so both paths end up on the same language.
            return "English";
        }

        /// <summary>
        /// Resolves a key in three tiers: the requested language's table, then the English table,
        /// then the key string itself. Example: GetText(StatusOnline, "french") matches the French
        /// table despite the case and returns EN LIGNE. GetText(BtnDiscord, "Klingon") finds no
        /// table and returns the English DISCORD. GetText("NO_SUCH_KEY") misses both tables and
        /// returns NO_SUCH_KEY. The key must not be null: Dictionary.TryGetValue throws
        /// ArgumentNullException on a null key, and nothing here catches it.
        /// </summary>
        public static string GetText(string key, string languageOverride = null)
        {
            // Only null triggers language detection. An empty-string override is kept, matches no
            // table, and so lands on the English fallback. Without an override, detection runs on
            // every call, so a caller building several strings for one screen can pass the same
            // language each time to keep them consistent. Since GetCurrentLanguage never returns
            // null, lang is never null after this line.
            string lang = languageOverride ?? GetCurrentLanguage();

            // The outer lookup ignores case because _translations uses the OrdinalIgnoreCase
            // comparer, so german, German and GERMAN all reach the same table. A name with no
            // table skips the inner lookup and goes on to the English step below.
            if (_translations.TryGetValue(lang, out var dict))
            {
                // The inner tables use the default string comparer, which is case-sensitive, so
                // keys must be passed exactly as the constants define them. For example,
                // status_online would miss here, miss again in English, and finally be returned as
                // itself.
                if (dict.TryGetValue(key, out string val))
                {
                    // A hit in the chosen language wins even when it equals the English text, as
                    // for several HeaderStatus and StatusOnline entries, so the English step below
                    // only runs on a real miss.
                    return val;
                }
            }

            // Fallback to English
            if (_translations["English"].TryGetValue(key, out string enVal))
            {
                // Reached when the language has no table or its table lacks the key. The English
                // lookup above uses the indexer, not TryGetValue, so removing or renaming the
                // English table would make every such fallback throw KeyNotFoundException. That
                // table must therefore stay under the name English, in any casing.
                return enVal;
            }

            // Returning the key keeps the result non-null. A key missing from both tables, such as
            // a misspelt BTN_WEBSTE, then shows on screen as the raw key, so the gap is visible
            // rather than blank.
            return key; // Return key as fallback if english is missing
        }

        /// <summary>
        /// Outer map from a language name to that language's key-to-text table. OrdinalIgnoreCase
        /// makes language lookup ignore case but still requires exact spelling, including the
        /// underscored names Portuguese_European, Portuguese_Brazilian and Chinese_Trad. The
        /// collection initializer calls Add for each entry, so a repeated language name, or two
        /// names differing only in case, throws during type initialization. After that, the class
        /// fails with TypeInitializationException, and a key repeated inside one language's table
        /// does the same. The type initializer builds the tables once, before the field is first
        /// read.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, string>> _translations = new Dictionary<string, Dictionary<string, string>>(System.StringComparer.OrdinalIgnoreCase)
        {
            // English
            {
                "English", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_NODE:" },
                    { HeaderModsLoaded, "MODS LOADED:" },
                    { HeaderStatus, "STATUS:" },
                    { StatusOnline, "ONLINE" },
                    { CreatorDirective, "// DIRECTIVE // CREATOR_APPRECIATION" },
                    { CreatorThanksTitle, "Thank you for using Belriro Gaming Mods!" },
                    { CreatorThanksBody, "All my mods are 100% free and open-source. If any of my mods have provided you hours of enjoyment or elevated your gameplay, consider fueling development to support ongoing updates and new features! THANK YOU for giving my mods a try!" },
                    { BtnFuelDev, "FUEL THE DEV" },
                    { BtnWebsite, "WEBSITE" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "README" },
                    { BtnChangelog, "CHANGELOG" },
                    { ToggleStartup, "Show on Game Startup" },
                    { ToggleTelemetry, "Enable Telemetry" },
                    { TooltipTelemetry, "Anonymous usage statistics including mod name, version, game version, and session playtime for active player counts. No personal info, Steam ID, or hardware IDs." },
                    { ToggleErrorReports, "Send Error Reports" },
                    { TooltipErrorReports, "Anonymous mod crash and error logs including mod name, version, error type, and sanitized code line numbers. File paths and usernames are never collected." },
                    { BtnPrivacyPolicy, "Privacy Policy" },
                    { BtnBackToMods, "Back to Mods" },
                    { PrivacyLoading, "Fetching Privacy Policy..." },
                    { BtnOkProceed, "CLOSE" },
                    { DefaultTagline, "High-performance game modification designed for stability, balance, and quality of life." }
                }
            },

            // Swedish
            {
                "Swedish", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_NOD:" },
                    { HeaderModsLoaded, "LADDADE MODDAR:" },
                    { HeaderStatus, "STATUS:" },
                    { StatusOnline, "ONLINE" },
                    { CreatorDirective, "// DIREKTIV // SKAPARUPPSKATTNING" },
                    { CreatorThanksTitle, "Tack för att du använder Belriro Gaming Mods!" },
                    { CreatorThanksBody, "Alla mina moddar är 100% gratis och med öppen källkod. Om någon av mina moddar har gett dig timmar av glädje eller förbättrat ditt spelande, överväg att stödja utvecklingen för att möjliggöra kontinuerliga uppdateringar och nya funktioner! TACK för att du provar mina moddar!" },
                    { BtnFuelDev, "STÖD UTVECKLAREN" },
                    { BtnWebsite, "WEBBPLATS" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "LÄS MIG" },
                    { BtnChangelog, "ÄNDRINGSLOGG" },
                    { ToggleStartup, "Visa vid spelstart" },
                    { ToggleTelemetry, "Aktivera telemetri" },
                    { TooltipTelemetry, "Anonym användningsstatistik med modnamn, version, spelversion och speltid för spelarantal. Ingen personlig information, Steam-ID eller hårdvaru-ID." },
                    { ToggleErrorReports, "Skicka felrapporter" },
                    { TooltipErrorReports, "Anonyma krasch- och felloggar med modnamn, version, feltyp och rensade radnummer. Filsökvägar och användarnamn samlas aldrig in." },
                    { BtnPrivacyPolicy, "INTEGRITETSPOLICY" },
                    { BtnBackToMods, "Tillbaka till moddar" },
                    { PrivacyLoading, "Hämtar integritetspolicy..." },
                    { BtnOkProceed, "STÄNG" },
                    { DefaultTagline, "Högpresterande spelmodifiering designad för stabilitet, balans och livskvalitet." }
                }
            },

            // French
            {
                "French", new Dictionary<string, string>
                {
                    { HeaderSysNode, "NOEUD_SYS:" },
                    { HeaderModsLoaded, "MODS CHARGÉS:" },
                    { HeaderStatus, "STATUT:" },
                    { StatusOnline, "EN LIGNE" },
                    { CreatorDirective, "// DIRECTIVE // REMERCIEMENT_CRÉATEUR" },
                    { CreatorThanksTitle, "Merci d'utiliser les mods Belriro Gaming !" },
                    { CreatorThanksBody, "Tous mes mods sont 100% gratuits et open-source. Si l'un de mes mods vous a procuré des heures de plaisir ou amélioré votre jeu, envisagez de soutenir le développement pour financer les mises à jour et nouvelles fonctionnalités ! MERCI d'essayer mes mods !" },
                    { BtnFuelDev, "SOUTENIR LE DEV" },
                    { BtnWebsite, "SITE WEB" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "LISEZ-MOI" },
                    { BtnChangelog, "HISTORIQUE" },
                    { ToggleStartup, "Afficher au démarrage du jeu" },
                    { ToggleTelemetry, "Activer la télémétrie" },
                    { TooltipTelemetry, "Statistiques d'utilisation anonymes incluant le nom du mod, la version du jeu et la durée de session. Aucune information personnelle, identifiant Steam ou matériel." },
                    { ToggleErrorReports, "Envoyer des rapports d'erreur" },
                    { TooltipErrorReports, "Rapports d'erreurs anonymes incluant le nom du mod, la version, le type d'erreur et les numéros de ligne nettoyés. Aucun nom d'utilisateur ni chemin de fichier n'est collecté." },
                    { BtnPrivacyPolicy, "POLITIQUE DE CONFIDENTIALITÉ" },
                    { BtnBackToMods, "Retour aux mods" },
                    { PrivacyLoading, "Récupération de la politique de confidentialité..." },
                    { BtnOkProceed, "FERMER" },
                    { DefaultTagline, "Modification de jeu haute performance conçue pour la stabilité, l'équilibre et le confort de jeu." }
                }
            },

            // Italian
            {
                "Italian", new Dictionary<string, string>
                {
                    { HeaderSysNode, "NODO_SYS:" },
                    { HeaderModsLoaded, "MOD CARICATE:" },
                    { HeaderStatus, "STATO:" },
                    { StatusOnline, "ONLINE" },
                    { CreatorDirective, "// DIRETTIVA // RINGRAZIAMENTI_CREATORE" },
                    { CreatorThanksTitle, "Grazie per aver scelto i mod di Belriro Gaming!" },
                    { CreatorThanksBody, "Tutte le mie mod sono al 100% gratuite e open-source. Se una qualsiasi delle mie mod ti ha regalato ore di divertimento o ha migliorato il tuo gioco, prendi in considerazione di sostenere lo sviluppo per supportare aggiornamenti e nuove funzionalità! GRAZIE per aver provato le mie mod!" },
                    { BtnFuelDev, "SOSTIENI IL DEV" },
                    { BtnWebsite, "SITO WEB" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "LEGGIMI" },
                    { BtnChangelog, "REGISTRO MODIFICHE" },
                    { ToggleStartup, "Mostra all'avvio del gioco" },
                    { ToggleTelemetry, "Attiva telemetria" },
                    { TooltipTelemetry, "Statistiche di utilizzo anonime con nome del mod, versione, versione del gioco e durata della sessione. Nessun dato personale, ID Steam o ID hardware." },
                    { ToggleErrorReports, "Invia segnalazioni di errore" },
                    { TooltipErrorReports, "Log anonimi di errori e crash con nome del mod, versione, tipo di errore e numeri di riga ripuliti. Non vengono mai raccolti percorsi di file o nomi utente." },
                    { BtnPrivacyPolicy, "INFORMATIVA SULLA PRIVACY" },
                    { BtnBackToMods, "Torna alle mod" },
                    { PrivacyLoading, "Recupero informativa sulla privacy..." },
                    { BtnOkProceed, "CHIUDI" },
                    { DefaultTagline, "Modifica ad alte prestazioni progettata per stabilità, bilanciamento e qualità della vita." }
                }
            },

            // German
            {
                "German", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_KNOTEN:" },
                    { HeaderModsLoaded, "GELADENE MODS:" },
                    { HeaderStatus, "STATUS:" },
                    { StatusOnline, "ONLINE" },
                    { CreatorDirective, "// DIREKTIVE // ENTWICKLER_DANKSAGUNG" },
                    { CreatorThanksTitle, "Vielen Dank für die Nutzung von Belriro Gaming Mods!" },
                    { CreatorThanksBody, "Alle meine Mods sind zu 100% kostenlos und Open-Source. Wenn dir eine meiner Mods viele Stunden Spielspaß bereitet oder dein Spielerlebnis verbessert hat, ziehe bitte in Betracht, die Entwicklung zu unterstützen, um fortlaufende Updates und neue Features zu ermöglichen! VIELEN DANK fürs Ausprobieren meiner Mods!" },
                    { BtnFuelDev, "ENTWICKLER UNTERSTÜTZEN" },
                    { BtnWebsite, "WEBSEITE" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "LIESMICH" },
                    { BtnChangelog, "ÄNDERUNGSPROTOKOLL" },
                    { ToggleStartup, "Beim Spielstart anzeigen" },
                    { ToggleTelemetry, "Telemetrie aktivieren" },
                    { TooltipTelemetry, "Anonyme Nutzungsstatistiken mit Mod-Name, Version, Spielversion und Sitzungsdauer für Spielerzahlen. Keine persönlichen Daten, Steam-IDs oder Hardware-IDs." },
                    { ToggleErrorReports, "Fehlerberichte senden" },
                    { TooltipErrorReports, "Anonyme Fehler- und Absturzberichte mit Mod-Name, Version, Fehlertyp und bereinigten Zeilennummern. Dateipfade und Benutzernamen werden niemals erfasst." },
                    { BtnPrivacyPolicy, "DATENSCHUTZRICHTLINIE" },
                    { BtnBackToMods, "Zurück zu Mods" },
                    { PrivacyLoading, "Datenschutzrichtlinie wird geladen..." },
                    { BtnOkProceed, "SCHLIEßEN" },
                    { DefaultTagline, "Hochleistungs-Modifikation für Stabilität, Balance und verbesserten Spielkomfort." }
                }
            },

            // Spanish
            {
                "Spanish", new Dictionary<string, string>
                {
                    { HeaderSysNode, "NODO_SYS:" },
                    { HeaderModsLoaded, "MODS CARGADOS:" },
                    { HeaderStatus, "ESTADO:" },
                    { StatusOnline, "EN LÍNEA" },
                    { CreatorDirective, "// DIRECTIVA // AGRADECIMIENTO_CREADOR" },
                    { CreatorThanksTitle, "¡Gracias por usar los mods de Belriro Gaming!" },
                    { CreatorThanksBody, "Todos mis mods son 100% gratuitos y de código abierto. Si alguno de mis mods te ha brindado horas de diversión o ha mejorado tu juego, ¡considera apoyar el desarrollo para respaldar futuras actualizaciones y nuevas funciones! ¡GRACIAS por probar mis mods!" },
                    { BtnFuelDev, "APOYAR AL DEV" },
                    { BtnWebsite, "SITIO WEB" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "LEÉME" },
                    { BtnChangelog, "REGISTRO DE CAMBIOS" },
                    { ToggleStartup, "Mostrar al iniciar el juego" },
                    { ToggleTelemetry, "Activar telemetría" },
                    { TooltipTelemetry, "Estadísticas de uso anónimas con nombre del mod, versión, versión del juego y tiempo de sesión para recuento de jugadores. Sin datos personales, Steam ID ni ID de hardware." },
                    { ToggleErrorReports, "Enviar informes de error" },
                    { TooltipErrorReports, "Registros anónimos de errores y fallos con nombre del mod, versión, tipo de error y líneas de código saneadas. Nunca se recopilan rutas de archivos ni nombres de usuario." },
                    { BtnPrivacyPolicy, "POLÍTICA DE PRIVACIDAD" },
                    { BtnBackToMods, "Volver a mods" },
                    { PrivacyLoading, "Obteniendo política de privacidad..." },
                    { BtnOkProceed, "CERRAR" },
                    { DefaultTagline, "Modificación de alto rendimiento diseñada para estabilidad, equilibrio y calidad de juego." }
                }
            },

            // Russian
            {
                "Russian", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_УЗЕЛ:" },
                    { HeaderModsLoaded, "МОДОВ ЗАГРУЖЕНО:" },
                    { HeaderStatus, "СТАТУС:" },
                    { StatusOnline, "В СЕТИ" },
                    { CreatorDirective, "// ДИРЕКТИВА // БЛАГОДАРНОСТЬ_АВТОРУ" },
                    { CreatorThanksTitle, "Спасибо за использование модов Belriro Gaming!" },
                    { CreatorThanksBody, "Все мои моды на 100% бесплатны и имеют открытый исходный код. Если какой-либо из моих модов подарил вам часы удовольствия или улучшил игровой процесс, поддержите разработку для выпуска обновлений и новых функций! СПАСИБО, что пробуете мои моды!" },
                    { BtnFuelDev, "ПОДДЕРЖАТЬ РАЗРАБОТЧИКА" },
                    { BtnWebsite, "ВЕБ-САЙТ" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "ИНФОРМАЦИЯ" },
                    { BtnChangelog, "ИСТОРИЯ ИЗМЕНЕНИЙ" },
                    { ToggleStartup, "Показывать при запуске игры" },
                    { ToggleTelemetry, "Включить телеметрию" },
                    { TooltipTelemetry, "Анонимная статистика использования: имя мода, версия, версия игры и время сеанса. Никаких личных данных, Steam ID или идентификаторов оборудования." },
                    { ToggleErrorReports, "Отправлять отчеты об ошибках" },
                    { TooltipErrorReports, "Анонимные журналы ошибок и сбоев: имя мода, версия, тип ошибки и очищенные номера строк. Имена пользователей и пути к файлам никогда не собираются." },
                    { BtnPrivacyPolicy, "ПОЛИТИКА КОНФИДЕНЦИАЛЬНОСТИ" },
                    { BtnBackToMods, "Назад к модам" },
                    { PrivacyLoading, "Загрузка политики конфиденциальности..." },
                    { BtnOkProceed, "ЗАКРЫТЬ" },
                    { DefaultTagline, "Высокопроизводительная модификация для стабильности, баланса и удобства игры." }
                }
            },

            // Romanian
            {
                "Romanian", new Dictionary<string, string>
                {
                    { HeaderSysNode, "NOD_SYS:" },
                    { HeaderModsLoaded, "MODURI ÎNCĂRCATE:" },
                    { HeaderStatus, "STATUS:" },
                    { StatusOnline, "ONLINE" },
                    { CreatorDirective, "// DIRECTIVĂ // APRECIERE_CREATOR" },
                    { CreatorThanksTitle, "Vă mulțumim că folosiți modurile Belriro Gaming!" },
                    { CreatorThanksBody, "Toate modurile mele sunt 100% gratuite și open-source. Dacă oricare dintre modurile mele ți-a oferit ore de bucurie sau ți-a îmbunătățit experiența de joc, ia în considerare susținerea dezvoltării pentru actualizări și funcții noi! VĂ MULȚUMESC că încercați modurile mele!" },
                    { BtnFuelDev, "SUSȚINE DEZVOLTATORUL" },
                    { BtnWebsite, "SITE WEB" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "CITEȘTE-MĂ" },
                    { BtnChangelog, "JURNAL SCHIMBĂRI" },
                    { ToggleStartup, "Afișează la pornirea jocului" },
                    { ToggleTelemetry, "Activează telemetria" },
                    { TooltipTelemetry, "Statistici anonime de utilizare cu numele modului, versiunea, versiunea jocului și durata sesiunii. Fără informații personale, ID Steam sau ID hardware." },
                    { ToggleErrorReports, "Trimite rapoarte de erori" },
                    { TooltipErrorReports, "Jurnale anonime de erori cu numele modului, versiunea, tipul erorii și numerele de linie curățate. Căile de fișiere și numele de utilizator nu sunt colectate." },
                    { BtnPrivacyPolicy, "POLITICĂ DE CONFIDENȚIALITATE" },
                    { BtnBackToMods, "Înapoi la moduri" },
                    { PrivacyLoading, "Se descarcă politica de confidențialitate..." },
                    { BtnOkProceed, "ÎNCHIDE" },
                    { DefaultTagline, "Modificare de înaltă performanță proiectată pentru stabilitate, echilibru și confort." }
                }
            },

            // Bulgarian
            {
                "Bulgarian", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_ВЪЗЕЛ:" },
                    { HeaderModsLoaded, "ЗАРЕДЕНИ МОДОВЕ:" },
                    { HeaderStatus, "СТАТУС:" },
                    { StatusOnline, "ОНЛАЙН" },
                    { CreatorDirective, "// ДИРЕКТИВА // БЛАГОДАРНОСТ_КЪМ_СЪЗДАТЕЛЯ" },
                    { CreatorThanksTitle, "Благодарим ви, че използвате модовете на Belriro Gaming!" },
                    { CreatorThanksBody, "Всички мои модове са 100% безплатни и с отворен код. Ако някой от моите модове ви е доставил часове удоволствие или е подобрил играта ви, помислете за подкрепа на разработката за нови актуализации и функции! БЛАГОДАРЯ ВИ, че изпробвате моите модове!" },
                    { BtnFuelDev, "ПОДКРЕПЕТЕ РАЗРАБОТЧИКА" },
                    { BtnWebsite, "УЕБСАЙТ" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "ПРОЧЕТИ МЕ" },
                    { BtnChangelog, "ИСТОРИЯ НА ПРОМЕНИТЕ" },
                    { ToggleStartup, "Показване при стартиране на играта" },
                    { ToggleTelemetry, "Включване на телеметрия" },
                    { TooltipTelemetry, "Анонимна статистика за използване с име на мода, версия, версия на играта и продължителност на сесията. Без лични данни, Steam ID или хардуерни ID." },
                    { ToggleErrorReports, "Изпращане на доклади за грешки" },
                    { TooltipErrorReports, "Анонимни отчети за грешки с име на мода, версия, тип грешка и изчистени номера на редове. Пътища до файлове и потребителски имена никога не се събират." },
                    { BtnPrivacyPolicy, "ПОЛИТИКА ЗА ПОВЕРИТЕЛНОСТ" },
                    { BtnBackToMods, "Обратно към модовете" },
                    { PrivacyLoading, "Изтегляне на политиката за поверителност..." },
                    { BtnOkProceed, "ЗАТВОРИ" },
                    { DefaultTagline, "Високопроизводителна модификация, проектирана за стабилност, баланс и удобство." }
                }
            },

            // Macedonian
            {
                "Macedonian", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_ЈАЗОЛ:" },
                    { HeaderModsLoaded, "ВЧИТАНИ МОДОВИ:" },
                    { HeaderStatus, "СТАТУС:" },
                    { StatusOnline, "ОНЛАЈН" },
                    { CreatorDirective, "// ДИРЕКТИВА // БЛАГОДАРНОСТ_ДО_КРЕАТОРОТ" },
                    { CreatorThanksTitle, "Ви благодариме што ги користите модовите на Belriro Gaming!" },
                    { CreatorThanksBody, "Сите мои модови се 100% бесплатни и со отворен код. Ако некој од моите модови ви овозможи часови уживање или ја подобри вашата игра, размислете за поддршка на развојот за нови ажурирања и функции! ВИ БЛАГОДАРАМ што ги испробувате моите модови!" },
                    { BtnFuelDev, "ПОДДРЖЕТЕ ГО РАЗВИВАЧОТ" },
                    { BtnWebsite, "ВЕБ-СТРАНИЦА" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "ПРОЧИТАЈ МЕ" },
                    { BtnChangelog, "ДНЕВНИК НА ПРОМЕНИ" },
                    { ToggleStartup, "Прикажи при стартување на играта" },
                    { ToggleTelemetry, "Овозможи телеметрија" },
                    { TooltipTelemetry, "Анонимна статистика за користење со име на модот, верзија, верзија на играта и времетраење на сесијата. Без лични податоци, Steam ID или хардверски ID." },
                    { ToggleErrorReports, "Испрати извештаи за грешки" },
                    { TooltipErrorReports, "Анонимни извештаи за грешки со име на модот, верзија, тип на грешка и исчистени линии. Патеки и кориснички имиња никогаш не се собираат." },
                    { BtnPrivacyPolicy, "ПОЛИТИКА ЗА ПРИВАТНОСТ" },
                    { BtnBackToMods, "Назад кон модови" },
                    { PrivacyLoading, "Вчитување на политиката за приватност..." },
                    { BtnOkProceed, "ЗАТВОРИ" },
                    { DefaultTagline, "Модификација со високи перформанси за стабилност, рамнотежа и квалитет на играта." }
                }
            },

            // Finnish
            {
                "Finnish", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_SOLMU:" },
                    { HeaderModsLoaded, "LADATUT MODIT:" },
                    { HeaderStatus, "TILA:" },
                    { StatusOnline, "ONLINE" },
                    { CreatorDirective, "// DIREKTIIVI // TEKIJÄN_KIITOS" },
                    { CreatorThanksTitle, "Kiitos, että käytät Belriro Gaming -modeja!" },
                    { CreatorThanksBody, "Kaikki modini ovat 100% ilmaisia ja avoimen lähdekoodin modeja. Jos jokin modeistani on tuottanut sinulle iloa tai parantanut pelikokemustasi, harkitse kehityksen tukemista tulevien päivitysten ja uusien ominaisuuksien mahdollistamiseksi! KIITOS että kokeilet modejani!" },
                    { BtnFuelDev, "TUE KEHITTÄJÄÄ" },
                    { BtnWebsite, "VERKKOSIVU" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "LUEMINUT" },
                    { BtnChangelog, "MUUTOSLOKI" },
                    { ToggleStartup, "Näytä pelin käynnistyessä" },
                    { ToggleTelemetry, "Ota telemetria käyttöön" },
                    { TooltipTelemetry, "Nimetön käyttötilasto: modin nimi, versio, peliversio ja istunnon kesto pelaajamääriä varten. Ei henkilötietoja, Steam-tunnuksia tai laitetunnuksia." },
                    { ToggleErrorReports, "Lähetä virheraportit" },
                    { TooltipErrorReports, "Nimettömät virhelokit: modin nimi, versio, virhetyyppi ja siivotut rivinumerot. Tiedostopolkuja ja käyttäjänimiä ei koskaan kerätä." },
                    { BtnPrivacyPolicy, "TIETOSUOJAKÄYTÄNTÖ" },
                    { BtnBackToMods, "Takaisin modeihin" },
                    { PrivacyLoading, "Noudetaan tietosuojakäytäntöä..." },
                    { BtnOkProceed, "SULJE" },
                    { DefaultTagline, "Korkean suorituskyvyn pelimodifikaatio vakauden, tasapainon ja pelimukavuuden parantamiseksi." }
                }
            },

            // Danish
            {
                "Danish", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_KNUDEN:" },
                    { HeaderModsLoaded, "INDLÆSTE MODS:" },
                    { HeaderStatus, "STATUS:" },
                    { StatusOnline, "ONLINE" },
                    { CreatorDirective, "// DIREKTIV // SKABER_ANERKENDELSE" },
                    { CreatorThanksTitle, "Tak fordi du bruger Belriro Gaming Mods!" },
                    { CreatorThanksBody, "Alle mine mods er 100% gratis og open-source. Hvis nogle af mine mods har givet dig timevis af underholdning eller forbedret dit gameplay, så overvej at støtte udviklingen for løbende opdateringer og nye funktioner! TAK fordi du prøver mine mods!" },
                    { BtnFuelDev, "STØT UDVIKLEREN" },
                    { BtnWebsite, "HJEMMESIDE" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "LÆS MIG" },
                    { BtnChangelog, "ÆNDRINGSLOG" },
                    { ToggleStartup, "Vis ved spilstart" },
                    { ToggleTelemetry, "Aktivér telemetri" },
                    { TooltipTelemetry, "Anonym brugsstatistik med mod-navn, version, spilversion og spilletid for spillertal. Ingen personlige oplysninger, Steam-ID eller hardware-ID." },
                    { ToggleErrorReports, "Send fejlrapporter" },
                    { TooltipErrorReports, "Anonyme fejllogfiler med mod-navn, version, fejltype og rensede linjenumre. Filstier og brugernavne indsamles aldrig." },
                    { BtnPrivacyPolicy, "PRIVATLIVSPOLITIK" },
                    { BtnBackToMods, "Tilbage til mods" },
                    { PrivacyLoading, "Henter privatlivspolitik..." },
                    { BtnOkProceed, "LUK" },
                    { DefaultTagline, "Højtydende spilmodifikation designet til stabilitet, balance og spilkvalitet." }
                }
            },

            // Norwegian
            {
                "Norwegian", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_NODE:" },
                    { HeaderModsLoaded, "LASTEDE MODS:" },
                    { HeaderStatus, "STATUS:" },
                    { StatusOnline, "ONLINE" },
                    { CreatorDirective, "// DIREKTIV // SKAPER_ANERKJENNELSE" },
                    { CreatorThanksTitle, "Takk for at du bruker Belriro Gaming Mods!" },
                    { CreatorThanksBody, "Alle mine modder er 100% gratis og åpen kildekode. Hvis noen av mine modder har gitt deg timevis med glede eller forbedret spillopplevelsen, vurder å støtte utviklingen for fremtidige oppdateringer og nye funksjoner! TAKK for at du prøver moddene mine!" },
                    { BtnFuelDev, "STØTT UTVIKLEREN" },
                    { BtnWebsite, "NETTSIDE" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "LES MEG" },
                    { BtnChangelog, "ENDRINGSLOGG" },
                    { ToggleStartup, "Vis ved oppstart av spillet" },
                    { ToggleTelemetry, "Aktiver telemetri" },
                    { TooltipTelemetry, "Anonym bruksstatistikk med mod-navn, versjon, spillversjon og spilletid for spillertall. Ingen personlige opplysninger, Steam-ID eller maskinvare-ID." },
                    { ToggleErrorReports, "Send feilrapporter" },
                    { TooltipErrorReports, "Anonyme feillogger med mod-navn, versjon, feiltype og rensede linjenumre. Filbaner og brukernavn samles aldri inn." },
                    { BtnPrivacyPolicy, "PERSONVERNERKLÆRING" },
                    { BtnBackToMods, "Tilbake til mods" },
                    { PrivacyLoading, "Henter personvernerklæring..." },
                    { BtnOkProceed, "LUKK" },
                    { DefaultTagline, "Høyytelses spillmodifikasjon designet for stabilitet, balanse og livskvalitet." }
                }
            },

            // Icelandic
            {
                "Icelandic", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_HNOT:" },
                    { HeaderModsLoaded, "HLÖÐIN MODD:" },
                    { HeaderStatus, "STAÐA:" },
                    { StatusOnline, "TENGDUR" },
                    { CreatorDirective, "// TILSKIPUN // ÞAKKIR_TIL_HÖFUNDAR" },
                    { CreatorThanksTitle, "Takk fyrir að nota Belriro Gaming Modd!" },
                    { CreatorThanksBody, "Öll mín mödd eru 100% ókeypis og með opinn kóða. Ef eitthvað af mínum möddum hefur veitt þér margra klukkustunda ánægju eða bætt leikupplifunina, íhugaðu að styðja þróunina fyrir áframhaldandi uppfærslur og nýja eiginleika! TAKK fyrir að prófa möddin mín!" },
                    { BtnFuelDev, "STYÐJA ÞRÓUN" },
                    { BtnWebsite, "VEFSÍÐA" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "LESTU MIG" },
                    { BtnChangelog, "BREYTINGASKRÁ" },
                    { ToggleStartup, "Sýna við ræsingu leiks" },
                    { ToggleTelemetry, "Virkja fjarvistargögn" },
                    { TooltipTelemetry, "Nafnlausar notkunartölur með heiti móts, útgáfu, leikjaútgáfu og spilatíma. Engar persónuupplýsingar, Steam ID eða vélbúnaðarauðkenni." },
                    { ToggleErrorReports, "Senda villuskýrslur" },
                    { TooltipErrorReports, "Nafnlausar villuskrár með heiti móts, útgáfu, villugerð og hreinsuðum línunúmerum. Slóðir og notendanöfn eru aldrei skráð." },
                    { BtnPrivacyPolicy, "PERSÓNUVERNDARSTEFNA" },
                    { BtnBackToMods, "Aftur í mods" },
                    { PrivacyLoading, "Sækir persónuverndarstefnu..." },
                    { BtnOkProceed, "LOKA" },
                    { DefaultTagline, "Hágæða leikjabreyting hönnuð fyrir stöðugleika, jafnvægi og þægindi." }
                }
            },

            // Turkish
            {
                "Turkish", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_DÜĞÜM:" },
                    { HeaderModsLoaded, "YÜKLENEN MODLAR:" },
                    { HeaderStatus, "DURUM:" },
                    { StatusOnline, "ÇEVRİMİÇİ" },
                    { CreatorDirective, "// YÖNERGE // GELİŞTİRİCİ_TEŞEKKÜRÜ" },
                    { CreatorThanksTitle, "Belriro Gaming Modlarını kullandığınız için teşekkürler!" },
                    { CreatorThanksBody, "Tüm modlarım %100 ücretsiz ve açık kaynaklıdır. Modlarımdan herhangi biri size saatlerce keyif verdiyse veya oyun deneyiminizi geliştirdiyse, güncellemeleri ve yeni özellikleri desteklemek için geliştirmeye katkıda bulunmayı düşünebilirsiniz! Modlarımı denediğiniz için TEŞEKKÜRLER!" },
                    { BtnFuelDev, "GELİŞTİRİCİYİ DESTEKLE" },
                    { BtnWebsite, "WEB SİTESİ" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "BENİ OKU" },
                    { BtnChangelog, "DEĞİŞİKLİK GÜNLÜĞÜ" },
                    { ToggleStartup, "Oyun Başlangıcında Göster" },
                    { ToggleTelemetry, "Telemetriyi Etkinleştir" },
                    { TooltipTelemetry, "Mod adı, sürümü, oyun sürümü ve oturum süresini içeren anonim kullanım istatistikleri. Kişisel bilgi, Steam ID veya donanım kimliği toplanmaz." },
                    { ToggleErrorReports, "Hata Raporlarını Gönder" },
                    { TooltipErrorReports, "Mod adı, sürümü, hata türü ve temizlenmiş satır numaralarını içeren anonim hata günlükleri. Dosya yolları veya kullanıcı adları asla toplanmaz." },
                    { BtnPrivacyPolicy, "GİZLİLİK POLİTİKASI" },
                    { BtnBackToMods, "Modlara geri dön" },
                    { PrivacyLoading, "Gizlilik politikası alınıyor..." },
                    { BtnOkProceed, "KAPAT" },
                    { DefaultTagline, "Kararlılık, denge ve yaşam kalitesi için tasarlanmış yüksek performanslı oyun modu." }
                }
            },

            // Lithuanian
            {
                "Lithuanian", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_MAZGAS:" },
                    { HeaderModsLoaded, "ĮKELTI MODAI:" },
                    { HeaderStatus, "BŪSENA:" },
                    { StatusOnline, "PRISIJUNGTA" },
                    { CreatorDirective, "// DIREKTYVA // PADĖKA_KŪRĖJUI" },
                    { CreatorThanksTitle, "Dėkojame, kad naudojate Belriro Gaming modus!" },
                    { CreatorThanksBody, "Visi mano modai yra 100% nemokami ir atvirojo kodo. Jei kuris nors iš mano modų suteikė jums džiaugsmo valandų ar pagerino žaidimą, apsvarstykite galimybę paremti kūrimą būsimiems atnaujinimams ir naujoms funkcijoms! AČIŪ, kad išbandote mano modus!" },
                    { BtnFuelDev, "PAREMTI KŪRĖJĄ" },
                    { BtnWebsite, "SVETAINĖ" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "SKAITYK MANE" },
                    { BtnChangelog, "PAKEITIMŲ ŽURNALAS" },
                    { ToggleStartup, "Rodyti paleidžiant žaidimą" },
                    { ToggleTelemetry, "Įjungti telemetriją" },
                    { TooltipTelemetry, "Anoniminė naudojimo statistika su modifikacijos pavadinimu, versija, žaidimo versija ir seanso trukme. Jokių asmens duomenų, „Steam“ ID ar aparatūros ID." },
                    { ToggleErrorReports, "Siųsti klaidų ataskaitas" },
                    { TooltipErrorReports, "Anoniminiai klaidų žurnalai su modifikacijos pavadinimu, versija, klaidos tipu ir išvalytais eilučių numeriais. Failų keliai ir naudotojų vardai nerenkami." },
                    { BtnPrivacyPolicy, "PRIVATUMO POLITIKA" },
                    { BtnBackToMods, "Grįžti į modus" },
                    { PrivacyLoading, "Gaunama privatumo politika..." },
                    { BtnOkProceed, "UŽDARYTI" },
                    { DefaultTagline, "Aukšto našumo žaidimo modifikacija, sukurta stabilumui, balansui ir patogumui." }
                }
            },

            // Czech
            {
                "Czech", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_UZEL:" },
                    { HeaderModsLoaded, "NAČTENÉ MODY:" },
                    { HeaderStatus, "STAV:" },
                    { StatusOnline, "ONLINE" },
                    { CreatorDirective, "// POKYN // PODĚKOVÁNÍ_TVŮRCI" },
                    { CreatorThanksTitle, "Děkujeme, že používáte mody Belriro Gaming!" },
                    { CreatorThanksBody, "Všechny mé mody jsou 100% zdarma a s otevřeným zdrojovým kódem. Pokud vám kterýkoli z mých modů přinesl hodiny zábavy nebo zlepšil herní zážitek, zvažte podporu vývoje pro další aktualizace a nové funkce! DĚKUJI, že zkoušíte mé mody!" },
                    { BtnFuelDev, "PODPOŘIT VÝVOJÁŘE" },
                    { BtnWebsite, "WEBOVÉ STRÁNKY" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "ČTI MĚ" },
                    { BtnChangelog, "PŘEHLED ZMĚN" },
                    { ToggleStartup, "Zobrazit při spuštění hry" },
                    { ToggleTelemetry, "Povolit telemetrii" },
                    { TooltipTelemetry, "Anonymní statistiky použití s názvem módu, verzí, verzí hry a délkou relace pro počty hráčů. Žádné osobní údaje, Steam ID ani ID hardwaru." },
                    { ToggleErrorReports, "Odesílat hlášení o chybách" },
                    { TooltipErrorReports, "Anonymní záznamy o chybách s názvem módu, verzí, typem chyby a vyčištěnými čísly řádků. Cesty k souborům a uživatelská jména se nikdy neshromažďují." },
                    { BtnPrivacyPolicy, "ZÁSADY OCHRANY OSOBNÍCH ÚDAJŮ" },
                    { BtnBackToMods, "Zpět na mody" },
                    { PrivacyLoading, "Načítání zásad ochrany osobních údajů..." },
                    { BtnOkProceed, "ZAVŘÍT" },
                    { DefaultTagline, "Vysoce výkonná herní modifikace navržená pro stabilitu, vyváženost a komfort." }
                }
            },

            // Hungarian
            {
                "Hungarian", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_CSOMÓPONT:" },
                    { HeaderModsLoaded, "BETÖLTÖTT MODOK:" },
                    { HeaderStatus, "ÁLLAPOT:" },
                    { StatusOnline, "ONLINE" },
                    { CreatorDirective, "// UTASÍTÁS // KÉSZÍTŐI_KÖSZÖNET" },
                    { CreatorThanksTitle, "Köszönjük, hogy a Belriro Gaming modokat használod!" },
                    { CreatorThanksBody, "Minden modom 100%-ban ingyenes és nyílt forráskódú. Ha bármelyik modom órákig tartó szórakozást nyújtott vagy javította a játékélményt, fontold meg a fejlesztés támogatását a folyamatos frissítések és új funkciók érdekében! KÖSZÖNÖM, hogy kipróbálod a modjaimat!" },
                    { BtnFuelDev, "FEJLESZTŐ TÁMOGATÁSA" },
                    { BtnWebsite, "WEBOLDAL" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "OLVASS EL" },
                    { BtnChangelog, "VÁLTOZÁSI NAPLÓ" },
                    { ToggleStartup, "Megjelenítés a játék indításakor" },
                    { ToggleTelemetry, "Telemetria engedélyezése" },
                    { TooltipTelemetry, "Névtelen használati statisztikák a mod nevével, verziójával, játékverzióval és játékidővel a játékosszámhoz. Nincsenek személyes adatok, Steam ID-k vagy hardverazonosítók." },
                    { ToggleErrorReports, "Hibajelentések küldése" },
                    { TooltipErrorReports, "Névtelen hibanaplók a mod nevével, verziójával, a hiba típusával és megtisztított sorszámokkal. Fájlelérési utak és felhasználónevek nem kerülnek rögzítésre." },
                    { BtnPrivacyPolicy, "ADATVÉDELMI IRÁNYELVEK" },
                    { BtnBackToMods, "Vissza a modokhoz" },
                    { PrivacyLoading, "Adatvédelmi irányelvek betöltése..." },
                    { BtnOkProceed, "BEZÁRÁS" },
                    { DefaultTagline, "Nagy teljesítményű játékmodifikáció a stabilitás, egyensúly és kényelem érdekében." }
                }
            },

            // Slovak
            {
                "Slovak", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_UZOL:" },
                    { HeaderModsLoaded, "NAČÍTANÉ MÓDY:" },
                    { HeaderStatus, "STAV:" },
                    { StatusOnline, "ONLINE" },
                    { CreatorDirective, "// POKYN // POĎAKOVANIE_TVORCOVI" },
                    { CreatorThanksTitle, "Ďakujeme, že používate módy Belriro Gaming!" },
                    { CreatorThanksBody, "Všetky moje mody sú 100% zadarmo a open-source. Ak vám攻ktorýkoľvek z mojich modov priniesol hodiny zábavy alebo zlepšil herný zážitok, zvážte podporu vývoja pre ďalšie aktualizácie a nové funkcie! ĎAKUJEM, že skúšate moje mody!" },
                    { BtnFuelDev, "PODPORIŤ VÝVOJÁRA" },
                    { BtnWebsite, "WEBOVÁ STRÁNKA" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "ČÍTAJ MA" },
                    { BtnChangelog, "PREHĽAD ZMIEN" },
                    { ToggleStartup, "Zobraziť pri spustení hry" },
                    { ToggleTelemetry, "Povoliť telemetriu" },
                    { TooltipTelemetry, "Anonymné štatistiky používania s názvom módu, verziou, verziou hry a dĺžkou relácie. Žiadne osobné údaje, Steam ID ani ID hardvéru." },
                    { ToggleErrorReports, "Odosielať hlásenia o chybách" },
                    { TooltipErrorReports, "Anonymné záznamy o chybách s názvom módu, verziou, typom chyby a vyčistenými číslami riadkov. Cesty k súborom a používateľské mená sa nikdy nezhromažďujú." },
                    { BtnPrivacyPolicy, "ZÁSADY OCHRANY OSOBNÝCH ÚDAJOV" },
                    { BtnBackToMods, "Späť na mody" },
                    { PrivacyLoading, "Načítavajú sa zásady ochrany osobných údajov..." },
                    { BtnOkProceed, "ZATVORIŤ" },
                    { DefaultTagline, "Vysokovýkonná herná modifikácia navrhnutá pre stabilitu, vyváženosť a komfort." }
                }
            },

            // Polish
            {
                "Polish", new Dictionary<string, string>
                {
                    { HeaderSysNode, "WĘZEŁ_SYS:" },
                    { HeaderModsLoaded, "ZAŁADOWANE MODY:" },
                    { HeaderStatus, "STATUS:" },
                    { StatusOnline, "ONLINE" },
                    { CreatorDirective, "// DYREKTYWA // PODZIĘKOWANIA_DLA_TWÓRCY" },
                    { CreatorThanksTitle, "Dziękujemy za korzystanie z modów Belriro Gaming!" },
                    { CreatorThanksBody, "Wszystkie moje mody są w 100% darmowe i open-source. Jeśli którykolwiek z nich zapewnił Ci godziny świetnej zabawy lub ulepszył rozgrywkę, rozważ wsparcie twórcy, aby umożliwić dalsze aktualizacje i nowe funkcje! DZIĘKUJĘ za wypróbowanie moich modów!" },
                    { BtnFuelDev, "WESPRZYJ TWÓRCĘ" },
                    { BtnWebsite, "STRONA WWW" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "CZYTAJ MNIE" },
                    { BtnChangelog, "HISTORIA ZMIAN" },
                    { ToggleStartup, "Pokaż przy uruchamianiu gry" },
                    { ToggleTelemetry, "Włącz telemetrię" },
                    { TooltipTelemetry, "Anonimowe statystyki użytkowania z nazwą moda, wersją, wersją gry i czasem trwania sesji. Brak danych osobowych, identyfikatorów Steam lub sprzętu." },
                    { ToggleErrorReports, "Wysyłaj raporty o błędach" },
                    { TooltipErrorReports, "Anonimowe dzienniki błędów z nazwą moda, wersją, typem błędu i oczyszczonymi numerami linii kodu. Ścieżki plików i nazwy użytkowników nigdy nie są zbierane." },
                    { BtnPrivacyPolicy, "POLITYKA PRYWATNOŚCI" },
                    { BtnBackToMods, "Powrót do modów" },
                    { PrivacyLoading, "Pobieranie polityki prywatności..." },
                    { BtnOkProceed, "ZAMKNIJ" },
                    { DefaultTagline, "Wysokowydajna modyfikacja gry zaprojektowana z myślą o stabilności, balansie i komforcie." }
                }
            },

            // Dutch
            {
                "Dutch", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_KNOOPPUNT:" },
                    { HeaderModsLoaded, "GELADEN MODS:" },
                    { HeaderStatus, "STATUS:" },
                    { StatusOnline, "ONLINE" },
                    { CreatorDirective, "// DIRECTIEF // WAARDERING_MAKER" },
                    { CreatorThanksTitle, "Bedankt voor het gebruik van Belriro Gaming Mods!" },
                    { CreatorThanksBody, "Al mijn mods zijn 100% gratis en open-source. Als een van mijn mods je urenlang speelplezier heeft bezorgd of je gameplay heeft verbeterd, overweeg dan om de ontwikkeling te steunen voor continue updates en nieuwe functies! BEDANKT voor het uitproberen van mijn mods!" },
                    { BtnFuelDev, "STEUN DE ONTWIKKELAAR" },
                    { BtnWebsite, "WEBSITE" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "LEESMIJ" },
                    { BtnChangelog, "WIJZIGINGSLOGBOEK" },
                    { ToggleStartup, "Weergeven bij opstarten van het spel" },
                    { ToggleTelemetry, "Telemetrie inschakelen" },
                    { TooltipTelemetry, "Anonieme gebruiksstatistieken met mod-naam, versie, spelversie en sessieduur voor spelersaantallen. Geen persoonlijke gegevens, Steam-ID of hardware-ID." },
                    { ToggleErrorReports, "Foutrapporten verzenden" },
                    { TooltipErrorReports, "Anonieme foutenlogboeken met mod-naam, versie, fouttype en opgeschoonde regelnummers. Bestandspaden en gebruikersnamen worden nooit verzameld." },
                    { BtnPrivacyPolicy, "PRIVACYBELEID" },
                    { BtnBackToMods, "Terug naar mods" },
                    { PrivacyLoading, "Privacybeleid ophalen..." },
                    { BtnOkProceed, "SLUITEN" },
                    { DefaultTagline, "Hoogwaardige spelmodificatie ontworpen voor stabiliteit, balans en speelgemak." }
                }
            },

            // Portuguese
            {
                "Portuguese_European", new Dictionary<string, string>
                {
                    { HeaderSysNode, "NÓ_SYS:" },
                    { HeaderModsLoaded, "MODS CARREGADOS:" },
                    { HeaderStatus, "ESTADO:" },
                    { StatusOnline, "ONLINE" },
                    { CreatorDirective, "// DIRETIVA // AGRADECIMENTO_AO_CRIADOR" },
                    { CreatorThanksTitle, "Obrigado por utilizar os mods Belriro Gaming!" },
                    { CreatorThanksBody, "Todos os meus mods são 100% gratuitos e de código aberto. Se algum dos meus mods lhe proporcionou horas de diversão ou melhorou a sua jogabilidade, considere apoiar o desenvolvimento para permitir futuras atualizações e novas funcionalidades! OBRIGADO por experimentar os meus mods!" },
                    { BtnFuelDev, "APOIAR O DESENVOLVEDOR" },
                    { BtnWebsite, "SITE WEB" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "LEIA-ME" },
                    { BtnChangelog, "REGISTO DE ALTERAÇÕES" },
                    { ToggleStartup, "Mostrar ao iniciar o jogo" },
                    { ToggleTelemetry, "Ativar telemetria" },
                    { TooltipTelemetry, "Estatísticas anónimas de utilização com nome do mod, versão, versão do jogo e duração da sessão. Sem dados pessoais, Steam ID ou ID de hardware." },
                    { ToggleErrorReports, "Enviar relatórios de erros" },
                    { TooltipErrorReports, "Registos anónimos de erros com nome do mod, versão, tipo de erro e linhas de código limpas. Nomes de utilizador e caminhos de ficheiros nunca são recolhidos." },
                    { BtnPrivacyPolicy, "POLÍTICA DE PRIVACIDADE" },
                    { BtnBackToMods, "Voltar aos mods" },
                    { PrivacyLoading, "A obter política de privacidade..." },
                    { BtnOkProceed, "FECHAR" },
                    { DefaultTagline, "Modificação de alto desempenho concebida para estabilidade, equilíbrio e qualidade de jogo." }
                }
            },

            {
                "Portuguese_Brazilian", new Dictionary<string, string>
                {
                    { HeaderSysNode, "NÓ_SYS:" },
                    { HeaderModsLoaded, "MODS CARREGADOS:" },
                    { HeaderStatus, "STATUS:" },
                    { StatusOnline, "ONLINE" },
                    { CreatorDirective, "// DIRETRIZ // AGRADECIMENTO_AO_CRIADOR" },
                    { CreatorThanksTitle, "Obrigado por usar os mods da Belriro Gaming!" },
                    { CreatorThanksBody, "Todos os meus mods são 100% gratuitos e de código aberto. Se algum dos meus mods lhe proporcionou horas de diversão ou melhorou sua jogabilidade, considere apoiar o desenvolvimento para permitir futuras atualizações e novos recursos! OBRIGADO por testar meus mods!" },
                    { BtnFuelDev, "APOIAR O DESENVOLVEDOR" },
                    { BtnWebsite, "SITE" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "LEIA-ME" },
                    { BtnChangelog, "REGISTRO DE ALTERAÇÕES" },
                    { ToggleStartup, "Mostrar ao iniciar o jogo" },
                    { ToggleTelemetry, "Ativar telemetria" },
                    { TooltipTelemetry, "Estatísticas anônimas de uso com nome do mod, versão, versão do jogo e duração da sessão. Sem dados pessoais, Steam ID ou ID de hardware." },
                    { ToggleErrorReports, "Enviar relatórios de erros" },
                    { TooltipErrorReports, "Logs anônimos de erros com nome do mod, versão, tipo de erro e linhas de código limpas. Nomes de usuário e caminhos de arquivos nunca são coletados." },
                    { BtnPrivacyPolicy, "POLÍTICA DE PRIVACIDADE" },
                    { BtnBackToMods, "Voltar aos mods" },
                    { PrivacyLoading, "Obtendo política de privacidade..." },
                    { BtnOkProceed, "FECHAR" },
                    { DefaultTagline, "Modificação de alto desempenho projetada para stabilidade, equilíbrio e qualidade de vida." }
                }
            },

            // (Chinese)
            {
                "Chinese", new Dictionary<string, string>
                {
                    { HeaderSysNode, "系统节点:" },
                    { HeaderModsLoaded, "已加载模组:" },
                    { HeaderStatus, "状态:" },
                    { StatusOnline, "在线" },
                    { CreatorDirective, "// 指令 // 鸣谢开发者" },
                    { CreatorThanksTitle, "感谢您使用 Belriro Gaming 模组！" },
                    { CreatorThanksBody, "我的所有模组均100%免费且开源。如果我的模组为您带来了数小时的乐趣或提升了游戏体验，欢迎赞助支持开发，以帮助后续的持续更新与新功能开发！非常感谢您体验我的模组！" },
                    { BtnFuelDev, "支持开发者" },
                    { BtnWebsite, "官方网站" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "自述文件" },
                    { BtnChangelog, "更新日志" },
                    { ToggleStartup, "在游戏启动时显示" },
                    { ToggleTelemetry, "启用遥测数据" },
                    { TooltipTelemetry, "匿名使用统计数据，包括模组名称、版本、游戏版本和游戏时长。不收集个人信息、Steam ID 或硬件 ID。" },
                    { ToggleErrorReports, "发送错误报告" },
                    { TooltipErrorReports, "匿名模组错误日志，包括模组名称、版本、错误类型和清理后的代码行号。绝不收集用户名或文件路径。" },
                    { BtnPrivacyPolicy, "隐私政策" },
                    { BtnBackToMods, "返回模组列表" },
                    { PrivacyLoading, "正在获取隐私政策..." },
                    { BtnOkProceed, "关闭" },
                    { DefaultTagline, "专为稳定性、平衡性与游戏品质提升打造的高性能游戏模组。" }
                }
            },

            // Traditional Chinese
            {
                "Chinese_Trad", new Dictionary<string, string>
                {
                    { HeaderSysNode, "系統節點:" },
                    { HeaderModsLoaded, "已載入模組:" },
                    { HeaderStatus, "狀態:" },
                    { StatusOnline, "在線" },
                    { CreatorDirective, "// 指令 // 鳴謝開發者" },
                    { CreatorThanksTitle, "感謝您使用 Belriro Gaming 模組！" },
                    { CreatorThanksBody, "我的所有模組均100%免費且開源。如果我的模組為您帶來了數小時的樂趣或提升了遊戲體驗，歡迎贊助支持開發，以幫助後續的持續更新與新功能開發！非常感謝您體驗我的模組！" },
                    { BtnFuelDev, "支持開發者" },
                    { BtnWebsite, "官方網站" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "讀我檔案" },
                    { BtnChangelog, "更新日誌" },
                    { ToggleStartup, "在遊戲啟動時顯示" },
                    { ToggleTelemetry, "啟用遙測數據" },
                    { TooltipTelemetry, "匿名使用統計資料，包含模組名稱、版本、遊戲版本和遊戲時間。不收集個人資訊、Steam ID 或硬體 ID。" },
                    { ToggleErrorReports, "傳送錯誤報告" },
                    { TooltipErrorReports, "匿名模組錯誤記錄，包含模組名稱、版本、錯誤類型和清理後的程式碼行號。絕不收集使用者名稱或檔案路徑。" },
                    { BtnPrivacyPolicy, "隱私權政策" },
                    { BtnBackToMods, "返回模組列表" },
                    { PrivacyLoading, "正在獲取隱私權政策..." },
                    { BtnOkProceed, "關閉" },
                    { DefaultTagline, "專為穩定性、平衡性與遊戲品質提升打造的高性能遊戲模組。" }
                }
            },

            // Japanese
            {
                "Japanese", new Dictionary<string, string>
                {
                    { HeaderSysNode, "システムノード:" },
                    { HeaderModsLoaded, "ロード済みMOD:" },
                    { HeaderStatus, "ステータス:" },
                    { StatusOnline, "オンライン" },
                    { CreatorDirective, "// 指令 // 開発者への感謝" },
                    { CreatorThanksTitle, "Belriro Gaming MODをご利用いただきありがとうございます！" },
                    { CreatorThanksBody, "私のMODはすべて100%完全無料のオープンソースです。もしMODがゲームプレイを快適にし、楽しい時間を提供できたなら、今後の継続的なアップデートや新機能開発へのご支援をご検討ください！MODをプレイしていただき、心より感謝申し上げます！" },
                    { BtnFuelDev, "開発者を支援" },
                    { BtnWebsite, "公式サイト" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "説明書" },
                    { BtnChangelog, "更新履歴" },
                    { ToggleStartup, "ゲーム起動時に表示する" },
                    { ToggleTelemetry, "利用状況の送信を有効化" },
                    { TooltipTelemetry, "Mod名、バージョン、ゲームバージョン、セッション時間を含む匿名の利用統計。個人情報、Steam ID、ハードウェアIDは収集されません。" },
                    { ToggleErrorReports, "エラーレポートを送信" },
                    { TooltipErrorReports, "Mod名、バージョン、エラーの種類、サニタイズされた行番号を含む匿名のクラッシュログ。ユーザー名やファイルパスは収集されません。" },
                    { BtnPrivacyPolicy, "プライバシーポリシー" },
                    { BtnBackToMods, "MOD一覧に戻る" },
                    { PrivacyLoading, "プライバシーポリシーを取得中..." },
                    { BtnOkProceed, "閉じる" },
                    { DefaultTagline, "安定性、ゲームバランス、快適性の向上を追求した高性能MOD。" }
                }
            },

            // Korean
            {
                "Korean", new Dictionary<string, string>
                {
                    { HeaderSysNode, "시스템_노드:" },
                    { HeaderModsLoaded, "로드된 모드:" },
                    { HeaderStatus, "상태:" },
                    { StatusOnline, "온라인" },
                    { CreatorDirective, "// 지침 // 제작자_감사" },
                    { CreatorThanksTitle, "Belriro Gaming 모드를 이용해 주셔서 감사합니다!" },
                    { CreatorThanksBody, "제 모든 모드는 100% 무료이며 오픈 소스입니다. 제 모드가 즐거운 시간을 선사했거나 게임 플레이를 향상시켰다면, 지속적인 업데이트와 새로운 기능 개발을 위해 후원을 고려해 주세요! 제 모드를 플레이해 주셔서 진심으로 감사드립니다!" },
                    { BtnFuelDev, "개발자 후원" },
                    { BtnWebsite, "웹사이트" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "안내 문서" },
                    { BtnChangelog, "변경 내역" },
                    { ToggleStartup, "게임 시작 시 표시" },
                    { ToggleTelemetry, "원격 측정 활성화" },
                    { TooltipTelemetry, "모드 이름, 버전, 게임 버전 및 플레이 시간이 포함된 익명 사용 통계입니다. 개인 정보, Steam ID 또는 하드웨어 ID는 수집되지 않습니다." },
                    { ToggleErrorReports, "오류 보고서 전송" },
                    { TooltipErrorReports, "모드 이름, 버전, 오류 유형 및 정제된 코드 줄 번호가 포함된 익명 오류 로그입니다. 사용자 이름이나 파일 경로는 수집되지 않습니다." },
                    { BtnPrivacyPolicy, "개인정보 처리방침" },
                    { BtnBackToMods, "모드 목록으로 돌아가기" },
                    { PrivacyLoading, "개인정보 처리방침 불러오는 중..." },
                    { BtnOkProceed, "닫기" },
                    { DefaultTagline, "안정성, 밸런스 및 편의성을 위해 설계된 고성능 게임 모드입니다." }
                }
            },

            // Hindi
            {
                "Hindi", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_नोड:" },
                    { HeaderModsLoaded, "लोड किए गए मॉड्स:" },
                    { HeaderStatus, "स्थिति:" },
                    { StatusOnline, "ऑनलाइन" },
                    { CreatorDirective, "// निर्देश // निर्माता_आभार" },
                    { CreatorThanksTitle, "Belriro Gaming मॉड्स का उपयोग करने के लिए धन्यवाद!" },
                    { CreatorThanksBody, "मेरे सभी मॉड 100% मुफ़्त और ओपन-सोर्स हैं। यदि मेरे किसी भी मॉड ने आपको घंटों का आनंद दिया है या आपके गेमप्ले को बेहतर बनाया है, तो निरंतर अपडेट और नई सुविधाओं का समर्थन करने के लिए विकास में योगदान देने पर विचार करें! मेरे मॉड आज़माने के लिए धन्यवाद!" },
                    { BtnFuelDev, "डेवलपर का समर्थन करें" },
                    { BtnWebsite, "वेबसाइट" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "विवरण" },
                    { BtnChangelog, "परिवर्तन विवरण" },
                    { ToggleStartup, "गेम स्टार्टअप पर दिखाएं" },
                    { ToggleTelemetry, "टेलीमेट्री सक्षम करें" },
                    { TooltipTelemetry, "मोड नाम, संस्करण, गेम संस्करण और खेलने के समय के अज्ञात उपयोग आंकड़े। कोई व्यक्तिगत जानकारी, स्टीम आईडी या हार्डवेयर आईडी नहीं।" },
                    { ToggleErrorReports, "त्रुटि रिपोर्ट भेजें" },
                    { TooltipErrorReports, "मोड नाम, संस्करण, त्रुटि प्रकार और कोड लाइन नंबर युक्त अज्ञात त्रुटि लॉग। फ़ाइल पथ या उपयोगकर्ता नाम कभी एकत्र नहीं किए जाते हैं।" },
                    { BtnPrivacyPolicy, "गोपनीयता नीति" },
                    { BtnBackToMods, "मॉड्स पर वापस जाएं" },
                    { PrivacyLoading, "गोपनीयता नीति लोड हो रही है..." },
                    { BtnOkProceed, "बंद करें" },
                    { DefaultTagline, "स्थिरता, संतुलन और बेहतर गेमप्ले के लिए डिज़ाइन किया गया उच्च-प्रदर्शन गेम मॉड।" }
                }
            },

            // Thai
            {
                "Thai", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_โหนด:" },
                    { HeaderModsLoaded, "ม็อดที่โหลด:" },
                    { HeaderStatus, "สถานะ:" },
                    { StatusOnline, "ออนไลน์" },
                    { CreatorDirective, "// คำสั่ง // ขอบคุณผู้สร้าง" },
                    { CreatorThanksTitle, "ขอบคุณที่เลือกใช้ม็อดจาก Belriro Gaming!" },
                    { CreatorThanksBody, "ม็อดทั้งหมดของฉันฟรีและเป็นโอเพ่นซอร์ส 100% หากม็อดใดๆ ของฉันช่วยให้คุณเพลิดเพลินกับเกมนานหลายชั่วโมงหรือยกระดับการเล่นเกมของคุณ โปรดพิจารณาสนับสนุนการพัฒนาเพื่อสนับสนุนการอัปเดตและฟีเจอร์ใหม่ๆ อย่างต่อเนื่อง! ขอบคุณที่ลองใช้ม็อดของฉัน!" },
                    { BtnFuelDev, "สนับสนุนผู้พัฒนา" },
                    { BtnWebsite, "เว็บไซต์" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "อ่านฉัน" },
                    { BtnChangelog, "บันทึกการเปลี่ยนแปลง" },
                    { ToggleStartup, "แสดงเมื่อเริ่มเกม" },
                    { ToggleTelemetry, "เปิดใช้งานข้อมูลการใช้งาน" },
                    { TooltipTelemetry, "สถิติการใช้งานที่ไม่ระบุตัวตน ได้แก่ ชื่อม็อด เวอร์ชัน เวอร์ชันเกม และเวลาเล่น ไม่เก็บข้อมูลส่วนบุคคล, Steam ID หรือ ID ฮาร์ดแวร์" },
                    { ToggleErrorReports, "ส่งรายงานข้อผิดพลาด" },
                    { TooltipErrorReports, "บันทึกข้อผิดพลาดที่ไม่ระบุตัวตน ได้แก่ ชื่อม็อด เวอร์ชัน ประเภทข้อผิดพลาด และบรรทัดโค้ดที่กรองแล้ว ไม่มีการเก็บเส้นทางไฟล์หรือชื่อผู้ใช้" },
                    { BtnPrivacyPolicy, "นโยบายความเป็นส่วนตัว" },
                    { BtnBackToMods, "กลับไปที่ม็อด" },
                    { PrivacyLoading, "กำลังดึงข้อมูลนโยบายความเป็นส่วนตัว..." },
                    { BtnOkProceed, "ปิด" },
                    { DefaultTagline, "ม็อดเกมประสิทธิภาพสูงที่ออกแบบมาเพื่อความเสถียร ความสมดุล และคุณภาพการเล่นที่ดีขึ้น" }
                }
            },

            // Abenaki (Placeholder)
            {
                "Abenaki", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_NODE:" },
                    { HeaderModsLoaded, "MODS LOADED:" },
                    { HeaderStatus, "STATUS:" },
                    { StatusOnline, "ONLINE" },
                    { CreatorDirective, "// DIRECTIVE // KESALATÔGWAZIK" },
                    { CreatorThanksTitle, "Wliwni kizi awikhigan Belriro Gaming!" },
                    { CreatorThanksBody, "All my mods are 100% free and open-source. If any of my mods have provided you hours of enjoyment or elevated your gameplay, consider fueling development to support ongoing updates and new features! THANK YOU for giving my mods a try!" },
                    { BtnFuelDev, "FUEL THE DEV" },
                    { BtnWebsite, "WEBSITE" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "README" },
                    { BtnChangelog, "CHANGELOG" },
                    { ToggleStartup, "Show on Game Startup" },
                    { ToggleTelemetry, "Enable Telemetry" },
                    { TooltipTelemetry, "Anonymous usage statistics including mod name, version, game version, and session playtime for active player counts. No personal info, Steam ID, or hardware IDs." },
                    { ToggleErrorReports, "Send Error Reports" },
                    { TooltipErrorReports, "Anonymous mod crash and error logs including mod name, version, error type, and sanitized code line numbers. File paths and usernames are never collected." },
                    { BtnPrivacyPolicy, "PRIVACY POLICY" },
                    { BtnBackToMods, "Back to Mods" },
                    { PrivacyLoading, "Fetching Privacy Policy..." },
                    { BtnOkProceed, "CLOSE" },
                    { DefaultTagline, "High-performance game modification designed for stability, balance, and quality of life." }
                }
            },

            // Croatian
            {
                "Croatian", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_ČVORIŠTE:" },
                    { HeaderModsLoaded, "UČITANI MODOVI:" },
                    { HeaderStatus, "STATUS:" },
                    { StatusOnline, "ONLINE" },
                    { CreatorDirective, "// DIREKTIVA // ZAHVALA_AUTORU" },
                    { CreatorThanksTitle, "Hvala vam što koristite Belriro Gaming modove!" },
                    { CreatorThanksBody, "Svi moji modovi su 100% besplatni i otvorenog koda. Ako vam je bilo koji od mojih modova pružio sate uživanja ili poboljšao igranje, razmislite o podršci razvoju za stalna ažuriranja i nove značajke! HVALA VAM što isprobavate moje modove!" },
                    { BtnFuelDev, "PODRŽITE RAZVIJAČA" },
                    { BtnWebsite, "WEB STRANICA" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "PROČITAJ ME" },
                    { BtnChangelog, "DNEVNIK PROMJENA" },
                    { ToggleStartup, "Prikaži pri pokretanju igre" },
                    { ToggleTelemetry, "Omogući telemetriju" },
                    { TooltipTelemetry, "Anonimna statistika korištenja s nazivom moda, verzijom, verzijom igre i trajanjem sesije. Bez osobnih podataka, Steam ID-a ili hardverskih ID-ova." },
                    { ToggleErrorReports, "Pošalji izvješća o pogreškama" },
                    { TooltipErrorReports, "Anonimni dnevnici pogrešaka s nazivom moda, verzijom, vrstom pogreške i pročišćenim brojevima redaka. Putanje datoteka i korisnička imena se ne prikupljaju." },
                    { BtnPrivacyPolicy, "PRAVILA PRIVATNOSTI" },
                    { BtnBackToMods, "Natrag na modove" },
                    { PrivacyLoading, "Dohvaćanje pravila privatnosti..." },
                    { BtnOkProceed, "ZATVORI" },
                    { DefaultTagline, "Modifikacija visokih performansi dizajnirana za stabilnost, ravnotežu i kvalitetu igranja." }
                }
            },

            // Georgian
            {
                "Georgian", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_კვანძი:" },
                    { HeaderModsLoaded, "ჩატვირთული მოდები:" },
                    { HeaderStatus, "სტატუსი:" },
                    { StatusOnline, "ონლაინ" },
                    { CreatorDirective, "// დირექტივა // მადლობა_შემქმნელს" },
                    { CreatorThanksTitle, "გმადლობთ Belriro Gaming მოდების გამოყენებისთვის!" },
                    { CreatorThanksBody, "ყველა ჩემი მოდი 100%-ით უფასო და ღია კოდისაა. თუ რომელიმე მოდმა მოგანიჭათ სიამოვნება ან გააუმჯობესა თქვენი თამაში, გთხოვთ განიხილოთ დეველოპმენტის მხარდაჭერა განახლებებისა და ახალი ფუნქციებისთვის! გმადლობთ ჩემი მოდების მოსინჯვისთვის!" },
                    { BtnFuelDev, "დეველოპერის მხარდაჭერა" },
                    { BtnWebsite, "ვებსაიტი" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "წამიკითხე" },
                    { BtnChangelog, "ცვლილებების სია" },
                    { ToggleStartup, "ჩვენება თამაშის ჩართვისას" },
                    { ToggleTelemetry, "ტელემეტრიის ჩართვა" },
                    { TooltipTelemetry, "ანონიმური გამოყენების სტატისტიკა მოდის სახელით, ვერსიით, თამაშის ვერსიით და სესიის ხანგრძლივობით. პერსონალური მონაცემების და Steam ID-ის გარეშე." },
                    { ToggleErrorReports, "შეცდომების ანგარიშების გაგზავნა" },
                    { TooltipErrorReports, "შეცდომების ანონიმური ჟურნალი მოდის სახელით, ვერსიით, ტიპით და გასუფთავებული ხაზებით. ფაილების ბილიკები და მომხმარებლის სახელები არ გროვდება." },
                    { BtnPrivacyPolicy, "კონფიდენციალურობის პოლიტიკა" },
                    { BtnBackToMods, "მოდებზე დაბრუნება" },
                    { PrivacyLoading, "კონფიდენციალურობის პოლიტიკის ჩატვირთვა..." },
                    { BtnOkProceed, "დახურვა" },
                    { DefaultTagline, "მაღალი წარმადობის მოდიფიკაცია შექმნილი სტაბილურობის, ბალანსისა და მოხერხებულობისთვის." }
                }
            },

            // Greek
            {
                "Greek", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_ΚΟΜΒΟΣ:" },
                    { HeaderModsLoaded, "ΦΟΡΤΩΜΕΝΑ MODS:" },
                    { HeaderStatus, "ΚΑΤΑΣΤΑΣΗ:" },
                    { StatusOnline, "ΣΥΝΔΕΔΕΜΕΝΟΣ" },
                    { CreatorDirective, "// ΟΔΗΓΙΑ // ΕΥΧΑΡΙΣΤΙΕΣ_ΔΗΜΙΟΥΡΓΟΥ" },
                    { CreatorThanksTitle, "Ευχαριστούμε που χρησιμοποιείτε τα mods του Belriro Gaming!" },
                    { CreatorThanksBody, "Όλα τα mods μου είναι 100% δωρεάν και ανοιχτού κώδικα. Εάν κάποιο από τα mods μου σας πρόσφερε ώρες απόλαυσης ή βελτίωσε το παιχνίδι σας, σκεφτείτε να υποστηρίξετε την ανάπτυξη για συνεχείς ενημερώσεις και νέες δυνατότητες! ΣΑΣ ΕΥΧΑΡΙΣΤΩ που δοκιμάζετε τα mods μου!" },
                    { BtnFuelDev, "ΥΠΟΣΤΗΡΙΞΤΕ ΤΟΝ ΔΗΜΙΟΥΡΓΟ" },
                    { BtnWebsite, "ΙΣΤΟΣΕΛΙΔΑ" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "ΔΙΑΒΑΣΕ ΜΕ" },
                    { BtnChangelog, "ΙΣΤΟΡΙΚΟ ΑΛΛΑΓΩΝ" },
                    { ToggleStartup, "Εμφάνιση κατά την εκκίνηση του παιχνιδιού" },
                    { ToggleTelemetry, "Ενεργοποίηση τηλεμετρίας" },
                    { TooltipTelemetry, "Ανώνυμα στατιστικά χρήσης με όνομα mod, έκδοση, έκδοση παιχνιδιού και χρόνο συνεδρίας. Χωρίς προσωπικά δεδομένα, Steam ID ή ID υλικού." },
                    { ToggleErrorReports, "Αποστολή αναφορών σφαλμάτων" },
                    { TooltipErrorReports, "Ανώνυμες καταγραφές σφαλμάτων με όνομα mod, έκδοση, τύπο σφάλματος και καθαρισμένους αριθμούς γραμμών. Διαδρομές αρχείων και ονόματα χρηστών δεν συλλέγονται." },
                    { BtnPrivacyPolicy, "ΠΟΛΙΤΙΚΗ ΑΠΟΡΡΗΤΟΥ" },
                    { BtnBackToMods, "Πίσω στα mods" },
                    { PrivacyLoading, "Ανάκτηση πολιτικής απορρήτου..." },
                    { BtnOkProceed, "ΚΛΕΙΣΙΜΟ" },
                    { DefaultTagline, "Τροποποίηση υψηλής απόδοσης σχεδιασμένη για σταθερότητα, ισορροπία και ποιότητα παιχνιδιού." }
                }
            },

            // Serbian
            {
                "Serbian", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_ЧВОР:" },
                    { HeaderModsLoaded, "УЧИТАНИ МОДОВИ:" },
                    { HeaderStatus, "СТАТУС:" },
                    { StatusOnline, "ОНЛАЈН" },
                    { CreatorDirective, "// ДИРЕКТИВА // ЗАХВАЛНОСТ_АУТОРУ" },
                    { CreatorThanksTitle, "Хвала вам што користите модове Belriro Gaming-а!" },
                    { CreatorThanksBody, "Сви моји модови су 100% бесплатни и отвореног кода. Ако вам је било који од мојих модова пружио сате уживања или побољшао играње, размислите о подршци развоју за стална ажурирања и нове функције! ХВАЛА ВАМ што испробавате моје модове!" },
                    { BtnFuelDev, "ПОДРЖИТЕ РАЗВИЈАЧА" },
                    { BtnWebsite, "ВЕБ САЈТ" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "ПРОЧИТАЈ МЕ" },
                    { BtnChangelog, "ДНЕВНИК ПРОМЕНА" },
                    { ToggleStartup, "Прикажи при покретању игре" },
                    { ToggleTelemetry, "Омогући телеметрију" },
                    { TooltipTelemetry, "Anonimna statistika korišćenja sa nazivom moda, verzijom, verzijom igre i trajanjem sesije. Bez ličnih podataka, Steam ID-a ili hardverskih ID-ova." },
                    { ToggleErrorReports, "Pošalji izveštaje o greškama" },
                    { TooltipErrorReports, "Anonimni dnevnici grešaka sa nazivom moda, verzijom, tipom greške i pročišćenim brojevima redova. Putanje datoteka i korisnička imena se ne prikupljaju." },
                    { BtnPrivacyPolicy, "ПОЛИТИКА ПРИВАТНОСТИ" },
                    { BtnBackToMods, "Назад на модове" },
                    { PrivacyLoading, "Учитавање политике приватности..." },
                    { BtnOkProceed, "ЗАТВОРИ" },
                    { DefaultTagline, "Модификација високих перформанси за стабилност, баланс и удобност играња." }
                }
            },

            // Ukrainian
            {
                "Ukrainian", new Dictionary<string, string>
                {
                    { HeaderSysNode, "SYS_ВУЗОЛ:" },
                    { HeaderModsLoaded, "ЗАВАНТАЖЕНО МОДІВ:" },
                    { HeaderStatus, "СТАТУС:" },
                    { StatusOnline, "ОНЛАЙН" },
                    { CreatorDirective, "// ДИРЕКТИВА // ПОДЯКА_АВТОРУ" },
                    { CreatorThanksTitle, "Дякуємо за використання модів Belriro Gaming!" },
                    { CreatorThanksBody, "Усі мої моди є на 100% безкоштовними та з відкритим вихідним кодом. Якщо будь-який з моїх модів подарував вам години задоволення або покращив ігровий процес, підтримайте розробку для регулярних оновлень та нових функцій! ДЯКУЮ, що випробовуєте мої моди!" },
                    { BtnFuelDev, "ПІДТРИМАТИ РОЗРОБНИКА" },
                    { BtnWebsite, "ВЕБ-САЙТ" },
                    { BtnDiscord, "DISCORD" },
                    { BtnReadme, "ПРОЧИТАЙ МЕНЕ" },
                    { BtnChangelog, "ІСТОРІЯ ЗМІН" },
                    { ToggleStartup, "Показувати під час запуску гри" },
                    { ToggleTelemetry, "Увімкнути телеметрію" },
                    { TooltipTelemetry, "Анонімна статистика використання з назвою моду, версією, версією гри та тривалістю сесії. Жодної особистої інформації, Steam ID або ID обладнання." },
                    { ToggleErrorReports, "Надсилати звіти про помилки" },
                    { TooltipErrorReports, "Анонімні журнали помилок з назвою моду, версією, типом помилки та очищеними номерами рядків. Шляхи до файлів та імена користувачів ніколи не збираються." },
                    { BtnPrivacyPolicy, "ПОЛІТИКА КОНФІДЕНЦІЙНОСТІ" },
                    { BtnBackToMods, "Назад до модів" },
                    { PrivacyLoading, "Завантаження політики конфіденційності..." },
                    { BtnOkProceed, "ЗАКРИТИ" },
                    { DefaultTagline, "Високопродуктивна модифікація, розроблена для стабільності, балансу та зручності гри." }
                }
            }
        };
    }
}
