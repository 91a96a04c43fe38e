/*
 * Exercises the wiki side of SoftwareDataProvider against a live local wiki whose address and
 * account come from environment variables. Each test syncs into a new temp folder of its own. It
 * then compares what lands there with what WikiIterator reads straight from the wiki, or checks
 * which files the folder holds. Messages go to a StringWriter log, in which the failure test
 * counts lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace OsmSoftwareCatalog.Tests
{
    /// <summary>
    /// Runs against the local wiki that tests/run.sh starts (wiki/start.sh) and names in WIKI_URL.
    /// </summary>
    public class WikiTests
    {
        /// <summary>
        /// Fails with a hint instead of letting an empty address or account reach the sync code.
        /// </summary>
        private static string Env(string name)
        {
            string value = Environment.GetEnvironmentVariable(name);
            if (string.IsNullOrEmpty(value))
                throw new InvalidOperationException(name + " is not set: run the tests with tests/run.sh, which starts the local wiki.");
            return value;
        }

        private static string NewCacheDir()
        {
            // Ends with a separator because the tests build file paths by plain concatenation, as
            // in dir + "MapWalker.png".
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static Dictionary<string, SoftwareDataProvider.SwPage> ReadAll(SoftwareDataProvider.IPageIterator iterator)
        {
            Dictionary<string, SoftwareDataProvider.SwPage> pages = new Dictionary<string, SoftwareDataProvider.SwPage>();
            // GetNext returns null at the end. Dictionary.Add throws on a repeated title, so a
            // page delivered twice fails the test.
            for (SoftwareDataProvider.SwPage page; (page = iterator.GetNext()) != null; )
                pages.Add(page.m_title, page);
            return pages;
        }

        /// <summary>
        /// xUnit creates a new instance for each test, so each test's log starts empty; the count
        /// of two lines in the failure test depends on this.
        /// </summary>
        private readonly StringWriter m_log = new StringWriter();
        private readonly SoftwareDataProvider.TextWriterLogger m_logger;

        public WikiTests()
        {
            m_logger = new SoftwareDataProvider.TextWriterLogger(m_log);
        }

        [Fact]
        public void SyncCacheWritesEveryTranscludingPageAsTheWikiHasIt()
        {
            string dir = NewCacheDir();
            SoftwareDataProvider.SyncCache(Env("WIKI_URL"), "", "", dir, false, m_logger);

            Dictionary<string, SoftwareDataProvider.SwPage> cache = ReadAll(new SoftwareDataProvider.CacheIterator(dir));
            Dictionary<string, SoftwareDataProvider.SwPage> wiki = ReadAll(new SoftwareDataProvider.WikiIterator(Env("WIKI_URL"), "", ""));
            // These are the four pages that transclude the template on the local wiki, compared in
            // ordinal order.
            Assert.Equal(new[] { "De:MapWalker", "MapWalker", "TrackBook", "User:Demo/Quick Router" }, wiki.Keys.OrderBy(t => t, StringComparer.Ordinal));
            // The cache holds exactly the wiki's titles, no more and no fewer.
            Assert.Equal(wiki.Keys.OrderBy(t => t), cache.Keys.OrderBy(t => t));
            foreach (SoftwareDataProvider.SwPage page in wiki.Values)
            {
                Assert.Equal(page.m_text, cache[page.m_title].m_text);
                // Timestamps must match as well: the cache keeps each page's revision time, not
                // the time the file was written.
                Assert.Equal(page.m_modificationTimestamp, cache[page.m_title].m_modificationTimestamp);
            }
            // The screenshot is compared byte for byte with the file in the wiki's image folder,
            // five levels above the test binaries.
            Assert.Equal(File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../wiki/images/MapWalker.png")),
                File.ReadAllBytes(dir + "MapWalker.png"));
        }

        [Fact]
        public void ASecondSyncKeepsTheScreenshotUnlessTheCacheIsCleaned()
        {
            string dir = NewCacheDir();
            string screenshot = dir + "MapWalker.png";
            SoftwareDataProvider.SyncCache(Env("WIKI_URL"), "", "", dir, false, m_logger);
            // The file is overwritten and then given back the upload time as its write time, so
            // only its content shows whether the next sync downloaded it again.
            DateTime uploaded = File.GetLastWriteTimeUtc(screenshot);
            File.WriteAllText(screenshot, "cached copy");
            File.SetLastWriteTimeUtc(screenshot, uploaded);
            // An unrelated file shows whether a sync deletes anything it did not write.
            File.WriteAllText(dir + "other.txt", "");

            // A plain sync keeps both the cached screenshot and the unrelated file.
            SoftwareDataProvider.SyncCache(Env("WIKI_URL"), "", "", dir, false, m_logger);
            Assert.Equal("cached copy", File.ReadAllText(screenshot));
            Assert.True(File.Exists(dir + "other.txt"));

            // A clean sync empties the folder first, so the screenshot is downloaded again and the
            // four .wiki page files are written again.
            SoftwareDataProvider.SyncCache(Env("WIKI_URL"), "", "", dir, true, m_logger);
            Assert.NotEqual("cached copy", File.ReadAllText(screenshot));
            Assert.False(File.Exists(dir + "other.txt"));
            Assert.Equal(4, Directory.GetFiles(dir, "*.wiki").Length);
        }

        [Fact]
        public void SyncAppLogsInAndWritesThatApplicationsPage()
        {
            string dir = NewCacheDir();
            // Only m_wiki is set; the result shows that this is enough for SyncApp to fetch that
            // one page.
            ApplicationData app = new ApplicationData { m_wiki = "User:Demo/Quick Router" };
            SoftwareDataProvider.SyncApp(Env("WIKI_URL"), Env("WIKI_USER"), Env("WIKI_PASSWORD"), dir, m_logger, app);

            // Exactly one file, named through DecorateFileName, and no screenshot for this page.
            Assert.Equal(new[] { dir + SoftwareDataProvider.DecorateFileName(app.m_wiki) + ".wiki" }, Directory.GetFiles(dir));
            // Its first line is the page title, the layout CacheIterator reads back.
            Assert.Equal(app.m_wiki, File.ReadLines(Directory.GetFiles(dir)[0]).First());
        }

        [Fact]
        public void AWikiThatCannotBeReadIsLoggedAndNothingIsWritten()
        {
            string dir = NewCacheDir();
            // Nothing listens on port 1 of localhost, so listing the pages fails.
            SoftwareDataProvider.SyncCache("http://localhost:1", "", "", dir, false, m_logger);
            // The right user with a wrong password fails at login.
            SoftwareDataProvider.SyncApp(Env("WIKI_URL"), Env("WIKI_USER"), "wrong password", dir, m_logger, new ApplicationData { m_wiki = "TrackBook" });

            // Both failures are logged rather than thrown out of the provider, and neither leaves
            // a file behind.
            Assert.Empty(Directory.GetFiles(dir));
            // Each call logs the same page-list error, giving exactly two such lines, and the
            // login failure's text appears as well.
            Assert.Equal(2, m_log.ToString().Split('\n').Count(l => l.StartsWith("ERROR - Cannot download list of Web pages.")));
            Assert.Contains("Login failed", m_log.ToString());
        }
    }
}
