/*
 * Checks the path from cached wiki pages to ApplicationData objects. TestCache writes the pages to
 * a temp folder, CacheIterator and Load read them back, and Transform turns them into applications
 * for one language. The log goes to a StringWriter so that warnings and errors can be asserted on.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace OsmSoftwareCatalog.Tests
{
    public class CatalogueTests
    {
        /// <summary>
        /// Does what the form's LoadFromCache and ShowApplications do, but into a fresh list and
        /// without a window.
        /// </summary>
        private static List<ApplicationData> Read(string dir, string language, StringWriter log)
        {
            SoftwareDataProvider.TextWriterLogger logger = new SoftwareDataProvider.TextWriterLogger(log);
            List<ApplicationData> apps = new List<ApplicationData>();
            SoftwareDataProvider.Transform(SoftwareDataProvider.Load(new SoftwareDataProvider.CacheIterator(dir), logger), apps, language, logger);
            return apps;
        }

        [Fact]
        public void ReadsTheCatalogueFromACacheFolder()
        {
            StringWriter log = new StringWriter();
            // The four pages cover a program with an English and a German page, a page with an
            // empty author and an unknown platform, and a page outside the main namespace.
            List<ApplicationData> apps = Read(TestCache.Write(
                "MapWalker", "{{Software|name=MapWalker|author=Jane|version=2.1|price=3 EUR|platform=iOS;Amiga 500|genre=navi|profiles=car;bike|languages=en;fr}}",
                "De:MapWalker", "{{languages|MapWalker}}\n{{Software|name=MapWalker|price=Gratis|languages=de}}",
                "TrackBook", "{{Software|name=TrackBook|author=|platform=Linux;Amiga 500|calculateRoute=yes}}",
                "User:Demo/Quick Router", "{{Software|name=Quick Router|routing=yes}}"), "de", log);

            // Four pages give three applications, because the De: page merges into MapWalker
            // rather than adding an entry.
            Assert.Equal(new[] { "MapWalker", "Quick Router", "TrackBook" }, apps.Select(a => a.Name).OrderBy(n => n));
            ApplicationData walker = apps.Single(a => a.Name == "MapWalker");
            // The De: page wins, English fills the rest.
            Assert.Equal("free", walker.Price);
            Assert.Equal("2.1", walker.Version);
            Assert.Equal("Jane", walker.Author);
            // languages=de replaces en;fr instead of adding to them.
            Assert.Equal(new[] { Language.German }, walker.m_languagesSet.ToArray());
            // One iOS entry sets iOS and its three device flags, and the supported set lists them
            // in that order. Windows stays null, meaning not stated, not false.
            Assert.True(walker.m_platforms.IOS == true && walker.m_platforms.IPhone == true && walker.m_platforms.IPad == true && walker.m_platforms.IPod == true);
            Assert.Null(walker.m_platforms.Windows);
            Assert.Equal(new[] { PlatformsEnum.iOS, PlatformsEnum.iPhone, PlatformsEnum.iPad, PlatformsEnum.iPod }, walker.m_platforms.m_supported.ToArray());
            Assert.True(walker.m_genre.Navigator == true && walker.Navigation == true);
            // genre=navi puts Router into the supported set as well as Navigator.
            Assert.Equal(new[] { GenreEnum.Navigator, GenreEnum.Router }, walker.m_genre.m_supported.ToArray());
            Assert.Equal(new[] { RoutingProfilesEnum.Car, RoutingProfilesEnum.Bike }, walker.m_routingProfiles.m_supported.ToArray());
            // profiles=car;bike sets the bike flag, and foot, which is not listed, stays false.
            Assert.True(walker.m_routingProfiles.m_isBikeSupported && !walker.m_routingProfiles.m_isFootSupported);
            // An empty author= value comes out as "?".
            Assert.Equal("?", apps.Single(a => a.Name == "TrackBook").Author);
            // calculateRoute alone and its alias routing alone both mean route calculation.
            Assert.True(apps.Single(a => a.Name == "TrackBook").CalculateRouting);
            Assert.True(apps.Single(a => a.Name == "Quick Router").CalculateRouting);
            // Amiga 500 appears on two pages, yet only one log line names unknown platforms, with
            // the value lower-cased and quoted.
            Assert.Equal(new[] { "WARNING - Following platforms are unknown: \"amiga 500\";" },
                log.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.Contains("platforms are unknown")));
        }

        [Fact]
        public void ADuplicatedNameIsLoggedAndDropped()
        {
            StringWriter log = new StringWriter();
            // PocketMap's German page carries name=MapWalker, so two entries claim the same name.
            List<ApplicationData> apps = Read(TestCache.Write(
                "MapWalker", "{{Software|name=MapWalker}}",
                "PocketMap", "{{Software|name=PocketMap}}",
                "De:PocketMap", "{{languages|PocketMap}}\n{{Software|name=MapWalker}}"), "de", log);

            // PocketMap is gone as well, so the entry whose name clashes is dropped whole, not
            // renamed.
            Assert.Equal(new[] { "MapWalker" }, apps.Select(a => a.Name));
            Assert.Contains("ERROR - Duplicated software found 'MapWalker'", log.ToString());
        }
    }
}
