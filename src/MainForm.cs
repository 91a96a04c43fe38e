/*
 * Shows the software catalogue from a local cache folder as a checked list beside a property grid,
 * and runs the menu commands against it. Commands that change what is shown end by reading the
 * cache or the wiki through SoftwareDataProvider.Load. The result goes to ShowApplications, which
 * refills the shared m_applicationList and the list box from it. Wiki and file work runs inside
 * RunJob, which turns any exception into a message box. The Open methods are public and static, so
 * they need no MainForm instance; they build an address from an application's fields and hand it
 * to the desktop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace OsmSoftwareCatalog
{
	/// <summary>
	/// The main window: the catalogue read from the local cache, a property grid for the selected
	/// application, and the menu items that synchronize the cache with the wiki, export it and
	/// compare the checked applications.
	/// </summary>
	public class MainForm : Form
	{
		/// <summary>
		/// Settings from App.config (OsmSoftwareCatalog.exe.config), which an optional
		/// OsmSoftwareCatalog.local.config beside the program overrides.
		/// </summary>
		private static readonly string s_wikiUrl = Setting("WikiUrl", "https://wiki.openstreetmap.org");
		/// <summary>
		/// Setting turns a missing or an empty config entry into the default, so an empty entry and
		/// these empty defaults mean the same thing.
		/// </summary>
		private static readonly string s_wikiUser = Setting("WikiUser", "");
		private static readonly string s_wikiPassword = Setting("WikiPassword", "");
		/// <summary>
		/// Handed to Transform as the wanted language; the catalogue tests show that "de" prefers a
		/// De: page over the English page.
		/// </summary>
		private static readonly string s_language = Setting("Language", "en");

		private IContainer components = null;
		private MenuStrip m_menuStrip;
		private ToolStripMenuItem m_synchronizeToolStripMenuItem;
		private ToolStripMenuItem m_cleanSynchronizeToolStripMenuItem;
		private ToolStripMenuItem m_updateAppToolStripMenuItem;
		private ToolStripMenuItem m_loadFromWikiToolStripMenuItem;
		private ToolStripMenuItem m_exportCsvToolStripMenuItem;
		private ToolStripMenuItem m_compareToolStripMenuItem;
		private SplitContainer m_splitContainer;
		private CheckedListBox m_appList;
		private PropertyGrid m_propertyGrid;

		/// <summary>
		/// ShowApplications refills this list. The list box holds the same ApplicationData objects,
		/// so the Checked flags set by ItemCheck are the ones the Compare handler reads here.
		/// </summary>
		private readonly List<ApplicationData> m_applicationList = new List<ApplicationData>();
		/// <summary>
		/// SyncPage builds file names as cacheDir + name, so the folder ends with a separator.
		/// </summary>
		private readonly string m_cacheDir;
		/// <summary>
		/// Opened in the constructor and closed in Dispose; every log line of the form's jobs goes
		/// through this writer.
		/// </summary>
		private readonly StreamWriter m_logWriter;
		private readonly SoftwareDataProvider.TextWriterLogger m_logger;

		/// <summary>
		/// CacheFolder defaults to "cache", which resolves to a folder beside the program.
		/// </summary>
		public MainForm()
			: this(Setting("CacheFolder", "cache"))
		{
		}

		/// <summary>
		/// Opens the log, creates the cache folder if it is missing and shows the catalogue read
		/// from it. Relative paths are taken from the program's folder.
		/// </summary>
		internal MainForm(string cacheFolder)
		{
			InitializeComponent();
			// Example: with base "/opt/app/", both "cache" and "cache/" give "/opt/app/cache/",
			// because any trailing separator is trimmed before exactly one is added. An absolute
			// cacheFolder, as the tests pass, replaces the base in Path.Combine.
			m_cacheDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, cacheFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			// The true argument opens the log for appending, so lines from earlier runs are kept.
			m_logWriter = new StreamWriter(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Setting("LogFile", "OsmSoftwareCatalog.log")), true);
			m_logger = new SoftwareDataProvider.TextWriterLogger(m_logWriter);
			Directory.CreateDirectory(m_cacheDir);
			// This runs outside RunJob, so an error while reading the cache leaves the constructor
			// as an exception rather than a message box.
			LoadFromCache();
		}

		private static string Setting(string name, string defaultValue)
		{
			string value = ConfigurationManager.AppSettings[name];
			return String.IsNullOrEmpty(value) ? defaultValue : value;
		}

		private void LoadFromCache()
		{
			// A new CacheIterator is built on each call, so the folder is read again from the
			// start.
			ShowApplications(SoftwareDataProvider.Load(new SoftwareDataProvider.CacheIterator(m_cacheDir), m_logger));
		}

		/// <summary>
		/// Replaces the listed applications with those of dataset in the configured language.
		/// </summary>
		private void ShowApplications(SoftwareDataProvider.DataSet dataset)
		{
			SoftwareDataProvider.Transform(dataset, m_applicationList, s_language, m_logger);
			// The grid is cleared before the list, so it never keeps showing an object that is no
			// longer listed.
			m_propertyGrid.SelectedObject = null;
			m_appList.Items.Clear();
			m_appList.Items.AddRange(m_applicationList.ToArray());
		}

		/// <summary>
		/// Runs one menu job; an error is shown in a message box and the window stays.
		/// </summary>
		private void RunJob(Action job)
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				job();
			}
			catch (Exception ex)
			{
				// Only the exception's message is shown. Nothing the job did before it failed is
				// undone here.
				MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Restored in finally, so the wait cursor also goes away after an exception.
				Cursor = Cursors.Default;
			}
		}

		private void m_appList_SelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedItem is null when nothing is selected, which empties the grid.
			m_propertyGrid.SelectedObject = m_appList.SelectedItem;
		}

		/// <summary>
		/// ItemCheck fires before the box records the new state. For that reason e.NewValue, not
		/// the box's CheckedItems, is copied into the Checked flag that the Compare handler reads.
		/// </summary>
		private void m_appList_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			((ApplicationData)m_appList.Items[e.Index]).Checked = e.NewValue == CheckState.Checked;
		}

		private void Synchronize(bool cleanCache)
		{
			// The reload is inside the job, so a failed sync skips it and the list keeps what it
			// showed.
			RunJob(() =>
			{
				SoftwareDataProvider.SyncCache(s_wikiUrl, s_wikiUser, s_wikiPassword, m_cacheDir, cleanCache, m_logger);
				LoadFromCache();
			});
		}

		private void m_synchronizeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Synchronize(false);
		}

		private void m_cleanSynchronizeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Synchronize(true);
		}

		private void m_updateAppToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The as cast gives null both when nothing is selected and when the item is not an
			// ApplicationData.
			ApplicationData app = m_appList.SelectedItem as ApplicationData;
			if (app == null)
			{
				MessageBox.Show(this, "No application is selected.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// After SyncApp the whole list is rebuilt from the cache, which clears the selection
			// and the grid.
			RunJob(() =>
			{
				SoftwareDataProvider.SyncApp(s_wikiUrl, s_wikiUser, s_wikiPassword, m_cacheDir, m_logger, app);
				LoadFromCache();
			});
		}

		/// <summary>
		/// Reads the pages straight from the wiki; the cache is not touched.
		/// </summary>
		private void m_loadFromWikiToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The list then shows the wiki's pages while the cache keeps its own, so a later sync
			// or page update shows the cache's version again.
			RunJob(() => ShowApplications(SoftwareDataProvider.Load(
				new SoftwareDataProvider.WikiIterator(s_wikiUrl, s_wikiUser, s_wikiPassword), m_logger)));
		}

		private void m_exportCsvToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
				// Cancelling returns before any file is written.
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				// The export reads the cache folder, not m_applicationList, so neither checks nor
				// a list loaded from the wiki change its content. The job runs inside the using
				// block, while dialog.FileName is still readable.
				RunJob(() => SoftwareDataProvider.CreateCsvFile(
					new SoftwareDataProvider.CacheIterator(m_cacheDir), dialog.FileName, m_logger));
			}
		}

		private void m_compareToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The checked applications are taken in the list's order, and that order becomes the
			// column order of the comparison.
			ApplicationData[] apps = m_applicationList.FindAll(app => app.Checked).ToArray();
			// Fewer than two, including none, shows a hint instead of the dialog.
			if (apps.Length < 2)
			{
				MessageBox.Show(this, "Check at least two applications to compare.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			using (CompareAppsForm form = new CompareAppsForm(apps))
			{
				form.ShowDialog(this);
			}
		}

		/// <summary>
		/// Opens address in the desktop's browser; when that fails, a message box names the address
		/// and the error.
		/// </summary>
		private static void OpenAddress(IWin32Window owner, string address)
		{
			try
			{
				// The shell opens the address with the desktop's handler. A failure is shown to
				// the user, not rethrown.
				Process.Start(address);
			}
			catch (Exception ex)
			{
				MessageBox.Show(owner, string.Format("Cannot open '{0}'. {1}", address, ex.Message), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		public static void OpenWiki(IWin32Window owner, ApplicationData app)
		{
			// Spaces become underscores, as in wiki page addresses: "User:Demo/Quick Router" gives
			// WikiUrl + "/wiki/User:Demo/Quick_Router".
			OpenAddress(owner, s_wikiUrl + "/wiki/" + app.m_wiki.Replace(' ', '_'));
		}

		public static void OpenHomeWebpage(IWin32Window owner, ApplicationData app)
		{
			OpenAddress(owner, app.WebSite);
		}

		public static void OpenGooglePlay(IWin32Window owner, ApplicationData app)
		{
			// The store identifier is appended as given, without escaping, as in the two methods
			// below.
			OpenAddress(owner, "https://play.google.com/store/apps/details?id=" + app.GooglePlayID);
		}

		public static void OpenAppStore(IWin32Window owner, ApplicationData app)
		{
			OpenAddress(owner, "https://itunes.apple.com/app/id" + app.AppStoreID);
		}

		public static void OpenFirefoxMarketPlace(IWin32Window owner, ApplicationData app)
		{
			OpenAddress(owner, "https://marketplace.firefox.com/app/" + app.FirefoxMarketplaceID);
		}

		/// <summary>
		/// Disposes the designer-created components and closes the log with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
				// Disposing the writer flushes log lines that are still buffered.
				if (m_logWriter != null)
					m_logWriter.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the menu and the split view and wires the menu Click events and the list's
		/// ItemCheck and SelectedIndexChanged events to the handlers above. The control names set
		/// here are the ones the tests look up with Controls.Find.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_menuStrip = new System.Windows.Forms.MenuStrip();
			this.m_synchronizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_cleanSynchronizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_updateAppToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_loadFromWikiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_exportCsvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_compareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_splitContainer = new System.Windows.Forms.SplitContainer();
			this.m_appList = new System.Windows.Forms.CheckedListBox();
			this.m_propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.m_menuStrip.SuspendLayout();
			this.m_splitContainer.Panel1.SuspendLayout();
			this.m_splitContainer.Panel2.SuspendLayout();
			this.m_splitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_menuStrip
			// 
			this.m_menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_synchronizeToolStripMenuItem,
            this.m_cleanSynchronizeToolStripMenuItem,
            this.m_updateAppToolStripMenuItem,
            this.m_loadFromWikiToolStripMenuItem,
            this.m_exportCsvToolStripMenuItem,
            this.m_compareToolStripMenuItem});
			this.m_menuStrip.Location = new System.Drawing.Point(0, 0);
			this.m_menuStrip.Name = "m_menuStrip";
			this.m_menuStrip.Size = new System.Drawing.Size(784, 24);
			this.m_menuStrip.TabIndex = 0;
			// 
			// m_synchronizeToolStripMenuItem
			// 
			this.m_synchronizeToolStripMenuItem.Name = "m_synchronizeToolStripMenuItem";
			this.m_synchronizeToolStripMenuItem.Text = "Synchronize";
			this.m_synchronizeToolStripMenuItem.Click += new System.EventHandler(this.m_synchronizeToolStripMenuItem_Click);
			// 
			// m_cleanSynchronizeToolStripMenuItem
			// 
			this.m_cleanSynchronizeToolStripMenuItem.Name = "m_cleanSynchronizeToolStripMenuItem";
			this.m_cleanSynchronizeToolStripMenuItem.Text = "Clean cache and synchronize";
			this.m_cleanSynchronizeToolStripMenuItem.Click += new System.EventHandler(this.m_cleanSynchronizeToolStripMenuItem_Click);
			// 
			// m_updateAppToolStripMenuItem
			// 
			this.m_updateAppToolStripMenuItem.Name = "m_updateAppToolStripMenuItem";
			this.m_updateAppToolStripMenuItem.Text = "Update selected application";
			this.m_updateAppToolStripMenuItem.Click += new System.EventHandler(this.m_updateAppToolStripMenuItem_Click);
			// 
			// m_loadFromWikiToolStripMenuItem
			// 
			this.m_loadFromWikiToolStripMenuItem.Name = "m_loadFromWikiToolStripMenuItem";
			this.m_loadFromWikiToolStripMenuItem.Text = "Load from wiki";
			this.m_loadFromWikiToolStripMenuItem.Click += new System.EventHandler(this.m_loadFromWikiToolStripMenuItem_Click);
			// 
			// m_exportCsvToolStripMenuItem
			// 
			this.m_exportCsvToolStripMenuItem.Name = "m_exportCsvToolStripMenuItem";
			this.m_exportCsvToolStripMenuItem.Text = "Export CSV...";
			this.m_exportCsvToolStripMenuItem.Click += new System.EventHandler(this.m_exportCsvToolStripMenuItem_Click);
			// 
			// m_compareToolStripMenuItem
			// 
			this.m_compareToolStripMenuItem.Name = "m_compareToolStripMenuItem";
			this.m_compareToolStripMenuItem.Text = "Compare";
			this.m_compareToolStripMenuItem.Click += new System.EventHandler(this.m_compareToolStripMenuItem_Click);
			// 
			// m_splitContainer
			// 
			this.m_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_splitContainer.Location = new System.Drawing.Point(0, 24);
			this.m_splitContainer.Name = "m_splitContainer";
			this.m_splitContainer.Panel1.Controls.Add(this.m_appList);
			this.m_splitContainer.Panel2.Controls.Add(this.m_propertyGrid);
			this.m_splitContainer.Size = new System.Drawing.Size(784, 537);
			this.m_splitContainer.SplitterDistance = 260;
			this.m_splitContainer.TabIndex = 1;
			// 
			// m_appList
			// 
			this.m_appList.CheckOnClick = true;
			this.m_appList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_appList.IntegralHeight = false;
			this.m_appList.Name = "m_appList";
			this.m_appList.TabIndex = 0;
			this.m_appList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.m_appList_ItemCheck);
			this.m_appList.SelectedIndexChanged += new System.EventHandler(this.m_appList_SelectedIndexChanged);
			// 
			// m_propertyGrid
			// 
			this.m_propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_propertyGrid.Name = "m_propertyGrid";
			this.m_propertyGrid.TabIndex = 0;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(784, 561);
			this.Controls.Add(this.m_splitContainer);
			this.Controls.Add(this.m_menuStrip);
			this.MainMenuStrip = this.m_menuStrip;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "OSM Software Catalog";
			this.m_menuStrip.ResumeLayout(false);
			this.m_menuStrip.PerformLayout();
			this.m_splitContainer.Panel1.ResumeLayout(false);
			this.m_splitContainer.Panel2.ResumeLayout(false);
			this.m_splitContainer.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
