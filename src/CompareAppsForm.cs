/*
 * Shows a side-by-side feature table for a set of applications, with one row per feature grouped
 * by section and one column per application after a fixed parameter-name column. The constructor
 * builds every group and row. It then adds one column per ApplicationData and, in the same pass,
 * appends one cell to every row, so a cell's index within a row always equals its column's index.
 * Static helpers turn nullable flags, prices and dates into colored cells, and owner-draw handlers
 * paint each cell with its own background. A context menu finds the app column under the cursor
 * and stores its index in the menu's Tag, where the menu actions read it back to remove the column
 * or open pages for the ApplicationData kept in that column's Tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Windows.Forms;

namespace OsmSoftwareCatalog
{
	/// <summary>
	/// A ListView that paints through a back buffer, so the owner-drawn compare list does not
	/// flicker.
	/// </summary>
	public class ListViewDoubleBuffered : ListView
	{
		/// <summary>
		/// DoubleBuffered is a protected property of Control, so it can only be switched on from a
		/// subclass like this one.
		/// </summary>
		public ListViewDoubleBuffered()
		{
			DoubleBuffered = true;
		}
	}

	/// <summary>
	/// Window that builds the comparison table once, in its constructor, from the apps it is given;
	/// after that, the only change to the table is removing a column through the context menu.
	/// </summary>
	public class CompareAppsForm : Form
	{
		/// <summary>
		/// Holds the context menu strip created in InitializeComponent so that Dispose can release
		/// it with the form.
		/// </summary>
		private IContainer components = null;
		/// <summary>
		/// Owner-drawn table: column 0 holds parameter names, and column n (n &gt;= 1) holds the
		/// application stored in that column's Tag.
		/// </summary>
		private ListViewDoubleBuffered m_compareList;
		/// <summary>
		/// Column 0, created by the designer code with no header text; it shows the row labels and
		/// is never treated as an app column.
		/// </summary>
		private ColumnHeader m_parameterColumn;
		/// <summary>
		/// Besides holding the menu, its Tag carries the index of the app column chosen when the
		/// menu opened, and every click handler reads that index.
		/// </summary>
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem m_removeToolStripMenuItem;
		private ToolStripMenuItem openWikiToolStripMenuItem;
		/// <summary>
		/// Disabled entry used as a title; the Opening handler replaces its text with the selected
		/// app's name.
		/// </summary>
		private ToolStripMenuItem m_appToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem openGooglePlayStoreToolStripMenuItem;
		private ToolStripMenuItem openAppStoreToolStripMenuItem;
		private ToolStripMenuItem openFirefoxMarketPlaceToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem openHomeWebpageToolStripMenuItem;

		/// <summary>
		/// Maps a three-state flag to a cell: true gives "Yes" on light green, false gives "No" on
		/// light orange, and null leaves the cell empty with default colors, so "unknown" is shown
		/// differently from "No".
		/// </summary>
		static ListViewItem.ListViewSubItem CreateSubItem(bool? value)
		{
			ListViewItem.ListViewSubItem si = new ListViewItem.ListViewSubItem();
			if (value.HasValue)
			{
				if (value.Value)
				{
					si.Text = "Yes";
					si.BackColor = Color.FromArgb(0xC0, 0xFF, 0xC0);
				}
				else
				{
					si.Text = "No";
					si.BackColor = Color.FromArgb(0xFF, 0xE0, 0xC0);
				}
			}
			return si;
		}

		/// <summary>
		/// The comparison is exact and case-sensitive: null, "" or "free" get a light green
		/// background, while "Free" or any other text such as a price gets light orange.
		/// </summary>
		static ListViewItem.ListViewSubItem CreatePriceSubitem(string value)
		{
			ListViewItem.ListViewSubItem si = new ListViewItem.ListViewSubItem();
			si.Text = value;
			if (String.IsNullOrEmpty(value) || "free" == value)
			{
				si.BackColor = Color.FromArgb(0xC0, 0xFF, 0xC0);
			}
			else
			{
				si.BackColor = Color.FromArgb(0xFF, 0xE0, 0xC0);
			}
			return si;
		}

		/// <summary>
		/// Colors the date cell by age rather than by the text, which is shown unchanged. For
		/// example, a date 30 days before now gives 30 &lt; 180 and a green cell, while 200 days
		/// gives orange. A date in the future gives a negative span and is also green.
		/// </summary>
		static ListViewItem.ListViewSubItem CreateDateSubitem(string value, DateTime dt)
		{
			ListViewItem.ListViewSubItem si = new ListViewItem.ListViewSubItem();
			si.Text = value;
			if ((DateTime.UtcNow - dt).TotalDays < 180)
			{
				si.BackColor = Color.FromArgb(0xC0, 0xFF, 0xC0);
			}
			else
			{
				si.BackColor = Color.FromArgb(0xFF, 0xE0, 0xC0);
			}
			return si;
		}

		/// <summary>
		/// The column per app is added in the same loop iteration as that app's cell in every row.
		/// Any new row must get exactly one SubItems.Add per app inside that loop, or its cells
		/// will sit under the wrong columns and the remove handler will delete the wrong cell.
		/// </summary>
		public CompareAppsForm(ApplicationData[] apps)
		{
			// Must run first, since it creates m_compareList and column 0, which everything below
			// uses.
			InitializeComponent();
			SuspendLayout();

			// Batches all group, item and column changes so the list is not redrawn after each
			// one; it is paired with EndUpdate at the end of the constructor.
			m_compareList.BeginUpdate();
			ListViewGroup grpGeneral = new ListViewGroup("General");
			ListViewGroup grpPlatforms = new ListViewGroup("Supported platforms");
			ListViewGroup grpGenre = new ListViewGroup("Genre");
			ListViewGroup grpRouting = new ListViewGroup("Routing");
			ListViewGroup grpNavigation = new ListViewGroup("Navigation");
			ListViewGroup grpMap = new ListViewGroup("Map");
			ListViewGroup grpPoi = new ListViewGroup("POI Information");
			ListViewGroup grpAccess = new ListViewGroup("Accessibility");
			ListViewGroup grpEditor = new ListViewGroup("Editor");
			ListViewGroup grpTracking = new ListViewGroup("Track logging");

			// Each item is bound to its group when it is created, so the display groups rows by
			// section no matter where the item sits in the items array below.
			ListViewItem li_Auth = new ListViewItem("Author", grpGeneral);
			ListViewItem li_Date = new ListViewItem("Date", grpGeneral);
			ListViewItem li_Ver = new ListViewItem("Version", grpGeneral);
			ListViewItem li_Price = new ListViewItem("Price", grpGeneral);
			ListViewItem li_Lic = new ListViewItem("License", grpGeneral);

			ListViewItem li_Android = new ListViewItem("Android", grpPlatforms);
			ListViewItem li_IPhone = new ListViewItem("iPhone", grpPlatforms);
			ListViewItem li_WMob = new ListViewItem("Windows Mobile", grpPlatforms);
			ListViewItem li_Win = new ListViewItem("Windows", grpPlatforms);
			ListViewItem li_IOS = new ListViewItem("iOS", grpPlatforms);
			ListViewItem li_Linux = new ListViewItem("Linux", grpPlatforms);
			ListViewItem li_Mac = new ListViewItem("Mac OS", grpPlatforms);
			ListViewItem li_Java = new ListViewItem("Java (SE)", grpPlatforms);
			ListViewItem li_JavaME = new ListViewItem("Java2 ME", grpPlatforms);
			ListViewItem li_WinCe = new ListViewItem("Windows CE", grpPlatforms);
			ListViewItem li_WinPhone = new ListViewItem("Windows Phone", grpPlatforms);
			ListViewItem li_Palm = new ListViewItem("Palm OS", grpPlatforms);
			ListViewItem li_Symbian = new ListViewItem("Symbian", grpPlatforms);
			ListViewItem li_Maemo = new ListViewItem("Maemo", grpPlatforms);
			ListViewItem li_Bada = new ListViewItem("Bada", grpPlatforms);
			ListViewItem li_OpenMoko = new ListViewItem("Open Moko", grpPlatforms);
			ListViewItem li_Blackberry = new ListViewItem("Blackberry", grpPlatforms);
			ListViewItem li_WebOS = new ListViewItem("Web OS", grpPlatforms);
			ListViewItem li_IPad = new ListViewItem("iPad", grpPlatforms);
			ListViewItem li_IPod = new ListViewItem("iPod", grpPlatforms);
			ListViewItem li_WebApp = new ListViewItem("Web Application", grpPlatforms);

			ListViewItem li_Navigator = new ListViewItem("Navigator", grpGenre);
			ListViewItem li_Map = new ListViewItem("Map Display", grpGenre);
			ListViewItem li_Logger = new ListViewItem("Logger", grpGenre);
			ListViewItem li_Router = new ListViewItem("Router", grpGenre);
			ListViewItem li_Editor = new ListViewItem("Editor", grpGenre);
			ListViewItem li_Renderer = new ListViewItem("Renderer", grpGenre);
			ListViewItem li_Converter = new ListViewItem("Converter", grpGenre);
			ListViewItem li_Analyzer = new ListViewItem("Analyzer", grpGenre);
			ListViewItem li_Game = new ListViewItem("Game", grpGenre);
			ListViewItem li_Library = new ListViewItem("Library", grpGenre);

			ListViewItem li_Route = new ListViewItem("Supported", grpRouting);
			ListViewItem li_Auto = new ListViewItem("Car profile", grpRouting);
			ListViewItem li_Bicycle = new ListViewItem("Bike profile", grpRouting);
			ListViewItem li_Feet = new ListViewItem("Foot profile", grpRouting);
			ListViewItem li_Wheelchair = new ListViewItem("Wheelchair profile", grpRouting);
			ListViewItem li_Lorry = new ListViewItem("Lorry profile", grpRouting);
			ListViewItem li_CreateViaWaypoint = new ListViewItem("Create route via Waypoints", grpRouting);
			ListViewItem li_RoutingProvider = new ListViewItem("Routing providers", grpRouting);
			ListViewItem li_RouteOffline = new ListViewItem("Calculate route Offline", grpRouting);
			ListViewItem li_TurnRestrictions = new ListViewItem("Turn restrictions", grpRouting);
			ListViewItem li_Avoid = new ListViewItem("Avoid Traffic", grpRouting);
			ListViewItem li_TrafficProvider = new ListViewItem("Traffic Provider", grpRouting);

			ListViewItem li_Nav = new ListViewItem("Supported", grpNavigation);
			ListViewItem li_Lanes = new ListViewItem("Lane guidance", grpNavigation);
			ListViewItem li_Dest = new ListViewItem("Navigate to Point", grpNavigation);
			ListViewItem li_Find = new ListViewItem("Find location", grpNavigation);
			ListViewItem li_FindNearby = new ListViewItem("Find nearby POI", grpNavigation);
			ListViewItem li_Voice = new ListViewItem("Voice guidance", grpNavigation);
			ListViewItem li_Keep = new ListViewItem("Keep on road", grpNavigation);
			ListViewItem li_NoGps = new ListViewItem("Without GPS", grpNavigation);
			ListViewItem li_Predef = new ListViewItem("Predefined route", grpNavigation);

			ListViewItem li_3d = new ListViewItem("3D", grpMap);
			ListViewItem li_Rotate = new ListViewItem("Rotate map", grpMap);
			ListViewItem li_Vector = new ListViewItem("Vector map", grpMap);
			ListViewItem li_Raster = new ListViewItem("Raster map", grpMap);
			ListViewItem li_MapOnline = new ListViewItem("Online data", grpMap);
			ListViewItem li_MapOffline = new ListViewItem("Offline data", grpMap);
			ListViewItem li_MapCached = new ListViewItem("Cached data", grpMap);

			ListViewItem li_Hours = new ListViewItem("Operating hours", grpPoi);
			ListViewItem li_Phone = new ListViewItem("Phone number", grpPoi);
			ListViewItem li_Web = new ListViewItem("Website", grpPoi);

			ListViewItem li_Blind = new ListViewItem("Blind", grpAccess);
			ListViewItem li_WChair = new ListViewItem("Wheelchair", grpAccess);
			ListViewItem li_Text = new ListViewItem("Text Only UI", grpAccess);
			ListViewItem li_Braille = new ListViewItem("Braille UI", grpAccess);
			ListViewItem li_Explorer = new ListViewItem("Explorer mode", grpAccess);
			ListViewItem li_Public = new ListViewItem("Public transport mode", grpAccess);
			ListViewItem li_Danger = new ListViewItem("Danger warnings", grpAccess);
			ListViewItem li_Readers = new ListViewItem("Screen readers", grpAccess);

			ListViewItem li_Add = new ListViewItem("Add POI", grpEditor);
			ListViewItem li_Way = new ListViewItem("Add Way", grpEditor);
			ListViewItem li_OfflSrc = new ListViewItem("Edit source Offline", grpEditor);
			ListViewItem li_CachSrc = new ListViewItem("Edit source Cache", grpEditor);
			ListViewItem li_OnlSrc = new ListViewItem("Edit source Online", grpEditor);
			ListViewItem li_Poi = new ListViewItem("Edit POI", grpEditor);
			ListViewItem li_Tag = new ListViewItem("Edit Tags", grpEditor);
			ListViewItem li_Geom = new ListViewItem("Edit Geometry", grpEditor);
			ListViewItem li_Relations = new ListViewItem("Edit Relations", grpEditor);
			ListViewItem li_Notes = new ListViewItem("View Notes", grpEditor);
			ListViewItem li_EditNotes = new ListViewItem("Edit Notes", grpEditor);
			ListViewItem li_Offset = new ListViewItem("Imagery offset DB support", grpEditor);
			ListViewItem li_Upload = new ListViewItem("Upload to OSM", grpEditor);

			ListViewItem li_Track = new ListViewItem("Supported", grpTracking);
			ListViewItem li_Interval = new ListViewItem("Custom Interval", grpTracking);
			ListViewItem li_Fast = new ListViewItem("Fast waypoint add", grpTracking);
			ListViewItem li_Geotag = new ListViewItem("Geotagging", grpTracking);
			ListViewItem li_Send = new ListViewItem("Share position", grpTracking);
			ListViewItem li_ShowAlt = new ListViewItem("Show Altitude diagram", grpTracking);
			ListViewItem li_ShowDop = new ListViewItem("Show DOP", grpTracking);
			ListViewItem li_ShowPath = new ListViewItem("Show existent track", grpTracking);
			ListViewItem li_ShowNmea = new ListViewItem("Show NMEA Live!", grpTracking);
			ListViewItem li_ShowSat = new ListViewItem("Show satellites", grpTracking);
			ListViewItem li_ShowTrack = new ListViewItem("Show current Track", grpTracking);
			ListViewItem li_Formats = new ListViewItem("Track formats", grpTracking);
			ListViewItem li_UploadGpx = new ListViewItem("Upload GPX", grpTracking);


			// The order in which groups are added here sets the order of the sections on screen,
			// and it differs from the order in which they are declared above.
			ListViewGroup[] groups = new ListViewGroup[]
			{
				grpGeneral, grpGenre, grpRouting, grpNavigation, grpMap, grpPoi,
				grpAccess, grpTracking, grpEditor, grpPlatforms
			};
			foreach (ListViewGroup grp in groups)
			{
				grp.HeaderAlignment = HorizontalAlignment.Left;
			}

			// Every row created above has to appear here exactly once, or it will not be shown and
			// will still receive cells in the app loop.
			ListViewItem[] items = new ListViewItem[]
			{
				li_Auth, li_Date, li_Ver, li_Price, li_Lic,
				li_Navigator, li_Map, li_Logger, li_Router,
				li_Editor, li_Renderer, li_Converter, li_Analyzer, li_Game,
				li_Library, li_Route, li_Auto, li_Bicycle, li_Feet,
				li_Wheelchair, li_Lorry, li_CreateViaWaypoint, li_RoutingProvider,
				li_RouteOffline, li_TurnRestrictions, li_Avoid, li_TrafficProvider, li_Nav, li_Lanes, li_Dest,
				li_Find, li_FindNearby, li_Voice, li_Keep, li_NoGps, li_Predef,
				li_3d, li_Rotate, li_Vector, li_Raster, li_MapOnline, li_MapOffline, li_MapCached,
				li_Hours, li_Phone, li_Web, li_Blind, li_WChair, li_Text,
				li_Braille, li_Explorer, li_Public, li_Danger, li_Readers,
				li_Track, li_Interval, li_Fast, li_Geotag, li_Send,
				li_ShowAlt, li_ShowDop, li_ShowPath, li_ShowNmea,
				li_ShowSat, li_ShowTrack, li_Formats, li_UploadGpx,
				li_Android, li_IPhone, li_WMob, li_Win, li_IOS,
				li_Linux, li_Mac, li_Java, li_JavaME, li_WinCe,
				li_WinPhone, li_Palm, li_Symbian, li_Maemo, li_Bada, li_OpenMoko,
				li_Blackberry, li_WebOS, li_IPad, li_IPod, li_WebApp,

				li_Add, li_Way, li_OfflSrc, li_CachSrc, li_OnlSrc, li_Poi,
				li_Tag, li_Geom, li_Relations, li_Notes, li_EditNotes, li_Offset, li_Upload
			};

			foreach (ListViewItem li in items)
			{
				// Without this, the item's own style would apply to every cell and the per-cell
				// background colors set by the helpers would not show.
				li.UseItemStyleForSubItems = false;
				li.ImageIndex = -1;
				li.ForeColor = Color.Empty;
				// Item colors act on the first cell, so the label column gets a button-face
				// background that sets it apart from the app cells.
				li.BackColor = SystemColors.ButtonFace;
			}

			m_compareList.Groups.AddRange(groups);
			m_compareList.Items.AddRange(items);

			foreach (ApplicationData app in apps)
			{
				// Columns.Add appends, so the first app lands at index 1, just after the parameter
				// column. The ApplicationData is kept in the Tag so the context menu can recover
				// it from a column index.
				ColumnHeader ch = m_compareList.Columns.Add(app.Name);
				ch.Width = 100;
				ch.TextAlign = HorizontalAlignment.Center;
				ch.Tag = app;
				// Plain string fields are added as text-only cells with default colors; only
				// fields passed through a helper are colored.
				li_Auth.SubItems.Add(app.Author);
				li_Date.SubItems.Add(CreateDateSubitem(app.m_dateStr, app.m_date));
				li_Ver.SubItems.Add(app.Version);
				li_Price.SubItems.Add(CreatePriceSubitem(app.Price));
				li_Lic.SubItems.Add(app.License);
				li_Android.SubItems.Add(CreateSubItem(app.m_platforms.Android));
				li_IPhone.SubItems.Add(CreateSubItem(app.m_platforms.IPhone));
				li_WMob.SubItems.Add(CreateSubItem(app.m_platforms.WindowsMobile));
				li_Win.SubItems.Add(CreateSubItem(app.m_platforms.Windows));
				li_IOS.SubItems.Add(CreateSubItem(app.m_platforms.IOS));
				li_Linux.SubItems.Add(CreateSubItem(app.m_platforms.Linux));
				li_Mac.SubItems.Add(CreateSubItem(app.m_platforms.MacOS));
				li_Java.SubItems.Add(CreateSubItem(app.m_platforms.Java));
				li_JavaME.SubItems.Add(CreateSubItem(app.m_platforms.JavaME));
				li_WinCe.SubItems.Add(CreateSubItem(app.m_platforms.WindowsCE));
				li_WinPhone.SubItems.Add(CreateSubItem(app.m_platforms.WindowsPhone));
				li_Palm.SubItems.Add(CreateSubItem(app.m_platforms.Palm));
				li_Symbian.SubItems.Add(CreateSubItem(app.m_platforms.Symbian));
				li_Maemo.SubItems.Add(CreateSubItem(app.m_platforms.Maemo));
				li_Bada.SubItems.Add(CreateSubItem(app.m_platforms.Bada));
				li_OpenMoko.SubItems.Add(CreateSubItem(app.m_platforms.OpenMoko));
				li_Blackberry.SubItems.Add(CreateSubItem(app.m_platforms.Blackberry));
				li_WebOS.SubItems.Add(CreateSubItem(app.m_platforms.WebOs));
				li_IPad.SubItems.Add(CreateSubItem(app.m_platforms.IPad));
				li_IPod.SubItems.Add(CreateSubItem(app.m_platforms.IPod));
				li_WebApp.SubItems.Add(CreateSubItem(app.m_platforms.WebApplication));
				li_Navigator.SubItems.Add(CreateSubItem(app.m_genre.Navigator));
				li_Map.SubItems.Add(CreateSubItem(app.m_genre.MapDisplay));
				li_Logger.SubItems.Add(CreateSubItem(app.m_genre.Logger));
				li_Router.SubItems.Add(CreateSubItem(app.m_genre.Router));
				li_Editor.SubItems.Add(CreateSubItem(app.m_genre.Editor));
				li_Renderer.SubItems.Add(CreateSubItem(app.m_genre.Renderer));
				li_Converter.SubItems.Add(CreateSubItem(app.m_genre.Converter));
				li_Analyzer.SubItems.Add(CreateSubItem(app.m_genre.Analyzer));
				li_Game.SubItems.Add(CreateSubItem(app.m_genre.Game));
				li_Library.SubItems.Add(CreateSubItem(app.m_genre.Library));
				li_Route.SubItems.Add(CreateSubItem(app.CalculateRouting));
				li_Auto.SubItems.Add(CreateSubItem(app.RoutingProfiles.IsCarSupported));
				li_Bicycle.SubItems.Add(CreateSubItem(app.RoutingProfiles.IsBikeSupported));
				li_Feet.SubItems.Add(CreateSubItem(app.RoutingProfiles.IsFootSupported));
				li_Wheelchair.SubItems.Add(CreateSubItem(app.RoutingProfiles.IsWheelchairSupported));
				li_Lorry.SubItems.Add(CreateSubItem(app.RoutingProfiles.IsLorrySupported));
				li_CreateViaWaypoint.SubItems.Add(CreateSubItem(app.CreateRouteViaWaypoints));
				li_RoutingProvider.SubItems.Add(app.RoutingProviders);
				li_RouteOffline.SubItems.Add(CreateSubItem(app.CalculateRouteOffline));
				li_TurnRestrictions.SubItems.Add(CreateSubItem(app.TurnRestrictions));
				li_Avoid.SubItems.Add(CreateSubItem(app.AvoidTraffic));
				li_TrafficProvider.SubItems.Add(app.TrafficProvider);
				li_Nav.SubItems.Add(CreateSubItem(app.Navigation));
				li_Lanes.SubItems.Add(CreateSubItem(app.TurnLanes));
				li_Dest.SubItems.Add(CreateSubItem(app.NavToPoint));
				li_Find.SubItems.Add(CreateSubItem(app.FindLocation));
				li_FindNearby.SubItems.Add(CreateSubItem(app.FindNearbyPOI));
				li_Voice.SubItems.Add(CreateSubItem(app.Voice));
				li_Keep.SubItems.Add(CreateSubItem(app.KeepOnRoad));
				li_NoGps.SubItems.Add(CreateSubItem(app.WithoutGPS));
				li_Predef.SubItems.Add(CreateSubItem(app.PredefinedRoute));
				li_3d.SubItems.Add(CreateSubItem(app._3D));
				li_Rotate.SubItems.Add(CreateSubItem(app.RotateMap));
				// For set-based features, membership gives true and absence gives null, so a
				// missing entry shows a blank cell rather than "No".
				li_Vector.SubItems.Add(CreateSubItem(app.m_mapData.Contains(MapDataEunm.Vector) ? true : (bool?)null));
				li_Raster.SubItems.Add(CreateSubItem(app.m_mapData.Contains(MapDataEunm.Raster) ? true : (bool?)null));
				li_MapOnline.SubItems.Add(CreateSubItem(app.m_mapSource.Contains(MapDataSource.Online) ? true : (bool?)null));
				li_MapOffline.SubItems.Add(CreateSubItem(app.m_mapSource.Contains(MapDataSource.Offline) ? true : (bool?)null));
				li_MapCached.SubItems.Add(CreateSubItem(app.m_mapSource.Contains(MapDataSource.Cache) ? true : (bool?)null));
				li_Hours.SubItems.Add(CreateSubItem(app.ShowOpeningHours));
				li_Phone.SubItems.Add(CreateSubItem(app.ShowPhoneNumber));
				li_Web.SubItems.Add(CreateSubItem(app.ShowWebsite));
				li_Blind.SubItems.Add(CreateSubItem(app.m_accessibilitySet.Contains(Accessibility.Blind) ? true : (bool?)null));
				li_WChair.SubItems.Add(CreateSubItem(app.m_accessibilitySet.Contains(Accessibility.Wheelchair) ? true : (bool?)null));
				li_Text.SubItems.Add(CreateSubItem(app.TextOnlyUI));
				li_Braille.SubItems.Add(CreateSubItem(app.BrailleUI));
				li_Explorer.SubItems.Add(CreateSubItem(app.ExplorerMode));
				li_Public.SubItems.Add(CreateSubItem(app.PublicTransportMode));
				li_Danger.SubItems.Add(CreateSubItem(app.DangerWarnings));
				li_Readers.SubItems.Add(app.ScreenReaderLangList);
				li_Add.SubItems.Add(CreateSubItem(app.AddPoi));
				li_Way.SubItems.Add(CreateSubItem(app.AddWay));
				// Unlike the map and accessibility sets above, the edit-source check passes the
				// plain bool, so absence shows as "No" on orange.
				li_OfflSrc.SubItems.Add(CreateSubItem(app.m_editSource.Contains(EditSource.Offline)));
				li_CachSrc.SubItems.Add(CreateSubItem(app.m_editSource.Contains(EditSource.Cache)));
				li_OnlSrc.SubItems.Add(CreateSubItem(app.m_editSource.Contains(EditSource.Online)));
				li_Poi.SubItems.Add(CreateSubItem(app.EditPoi));
				li_Tag.SubItems.Add(CreateSubItem(app.EditTags));
				li_Geom.SubItems.Add(CreateSubItem(app.EditGeom));
				li_Relations.SubItems.Add(CreateSubItem(app.EditRelations));
				li_Notes.SubItems.Add(CreateSubItem(app.ViewNotes));
				li_EditNotes.SubItems.Add(CreateSubItem(app.EditNotes));
				li_Offset.SubItems.Add(CreateSubItem(app.OffsetDBsupport));
				li_Upload.SubItems.Add(CreateSubItem(app.UploadOsmData));
				li_Track.SubItems.Add(CreateSubItem(app.Tracking));
				li_Interval.SubItems.Add(CreateSubItem(app.CustomInterval));
				li_Fast.SubItems.Add(CreateSubItem(app.FastWayPointAdding));
				li_Geotag.SubItems.Add(CreateSubItem(app.Geotagging));
				li_Send.SubItems.Add(CreateSubItem(app.SendPosition));
				li_ShowAlt.SubItems.Add(CreateSubItem(app.ShowAltitudeDiagram));
				li_ShowDop.SubItems.Add(CreateSubItem(app.ShowDOP));
				li_ShowPath.SubItems.Add(CreateSubItem(app.ShowExistingTrack));
				li_ShowNmea.SubItems.Add(CreateSubItem(app.ShowNmeaLive));
				li_ShowSat.SubItems.Add(CreateSubItem(app.ShowSatellites));
				li_ShowTrack.SubItems.Add(CreateSubItem(app.ShowTrack));
				li_Formats.SubItems.Add(app.TrackFormats);
				li_UploadGpx.SubItems.Add(CreateSubItem(app.UploadGPX));
			}
			m_compareList.EndUpdate();
			ResumeLayout();
		}

		/// <summary>
		/// Asks the control to draw the row itself and then adds the focus rectangle for the row.
		/// </summary>
		private void m_compareList_DrawItem(object sender, DrawListViewItemEventArgs e)
		{
			e.DrawDefault = true;
			e.DrawFocusRectangle();
		}

		/// <summary>
		/// Paints one cell from its own BackColor, which is why UseItemStyleForSubItems was turned
		/// off. App columns get a thin AliceBlue frame, and column 0 does not. The focus rectangle
		/// is drawn on the cell bounds.
		/// </summary>
		private void m_compareList_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
		{
			e.DrawBackground();
			if (e.ColumnIndex != 0)
			{
				e.Graphics.DrawRectangle(Pens.AliceBlue, e.Bounds);
			}
			e.DrawText();

			e.DrawFocusRectangle(e.Bounds);
		}

		/// <summary>
		/// Headers keep the standard look even though OwnerDraw is on for the list.
		/// </summary>
		private void m_compareList_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawDefault = true;
		}

		/// <summary>
		/// Returns the index of the app column under a screen point, or -1 when the point is over
		/// the parameter column, over no column, or the list has no rows. The point is first
		/// converted to client coordinates because the caller passes Cursor.Position.
		/// </summary>
		private int GetAppAt(Point p)
		{
			p = m_compareList.PointToClient(p);
			if (m_compareList.Items.Count == 0)
			{
				return -1;
			}

			// No row is found when the point is over the header or the blank area below the last
			// row.
			ListViewItem li = m_compareList.GetItemAt(p.X, p.Y);
			if (li == null)
			{
				// Retrying at the first row's Y lets a click in the header or below the rows still
				// pick the column by its X alone. For example, a right-click on the header of the
				// second app moves to row 0, finds that row's cell 2, and returns 2.
				p.Y = m_compareList.Items[0].Bounds.Y; // default Y coordinate
				li = m_compareList.GetItemAt(p.X, p.Y);
				if (li == null)
				{
					return -1;
				}
			}
			ListViewItem.ListViewSubItem si = li.GetSubItemAt(p.X, p.Y);
			if (si == null)
			{
				return -1;
			}
			// Cell index equals column index because the constructor adds them together; index 0
			// is the row label, not an app.
			int i = li.SubItems.IndexOf(si);
			if (i == 0)
			{
				return -1;
			}
			return i;
		}

		/// <summary>
		/// Runs before the menu shows and cancels it when the cursor is not over an app column, so
		/// the menu never opens with no app selected.
		/// </summary>
		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			int i = GetAppAt(Cursor.Position);
			if (-1 == i)
			{
				e.Cancel = true;
				return;
			}
			// Column count includes the parameter column, so 3 columns means two apps. Removing is
			// allowed only while at least three apps are shown, which leaves two or more to
			// compare.
			m_removeToolStripMenuItem.Enabled = m_compareList.Columns.Count > 3;
			ApplicationData app = (ApplicationData)m_compareList.Columns[i].Tag;
			// Saved so the click handlers act on the column found here, even though the mouse may
			// have moved by the time an item is clicked.
			contextMenuStrip1.Tag = i;
			m_appToolStripMenuItem.Text = app.Name;
			// Each link entry is enabled only when the app has a non-empty value for the matching
			// ID or website.
			openFirefoxMarketPlaceToolStripMenuItem.Enabled = !String.IsNullOrEmpty(app.FirefoxMarketplaceID);
			openGooglePlayStoreToolStripMenuItem.Enabled = !String.IsNullOrEmpty(app.GooglePlayID);
			openAppStoreToolStripMenuItem.Enabled = !String.IsNullOrEmpty(app.AppStoreID);
			openHomeWebpageToolStripMenuItem.Enabled = !String.IsNullOrEmpty(app.WebSite);
		}

		private void m_removeToolStripMenuItem_Click(object sender, EventArgs ev)
		{
			// Index saved in the menu's Tag by the Opening handler.
			int i = (int)contextMenuStrip1.Tag;
			if (-1 == i)
			{
				SystemSounds.Beep.Play();
				return;
			}
			m_compareList.BeginUpdate();
			// The column and the cell at the same index in each row must be removed together to
			// keep cell and column indices aligned. Every later column and cell then shifts one
			// place left.
			m_compareList.Columns.RemoveAt(i);
			foreach (ListViewItem li in m_compareList.Items)
			{
				li.SubItems.RemoveAt(i);
			}
			m_compareList.EndUpdate();
		}

		/// <summary>
		/// Marks each row as differing or uniform by comparing the text of every app cell with the
		/// first app's cell (index 1). Any mismatch paints all app cells light orange. Otherwise
		/// the whole row turns grey italic on the window background, which replaces the colors set
		/// by the helpers. A row with one app or none counts as uniform, because the inner loop
		/// does not run.
		/// </summary>
		private void DecorateItems()
		{
			for (int i = 0, len = m_compareList.Items.Count; i < len; i++)
			{
				ListViewItem li = m_compareList.Items[i];
				bool allAreEqual = true;
				// Comparison is on displayed text, so a blank cell (null flag) and "No" count as
				// different.
				for (int j = 2, len2 = li.SubItems.Count; j < len2; j++)
				{
					if (li.SubItems[j].Text != li.SubItems[1].Text)
					{
						allAreEqual = false;
						break;
					}
				}
				if (!allAreEqual)
				{
					for (int k = 1, len3 = li.SubItems.Count; k < len3; k++)
					{
						li.SubItems[k].BackColor = Color.FromArgb(0xFF, 0xE0, 0xC0);
					}
				}
				else
				{
					// The row's font and foreground are set separately from the cells, because
					// cell styles are independent while UseItemStyleForSubItems is false.
					li.Font = new Font(li.Font, FontStyle.Italic);
					li.ForeColor = SystemColors.GrayText;
					for (int k = 1, len3 = li.SubItems.Count; k < len3; k++)
					{
						li.SubItems[k].BackColor = SystemColors.Window;
						li.SubItems[k].ForeColor = SystemColors.GrayText;
						li.SubItems[k].Font = new Font(li.SubItems[k].Font, FontStyle.Italic);
					}
				}
			}
		}

		private void openWikiToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Index saved by the Opening handler; the app behind it is read back from that
			// column's Tag.
			int i = (int)contextMenuStrip1.Tag;
			if (-1 == i)
			{
				SystemSounds.Beep.Play();
				return;
			}
			// The form is passed along with the app, and MainForm's helper does the actual
			// opening.
			MainForm.OpenWiki(this, (ApplicationData)m_compareList.Columns[i].Tag);
		}

		private void openGooglePlayStoreToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Same pattern as the other link handlers: read the saved column index, beep on -1,
			// then pass that column's app to MainForm.
			int i = (int)contextMenuStrip1.Tag;
			if (-1 == i)
			{
				SystemSounds.Beep.Play();
				return;
			}
			MainForm.OpenGooglePlay(this, (ApplicationData)m_compareList.Columns[i].Tag);
		}

		private void openAppStoreToolStripMenuItem_Click(object sender, EventArgs e)
		{
			int i = (int)contextMenuStrip1.Tag;
			if (-1 == i)
			{
				SystemSounds.Beep.Play();
				return;
			}
			MainForm.OpenAppStore(this, (ApplicationData)m_compareList.Columns[i].Tag);
		}

		private void openFirefoxMarketPlaceToolStripMenuItem_Click(object sender, EventArgs e)
		{
			int i = (int)contextMenuStrip1.Tag;
			if (-1 == i)
			{
				SystemSounds.Beep.Play();
				return;
			}
			MainForm.OpenFirefoxMarketPlace(this, (ApplicationData)m_compareList.Columns[i].Tag);
		}

		private void openHomeWebpageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			int i = (int)contextMenuStrip1.Tag;
			if (-1 == i)
			{
				SystemSounds.Beep.Play();
				return;
			}
			MainForm.OpenHomeWebpage(this, (ApplicationData)m_compareList.Columns[i].Tag);
		}

		/// <summary>
		/// Releases the components container, and with it the context menu strip created in
		/// InitializeComponent, before the base form disposes its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the menu and the list. The list is set to Details view with OwnerDraw on, which
		/// is why the three Draw handlers must stay attached. The menu is attached as the list's
		/// ContextMenuStrip, the headers are not clickable, and columns can be reordered by
		/// dragging. Only column 0 is created here; the app columns are added by the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompareAppsForm));
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_appToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.m_removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.openWikiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openHomeWebpageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openGooglePlayStoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openAppStoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openFirefoxMarketPlaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_compareList = new OsmSoftwareCatalog.ListViewDoubleBuffered();
			this.m_parameterColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_appToolStripMenuItem,
            this.toolStripSeparator1,
            this.m_removeToolStripMenuItem,
            this.toolStripSeparator2,
            this.openWikiToolStripMenuItem,
            this.openHomeWebpageToolStripMenuItem,
            this.openGooglePlayStoreToolStripMenuItem,
            this.openAppStoreToolStripMenuItem,
            this.openFirefoxMarketPlaceToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(213, 170);
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// m_appToolStripMenuItem
			// 
			this.m_appToolStripMenuItem.Enabled = false;
			this.m_appToolStripMenuItem.Name = "m_appToolStripMenuItem";
			this.m_appToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
			this.m_appToolStripMenuItem.Text = "App";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(209, 6);
			// 
			// m_removeToolStripMenuItem
			// 
			this.m_removeToolStripMenuItem.Name = "m_removeToolStripMenuItem";
			this.m_removeToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
			this.m_removeToolStripMenuItem.Text = "Remove";
			this.m_removeToolStripMenuItem.Click += new System.EventHandler(this.m_removeToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(209, 6);
			// 
			// openWikiToolStripMenuItem
			// 
			this.openWikiToolStripMenuItem.Name = "openWikiToolStripMenuItem";
			this.openWikiToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
			this.openWikiToolStripMenuItem.Text = "Open Wiki";
			this.openWikiToolStripMenuItem.Click += new System.EventHandler(this.openWikiToolStripMenuItem_Click);
			// 
			// openHomeWebpageToolStripMenuItem
			// 
			this.openHomeWebpageToolStripMenuItem.Name = "openHomeWebpageToolStripMenuItem";
			this.openHomeWebpageToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
			this.openHomeWebpageToolStripMenuItem.Text = "Open Home Webpage";
			this.openHomeWebpageToolStripMenuItem.Click += new System.EventHandler(this.openHomeWebpageToolStripMenuItem_Click);
			// 
			// openGooglePlayStoreToolStripMenuItem
			// 
			this.openGooglePlayStoreToolStripMenuItem.Name = "openGooglePlayStoreToolStripMenuItem";
			this.openGooglePlayStoreToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
			this.openGooglePlayStoreToolStripMenuItem.Text = "Open Google Play";
			this.openGooglePlayStoreToolStripMenuItem.Click += new System.EventHandler(this.openGooglePlayStoreToolStripMenuItem_Click);
			// 
			// openAppStoreToolStripMenuItem
			// 
			this.openAppStoreToolStripMenuItem.Name = "openAppStoreToolStripMenuItem";
			this.openAppStoreToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
			this.openAppStoreToolStripMenuItem.Text = "Open AppStore";
			this.openAppStoreToolStripMenuItem.Click += new System.EventHandler(this.openAppStoreToolStripMenuItem_Click);
			// 
			// openFirefoxMarketPlaceToolStripMenuItem
			// 
			this.openFirefoxMarketPlaceToolStripMenuItem.Name = "openFirefoxMarketPlaceToolStripMenuItem";
			this.openFirefoxMarketPlaceToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
			this.openFirefoxMarketPlaceToolStripMenuItem.Text = "Open Firefox Market Place";
			this.openFirefoxMarketPlaceToolStripMenuItem.Click += new System.EventHandler(this.openFirefoxMarketPlaceToolStripMenuItem_Click);
			// 
			// m_compareList
			// 
			this.m_compareList.AllowColumnReorder = true;
			this.m_compareList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_parameterColumn});
			this.m_compareList.ContextMenuStrip = this.contextMenuStrip1;
			this.m_compareList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_compareList.FullRowSelect = true;
			this.m_compareList.GridLines = true;
			this.m_compareList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.m_compareList.HideSelection = false;
			this.m_compareList.Location = new System.Drawing.Point(0, 0);
			this.m_compareList.MultiSelect = false;
			this.m_compareList.Name = "m_compareList";
			this.m_compareList.OwnerDraw = true;
			this.m_compareList.Size = new System.Drawing.Size(666, 463);
			this.m_compareList.TabIndex = 0;
			this.m_compareList.UseCompatibleStateImageBehavior = false;
			this.m_compareList.View = System.Windows.Forms.View.Details;
			this.m_compareList.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.m_compareList_DrawColumnHeader);
			this.m_compareList.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.m_compareList_DrawItem);
			this.m_compareList.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.m_compareList_DrawSubItem);
			// 
			// m_parameterColumn
			// 
			this.m_parameterColumn.Text = "";
			this.m_parameterColumn.Width = 160;
			// 
			// CompareAppsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(666, 463);
			this.Controls.Add(this.m_compareList);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CompareAppsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Compare Applications";
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
