/*
 * Drives MainForm and CompareAppsForm through their controls, looked up by name, over a three-page
 * cache written by TestCache. Items are checked through SetItemChecked so that the form's
 * ItemCheck handler sets the Checked flags the comparison reads. Each comparison form is built
 * from those checked applications, as the Compare handler builds it. The CSV test calls
 * CreateCsvFile directly on the same kind of cache.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace OsmSoftwareCatalog.Tests
{
    /// <summary>
    /// Runs under Xvfb (tests/run.sh sets DISPLAY). A modal dialog can't be answered here, so the
    /// work behind Compare and Export CSV is run as their handlers run it.
    /// </summary>
    public class MainFormTests
    {
        /// <summary>
        /// Searches all nested controls. Single fails the test when the name is missing or appears
        /// twice.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static string SampleCache()
        {
            // Quick Router's profiles use a comma rather than a semicolon. The Bike profile row is
            // compared with m_isBikeSupported, whatever that parse gives.
            return TestCache.Write(
                "MapWalker", "{{Software|name=MapWalker|profiles=car|web=https://mapwalker.example.org}}",
                "TrackBook", "{{Software|name=TrackBook|genre=logger}}",
                "Quick Router", "{{Software|name=Quick Router|profiles=car,bike}}");
        }

        /// <summary>
        /// Called with no indexes, it only reads back the checked items, in list order. Tests index
        /// into this array rather than assuming names, because the list order is not asserted.
        /// </summary>
        private static ApplicationData[] CheckAll(MainForm form, params int[] indexes)
        {
            CheckedListBox list = Find<CheckedListBox>(form, "m_appList");
            foreach (int i in indexes)
                list.SetItemChecked(i, true);
            return list.Items.Cast<ApplicationData>().Where(a => a.Checked).ToArray();
        }

        /// <summary>
        /// Finds the row by its label text and returns the cells after the label, one per compared
        /// application.
        /// </summary>
        private static string[] Cells(ListView view, string row)
        {
            return view.Items.Cast<ListViewItem>().Single(li => li.Text == row)
                .SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text).ToArray();
        }

        [Fact]
        public void ListsTheCachedApplicationsAndShowsTheSelectedOne()
        {
            // The folder is absolute, so it replaces the program folder in the constructor's
            // Path.Combine.
            using (MainForm form = new MainForm(SampleCache()))
            {
                form.Show();
                CheckedListBox list = Find<CheckedListBox>(form, "m_appList");
                Assert.Equal(new[] { "MapWalker", "Quick Router", "TrackBook" }, list.Items.Cast<ApplicationData>().Select(a => a.Name).OrderBy(n => n));
                list.SelectedIndex = 1;
                // Assert.Same shows that SelectedIndexChanged put the listed object itself into
                // the grid.
                Assert.Same(list.Items[1], Find<PropertyGrid>(form, "m_propertyGrid").SelectedObject);
            }
        }

        [Fact]
        public void ComparesTheCheckedApplicationsSideBySide()
        {
            using (MainForm form = new MainForm(SampleCache()))
            using (CompareAppsForm compare = new CompareAppsForm(CheckAll(form, 0, 2)))
            {
                ApplicationData[] apps = CheckAll(form);
                ListView view = Find<ListView>(compare, "m_compareList");
                compare.Show();
                // The first column holds the row labels, hence its empty header.
                Assert.Equal(new[] { "", apps[0].Name, apps[1].Name }, view.Columns.Cast<ColumnHeader>().Select(c => c.Text));
                // The profile row shows Yes or No in every column.
                Assert.Equal(apps.Select(a => a.m_routingProfiles.m_isBikeSupported ? "Yes" : "No"), Cells(view, "Bike profile"));
                // The Logger row shows Yes for TrackBook, which has genre=logger, and an empty
                // cell otherwise, unlike the Yes/No profile row.
                Assert.Equal(apps.Select(a => a.Name == "TrackBook" ? "Yes" : ""), Cells(view, "Logger"));
            }
        }

        [Fact]
        public void RemoveDropsThatApplicationsColumnFromEveryRow()
        {
            using (MainForm form = new MainForm(SampleCache()))
            using (CompareAppsForm compare = new CompareAppsForm(CheckAll(form, 0, 1, 2)))
            {
                ApplicationData[] apps = CheckAll(form);
                ListView view = Find<ListView>(compare, "m_compareList");
                // Tag is read as the column to remove. Counting the label column as 0, column 2
                // belongs to apps[1].
                view.ContextMenuStrip.Tag = 2;
                view.ContextMenuStrip.Items["m_removeToolStripMenuItem"].PerformClick();

                Assert.Equal(new[] { "", apps[0].Name, apps[2].Name }, view.Columns.Cast<ColumnHeader>().Select(c => c.Text));
                // Every row loses a cell too: a label plus two applications.
                Assert.All(view.Items.Cast<ListViewItem>(), li => Assert.Equal(3, li.SubItems.Count));
                Assert.Equal(new[] { apps[0].Author, apps[2].Author }, Cells(view, "Author"));
            }
        }

        [Fact]
        public void ExportCsvWritesAHeaderOfAllKeysAndALinePerPage()
        {
            string dir = SampleCache();
            string csv = Path.Combine(dir, "catalogue.csv");
            // CreateCsvFile reads the cache folder directly; the form's handler only adds the file
            // dialog around this call.
            SoftwareDataProvider.CreateCsvFile(new SoftwareDataProvider.CacheIterator(dir), csv, new SoftwareDataProvider.TextWriterLogger(new StringWriter()));

            string[] lines = File.ReadAllLines(csv);
            string[] header = lines[0].Split(';');
            // The header is the union of the template keys of all three pages plus PageTitle and
            // PageTimestamp, in an order the test does not fix.
            Assert.Equal(new[] { "PageTimestamp", "PageTitle", "genre", "name", "profiles", "web" }, header.OrderBy(k => k, System.StringComparer.Ordinal));
            // One header line and one line per page.
            Assert.Equal(4, lines.Length);
            string walker = lines.Single(l => l.Contains("\"MapWalker\""));
            // Values are written in double quotes.
            Assert.Equal("\"https://mapwalker.example.org\"", walker.Split(';')[System.Array.IndexOf(header, "web")]);
            // Every line has as many fields as the header, so a page that lacks a key still has a
            // field in that key's place.
            Assert.All(lines, l => Assert.Equal(header.Length, l.Split(';').Length));
        }
    }
}
