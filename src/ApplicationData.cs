/*
 * Holds one catalogue entry for a piece of map software and exposes it to a property grid. Public
 * m_ fields carry the loaded values, and the attributed properties read them back under numbered
 * categories. Each getter returns its backing field, and every setter is empty, so values assigned
 * through the grid are dropped and the fields stay as outside code filled them. Capability flags
 * are nullable booleans, and multi-choice values are kept twice: once as display text and once as
 * a HashSet of enum members. IsFree is the only property that computes its value, and ToString
 * yields the name so lists show entries by name.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel;
using System.Windows.Forms;

namespace OsmSoftwareCatalog
{
    /// <summary>
    /// The languages that Transform recognises, kept in m_languagesSet and m_screenReaderLangSet.
    /// </summary>
    public enum Language
    {
        /// <summary>
        /// Members take ascending underlying values from zero in the order written, so English is 0
        /// and German is 1. Inserting or reordering members shifts the numbers of every member
        /// after the change, which matters wherever these values are stored or compared as
        /// integers.
        /// </summary>
        English, German, Ukrainian, Russian, French, Italian, Polish, Japanese, Vietnamese,
        Portuguese, Chinese, Czech, Arabic, Dutch, Romanian, Turkish, Spanish, Bulgarian, Finnish,
        Hungarian, Belarusian, Uzbek, Kazakh, Greek, Slovak, Afrikaans, Amharic, Aragonese,
        Assamese, Bosnian, Catalan, Chamorro, Danish, Esperanto, Estonian, Basque, Persian, Irish,
        Galician, Hebrew, Hindi, Croatian, Armenian, Indonesian, Icelandic, Georgian, Kannada,
        Korean, Lithuanian, Latvian, Malayalam, Marathi, Malay, Burmese, NorwegianBokmal, Nepali,
        NorwegianNynorsk, Norwegian, Occitan, Panjabi, Slovenian, Serbian, Swedish, Swahili,
        Telugu, Tajik, Thai, Tatar
    }

    /// <summary>
    /// How the map is drawn, kept in m_mapData. The name keeps its original spelling.
    /// </summary>
    public enum MapDataEunm { Raster, Vector }

    /// <summary>
    /// Where the map data comes from, kept in m_mapSource.
    /// </summary>
    public enum MapDataSource { Online, Cache, Offline }

    /// <summary>
    /// Accessibility modes, kept in m_accessibilitySet.
    /// </summary>
    public enum Accessibility { Blind, Wheelchair }

    /// <summary>
    /// Where an editor takes the data it edits, kept in m_editSource.
    /// </summary>
    public enum EditSource { Cache, Offline, Online }

    /// <summary>
    /// Every field is public and assigned directly by the code that loads an entry, while the
    /// properties only read them. Reference fields start as null and DateTime fields as
    /// DateTime.MinValue until assigned, so readers must allow for either.
    /// </summary>
    public class ApplicationData
    {
        /// <summary>
        /// Each Nullable&lt;bool&gt; flag has three states. It is null when nothing has been
        /// assigned, which is distinct from an explicit false, so a reader can tell an unset flag
        /// from a feature marked as absent.
        /// </summary>
        public System.Nullable<bool> m_monitoring;
        /// <summary>
        /// Store identifiers, one string per store. Each is surfaced by a matching property in
        /// category 10 and stays null until assigned.
        /// </summary>
        public string m_firefoxMarketplaceID;
        public string m_appStoreID;
        public string m_googlePlayID;
        public string m_asin;
        public string m_bbWorldID;
        public string m_fDroidID;
        public string m_macAppStoreID;
        public string m_microsoftAppID;
        public System.Nullable<bool> m_map;
        public System.Nullable<bool> m_3d;
        public System.Nullable<bool> m_rotateMap;
        /// <summary>
        /// Display text for the map data choices. The parsed form lives separately in m_mapData,
        /// and nothing in this class keeps the text and the set in agreement.
        /// </summary>
        public string m_mapDataList;
        /// <summary>
        /// Display text paired with the m_mapSource set. As with m_mapDataList, updating one does
        /// not update the other.
        /// </summary>
        public string m_mapSourceList;
        public System.Nullable<bool> m_createRouteViaWaypoints;
        /// <summary>
        /// Kept only as free text, with no enum set beside it, so providers cannot be filtered by
        /// member the way map sources can.
        /// </summary>
        public string m_routingProviders;
        public System.Nullable<bool> m_calculateRouteOffline;
        public System.Nullable<bool> m_calculateRoute;
        public System.Nullable<bool> m_turnRestrictions;
        public System.Nullable<bool> m_avoidTraffic;
        public string m_trafficProvider;

        public System.Nullable<bool> m_predefinedRoute;
        public System.Nullable<bool> m_navigation;
        public System.Nullable<bool> m_navToPoint;
        public System.Nullable<bool> m_turnLanes;
        public System.Nullable<bool> m_findLocation;
        public System.Nullable<bool> m_findNearbyPOI;
        public System.Nullable<bool> m_voice;
        public System.Nullable<bool> m_keepOnRoad;
        public System.Nullable<bool> m_withoutGPS;
        /// <summary>
        /// Display text paired with m_accessibilitySet. The AccessibilityList property shows this
        /// string, not the set.
        /// </summary>
        public string m_accessibilityList;
        public System.Nullable<bool> m_textOnlyUI;
        public System.Nullable<bool> m_brailleUI;
        public System.Nullable<bool> m_explorerMode;
        public System.Nullable<bool> m_publicTransportMode;
        public System.Nullable<bool> m_dangerWarnings;
        public string m_screenReaderList;
        /// <summary>
        /// Display text paired with m_screenReaderLangSet, which holds the parsed Language members.
        /// </summary>
        public string m_screenReaderLangList;
        public System.Nullable<bool> m_addPoi;
        public System.Nullable<bool> m_addWay;
        /// <summary>
        /// Display text paired with m_editSource, which the EditSource property does not read.
        /// </summary>
        public string m_editSourceList;
        public System.Nullable<bool> m_editPoi;
        public System.Nullable<bool> m_editTags;
        public System.Nullable<bool> m_editGeom;
        public System.Nullable<bool> m_editRelations;
        public System.Nullable<bool> m_viewNotes;
        public System.Nullable<bool> m_editNotes;
        public System.Nullable<bool> m_offsetDBsupport;
        public System.Nullable<bool> m_uploadOsmData;
        public System.Nullable<bool> m_tracking;
        public System.Nullable<bool> m_customInterval;
        public System.Nullable<bool> m_fastWayPointAdding;
        public System.Nullable<bool> m_sendPosition;
        public System.Nullable<bool> m_showAltitudeDiagram;
        public System.Nullable<bool> m_showDOP;
        public System.Nullable<bool> m_showExistingTrack;
        public System.Nullable<bool> m_showNMEAlive;
        public System.Nullable<bool> m_showSatellites;
        public System.Nullable<bool> m_showTrack;
        public System.Nullable<bool> m_geotagging;
        public string m_trackFormats;
        public System.Nullable<bool> m_uploadGPX;
        public System.Nullable<bool> m_showSpeed;
        /// <summary>
        /// Read by RendererOutputFormats, which its attribute places under 01. General rather than
        /// under a feature category.
        /// </summary>
        public string m_rendererOutputFormats;

        /// <summary>
        /// These three flags surface under category 05 together with ShowOpeningHours.
        /// </summary>
        public System.Nullable<bool> m_showWebsite;
        public System.Nullable<bool> m_showPhoneNumber;
        public System.Nullable<bool> m_showOpeningHours;

        /// <summary>
        /// Category names start with a two-digit number because a property grid sorts categories
        /// alphabetically. The prefixes fix the order from General through Market. The empty setter
        /// discards any assigned value, so Name changes only through m_name.
        /// </summary>
        [DisplayName("Name")]
        [Description("Display Name")]
        [CategoryAttribute("01. General")]
        public string Name { get { return m_name; } set { } }

        [DisplayName("Author")]
        [Description("Who started this project? Who maintains?")]
        [CategoryAttribute("01. General")]
        public string Author { get { return m_author; } set { } }

        /// <summary>
        /// Returns the text form m_dateStr, not the DateTime m_date, so the grid shows the date
        /// exactly as stored.
        /// </summary>
        [DisplayName("Date")]
        [Description("Latest release date")]
        [CategoryAttribute("01. General")]
        public string Date { get { return m_dateStr; } set { } }

        [DisplayName("Version")]
        [Description("Latest version")]
        [CategoryAttribute("01. General")]
        public string Version { get { return m_version; } set { } }

        /// <summary>
        /// Returns the raw text. Whether that text counts as free is decided by IsFree, not here.
        /// </summary>
        [DisplayName("Price")]
        [Description("Costs if proprietary. If price is empty, application is for free.")]
        [CategoryAttribute("01. General")]
        public string Price { get { return m_price; } set { } }

        [DisplayName("License")]
        [Description("What free license or proprietary?")]
        [CategoryAttribute("01. General")]
        public string License { get { return m_license; } set { } }

        /// <summary>
        /// Free when the price equals "free" ignoring case, or when the price is null or empty and
        /// the license either is null or does not contain "commercial" (current-culture,
        /// case-insensitive). For example, price "Free" gives true. A null price with license "GPL"
        /// gives true, because IndexOf returns -1. A null price with license "Commercial" gives
        /// false, because IndexOf returns 0. Price "5 EUR" gives false whatever the license says.
        /// </summary>
        [DisplayName("Freeware")]
        [Description("True if application if free")]
        [CategoryAttribute("01. General")]
        public bool IsFree { get { return String.Compare(m_price, "free", true) == 0 || (String.IsNullOrEmpty(m_price) && (m_license == null || -1 == m_license.IndexOf("commercial", StringComparison.CurrentCultureIgnoreCase))); } set { } }

        [DisplayName("Web address")]
        [Description("Home Web address")]
        [CategoryAttribute("01. General")]
        public string WebSite { get { return m_www; } set { } }

        /// <summary>
        /// The readonly keyword fixes the reference, not the contents. The Platform object exists
        /// from construction, is never null here, and can only be filled in place, because the
        /// property's setter ignores replacements.
        /// </summary>
        public readonly Platform m_platforms = new Platform();
        [DisplayName("Supported platforms")]
        [Description("List of platforms it runs on")]
        [CategoryAttribute("01. General")]
        public Platform Platforms { get { return m_platforms; } set { } }

        /// <summary>
        /// Created with the entry like m_platforms, so Genre never returns null.
        /// </summary>
        public readonly Genre m_genre = new Genre();
        [DisplayName("Genre")]
        [Description("Main category for this tool")]
        [CategoryAttribute("01. General")]
        public Genre Genre { get { return m_genre; } set { } }

        /// <summary>
        /// Holds the parsed Language members, while the Languages property shows the m_languages
        /// text, which may be a list or a count. Being a HashSet, adding the same language twice
        /// leaves a single entry.
        /// </summary>
        public readonly HashSet<Language> m_languagesSet = new HashSet<Language>();
        [DisplayName("Languages")]
        [Description("Supported languages or number of languages supported")]
        [CategoryAttribute("01. General")]
        public string Languages { get { return m_languages; } set { } }

        [DisplayName("Code")]
        [Description("List of programming languages used")]
        [CategoryAttribute("01. General")]
        public string Code { get { return m_code; } set { } }

        [DisplayName("Framework")]
        [Description("List of frameworks used")]
        [CategoryAttribute("01. General")]
        public string Framework { get { return m_framework; } set { } }

        [DisplayName("Repository URL")]
        [Description("URL to view or download the source code (for example, a Git, Subversion, or CVS repository)")]
        [CategoryAttribute("01. General")]
        public string Repo { get { return m_repo; } set { } }

        /// <summary>
        /// Returns m_languagesurl, the companion to Languages for cases where the text holds only a
        /// count.
        /// </summary>
        [DisplayName("Languages URL")]
        [Description("Link to the actual full list of languages supported, described on another page (e.g. a portal page for the software, or a repository)")]
        [CategoryAttribute("01. General")]
        public string LanguagesUrl { get { return m_languagesurl; } set { } }


        [DisplayName("Renderer Output Formats")]
        [Description("Supported output formats")]
        [CategoryAttribute("01. General")]
        public string RendererOutputFormats { get { return m_rendererOutputFormats; } set { } }

        /// <summary>
        /// Declared without a setter, so a property grid treats it as read-only. The neighbouring
        /// properties have empty setters, so they appear editable but keep their values.
        /// </summary>
        [DisplayName("Monitoring")]
        [Description("Can you monitor GPS datas?")]
        [CategoryAttribute("02. Features")]
        public System.Nullable<bool> Monitoring { get { return m_monitoring; } }

        /// <summary>
        /// Several properties share the display name Supported. Each sits in its own category
        /// (Routing, Navigation, Map, Track logging), and the category is what tells them apart in
        /// the grid.
        /// </summary>
        [DisplayName("Supported")]
        [Description("Can it calculate a route using routing?")]
        [CategoryAttribute("03. Routing")]
        public System.Nullable<bool> CalculateRouting { get { return m_calculateRoute; } set { } }

        /// <summary>
        /// Created with the entry and filled in place, so RoutingProfiles never returns null.
        /// </summary>
        public readonly RoutingProfiles m_routingProfiles = new RoutingProfiles();
        [DisplayName("Routing profiles")]
        [Description("What profiles supported if it makes routing?")]
        [CategoryAttribute("03. Routing")]
        public RoutingProfiles RoutingProfiles { get { return m_routingProfiles; } set { } }

        [DisplayName("Create route via Waypoints")]
        [Description("Able to calculate route via Waypoints")]
        [CategoryAttribute("03. Routing")]
        public System.Nullable<bool> CreateRouteViaWaypoints { get { return m_createRouteViaWaypoints; } set { } }

        /// <summary>
        /// This property has no Description attribute, so the grid shows no help text for it.
        /// ExplorerMode and DangerWarnings are the same.
        /// </summary>
        [DisplayName("Routing providers")]
        [CategoryAttribute("03. Routing")]
        public string RoutingProviders { get { return m_routingProviders; } set { } }

        [DisplayName("Calculate route Offline")]
        [Description("Does it need internet to calculate a route?")]
        [CategoryAttribute("03. Routing")]
        public System.Nullable<bool> CalculateRouteOffline { get { return m_calculateRouteOffline; } set { } }

        [DisplayName("Turn restrictions")]
        [Description("Can it deal with turn restrictions?")]
        [CategoryAttribute("03. Routing")]
        public System.Nullable<bool> TurnRestrictions { get { return m_turnRestrictions; } set { } }

        [DisplayName("Avoid Traffic")]
        [Description("Does app optimize route to avoid traffic jams?")]
        [CategoryAttribute("03. Routing")]
        public System.Nullable<bool> AvoidTraffic { get { return m_avoidTraffic; } set { } }

        [DisplayName("Traffic Provider")]
        [Description("Traffic data source provider")]
        [CategoryAttribute("03. Routing")]
        public string TrafficProvider { get { return m_trafficProvider; } set { } }

        [DisplayName("Supported")]
        [Description("Can you navigate in a compass like way?")]
        [CategoryAttribute("04. Navigation")]
        public System.Nullable<bool> Navigation { get { return m_navigation; } set { } }

        [DisplayName("Lane guidance")]
        [Description("Does it support lane guidance?")]
        [CategoryAttribute("04. Navigation")]
        public System.Nullable<bool> TurnLanes { get { return m_turnLanes; } set { } }

        [DisplayName("Navigate to Point")]
        [Description("Can it guide you to a point somewhere?")]
        [CategoryAttribute("04. Navigation")]
        public System.Nullable<bool> NavToPoint { get { return m_navToPoint; } set { } }

        [DisplayName("Find location")]
        [Description("Can it search for a street/place?")]
        [CategoryAttribute("04. Navigation")]
        public System.Nullable<bool> FindLocation { get { return m_findLocation; } set { } }

        [DisplayName("Find nearby POI")]
        [Description("Can it discover/display Points of interests?")]
        [CategoryAttribute("04. Navigation")]
        public System.Nullable<bool> FindNearbyPOI { get { return m_findNearbyPOI; } set { } }

         [DisplayName("Voice guidance")]
        [Description("Can it give you commands with a computer voice?")]
        [CategoryAttribute("04. Navigation")]
        public System.Nullable<bool> Voice { get { return m_voice; } set { } }

        [DisplayName("Keep on road")]
        [Description("Can it assist you to keep your vehicle on the calculated route?")]
        [CategoryAttribute("04. Navigation")]
        public System.Nullable<bool> KeepOnRoad { get { return m_keepOnRoad; } set { } }

        [DisplayName("Without GPS")]
        [Description("Does it work even without a GPS?")]
        [CategoryAttribute("04. Navigation")]
        public System.Nullable<bool> WithoutGPS { get { return m_withoutGPS; } set { } }

        [DisplayName("Predefined route")]
        [Description("Can it follow other GPS tracks?")]
        [CategoryAttribute("04. Navigation")]
        public System.Nullable<bool> PredefinedRoute { get { return m_predefinedRoute; } set { } }

        /// <summary>
        /// The Description attribute is present but holds no text, as on ShowAltitudeDiagram.
        /// </summary>
        [DisplayName("Show speed")]
        [Description("")]
        [CategoryAttribute("04. Navigation")]
        public System.Nullable<bool> ShowSpeed { get { return m_showSpeed; } set { } }

        [DisplayName("Operation hours")]
        [Description("Shows hours of operation")]
        [CategoryAttribute("05. POI Information")]
        public System.Nullable<bool> ShowOpeningHours { get { return m_showOpeningHours; } set { } }

        [DisplayName("Phone numbers")]
        [Description("Shows phone number")]
        [CategoryAttribute("05. POI Information")]
        public System.Nullable<bool> ShowPhoneNumber { get { return m_showPhoneNumber; } set { } }

        [DisplayName("Website")]
        [Description("Shows link to the website")]
        [CategoryAttribute("05. POI Information")]
        public System.Nullable<bool> ShowWebsite { get { return m_showWebsite; } set { } }

        [DisplayName("Supported")]
        [Description("Can it show a map?")]
        [CategoryAttribute("06. Map")]
        public System.Nullable<bool> Map { get { return m_map; } set { } }

        /// <summary>
        /// Since this is a set, Raster and Vector can both be present for one entry, or neither
        /// can.
        /// </summary>
        public readonly HashSet<MapDataEunm> m_mapData = new HashSet<MapDataEunm>();
        [DisplayName("Map data")]
        [Description("Maps drawn using pre-calculated/rasterized images or \"on the fly\"?")]
        [CategoryAttribute("06. Map")]
        public string MapData { get { return m_mapDataList; } set { } }

        /// <summary>
        /// Can hold any combination of Online, Cache and Offline. The MapSource property shows
        /// m_mapSourceList instead of this set.
        /// </summary>
        public readonly HashSet<MapDataSource> m_mapSource = new HashSet<MapDataSource>();
        [DisplayName("Source")]
        [Description("Can you store all map data offline? Download a separate file?")]
        [CategoryAttribute("06. Map")]
        public string MapSource { get { return m_mapSourceList; } set { } }

        /// <summary>
        /// C# identifiers cannot begin with a digit, hence the leading underscore. DisplayName
        /// restores "3D" for the grid.
        /// </summary>
        [DisplayName("3D")]
        [Description("Is there some 3D or 2.5D view?")]
        [CategoryAttribute("06. Map")]
        public System.Nullable<bool> _3D { get { return m_3d; } set { } }

        [DisplayName("Rotate map")]
        [Description("Does it turn the map in driving direction?")]
        [CategoryAttribute("06. Map")]
        public System.Nullable<bool> RotateMap { get { return m_rotateMap; } set { } }

        /// <summary>
        /// Can hold Blind, Wheelchair, both or neither, independently of the text in
        /// m_accessibilityList.
        /// </summary>
        public readonly HashSet<Accessibility> m_accessibilitySet = new HashSet<Accessibility>();
        [DisplayName("Modes")]
        [Description("Does it help disabled people in some kind?")]
        [CategoryAttribute("07. Accessibility")]
        public string AccessibilityList { get { return m_accessibilityList; } set { } }

        [DisplayName("Text Only UI")]
        [Description("Text so braille compatible interface?")]
        [CategoryAttribute("07. Accessibility")]
        public System.Nullable<bool> TextOnlyUI { get { return m_textOnlyUI; } set { } }

        [DisplayName("Braille UI")]
        [Description("A special braille interface?")]
        [CategoryAttribute("07. Accessibility")]
        public System.Nullable<bool> BrailleUI { get { return m_brailleUI; } set { } }

        [DisplayName("Explorer mode")]
        [CategoryAttribute("07. Accessibility")]
        public System.Nullable<bool> ExplorerMode { get { return m_explorerMode; } set { } }

        [DisplayName("Public transport mode")]
        [Description("Supports routing with public transport?")]
        [CategoryAttribute("07. Accessibility")]
        public System.Nullable<bool> PublicTransportMode { get { return m_publicTransportMode; } set { } }

        [DisplayName("Danger warnings")]
        [CategoryAttribute("07. Accessibility")]
        public System.Nullable<bool> DangerWarnings { get { return m_dangerWarnings; } set { } }

        [DisplayName("Screen readers list")]
        [Description("List of supported Screenreaders")]
        [CategoryAttribute("07. Accessibility")]
        public string ScreenReaderList { get { return m_screenReaderList; } set { } }

        /// <summary>
        /// Uses the same Language enum as m_languagesSet but is a separate set, so screen reader
        /// languages need not match interface languages.
        /// </summary>
        public readonly HashSet<Language> m_screenReaderLangSet = new HashSet<Language>();
        [DisplayName("Screen readers languages")]
        [Description("List of supported Screenreaders languages")]
        [CategoryAttribute("07. Accessibility")]
        public string ScreenReaderLangList { get { return m_screenReaderLangList; } set { } }

        [DisplayName("Add POI")]
        [Description("Can you add a node?")]
        [CategoryAttribute("08. Editor")]
        public System.Nullable<bool> AddPoi { get { return m_addPoi; } set { } }

        [DisplayName("Add Way")]
        [Description("Can you add a way?")]
        [CategoryAttribute("08. Editor")]
        public System.Nullable<bool> AddWay { get { return m_addWay; } set { } }

        /// <summary>
        /// The EditSource enum orders Cache, Offline, Online, while MapDataSource orders Online,
        /// Cache, Offline. Members with the same name therefore have different numeric values, and
        /// the two enums cannot be converted by number.
        /// </summary>
        public readonly HashSet<EditSource> m_editSource = new HashSet<EditSource>();
        [DisplayName("Work Offline")]
        [Description("Can you work offline?")]
        [CategoryAttribute("08. Editor")]
        public string EditSource { get { return m_editSourceList; } set { } }

        [DisplayName("Edit POI")]
        [Description("Can you edit a node?")]
        [CategoryAttribute("08. Editor")]
        public System.Nullable<bool> EditPoi { get { return m_editPoi; } set { } }

        [DisplayName("Edit Tags")]
        [Description("Can you edit existing tags?")]
        [CategoryAttribute("08. Editor")]
        public System.Nullable<bool> EditTags { get { return m_editTags; } set { } }

        [DisplayName("Edit Geometry")]
        [Description("Can you edit nodes/ways?")]
        [CategoryAttribute("08. Editor")]
        public System.Nullable<bool> EditGeom { get { return m_editGeom; } set { } }

        [DisplayName("Edit Relations")]
        [Description("Can you edit relations?")]
        [CategoryAttribute("08. Editor")]
        public System.Nullable<bool> EditRelations { get { return m_editRelations; } set { } }

        [DisplayName("View Notes")]
        [Description("Can you view OSM Notes?")]
        [CategoryAttribute("08. Editor")]
        public System.Nullable<bool> ViewNotes { get { return m_viewNotes; } set { } }

        [DisplayName("Edit Notes")]
        [Description("Can you add/comment OSM Notes?")]
        [CategoryAttribute("08. Editor")]
        public System.Nullable<bool> EditNotes { get { return m_editNotes; } set { } }

        [DisplayName("Imagery offset DB support")]
        [Description("Does it support the imagery offset DB?")]
        [CategoryAttribute("08. Editor")]
        public System.Nullable<bool> OffsetDBsupport { get { return m_offsetDBsupport; } set { } }

        [DisplayName("Upload to OSM")]
        [Description("Can you send changes to OSM directly?")]
        [CategoryAttribute("08. Editor")]
        public System.Nullable<bool> UploadOsmData { get { return m_uploadOsmData; } set { } }

        /// <summary>
        /// Another Supported entry, distinguished from the routing, navigation and map ones only by
        /// its 09. Track logging category.
        /// </summary>
        [DisplayName("Supported")]
        [Description("Can it record a GPS track?")]
        [CategoryAttribute("09. Track logging")]
        public System.Nullable<bool> Tracking { get { return m_tracking; } set { } }

        [DisplayName("Custom Interval")]
        [Description("Can you tune the interval manually?")]
        [CategoryAttribute("09. Track logging")]
        public System.Nullable<bool> CustomInterval { get { return m_customInterval; } set { } }

        [DisplayName("Fast waypoint add")]
        [Description("Easy to add a new Waypoint?")]
        [CategoryAttribute("09. Track logging")]
        public System.Nullable<bool> FastWayPointAdding { get { return m_fastWayPointAdding; } set { } }

        [DisplayName("Geotagging")]
        [Description("Are further Mapping Techniques supported")]
        [CategoryAttribute("09. Track logging")]
        public System.Nullable<bool> Geotagging { get { return m_geotagging; } set { } }

        [DisplayName("Share position")]
        [Description("Can it send position to others?")]
        [CategoryAttribute("09. Track logging")]
        public System.Nullable<bool> SendPosition { get { return m_sendPosition; } set { } }

        [DisplayName("Show Altitude diagram")]
        [Description("")]
        [CategoryAttribute("09. Track logging")]
        public System.Nullable<bool> ShowAltitudeDiagram { get { return m_showAltitudeDiagram; } set { } }

        [DisplayName("Show DOP")]
        [Description("Shows signal quality?")]
        [CategoryAttribute("09. Track logging")]
        public System.Nullable<bool> ShowDOP { get { return m_showDOP; } set { } }

        [DisplayName("Show existent track")]
        [Description("Can it load existing tracks so you can follow them?")]
        [CategoryAttribute("09. Track logging")]
        public System.Nullable<bool> ShowExistingTrack { get { return m_showExistingTrack; } set { } }

        [DisplayName("Show NMEA Live!")]
        [Description("Can you see the raw GPS stream?")]
        [CategoryAttribute("09. Track logging")]
        public System.Nullable<bool> ShowNmeaLive { get { return m_showNMEAlive; } set { } }

        [DisplayName("Show satellites")]
        [Description("Displays satellites?")]
        [CategoryAttribute("09. Track logging")]
        public System.Nullable<bool> ShowSatellites { get { return m_showSatellites; } set { } }

        [DisplayName("Show current Track")]
        [Description("Show your current track?")]
        [CategoryAttribute("09. Track logging")]
        public System.Nullable<bool> ShowTrack { get { return m_showTrack; } set { } }

        [DisplayName("Track formats")]
        [Description("What formats for storage can you save your GPS track?")]
        [CategoryAttribute("09. Track logging")]
        public string TrackFormats { get { return m_trackFormats; } set { } }

        [DisplayName("Upload GPX")]
        [Description("Can it send tracks directly to OSM?")]
        [CategoryAttribute("09. Track logging")]
        public System.Nullable<bool> UploadGPX { get { return m_uploadGPX; } set { } }

        /// <summary>
        /// Market identifiers come last because of the 10. prefix. Each getter returns the raw ID
        /// text with no validation.
        /// </summary>
        [DisplayName("Google Play ID")]
        [Description("Google Play Store application ID")]
        [CategoryAttribute("10. Market")]
        public string GooglePlayID { get { return m_googlePlayID; } set { } }

        [DisplayName("AppStore ID")]
        [Description("Apple Store application ID")]
        [CategoryAttribute("10. Market")]
        public string AppStoreID { get { return m_appStoreID; } set { } }

        [DisplayName("Firefox Marketplace ID")]
        [Description("Mozilla Firefox Marketplace application ID")]
        [CategoryAttribute("10. Market")]
        public string FirefoxMarketplaceID { get { return m_firefoxMarketplaceID; } set { } }

        [DisplayName("Amazon Identification")]
        [Description("Amazon Standard Identification Number for the Amazon Appstore for Android")]
        [CategoryAttribute("10. Market")]
        public string Asin { get { return m_asin; } set { } }

        [DisplayName("BlackBerry ID")]
        [Description("BlackBerry World application ID")]
        [CategoryAttribute("10. Market")]
        public string BbWorldID { get { return m_bbWorldID; } set { } }

        [DisplayName("F-Droid ID")]
        [Description("F-Droid application ID")]
        [CategoryAttribute("10. Market")]
        public string FDroidID { get { return m_fDroidID; } set { } }

        [DisplayName("Mac AppStore ID")]
        [Description("Mac AppStore application ID")]
        [CategoryAttribute("10. Market")]
        public string MacAppStoreID { get { return m_macAppStoreID; } set { } }

        /// <summary>
        /// Returned as stored; nothing here checks that the text has UUID form.
        /// </summary>
        [DisplayName("Microsoft ID")]
        [Description("Microsoft Store Windows application UUID")]
        [CategoryAttribute("10. Market")]
        public string MicrosoftAppID { get { return m_microsoftAppID; } set { } }

        /// <summary>
        /// Returns Name and therefore m_name, so list controls that display items through ToString
        /// show the entry's name. The result is null while m_name is unassigned.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// A plain field, like every m_ member, so a property grid built from properties does not
        /// list it; only the properties above appear there.
        /// </summary>
        public bool Checked;

        public int m_index;
        /// <summary>
        /// Remains DateTime.MinValue until the loading code assigns it.
        /// </summary>
        public DateTime m_wikiModificationTime;
        public string m_name;
        public string m_author;
        /// <summary>
        /// No property reads this field. Date shows m_dateStr, so the two can differ if only one is
        /// set.
        /// </summary>
        public DateTime m_date;
        public string m_dateStr;
        public string m_version;
        /// <summary>
        /// No property exposes m_screenshot, m_description or m_wiki. They never appear in the grid
        /// and are reachable only as fields.
        /// </summary>
        public string m_screenshot;
        public string m_description;
        public string m_www;
        /// <summary>
        /// Read by License and by IsFree. In IsFree, a null license counts as non-commercial when
        /// the price is null or empty.
        /// </summary>
        public string m_license;
        /// <summary>
        /// Read by Price and by IsFree. Null or empty counts as free unless the license mentions
        /// commercial.
        /// </summary>
        public string m_price;
        public string m_wiki;
        /// <summary>
        /// Free text shown by the Languages property. The parsed form is held apart in
        /// m_languagesSet.
        /// </summary>
        public string m_languages;
        public string m_code;
        public string m_framework;
        public string m_repo;
        /// <summary>
        /// Read by the LanguagesUrl property; null until assigned.
        /// </summary>
        public string m_languagesurl;
    }
}
