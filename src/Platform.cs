/*
 * Records which platforms a catalogue entry runs on, shaped for display in a property grid. Each
 * platform has a public nullable flag field, read by a property whose DisplayName sets the grid
 * label. The empty setters mean that edits made through a property never reach the field. m_list
 * supplies the text of the collapsed row, and m_supported is a separate set of enum values.
 * Nothing in this class keeps the set, the flags and the text consistent with one another.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace OsmSoftwareCatalog
{
    /// <summary>
    /// The platforms that Transform recognises, kept in Platform.m_supported.
    /// </summary>
    public enum PlatformsEnum
    {
        Windows, iOS, iPhone, iPad, iPod, MacOS, Android, Palm, J2ME, Java, Linux, WindowsMobile,
        Symbian, Python, Maemo, OpenMoko, Blackberry, WindowsPhone, WebOs, WindowsCE, WebBased,
        Bada, Garmin, n800, Zaurus, Navman, Lowrance, Tomtom, Magellan, FirefoxOS, Amiga, MorphOS,
        ArOS, Meego, Kindle, PocketPC, Navigateur
    }

    /// <summary>
    /// With ExpandableObjectConverter, a property grid shows this object as one expandable row,
    /// with a child row for each public property. The text of the collapsed row comes from
    /// ToString.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Platform
    {
        /// <summary>
        /// Free text summary shown for the collapsed object. No code in this class derives it from
        /// the flags or from m_supported, so it can disagree with them.
        /// </summary>
        public String m_list;

        /// <summary>
        /// HashSet ignores a duplicate Add, so each platform appears at most once. Because the
        /// field is readonly, the set object cannot be replaced after construction, but its
        /// contents can still be changed from outside.
        /// </summary>
        public readonly HashSet<PlatformsEnum> m_supported = new HashSet<PlatformsEnum>();

        /// <summary>
        /// Each platform has its own field, starting null rather than false. A platform nobody has
        /// stated therefore reads differently from one stated as unsupported.
        /// </summary>
        public Nullable<bool> m_isWindowsSupported = null;
        public Nullable<bool> m_isWindowsPhoneSupported = null;
        public Nullable<bool> m_isWindowsMobileSupported = null;
        public Nullable<bool> m_isWindowsCESupported = null;
        public Nullable<bool> m_isPalmSupported = null;
        public Nullable<bool> m_isSymbianSupported = null;
        public Nullable<bool> m_isMaemoSupported = null;
        public Nullable<bool> m_isPythonSupported = null;
        public Nullable<bool> m_isBadaSupported = null;
        public Nullable<bool> m_isNavigateurSupported = null;
        public Nullable<bool> m_isPocketPCSupported = null;
        public Nullable<bool> m_isKindleSupported = null;
        public Nullable<bool> m_isMeegoSupported = null;
        public Nullable<bool> m_isArOSSupported = null;
        public Nullable<bool> m_isMorphOSSupported = null;
        public Nullable<bool> m_isAmigaSupported = null;
        public Nullable<bool> m_isFirefoxOSSupported = null;
        public Nullable<bool> m_isMagellanSupported = null;
        public Nullable<bool> m_isTomtomSupported = null;
        public Nullable<bool> m_isLowranceSupported = null;
        public Nullable<bool> m_isn800Supported = null;
        public Nullable<bool> m_isNavmanSupported = null;
        public Nullable<bool> m_isZaurusSupported = null;
        public Nullable<bool> m_isGarminSupported = null;
        public Nullable<bool> m_isLinuxSupported = null;
        public Nullable<bool> m_isIOSSupported = null;
        public Nullable<bool> m_isMacOSSupported = null;
        public Nullable<bool> m_isOpenMokoSupported = null;
        public Nullable<bool> m_isAndroidSupported = null;
        public Nullable<bool> m_isBlackberrySupported = null;
        public Nullable<bool> m_isWebOsSupported = null;
        public Nullable<bool> m_isJavaSupported = null;
        public Nullable<bool> m_isJ2MESupported = null;
        /// <summary>
        /// This field breaks the m_is...Supported naming pattern and is exposed through the
        /// property WebApplication.
        /// </summary>
        public Nullable<bool> m_isWebBased = null;
        public Nullable<bool> m_isIPhoneSupported = null;
        public Nullable<bool> m_isIPadSupported = null;
        public Nullable<bool> m_isIPodSupported = null;

        /// <summary>
        /// DisplayName sets the row label in the grid. Description is the help text the grid shows
        /// when the row is selected; Linux is the only property here that carries one.
        /// </summary>
        [DisplayName("Linux"), Description("Linux, Unix and all *NIX based OSes")]
        public Nullable<bool> Linux
        {
            // Returns the field as it is, including null when the flag has not been set.
            get { return m_isLinuxSupported; }
            // The empty setter leaves m_isLinuxSupported unchanged, so a value typed into the grid
            // is dropped and the row keeps showing the field.
            set { ; }
        }
        [DisplayName("Windows")]
        public Nullable<bool> Windows
        {
            get { return m_isWindowsSupported; }
            set { ; }
        }
        [DisplayName("Mac OS")]
        public Nullable<bool> MacOS
        {
            get { return m_isMacOSSupported; }
            set { ; }
        }
        [DisplayName("Android")]
        public Nullable<bool> Android
        {
            get { return m_isAndroidSupported; }
            set { ; }
        }
        [DisplayName("iOS")]
        public Nullable<bool> IOS
        {
            get { return m_isIOSSupported; }
            set { ; }
        }
        [DisplayName("Python")]
        public Nullable<bool> Python
        {
            get { return m_isPythonSupported; }
            set { ; }
        }
        [DisplayName("Windows CE")]
        public Nullable<bool> WindowsCE
        {
            get { return m_isWindowsCESupported; }
            set { ; }
        }
        [DisplayName("Windows Mobile")]
        public Nullable<bool> WindowsMobile
        {
            get { return m_isWindowsMobileSupported; }
            set { ; }
        }
        [DisplayName("Windows Phone")]
        public Nullable<bool> WindowsPhone
        {
            get { return m_isWindowsPhoneSupported; }
            set { ; }
        }
        [DisplayName("Palm OS")]
        public Nullable<bool> Palm
        {
            get { return m_isPalmSupported; }
            set { ; }
        }
        [DisplayName("Symbian")]
        public Nullable<bool> Symbian
        {
            get { return m_isSymbianSupported; }
            set { ; }
        }
        [DisplayName("Maemo")]
        public Nullable<bool> Maemo
        {
            get { return m_isMaemoSupported; }
            set { ; }
        }
        [DisplayName("Bada")]
        public Nullable<bool> Bada
        {
            get { return m_isBadaSupported; }
            set { ; }
        }
        [DisplayName("Navigateur")]
        public Nullable<bool> Navigateur
        {
            get { return m_isNavigateurSupported; }
            set { ; }
        }
        [DisplayName("PocketPC")]
        public Nullable<bool> PocketPC
        {
            get { return m_isPocketPCSupported; }
            set {; }
        }
        [DisplayName("Kindle")]
        public Nullable<bool> Kindle
        {
            get { return m_isKindleSupported; }
            set {; }
        }

        [DisplayName("Meego")]
        public Nullable<bool> Meego
        {
            get { return m_isMeegoSupported; }
            set {; }
        }
        [DisplayName("ArOS")]
        public Nullable<bool> ArOS
        {
            get { return m_isArOSSupported; }
            set {; }
        }
        [DisplayName("MorphOS")]
        public Nullable<bool> MorphOS
        {
            get { return m_isMorphOSSupported; }
            // The body is spread over two lines but, like the other setters, it does nothing with
            // the value.
            set {
            }
        }
        [DisplayName("Amiga")]
        public Nullable<bool> Amiga
        {
            get { return m_isAmigaSupported; }
            set {; }
        }
        [DisplayName("FirefoxOS")]
        public Nullable<bool> FirefoxOS
        {
            get { return m_isFirefoxOSSupported; }
            set { ; }
        }
        [DisplayName("Magellan")]
        public Nullable<bool> Magellan
        {
            get { return m_isMagellanSupported; }
            set { ; }
        }
        [DisplayName("Tomtom")]
        public Nullable<bool> Tomtom
        {
            get { return m_isTomtomSupported; }
            set { ; }
        }
        [DisplayName("Lowrance")]
        public Nullable<bool> Lowrance
        {
            get { return m_isLowranceSupported; }
            set { ; }
        }
        [DisplayName("n800")]
        public Nullable<bool> n800
        {
            get { return m_isn800Supported; }
            set { ; }
        }
        [DisplayName("Navman")]
        public Nullable<bool> Navman
        {
            get { return m_isNavmanSupported; }
            set { ; }
        }
        [DisplayName("Zaurus")]
        public Nullable<bool> Zaurus
        {
            get { return m_isZaurusSupported; }
            set { ; }
        }
        [DisplayName("Garmin")]
        public Nullable<bool> Garmin
        {
            get { return m_isGarminSupported; }
            set { ; }
        }
        [DisplayName("Open Moko")]
        public Nullable<bool> OpenMoko
        {
            get { return m_isOpenMokoSupported; }
            set { ; }
        }
        [DisplayName("Blackberry")]
        public Nullable<bool> Blackberry
        {
            get { return m_isBlackberrySupported; }
            set { ; }
        }
        [DisplayName("Web OS")]
        public Nullable<bool> WebOs
        {
            get { return m_isWebOsSupported; }
            set { ; }
        }
        /// <summary>
        /// The label "Java (SE)" distinguishes this row from the JavaME row below, which reads a
        /// different field.
        /// </summary>
        [DisplayName("Java (SE)")]
        public Nullable<bool> Java
        {
            get { return m_isJavaSupported; }
            set { ; }
        }
        /// <summary>
        /// The property name JavaME reads the field m_isJ2MESupported and appears in the grid as
        /// "Java2ME".
        /// </summary>
        [DisplayName("Java2ME")]
        public Nullable<bool> JavaME
        {
            get { return m_isJ2MESupported; }
            set { ; }
        }
        [DisplayName("iPhone")]
        public Nullable<bool> IPhone
        {
            get { return m_isIPhoneSupported; }
            set { ; }
        }

        [DisplayName("iPad")]
        public Nullable<bool> IPad
        {
            get { return m_isIPadSupported; }
            set { ; }
        }
        [DisplayName("iPod")]
        public Nullable<bool> IPod
        {
            get { return m_isIPodSupported; }
            set { ; }
        }
        /// <summary>
        /// This property reads m_isWebBased; the grid shows it as "Web Application".
        /// </summary>
        [DisplayName("Web Application")]
        public Nullable<bool> WebApplication
        {
            get { return m_isWebBased; }
            set { ; }
        }

        /// <summary>
        /// The grid uses this as the collapsed row text, so the object displays as blank while
        /// m_list is null.
        /// </summary>
        public override String ToString()
        {
            return m_list;
        }
    }
}
