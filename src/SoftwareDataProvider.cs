/*
 * Collects software descriptions from wiki pages that transclude the Software template and turns
 * them into catalog entries, reading the pages either live through DotNetWikiBot or from a local
 * cache of .wiki files. SyncCache, SyncApp and SyncPage download pages and their screenshots into
 * the cache folder. Each page is written as its title line followed by its wikitext, and the file
 * is stamped with the wiki edit time. An IPageIterator (CacheIterator or WikiIterator) feeds
 * SwPage objects to Load, which parses each page's template parameters with ParsePage and groups
 * translations of the same application into one record per language. Transform turns those records
 * into ApplicationData objects, and CreateCsvFile writes them as a semicolon-separated table;
 * every step reports through an IListener, whose IsRunning lets the sync methods stop early.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using DotNetWikiBot;

namespace OsmSoftwareCatalog
{
  //------------------------------------------------------------------------

  internal static class SoftwareDataProvider
  {
    //------------------------------------------------------------------------

    public class TextWriterLogger : IListener
    {
      /// <summary>
      /// Destination of every logged line; the caller keeps ownership, and this class never closes
      /// it.
      /// </summary>
      private readonly TextWriter m_writer;

      public TextWriterLogger(
        TextWriter writer)
      {
        m_writer = writer;
      }

      /// <summary>
      /// Progress percentages are discarded; only LogMessage produces output.
      /// </summary>
      public void MakeProgress(uint percent)
      {
      }

      /// <summary>
      /// Flushing after each line makes every message reach the underlying writer at once rather
      /// than waiting in its buffer.
      /// </summary>
      public void LogMessage(
        string message)
      {
        m_writer.WriteLine(message);
        m_writer.Flush();
      }

      /// <summary>
      /// Always reports running, so sync loops driven by this logger are never cancelled through
      /// IsRunning.
      /// </summary>
      public bool IsRunning()
      {
        return true;
      }
    }

    //------------------------------------------------------------------------

    public class SwPage
    {
      /// <summary>
      /// Carries one page between the iterators, ParsePage and Load: raw wikitext, the page title,
      /// and the modification time (the cache file's UTC write time or the wiki page timestamp),
      /// which ParsePage turns into the PageTimestamp entry.
      /// </summary>
      public string m_text;
      public string m_title;
      public DateTime m_modificationTimestamp;
    }

    //------------------------------------------------------------------------

    public class CacheIterator : IPageIterator
    {
      /// <summary>
      /// Lazy enumeration over the cache folder's .wiki files; each GetNext advances it by one
      /// file, so pages are read one at a time.
      /// </summary>
      private readonly IEnumerator<string> m_iterator;

      /// <summary>
      /// Only files directly in path with the .wiki extension are visited, which are the names
      /// SyncPage writes.
      /// </summary>
      public CacheIterator(
        string path)
      {
        m_iterator = Directory.EnumerateFiles(path, "*.wiki").GetEnumerator();
      }

      /// <summary>
      /// Returns null once every file has been visited, which is how Load detects the end.
      /// </summary>
      public virtual SwPage GetNext()
      {
        if (!m_iterator.MoveNext())
          return null;
        SwPage result = new SwPage();
        result.m_title = new FileInfo(m_iterator.Current).Name;
        // The write time is the wiki edit time that SyncPage stamped on the file when it had one,
        // so ParsePage's PageTimestamp then matches the wiki page.
        result.m_modificationTimestamp = File.GetLastWriteTimeUtc(m_iterator.Current);
        using (TextReader textReader = new StreamReader(m_iterator.Current))
        {
          // SyncPage writes the page title alone on the first line and the wikitext after it, so
          // this split restores both; an empty file yields a null title and an empty text.
          result.m_title = textReader.ReadLine();
          result.m_text = textReader.ReadToEnd();
        }
        return result;
      }

      /// <summary>
      /// The number of files is not computed in advance; -1 tells callers the total is unknown.
      /// </summary>
      public int Count()
      {
        return -1;
      }
    }

    //------------------------------------------------------------------------
    public class WikiIterator : IPageIterator
    {
      /// <summary>
      /// Enumerates the PageList built in the constructor; its items are DotNetWikiBot Page
      /// objects, loaded one by one in GetNext.
      /// </summary>
      private readonly System.Collections.IEnumerator m_iterator;
      private readonly int m_count;

      /// <summary>
      /// Connects to the wiki with the given credentials and collects every page that transcludes
      /// Template:Software up front, so Count is known before any page text is fetched.
      /// </summary>
      public WikiIterator(
        string url, 
        string username, 
        string password)
      {
        // The Site and PageList are used only here; the iterator keeps just their enumerator and
        // count.
        PageList pageList = new PageList(new Site(url, username, password));
        pageList.FillFromTransclusionsOfPage(SoftwareDataProvider.TemplateName);
        m_iterator = pageList.GetEnumerator();
        m_count = pageList.Count();
      }

      /// <summary>
      /// Fetches each page's text and metadata only when it is reached, so every call can go to the
      /// network; a failing load throws to the caller, unlike SyncPage, which catches it.
      /// </summary>
      public virtual SwPage GetNext()
      {
        if (!m_iterator.MoveNext())
          return null;
        Page page = (Page) m_iterator.Current;
        page.LoadWithMetadata();
        return new SwPage
        {
          m_text = page.text,
          m_title = page.title,
          m_modificationTimestamp = page.timestamp
        }; 
      }

      /// <summary>
      /// Number of pages in the transclusion list, fixed at construction.
      /// </summary>
      public int Count()
      {
        return m_count;
      }
    }

    //------------------------------------------------------------------------
    public interface IListener
    {
      /// <summary>
      /// Receives a completion percentage during sync; SyncCache reports values from 1 up to 100.
      /// </summary>
      void MakeProgress(uint percent);
      void LogMessage(string message);
      /// <summary>
      /// Polled between steps of the sync methods; returning false makes them stop at the next
      /// check.
      /// </summary>
      bool IsRunning();
    }

    //------------------------------------------------------------------------
    public interface IPageIterator
    {
      /// <summary>
      /// Returns the next page, or null when there are no more; Load keeps calling until it gets
      /// null.
      /// </summary>
      SwPage GetNext();
      /// <summary>
      /// Total number of pages, or -1 when the source does not know it in advance.
      /// </summary>
      int Count();
    };

    //------------------------------------------------------------------------
    private const string WikiApp_name = "name";
    /// <summary>
    /// Parameter names as written on the wiki pages. ParsePage keeps names in their original case
    /// and the lookups use the dictionary's default case-sensitive comparison, so each constant
    /// must match the page spelling exactly; WikiApp_dataSource, for one, is all lower case.
    /// </summary>
    private const string WikiApp_author = "author";

    private const string WikiApp_price = "price";
    private const string WikiApp_license = "license";
    private const string WikiApp_languages = "languages";
    private const string WikiApp_screenshot = "screenshot";
    private const string WikiApp_web = "web";
    private const string WikiApp_googlePlayID = "googlePlayID";
    private const string WikiApp_appStoreID = "appleStoreID";
    private const string WikiApp_firefoxMarketPlaceID = "firefoxMarketplaceID";
    private const string WikiApp_description = "description";
    private const string WikiApp_platform = "platform";
    private const string WikiApp_date = "date";
    private const string WikiApp_version = "version";
    private const string WikiApp_genre = "genre";
    private const string WikiApp_profiles = "profiles";
    private const string WikiApp_createRouteViaWaypoints = "createRouteViaWaypoints";
    private const string WikiApp_routingProviders = "routingProviders";
    private const string WikiApp_calculateRouteOffline = "calculateRouteOffline";
    private const string WikiApp_calculateRoute = "calculateRoute";
    private const string WikiApp_routing = "routing";
    private const string WikiApp_turnRestrictions = "turnRestrictions";
    private const string WikiApp_avoidTraffic = "avoidTraffic";
    private const string WikiApp_trafficProvider = "trafficProvider";
    private const string WikiApp_navigating = "navigating";
    private const string WikiApp_predefinedRoute = "predefinedRoute";
    private const string WikiApp_turnLanes = "turnLanes";
    private const string WikiApp_navToPoint = "navToPoint";
    private const string WikiApp_findLocation = "findLocation";
    private const string WikiApp_findNearbyPOI = "findNearbyPOI";
    private const string WikiApp_voice = "voice";
    private const string WikiApp_keepOnRoad = "keepOnRoad";
    private const string WikiApp_withoutGPS = "withoutGPS";
    private const string WikiApp_mapData = "mapData";
    private const string WikiApp_dataSource = "datasource";

    private const string WikiApp_accessibility = "accessibility";

    private const string WikiApp_textOnlyUI = "textOnlyUI";
    private const string WikiApp_brailleUI = "brailleUI";
    private const string WikiApp_explorerMode = "explorerMode";
    private const string WikiApp_publicTransportMode = "publicTransportMode";
    private const string WikiApp_dangerWarnings = "dangerWarnings";
    private const string WikiApp_screenReader = "screenReader";
    private const string WikiApp_screenReaderLang = "screenReaderLang";

    private const string WikiApp_addPoi = "addPOI";
    private const string WikiApp_addWay = "addWay";
    private const string WikiApp_editSource = "editSource";
    /// <summary>
    /// These three values are compared against lower-cased, trimmed items of both the editSource
    /// and the datasource lists in Transform, so they must stay lower case.
    /// </summary>
    private const string WikiApp_editSourceOnline = "online";
    private const string WikiApp_editSourceOffline = "offline";
    private const string WikiApp_editSourceCache = "cache";
    private const string WikiApp_editPoi = "editPOI";
    private const string WikiApp_editTags = "editTags";
    private const string WikiApp_editGeom = "editGeom";
    private const string WikiApp_editRelations = "editRelations";
    private const string WikiApp_viewNotes = "viewNotes";
    private const string WikiApp_editNotes = "editNotes";
    private const string WikiApp_offsetDBsupport = "offsetDBsupport";
    private const string WikiApp_uploadOSMData = "uploadOSMData";

    private const string WikiApp_3D = "3D";
    private const string WikiApp_asin = "asin";
    private const string WikiApp_bbWorldID = "bbWorldID";
    private const string WikiApp_code = "code";
    private const string WikiApp_customInterval = "customInterval";
    private const string WikiApp_fastWayPointAdding = "fastWayPointAdding";
    private const string WikiApp_fDroidID = "fDroidID";
    private const string WikiApp_framework = "framework";
    private const string WikiApp_geotagging = "geotagging";
    private const string WikiApp_languagesurl = "languagesurl";
    private const string WikiApp_macAppStoreID = "macAppStoreID";
    private const string WikiApp_map = "map";
    private const string WikiApp_microsoftAppID = "microsoftAppID";
    private const string WikiApp_monitoring = "monitoring";
    private const string WikiApp_rendererOutputFormats = "rendererOutputFormats";
    private const string WikiApp_repo = "repo";
    private const string WikiApp_rotateMap = "rotateMap";
    private const string WikiApp_sendPosition = "sendPosition";
    private const string WikiApp_showAltitudeDiagram = "showAltitudeDiagram";
    private const string WikiApp_showDOP = "showDOP";
    private const string WikiApp_showExistingTrack = "showExistingTrack";
    private const string WikiApp_showNMEAlive = "showNMEAlive";
    private const string WikiApp_showOpeningHours = "showOpeningHours";
    private const string WikiApp_showPhoneNumber = "showPhoneNumber";
    private const string WikiApp_showSatellites = "showSatellites";
    private const string WikiApp_showSpeed = "showSpeed";
    private const string WikiApp_showTrack = "showTrack";
    private const string WikiApp_showWebsite = "showWebsite";

    private const string WikiApp_formats = "formats";
    private const string WikiApp_trackFormats = "trackFormats";
    private const string WikiApp_tracking = "tracking";
    private const string WikiApp_uploadGPX = "uploadGPX";

    /// <summary>
    /// TemplateName selects the pages to fetch by transclusion; SoftwareTemplate marks where
    /// ParsePage starts reading parameters, matched ignoring case so '{{software' also counts.
    /// </summary>
    public const string TemplateName = "Template:Software";
    public const string SoftwareTemplate = "{{Software";
    public const string LanguagesTemplate = "{{languages";
    public const string ScreenshotField = "screenshot";
    /// <summary>
    /// Pseudo-keys that ParsePage adds to every parameter dictionary before the real parameters. If
    /// a page defines a parameter with one of these names, the pseudo-key value is kept and the
    /// page's own value is only logged as a duplicate.
    /// </summary>
    public const string PageTitle = "PageTitle";
    public const string PageTimestamp = "PageTimestamp";

    /// <summary>
    /// Matches a parameter header such as '| name =' or '|author=': a pipe, optional whitespace,
    /// then letters, digits, underscores or spaces up to '='. The value of a parameter is whatever
    /// lies between one match and the next.
    /// </summary>
    public static readonly Regex paramNameRegEx =
      new Regex(@"\|\s*([a-zA-Z0-9_ ]+)=");

    /// <summary>
    /// Finds the first yyyy-MM-dd shaped date anywhere in a string; for 'released 2015-03-02
    /// (beta)' group 1 is '2015-03-02'. It checks only the digit pattern, so the date is validated
    /// afterwards by TryParseExact.
    /// </summary>
    public static readonly Regex timestampRegEx =
      new Regex(@".*?(\d\d\d\d-\d\d-\d\d).*");

    /// <summary>
    /// Builds a cache file name from a page title or screenshot name by replacing each character
    /// the platform forbids in file names with '_'; on Windows, 'A/B:C' becomes 'A_B_C'.
    /// </summary>
    public static string DecorateFileName(
      string resourceName)
    {
      StringBuilder result = new StringBuilder(resourceName);
      foreach (char c in Path.GetInvalidFileNameChars())
        result.Replace(c, '_');
      return result.ToString();
    }

    /// <summary>
    /// Rebuilds the local cache from the wiki: clears old files, lists every page transcluding the
    /// Software template, then runs SyncPage on each in list order. A failure to list pages ends
    /// the run after logging, and the finally block logs completion on every exit, early returns
    /// included.
    /// </summary>
    public static void SyncCache(
      string url,
      string username,
      string password,
      string cacheDir,
      bool cleanCache,
      IListener logger)
    {
      logger.LogMessage("------------------------------------------------------------");
      logger.LogMessage("Start cache syncronization");
      try
      {
        logger.LogMessage("NOTE - Cleaning cache folder...");
        // With cleanCache every file in cacheDir is removed, screenshots included; otherwise only
        // the *.wiki page files go, so existing images remain on disk.
        foreach (string file in (cleanCache ? 
          Directory.EnumerateFiles(cacheDir) : 
          Directory.EnumerateFiles(cacheDir, "*.wiki")))
        {
          // A file that cannot be deleted is logged and skipped, so one locked file does not stop
          // the sync.
          try
          {
            File.Delete(file);
          }
          catch (Exception ex)
          {
            logger.LogMessage(string.Format("WARNING - Cannot delete file '{0}'. {1}", file, ex.Message));
          }
        }
        Site site;
        PageList pageList;
        try
        {
          // Creating the Site and filling the page list share one try block, so a connection
          // failure and a listing failure end with the same error message.
          logger.LogMessage("NOTE - Downloading list of web pages...");
          site = new Site(url, username, password);
          pageList = new PageList(site);
          pageList.FillFromTransclusionsOfPage(TemplateName);
        }
        catch (Exception ex)
        {
          logger.LogMessage(string.Format("ERROR - Cannot download list of Web pages. {0}", ex.Message));
          return;
        }

        // A listener stopped during the list download ends the run before any page is touched.
        if (!logger.IsRunning())
          return;

        int i = 0;
        foreach (Page page in pageList)
        {
          ++i;
          // The percentage comes from the 1-based position with integer division: the 3rd of 12
          // pages reports 25, and the last reports 100. The loop body runs only when the list has
          // pages, so the divisor is never zero here.
          logger.MakeProgress((uint)((i * 100) / pageList.Count()));
          // SyncPage returns false only when the listener has stopped; page-level load, parse and
          // write errors are logged and the loop goes on.
          if (!SyncPage(site, page, logger, cacheDir))
            return;
        }
      }
      finally
      {
        logger.LogMessage("Syncronization has been completed!");
        logger.LogMessage("------------------------------------------------------------");            
      }
    }

    /// <summary>
    /// Refreshes the cache entry of a single application, found by its m_wiki page title, without
    /// cleaning the cache folder first.
    /// </summary>
    public static void SyncApp(
      string url,
      string username,
      string password,
      string cacheDir,
      IListener logger,
      ApplicationData app)
    {
      logger.LogMessage("------------------------------------------------------------");
      logger.LogMessage("Start cache syncronization");
      try
      {
        Site site;
        try
        {
          logger.LogMessage("NOTE - Downloading list of web pages...");
          // Only the Site connection is made here; a failure is logged and the call returns, with
          // the finally block still logging completion.
          site = new Site(url, username, password);
        }
        catch (Exception ex)
        {
          logger.LogMessage(string.Format("ERROR - Cannot download list of Web pages. {0}", ex.Message));
          return;
        }

        if (!logger.IsRunning())
          return;

        // Progress jumps to 100 before the single page is loaded, since there is only one step.
        logger.MakeProgress(100);
        // The return value is ignored: with one page there is nothing left to stop.
        SyncPage(site, new Page(site, app.m_wiki), logger, cacheDir);
      }
      finally
      {
        logger.LogMessage("Syncronization has been completed!");
        logger.LogMessage("------------------------------------------------------------");            
      }
    }

    /// <summary>
    /// Downloads one page with its metadata, fetches its screenshot if the template names one, and
    /// writes the page to '&lt;cacheDir&gt;&lt;decorated title&gt;.wiki'. It returns false only
    /// when the listener stops, telling SyncCache to quit; every other outcome, including errors
    /// and pages without text, returns true.
    /// </summary>
    public static bool SyncPage(
      Site site,
      Page page,
      IListener logger,
      string cacheDir)
    {
      logger.LogMessage(string.Format(@"NOTE - Loading '{0}'", page.title));
      if (!logger.IsRunning())
        return false;
      
      // cacheDir is joined by plain concatenation, so it must end with a directory separator:
      // 'cache/' plus title 'Foo' gives 'cache/Foo.wiki'.
      string file = string.Format("{0}{1}.wiki", cacheDir, DecorateFileName(page.title));
      try
      {
        page.LoadWithMetadata();
      }
      catch (Exception ex)
      {
        logger.LogMessage(string.Format("ERROR - [{0}] Cannot load page. {1}", page.title, ex.Message));
        // A page that fails to load is skipped while the sync continues; nothing is written, so a
        // cache file left from an earlier run stays as it was.
        return true;
      }

      // No text means nothing to cache; the method returns without writing a file.
      if (page.text == null)
        return true;
      Dictionary<string, string> vals = null;
      try
      {
        // The page is parsed here only to find the screenshot name; no timestamp is set, so the
        // PageTimestamp entry holds the default DateTime and vals is dropped when this method
        // ends.
        SwPage swPage = new SwPage
        {
          m_text = page.text,
          m_title = page.title
        };
        // A parse failure is logged and leaves vals null, which skips the screenshot step but
        // still writes the page text below.
        vals = ParsePage(swPage, logger);
      }
      catch (Exception ex)
      {
        logger.LogMessage(string.Format("ERROR - [{0}] Cannot parse page. {1}", page.title, ex.Message));
      }
      // Checked again after the network load so that a stop request takes effect before the
      // screenshot download and the file write.
      if (!logger.IsRunning())
        return false;

      string screenshotName;
      // vals is also null when ParsePage finds no Software block or only its two pseudo-keys, so
      // such pages get no screenshot.
      if (null != vals && 
          vals.TryGetValue(ScreenshotField, out screenshotName) &&
          !string.IsNullOrEmpty(screenshotName))
      {
        try
        {
          // The image keeps its decorated name without the .wiki suffix, which is why SyncCache
          // without cleanCache leaves it in place.
          string screenshotFile = cacheDir + DecorateFileName(screenshotName);
          if (screenshotName.StartsWith("http://"))
          {
            using (WebClient webClient = new WebClient())
            {
              webClient.DownloadFile(screenshotName, screenshotFile);
            }
          }
          else
          {
            Page screenshotPage = new Page(site, "File:" + screenshotName);
            // When a copy is already cached, its write time is given to the File page as its
            // timestamp before DownloadImage runs.
            if (File.Exists(screenshotFile))
              screenshotPage.timestamp = File.GetLastWriteTimeUtc(screenshotFile);
            screenshotPage.DownloadImage(screenshotFile);
          }
        }
        catch (Exception ex)
        {
          logger.LogMessage(string.Format("ERROR - [{0}] Cannot load image '{2}'. {1}", page.title, ex.Message, screenshotName));
        }
      }

      // Image errors above are only logged; the page file is written regardless.
      try
      {
        // File layout read back by CacheIterator: the title alone on the first line, then the raw
        // wikitext exactly as loaded.
        using (StreamWriter writer = new StreamWriter(file))
        {
          writer.WriteLine(page.title);
          writer.Write(page.text);
        }
        // The file's write time carries the wiki edit time over to CacheIterator; a MinValue
        // timestamp is skipped, leaving the file's own write time.
        if (page.timestamp != DateTime.MinValue)
          File.SetLastWriteTimeUtc(file, page.timestamp);
      }
      catch (Exception ex)
      {
        logger.LogMessage(string.Format("ERROR - [{0}] Cannot write page on disk. {1}", page.title, ex.Message));
      }
      // Write failures are logged too, so reaching here means the caller should keep going.
      return true;
    }

    /// <summary>
    /// Extracts the parameters of the first Software template on the page as a name-to-value
    /// dictionary, plus the PageTitle and PageTimestamp pseudo-keys. It returns null with a warning
    /// when the text is empty or the template or its closing braces are missing, and null without a
    /// warning when the template has no parameters.
    /// </summary>
    private static Dictionary<string, string> ParsePage(
      SwPage page,
      IListener logger)
    {
      if (!string.IsNullOrEmpty(page.m_text))
      {
        // Case-insensitive search, so '{{Software' and '{{software' both match; '{{Software2'
        // matches too and is handled below.
        int listBegin = page.m_text.IndexOf(SoftwareTemplate, StringComparison.CurrentCultureIgnoreCase);
        if (-1 != listBegin)
        {
          listBegin += SoftwareTemplate.Length;
          // The block ends at the first '}}' after the template name; for
          // '{{Software|name=Foo|author=Bar}}' everything between 'Software' and '}}' is scanned
          // for parameters.
          int listEnd = page.m_text.IndexOf("}}", listBegin + 1);

          if (-1 != listEnd)
          {
            if (page.m_text[listBegin] == '2') // if template is Software2, skip '2'
              ++listBegin;

            Dictionary<string, string> list = new Dictionary<string, string>();

            list.Add(SoftwareDataProvider.PageTitle, page.m_title);
            // The time is stored in a fixed-width yyyyMMdd-HH:mm:ss form, so Load can pick the
            // newer of two duplicates by plain string comparison and the DateTime reader can parse
            // it back with the same pattern.
            list.Add(SoftwareDataProvider.PageTimestamp, page.m_modificationTimestamp.ToString("yyyyMMdd-HH':'mm':'ss"));

            // Matching is limited to the block range, so headers after the closing braces are
            // ignored; the loop advances by reusing the next match it already computed.
            for (Match paramNameMatch = paramNameRegEx.Match(page.m_text, listBegin, listEnd - listBegin);
              paramNameMatch.Success; )
            {
              // Group 1 includes any spaces typed before '=', so '| name =' yields 'name' only
              // after Trim.
              string paramName = paramNameMatch.Groups[1].Captures[0].Value.Trim();
              Match nextMatch = paramNameMatch.NextMatch();
              string paramValue;
              // A value runs from the end of its header to the start of the next header, or to
              // listEnd for the last one. For '|name=Foo |author=Bar}}' the raw values are 'Foo '
              // and 'Bar'.
              if (nextMatch.Success)
              {
                paramValue = page.m_text.Substring(
                  paramNameMatch.Index + paramNameMatch.Length, nextMatch.Index - (paramNameMatch.Index + paramNameMatch.Length));
              }
              else
              {
                paramValue = page.m_text.Substring(
                  paramNameMatch.Index + paramNameMatch.Length, listEnd - (paramNameMatch.Index + paramNameMatch.Length));
              }
              // Entities such as '&amp;' are decoded and non-breaking spaces become ordinary
              // spaces, so later comparisons and list splitting see plain text.
              paramValue = WebUtility.HtmlDecode(paramValue).Replace("\u00A0", " ");

              // Only the first line of a description is kept; text on the following lines up to
              // the next parameter is dropped.
              if (paramName == WikiApp_description)
              {
                int lineEnd = paramValue.IndexOf("\n");
                if (-1 != lineEnd)
                  paramValue = paramValue.Substring(0, lineEnd);
              }
              int commentBegin;
              // Each HTML comment is cut out, looping until none is left; an unclosed '<!--' drops
              // everything after it. For 'yes <!-- check -->' the result is 'yes ' before
              // trimming.
              while (-1 != (commentBegin = paramValue.IndexOf("<!--")))
              {
                int commentEnd = paramValue.IndexOf("-->", commentBegin);
                if (-1 == commentEnd)
                  paramValue = paramValue.Substring(0, commentBegin);
                else
                  paramValue = paramValue.Substring(0, commentBegin) + paramValue.Substring(commentEnd + 3);
              }
              paramValue = paramValue.Trim();
              // A pipe left at the end of a value is removed with the space before it: '|name=Foo
              // |}}' gives 'Foo |' here and 'Foo' after this step.
              if (paramValue.EndsWith("|"))
                paramValue = paramValue.Substring(0, paramValue.Length - 1).Trim();

              // The first occurrence of a parameter wins; later duplicates, and any parameter
              // named like a pseudo-key, are only logged.
              if (!list.ContainsKey(paramName))
                list.Add(paramName, paramValue);
              else
                logger.LogMessage(string.Format("WARNING - [{0}] Duplicated parameter: '{1}'", page.m_title, paramName));

              paramNameMatch = nextMatch;
            }

            // The two pseudo-keys are always present, so more than two entries means at least one
            // real parameter; a template with none yields null.
            if (list.Count > 2)
              return list;
            return null;
          }
          else
            logger.LogMessage(string.Format("WARNING - [{0}] Cannot find end of the Software block ", page.m_title));
        }
        else
          logger.LogMessage(string.Format("WARNING - [{0}] Cannot find '{1}'", page.m_title, SoftwareTemplate));
      }
      else
        logger.LogMessage(string.Format("WARNING - [{0}] Cannot load page", page.m_title));
      // Reached only through the three warning branches above.
      return null;
    }


    //---------------------------------------------------------------------------
    public class DataSet
    {
      /// <summary>
      /// Union of every key seen across all accepted pages, pseudo-keys included; CreateCsvFile
      /// uses it as the column set.
      /// </summary>
      public readonly HashSet<string> m_uniqueKeys = new HashSet<string>();
      /// <summary>
      /// One entry per application: a map from language code (such as 'en' or 'de') to that
      /// language page's parameters. Records are added in the order their first page is read.
      /// </summary>
      public readonly List<Dictionary<string, Dictionary<string, string>>> m_records = new List<Dictionary<string, Dictionary<string, string>>>();
    }

    //---------------------------------------------------------------------------
    public static DataSet Load(
      IPageIterator iterator,
      IListener logger
      )
    {
      // Reads every page from the iterator, parses it and groups pages describing the same
      // application into one record keyed by language. Pages without a usable Software block or
      // without a name parameter are skipped, and the loop never stops before the iterator is
      // exhausted.
      DataSet dataset = new DataSet();
      // Maps the base page title, the title without its language prefix, to the record it joined,
      // so translations of one page meet in the same record.
      Dictionary<string, Dictionary<string, Dictionary<string, string>>> appLangRecords = 
        new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();
      // Maps the value of the name parameter to its record, so pages with different titles but the
      // same application name are merged as well.
      Dictionary<string, Dictionary<string, Dictionary<string, string>>> uniqueApplicationNames = 
        new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();
      // Reads the base title from a '{{languages|...}}' or '{{languages-...}}' template, ignoring
      // case and surrounding spaces: '{{Languages|Foo}}' gives 'Foo'.
      Regex languagesTemplateParser = new Regex(@"{{languages\s*[-|]\s*(.*?)\s*}}", RegexOptions.IgnoreCase);
      for (;;)
      {
        // Pages are processed in iterator order, which decides which page creates a record and
        // which pages join it.
        SwPage swPage = iterator.GetNext();
        if (swPage == null)
          break;

        // ParsePage has already logged why a page was unusable; such pages are simply skipped
        // here.
        Dictionary<string, string> vals = ParsePage(swPage, logger);
        if (vals == null || vals.Count == 0)
          continue;

        string appName;
        // Pages whose template has no name parameter are logged and dropped before their keys
        // reach m_uniqueKeys.
        if (!vals.TryGetValue(WikiApp_name, out appName))
        {
          logger.LogMessage(string.Format("ERROR - [{0}] Application name is not defined", swPage.m_title));
          continue;
        }
        // Keys are collected before grouping, so a page that later loses a duplicate contest still
        // contributes its columns.
        foreach (string k in vals.Keys)
          dataset.m_uniqueKeys.Add(k);

        // Detect language of the page
        string baseTitle = swPage.m_title;
        string pageLanguage = "en";
        // A prefix before the first colon is read as a language code: 'De:Foo' gives language 'de'
        // and base title 'Foo'. Titles without a colon are English and keep their full title as
        // base title.
        int posOfLangSep = baseTitle.IndexOf(':');
        if (-1 != posOfLangSep)
        {
          string lang = baseTitle.Substring(0, posOfLangSep).ToLower();
          // User pages carry no language; only when a '/' follows is the part after that first
          // slash used as base title, otherwise the whole 'User:...' title stays the key.
          if ("user" == lang)
          {
            // User:<user name>/<application page>
            int posOfEnd = baseTitle.IndexOf('/', posOfLangSep);
            if (-1 != posOfEnd)
            {
              baseTitle = baseTitle.Substring(posOfEnd + 1);
              pageLanguage = "en";
            }
          }
          else
          {
            // Any other prefix is taken as the language code exactly as written, lower-cased.
            pageLanguage = lang;
            baseTitle = swPage.m_title.Substring(posOfLangSep + 1);
            // A languages template in the text overrides the base title, so a page with a
            // translated title such as 'Fr:Bar' containing '{{languages|Foo}}' joins the record of
            // 'Foo'.
            Match languageMatch = languagesTemplateParser.Match(swPage.m_text);
            if (languageMatch.Success && languageMatch.Groups.Count == 2)
              baseTitle = languageMatch.Groups[1].Value;
          }
        }

        Dictionary<string, Dictionary<string, string>> langDic;
        // Grouping order: a known base title wins, then a known application name, otherwise a new
        // record is created and added to dataset.m_records. Example: 'Foo' with name 'Foo App'
        // creates a record, 'De:Foo' joins it by base title, and 'Bar' with name 'Foo App' joins
        // it by name.
        if (!appLangRecords.TryGetValue(baseTitle, out langDic))
        {
          if (!uniqueApplicationNames.TryGetValue(appName, out langDic))
          {
            langDic = new Dictionary<string, Dictionary<string, string>>();
            dataset.m_records.Add(langDic);
            uniqueApplicationNames.Add(appName, langDic);
          }
          // A record reached through the name is also registered under this page's base title, so
          // later translations of this page find it directly.
          appLangRecords.Add(baseTitle, langDic);
        }
        else
        {
          // Registers the name of a page that joined by title, so later pages with that name but
          // another title also find this record; a name already mapped keeps its first record.
          if (!uniqueApplicationNames.ContainsKey(appName))
            uniqueApplicationNames.Add(appName, langDic);
        }

        // Each record holds one parameter set per language code.
        if (!langDic.ContainsKey(pageLanguage))
        {
          langDic.Add(pageLanguage, vals);
        }
        else
        {
          // Both page titles are logged before the choice is made.
          logger.LogMessage(string.Format("ERROR - Duplicated software entries found in '{0}' and '{1}'",
            langDic[pageLanguage][SoftwareDataProvider.PageTitle],
            vals[SoftwareDataProvider.PageTitle]));
          // On a clash the page with the later PageTimestamp replaces the stored one; the
          // fixed-width strings sort in time order, so '20150302-10:00:00' beats
          // '20141231-23:59:59'. On equal timestamps the page stored first stays.
          if (String.Compare(langDic[pageLanguage][SoftwareDataProvider.PageTimestamp], vals[SoftwareDataProvider.PageTimestamp]) < 0)
            langDic[pageLanguage] = vals;
        }
      }
      return dataset;
    }

    //---------------------------------------------------------------------------
    public static void CreateCsvFile(IPageIterator iterator, string filePath, IListener logger)
    {
      // Writes the dataset as a semicolon-separated table: a header with every key, then one line
      // per language page of each application. The file at filePath is created or overwritten.
      DataSet dataset = Load(iterator, logger);
      using (TextWriter writer = new StreamWriter(filePath))
      {
        bool first = true;

        // Header columns follow the enumeration of m_uniqueKeys; every row below walks the same
        // set, unchanged in between, so each value lands under its header.
        foreach (string key in dataset.m_uniqueKeys)
        {
          if (first)
            first = false;
          else
            writer.Write(';');
          writer.Write(key);
        }
        writer.WriteLine();

        foreach (Dictionary<string, Dictionary<string, string>> record in dataset.m_records)
        {
          // Each language variant becomes a row of its own, so an application with English and
          // German pages produces two rows.
          foreach (var dictionary in record.Values)
          {
            first = true;
            foreach (string key in dataset.m_uniqueKeys)
            {
              if (first)
                first = false;
              else
                writer.Write(';');
              string val;
              // Missing keys and empty values leave the field empty between the separators.
              if (dictionary.TryGetValue(key, out val))
              {
                if (!string.IsNullOrEmpty(val))
                {
                  // Values are always quoted with inner quotes doubled, CR dropped, and LF and
                  // non-breaking spaces turned into spaces, so each record stays on one line and a
                  // ';' inside a value does not split it; a value a"b is written as "a""b".
                  writer.Write("\"" + val.Replace("\"", "\"\"").Replace("\r", "").Replace("\n", " ").Replace("\u00A0", " ") + "\"");
                }
              }
            }
            writer.WriteLine();
            writer.Flush();
          }
        }
      }
    }



    /// <summary>
    /// Reads a yes/no parameter as a bool, case-insensitively. 'Yes' gives true and 'NO' gives
    /// false, both returning true; a missing key or an empty value returns false with value false,
    /// and any other text also returns false but is logged with appName.
    /// </summary>
    public static bool TryGetValue(this Dictionary<string, string> dictionary, string key, out bool value, IListener listener, string appName)
    {
      string val;
      value = false;
      if (dictionary.TryGetValue(key, out val))
      {
        //"yes", "no" or "" (case-insensitive)
        switch (val.ToLower())
        {
          case "yes":
            value = true;
            return true;
          case "no":
            value = false;
            return true;
          // An empty value counts as unspecified and is not logged.
          case "":
            break;
          default:
            listener.LogMessage(string.Format("WARNING - [{2}] Wrong Bool value for parameter '{0}': '{1}'", key, val, appName));
            break;
        }
      }
      return false;
    }

    /// <summary>
    /// Same rules as the bool overload, but value stays null unless the text is yes or no, so
    /// callers can tell 'not stated' from 'no'.
    /// </summary>
    public static bool TryGetValue(this Dictionary<string, string> dictionary, string key, out bool? value, IListener listener, string appName)
    {
      string val;
      value = null;
      if (dictionary.TryGetValue(key, out val))
      {
        //"yes", "no" or "" (case-insensitive)
        switch (val.ToLower())
        {
          case "yes":
            value = true;
            return true;
          case "no":
            value = false;
            return true;
          case "":
            break;
          default:
            listener.LogMessage(string.Format("WARNING - [{2}] Wrong Bool value for parameter '{0}': '{1}'", key, val, appName));
            break;
        }
      }
      return false;
    }

    /// <summary>
    /// Looks the key up in the requested language first and in English second, skipping null
    /// dictionaries. A key present with an empty value in the requested language is returned as
    /// empty, without falling back.
    /// </summary>
    static bool TryGetValue(
      Dictionary<string, string> enParams,
      Dictionary<string, string> nativeParams,
      string key,
      out string value)
    {
      if (null != nativeParams && nativeParams.TryGetValue(key, out value))
        return true;
      if (null != enParams && enParams.TryGetValue(key, out value))
        return true;
      value = null;
      return false;
    }

    /// <summary>
    /// Unlike the string lookup, an empty or unrecognised value in the requested language falls
    /// back to English, because the bool? reader returns false for it; an unrecognised value is
    /// logged for each dictionary that holds it.
    /// </summary>
    static bool TryGetValue(
      Dictionary<string, string> enParams,
      Dictionary<string, string> nativeParams,
      string key,
      out bool? value,
      IListener logger,
      string appName)
    {
      if (null != nativeParams && TryGetValue(nativeParams, key, out value, logger, appName))
        return true;
      if (null != enParams && TryGetValue(enParams, key, out value, logger, appName))
        return true;
      value = null;
      return false;
    }

    /// <summary>
    /// Date-only form for callers that do not need the raw text.
    /// </summary>
    static bool TryGetValue(
      Dictionary<string, string> enParams, 
      Dictionary<string, string> nativeParams, 
      string key, 
      out DateTime value,
      IListener logger,
      string appName)
    {
      string dummy;
      return TryGetValue(enParams, nativeParams, key, out value, out dummy, logger, appName);
    }

    /// <summary>
    /// Finds the key in the same language-first order, then parses the text as a date. strValue
    /// keeps the raw text even when parsing fails and is null when the key is absent; value is
    /// DateTime.MinValue whenever false is returned.
    /// </summary>
    static bool TryGetValue(
      Dictionary<string, string> enParams,
      Dictionary<string, string> nativeParams,
      string key,
      out DateTime value,
      out string strValue,
      IListener logger,
      string appName)
    {
      // The first dictionary holding the key decides; an empty value there ends the lookup without
      // a warning and without trying English.
      if (null != nativeParams && nativeParams.TryGetValue(key, out strValue) ||
          null != enParams && enParams.TryGetValue(key, out strValue))
      {
        if (!string.IsNullOrEmpty(strValue))
        {
          // Partial dates are accepted: '2015-03' parses as 1 March 2015 and '2015' as 1 January
          // 2015, while 'yyyyMMdd-HH:mm:ss' reads back the PageTimestamp written by ParsePage.
          string[] formats = new[] {
                  "yyyy-MM-dd",
                  "yyyy-MM",
                  "yyyy",
                  "yyyyMMdd-HH':'mm':'ss",
                  "dd-MM-yyyy",
                  "MM-yyyy",
              };
          DateTime result;
          // A fixed en-US culture makes parsing independent of the machine's regional settings.
          if (DateTime.TryParseExact(strValue, formats, new CultureInfo("en-US"), DateTimeStyles.None, out result))
          {
            value = result;
            return true;
          }
          // Fallback for dates inside other text: the first yyyy-MM-dd found is parsed on its own,
          // so 'v2 (2015-03-02)' yields 2 March 2015.
          Match m = timestampRegEx.Match(strValue);
          if (m.Success &&
              DateTime.TryParseExact(m.Groups[1].Captures[0].Value, formats, new CultureInfo("en-US"), DateTimeStyles.None, out result))
          {
            value = result;
            return true;
          }
          // Only text that neither parse accepts is reported; the raw text still reaches strValue.
          logger.LogMessage(string.Format("WARNING - [{0}] Cannot parse timetsamp '{1}'", appName, strValue));
        }
      }
      else
        strValue = null;
      value = DateTime.MinValue;
      return false;
    }

    /// <summary>
    /// Builds one ApplicationData for each record in dataset, taking values from the requested
    /// language and falling back to English. Free-text lists are sorted into enum sets; values that
    /// are not recognised are collected and logged once at the end. applicationList is cleared
    /// first.
    /// </summary>
    public static void Transform(
      DataSet dataset, 
      List<ApplicationData> applicationList, 
      string language, 
      IListener logger
      )
    {
      applicationList.Clear();
      // m_index counts every record, including ones later dropped as duplicates, so the indexes in
      // applicationList can skip numbers.
      int index = 0;
      // Unknown sets for logging
      HashSet<string> unknownPlatformSet = new HashSet<string>();
      HashSet<string> unknownGenreSet = new HashSet<string>();
      HashSet<string> unknownLanguageSet = new HashSet<string>();
      HashSet<string> unknownProfileSet = new HashSet<string>();
      HashSet<string> unknownMapSourceSet = new HashSet<string>();
      HashSet<string> unknownAccessibilitySet = new HashSet<string>();
      HashSet<string> unknownMapDataEnumSet = new HashSet<string>();
      // uniqueNames decides which ApplicationData objects are kept; the first record with a given
      // Name wins, in m_records order.
      HashSet<string> uniqueNames = new HashSet<string>();
      HashSet<string> unknownEditSet = new HashSet<string>();

      foreach (Dictionary<string, Dictionary<string, string>> info in dataset.m_records)
      {
        Dictionary<string, string> enValues;
        // Either lookup may leave its dictionary null; every TryGetValue helper below skips null
        // dictionaries.
        info.TryGetValue("en", out enValues);
        Dictionary<string, string> nativeValues;
        info.TryGetValue(language, out nativeValues);
        // A record with neither English nor the requested language uses the first parameter set
        // its dictionary yields as the native set.
        if (nativeValues == null && enValues == null)
        {
          foreach (Dictionary<string, string> values in info.Values)
          {
            nativeValues = values;
            break;
          }
        }

        ApplicationData swDescriptor = new ApplicationData();
        {
          swDescriptor.m_index = index++;

          // String fields take the requested-language value, else the English one, else null.
          TryGetValue(enValues, nativeValues, WikiApp_name, out swDescriptor.m_name);
          // m_wiki is the page title; SyncApp uses it to refresh this application, and every
          // warning below uses it as a label.
          TryGetValue(enValues, nativeValues, SoftwareDataProvider.PageTitle, out swDescriptor.m_wiki);

          TryGetValue(enValues, nativeValues, WikiApp_author, out swDescriptor.m_author);
          // An empty or missing author is shown as '?'.
          if (string.IsNullOrEmpty(swDescriptor.m_author))
            swDescriptor.m_author = "?";

          // The raw date text is kept in m_dateStr beside the parsed value, so a date such as
          // 'spring 2015' is still available as text.
          TryGetValue(enValues, nativeValues, WikiApp_date, out swDescriptor.m_date, out swDescriptor.m_dateStr, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_version, out swDescriptor.m_version);
          TryGetValue(enValues, nativeValues, WikiApp_price, out swDescriptor.m_price);
          // Case-insensitive match: 'Free', 'GRATIS' and 'gratis' all become 'free'; any other
          // price text is kept as written.
          if (String.Compare("free", swDescriptor.m_price, true) == 0 || String.Compare("gratis", swDescriptor.m_price, true) == 0)
            swDescriptor.m_price = "free";

          TryGetValue(enValues, nativeValues, WikiApp_license, out swDescriptor.m_license);
          TryGetValue(enValues, nativeValues, SoftwareDataProvider.ScreenshotField, out swDescriptor.m_screenshot);
          TryGetValue(enValues, nativeValues, WikiApp_web, out swDescriptor.m_www);
          TryGetValue(enValues, nativeValues, WikiApp_googlePlayID, out swDescriptor.m_googlePlayID);
          TryGetValue(enValues, nativeValues, WikiApp_appStoreID, out swDescriptor.m_appStoreID);
          TryGetValue(enValues, nativeValues, WikiApp_description, out swDescriptor.m_description);
          // Parses the PageTimestamp pseudo-key back into a DateTime using the yyyyMMdd-HH:mm:ss
          // layout that ParsePage wrote.
          TryGetValue(enValues, nativeValues, SoftwareDataProvider.PageTimestamp, out swDescriptor.m_wikiModificationTime, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_firefoxMarketPlaceID, out swDescriptor.m_firefoxMarketplaceID);

          // The raw list texts go into the m_list fields and are split into enum sets further
          // down.
          TryGetValue(enValues, nativeValues, WikiApp_platform, out swDescriptor.m_platforms.m_list);
          TryGetValue(enValues, nativeValues, WikiApp_genre, out swDescriptor.m_genre.m_list);
          TryGetValue(enValues, nativeValues, WikiApp_languages, out swDescriptor.m_languages);
          TryGetValue(enValues, nativeValues, WikiApp_profiles, out swDescriptor.m_routingProfiles.m_list);

          TryGetValue(enValues, nativeValues, WikiApp_createRouteViaWaypoints, out swDescriptor.m_createRouteViaWaypoints, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_routingProviders, out swDescriptor.m_routingProviders);
          TryGetValue(enValues, nativeValues, WikiApp_calculateRouteOffline, out swDescriptor.m_calculateRouteOffline, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_calculateRoute, out swDescriptor.m_calculateRoute, logger, swDescriptor.m_wiki);
          // The alias "routing" is read only when "calculateRoute" gave no value.
          if (!swDescriptor.m_calculateRoute.HasValue)
            TryGetValue(enValues, nativeValues, WikiApp_routing, out swDescriptor.m_calculateRoute, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_turnRestrictions, out swDescriptor.m_turnRestrictions, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_avoidTraffic, out swDescriptor.m_avoidTraffic, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_trafficProvider, out swDescriptor.m_trafficProvider);
          // The route flag is combined with nullable OR: true in any operand gives true, all false
          // gives false, otherwise null remains. calculateRoute null with calculateRouteOffline
          // true gives true; calculateRoute null with the other three false gives null.
          swDescriptor.m_calculateRoute = 
            swDescriptor.m_calculateRoute | 
            (swDescriptor.m_calculateRouteOffline | swDescriptor.m_createRouteViaWaypoints | swDescriptor.m_turnRestrictions);

          TryGetValue(enValues, nativeValues, WikiApp_predefinedRoute, out swDescriptor.m_predefinedRoute, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_turnLanes, out swDescriptor.m_turnLanes, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_navToPoint, out swDescriptor.m_navToPoint, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_findLocation, out swDescriptor.m_findLocation, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_findNearbyPOI, out swDescriptor.m_findNearbyPOI, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_voice, out swDescriptor.m_voice, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_keepOnRoad, out swDescriptor.m_keepOnRoad, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_withoutGPS, out swDescriptor.m_withoutGPS, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_navigating, out swDescriptor.m_navigation, logger, swDescriptor.m_wiki);
          // Any of these five guidance features marks the application as navigating even when
          // 'navigating' says no or is missing.
          if (swDescriptor.m_navToPoint == true ||
              swDescriptor.m_turnLanes == true ||
              swDescriptor.m_voice == true ||
              swDescriptor.m_keepOnRoad == true ||
              swDescriptor.m_predefinedRoute == true)
            swDescriptor.m_navigation = true;

          // Raw list texts for map data, data source and accessibility are stored here and parsed
          // into sets after every field has been read.
          TryGetValue(enValues, nativeValues, WikiApp_mapData, out swDescriptor.m_mapDataList);
          TryGetValue(enValues, nativeValues, WikiApp_dataSource, out swDescriptor.m_mapSourceList);
          TryGetValue(enValues, nativeValues, WikiApp_accessibility, out swDescriptor.m_accessibilityList);
          TryGetValue(enValues, nativeValues, WikiApp_textOnlyUI, out swDescriptor.m_textOnlyUI, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_brailleUI, out swDescriptor.m_brailleUI, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_explorerMode, out swDescriptor.m_explorerMode, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_publicTransportMode, out swDescriptor.m_publicTransportMode, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_dangerWarnings, out swDescriptor.m_dangerWarnings, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_screenReader, out swDescriptor.m_screenReaderList);
          TryGetValue(enValues, nativeValues, WikiApp_screenReaderLang, out swDescriptor.m_screenReaderLangList);

          TryGetValue(enValues, nativeValues, WikiApp_addPoi, out swDescriptor.m_addPoi, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_addWay, out swDescriptor.m_addWay, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_editPoi, out swDescriptor.m_editPoi, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_editTags, out swDescriptor.m_editTags, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_editGeom, out swDescriptor.m_editGeom, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_editRelations, out swDescriptor.m_editRelations, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_editRelations, out swDescriptor.m_editRelations, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_viewNotes, out swDescriptor.m_viewNotes, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_editNotes, out swDescriptor.m_editNotes, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_offsetDBsupport, out swDescriptor.m_offsetDBsupport, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_uploadOSMData, out swDescriptor.m_uploadOsmData, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_editSource, out swDescriptor.m_editSourceList);

          TryGetValue(enValues, nativeValues, WikiApp_rotateMap, out swDescriptor.m_rotateMap, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_3D, out swDescriptor.m_3d, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_rendererOutputFormats, out swDescriptor.m_rendererOutputFormats);

          TryGetValue(enValues, nativeValues, WikiApp_showSpeed, out swDescriptor.m_showSpeed, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_customInterval, out swDescriptor.m_customInterval, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_fastWayPointAdding, out swDescriptor.m_fastWayPointAdding, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_geotagging, out swDescriptor.m_geotagging, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_sendPosition, out swDescriptor.m_sendPosition, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_showAltitudeDiagram, out swDescriptor.m_showAltitudeDiagram, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_showDOP, out swDescriptor.m_showDOP, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_showExistingTrack, out swDescriptor.m_showExistingTrack, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_showNMEAlive, out swDescriptor.m_showNMEAlive, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_showSatellites, out swDescriptor.m_showSatellites, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_showTrack, out swDescriptor.m_showTrack, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_trackFormats, out swDescriptor.m_trackFormats);
          // 'formats' is an alternative name, read only when trackFormats is missing or empty.
          if (string.IsNullOrEmpty(swDescriptor.m_trackFormats))
            TryGetValue(enValues, nativeValues, WikiApp_formats, out swDescriptor.m_trackFormats);
          TryGetValue(enValues, nativeValues, WikiApp_tracking, out swDescriptor.m_tracking, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_uploadGPX, out swDescriptor.m_uploadGPX, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_showOpeningHours, out swDescriptor.m_showOpeningHours, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_showPhoneNumber, out swDescriptor.m_showPhoneNumber, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_showWebsite, out swDescriptor.m_showWebsite, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_code, out swDescriptor.m_code);
          TryGetValue(enValues, nativeValues, WikiApp_framework, out swDescriptor.m_framework);
          TryGetValue(enValues, nativeValues, WikiApp_repo, out swDescriptor.m_repo);
          TryGetValue(enValues, nativeValues, WikiApp_languagesurl, out swDescriptor.m_languagesurl);
          TryGetValue(enValues, nativeValues, WikiApp_macAppStoreID, out swDescriptor.m_macAppStoreID);
          TryGetValue(enValues, nativeValues, WikiApp_map, out swDescriptor.m_map, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_microsoftAppID, out swDescriptor.m_microsoftAppID);
          TryGetValue(enValues, nativeValues, WikiApp_monitoring, out swDescriptor.m_monitoring, logger, swDescriptor.m_wiki);
          TryGetValue(enValues, nativeValues, WikiApp_fDroidID, out swDescriptor.m_fDroidID);
          TryGetValue(enValues, nativeValues, WikiApp_asin, out swDescriptor.m_asin);
          TryGetValue(enValues, nativeValues, WikiApp_bbWorldID, out swDescriptor.m_bbWorldID);

          // Parse lists
          // EditSource list
          if (!string.IsNullOrEmpty(swDescriptor.m_editSourceList))
          {
            // Lists are lower-cased and split on ';' or ','; each item is trimmed and matched
            // exactly. Empty items, as from 'online;' or 'a,,b', become '' and end up in the
            // unknown set.
            foreach (string item in swDescriptor.m_editSourceList.ToLower().Split(new[] { ';', ',' }))
            {
              string source = item.Trim();
              switch (source)
              {
                case WikiApp_editSourceCache:
                  swDescriptor.m_editSource.Add(EditSource.Cache);
                  break;
                case WikiApp_editSourceOffline:
                  swDescriptor.m_editSource.Add(EditSource.Offline);
                  break;
                case WikiApp_editSourceOnline:
                  swDescriptor.m_editSource.Add(EditSource.Online);
                  break;
                default:
                  unknownEditSet.Add(source);
                  break;
              }
            }
          }
          // MapDataSource list
          if (!string.IsNullOrEmpty(swDescriptor.m_mapSourceList))
          {
            // The datasource list shares the online, cache and offline words with editSource but
            // fills m_mapSource.
            foreach (string item in swDescriptor.m_mapSourceList.ToLower().Split(new[] { ';', ',' }))
            {
              string source = item.Trim();
              switch (source)
              {
                case WikiApp_editSourceOnline:
                  swDescriptor.m_mapSource.Add(MapDataSource.Online);
                  break;
                case WikiApp_editSourceCache:
                  swDescriptor.m_mapSource.Add(MapDataSource.Cache);
                  break;
                case WikiApp_editSourceOffline:
                  swDescriptor.m_mapSource.Add(MapDataSource.Offline);
                  break;
                default:
                  unknownMapSourceSet.Add(source);
                  break;
              }
            }
          }
          // Accessibility list
          if (!string.IsNullOrEmpty(swDescriptor.m_accessibilityList))
          {
            foreach (string item in swDescriptor.m_accessibilityList.ToLower().Split(new[] { ';', ',' }))
            {
              string acc = item.Trim();
              switch (acc)
              {
                // 'no' and 'none' are accepted but add nothing, leaving m_accessibilitySet empty
                // unless other items follow.
                case "no":
                case "none":
                  // Do nothing
                  break;
                case "blind":
                  swDescriptor.m_accessibilitySet.Add(Accessibility.Blind);
                  break;
                case "wheelchair":
                  swDescriptor.m_accessibilitySet.Add(Accessibility.Wheelchair);
                  break;
                default:
                  unknownAccessibilitySet.Add(acc);
                  break;
              }
            }
          }

          // MapData list
          if (!string.IsNullOrEmpty(swDescriptor.m_mapDataList))
          {
            // Only 'raster' and 'vector' are recognised here; anything else goes to the unknown
            // set.
            foreach (string item in swDescriptor.m_mapDataList.ToLower().Split(new[] { ';', ',' }))
            {
              string data = item.Trim();
              switch (data)
              {
                case "raster":
                  swDescriptor.m_mapData.Add(MapDataEunm.Raster);
                  break;
                case "vector":
                  swDescriptor.m_mapData.Add(MapDataEunm.Vector);
                  break;
                default:
                  unknownMapDataEnumSet.Add(data);
                  break;
              }
            }
          }

          // Each recognised platform sets both its boolean flag and an entry in m_supported, so
          // the two stay in step.
          if (!string.IsNullOrEmpty(swDescriptor.m_platforms.m_list))
          {
            foreach (string platform in swDescriptor.m_platforms.m_list.ToLower().Split(new[] { ';', ',' }))
            {
              string value = platform.Trim();
              switch (value)
              {
                case "windows":
                case "win":
                case "winxp":
                case "win2k":
                case "win7":
                case "vista":
                case "win8":
                case "win8.1":
                case "win10":
                  swDescriptor.m_platforms.m_isWindowsSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.Windows);
                  break;
                // A generic iOS entry implies iPhone, iPad and iPod, while the device names below
                // set only the iOS flag and their own device.
                case "ios":
                case "ios 7+":
                case "ios 7.x":
                case "ios 7.0":
                  swDescriptor.m_platforms.m_isIOSSupported = true;
                  swDescriptor.m_platforms.m_isIPadSupported = true;
                  swDescriptor.m_platforms.m_isIPhoneSupported = true;
                  swDescriptor.m_platforms.m_isIPodSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.iOS);
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.iPhone);
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.iPad);
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.iPod);
                  break;
                case "iphone":
                  swDescriptor.m_platforms.m_isIOSSupported = true;
                  swDescriptor.m_platforms.m_isIPhoneSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.iPhone);
                  break;
                case "ipad":
                  swDescriptor.m_platforms.m_isIOSSupported = true;
                  swDescriptor.m_platforms.m_isIPadSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.iPad);
                  break;
                case "ipod":
                case "ipod touch":
                  swDescriptor.m_platforms.m_isIOSSupported = true;
                  swDescriptor.m_platforms.m_isIPodSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.iPod);
                  break;
                case "macos":
                case "mac":
                case "mac os x":
                case "mac os":
                case "macosx":
                case "unix (macos)":
                case "macos via docker":
                  swDescriptor.m_platforms.m_isMacOSSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.MacOS);
                  break;
                case "android":
                case "[[android]]":
                case "android (android-4.0 and up)":
                case "[[android]] 4.2+":
                case "android (android-2.3.7 and up)":
                  swDescriptor.m_platforms.m_isAndroidSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.Android);
                  break;
                case "palm":
                case "palmos":
                  swDescriptor.m_platforms.m_isPalmSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.Palm);
                  break;
                case "j2me":
                case "java me":
                  swDescriptor.m_platforms.m_isJ2MESupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.J2ME);
                  break;
                case "j2se":
                case "java":
                case "java1.6":
                case "java1.7":
                case "java1.8":
                  swDescriptor.m_platforms.m_isJavaSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.Java);
                  break;
                case "linux":
                case "unix":
                case "freebsd":
                case "openbsd":
                case "bsd":
                case "linux (via mono)":
                  swDescriptor.m_platforms.m_isLinuxSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.Linux);
                  break;
                case "windows mobile":
                case "wm":
                case "wm5":
                case "wm6":
                case "wm2000":
                case "wm2003":
                case "windows phone 10":
                  swDescriptor.m_platforms.m_isWindowsMobileSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.WindowsMobile);
                  break;
                case "nokia":
                case "symbian":
                case "s60":
                case "s80":
                case "symbian os 9.3":
                  swDescriptor.m_platforms.m_isSymbianSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.Symbian);
                  break;
                case "python":
                  swDescriptor.m_platforms.m_isPythonSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.Python);
                  break;
                case "maemo":
                case "maemo5":
                  swDescriptor.m_platforms.m_isMaemoSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.Maemo);
                  break;
                case "openmoko":
                  swDescriptor.m_platforms.m_isOpenMokoSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.OpenMoko);
                  break;
                case "blackberry":
                case "blackberry os":
                  swDescriptor.m_platforms.m_isBlackberrySupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.Blackberry);
                  break;
                case "windowsphone":
                case "windows phone":
                  swDescriptor.m_platforms.m_isWindowsPhoneSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.WindowsPhone);
                  break;
                case "webos":
                  swDescriptor.m_platforms.m_isWebOsSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.WebOs);
                  break;
                case "wince":
                  swDescriptor.m_platforms.m_isWindowsCESupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.WindowsCE);
                  break;
                case "web":
                case "browser":
                  swDescriptor.m_platforms.m_isWebBased = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.WebBased);
                  break;
                case "bada":
                  swDescriptor.m_platforms.m_isBadaSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.Bada);
                  break;
                case "garmin":
                  swDescriptor.m_platforms.m_isGarminSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.Garmin);
                  break;
                case "n800":
                  swDescriptor.m_platforms.m_isn800Supported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.n800);
                  break;
                case "zaurus":
                  swDescriptor.m_platforms.m_isZaurusSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.Zaurus);
                  break;
                case "navman":
                  swDescriptor.m_platforms.m_isNavmanSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.Navman);
                  break;
                case "lowrance":
                  swDescriptor.m_platforms.m_isLowranceSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.Lowrance);
                  break;
                case "tomtom":
                  swDescriptor.m_platforms.m_isTomtomSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.Tomtom);
                  break;
                case "magellan":
                  swDescriptor.m_platforms.m_isMagellanSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.Magellan);
                  break;
                case "firefoxos":
                  swDescriptor.m_platforms.m_isFirefoxOSSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.FirefoxOS);
                  break;
                case "amiga":
                  swDescriptor.m_platforms.m_isAmigaSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.Amiga);
                  break;
                case "morphos":
                  swDescriptor.m_platforms.m_isMorphOSSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.MorphOS);
                  break;
                case "aros":
                  swDescriptor.m_platforms.m_isArOSSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.ArOS);
                  break;
                case "meego":
                  swDescriptor.m_platforms.m_isMeegoSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.Meego);
                  break;
                case "kindle":
                  swDescriptor.m_platforms.m_isKindleSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.Kindle);
                  break;
                case "pocketpc":
                  swDescriptor.m_platforms.m_isPocketPCSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.PocketPC);
                  break;
                case "navigateur":
                  swDescriptor.m_platforms.m_isNavigateurSupported = true;
                  swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.Navigateur);
                  break;
                default:
                  // Names not listed exactly are checked by substring in a fixed order,
                  // 'web-based', then 'blackberry', then 'android', and only the first hit counts:
                  // 'android 5+' maps to Android, and 'blackberry 10 (android apps)' maps to
                  // Blackberry only.
                  if (value.Contains("web-based"))
                  {
                    swDescriptor.m_platforms.m_isWebBased = true;
                    swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.WebBased);
                  }
                  else if (value.Contains("blackberry"))
                  {
                    swDescriptor.m_platforms.m_isBlackberrySupported = true;
                    swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.Blackberry);
                  }
                  else if (value.Contains("android"))
                  {
                    swDescriptor.m_platforms.m_isAndroidSupported = true;
                    swDescriptor.m_platforms.m_supported.Add(PlatformsEnum.Android);
                  }
                  else
                  {
                    unknownPlatformSet.Add(value);
                  }
                  break;
              }
            }
          }

          // Genre items also set feature flags: 'navi' forces m_navigation true, and 'routing' or
          // 'router' forces m_calculateRoute true, whatever the feature parameters said.
          if (!string.IsNullOrEmpty(swDescriptor.m_genre.m_list))
          {
            foreach (string genre in swDescriptor.m_genre.m_list.ToLower().Split(new[] { ';', ',' }))
            {
              string value = genre.Trim();
              switch (value)
              {
                case "navi":
                  swDescriptor.m_genre.m_isNavigator = true;
                  swDescriptor.m_genre.m_supported.Add(GenreEnum.Navigator);
                  swDescriptor.m_navigation = true;
                  break;
                case "display":
                  swDescriptor.m_genre.m_isMapDisplay = true;
                  swDescriptor.m_genre.m_supported.Add(GenreEnum.MapDisplay);
                  break;
                case "logger":
                  swDescriptor.m_genre.m_isLogger = true;
                  swDescriptor.m_genre.m_supported.Add(GenreEnum.Logger);
                  // Tracking is assumed for loggers only when the tracking parameter gave no
                  // value; an explicit 'no' is kept.
                  if (!swDescriptor.m_tracking.HasValue)
                    swDescriptor.m_tracking = true;
                  break;
                case "routing":
                case "router":
                  swDescriptor.m_genre.m_isRouter = true;
                  swDescriptor.m_calculateRoute = true;
                  swDescriptor.m_genre.m_supported.Add(GenreEnum.Router);
                  break;
                case "editor":
                  swDescriptor.m_genre.m_isEditor = true;
                  swDescriptor.m_genre.m_supported.Add(GenreEnum.Editor);
                  break;
                case "renderer":
                  swDescriptor.m_genre.m_isRenderer = true;
                  swDescriptor.m_genre.m_supported.Add(GenreEnum.Renderer);
                  break;
                case "converter":
                  swDescriptor.m_genre.m_isConverter = true;
                  swDescriptor.m_genre.m_supported.Add(GenreEnum.Converter);
                  break;
                case "analysis":
                case "analyse":
                case "analyser":
                  swDescriptor.m_genre.m_isAnalyzer = true;
                  swDescriptor.m_genre.m_supported.Add(GenreEnum.Analyzer);
                  break;
                case "game":
                  swDescriptor.m_genre.m_isGame = true;
                  swDescriptor.m_genre.m_supported.Add(GenreEnum.Game);
                  break;
                case "library":
                  swDescriptor.m_genre.m_isLibrary = true;
                  swDescriptor.m_genre.m_supported.Add(GenreEnum.Library);
                  break;

                default:
                  unknownGenreSet.Add(value);
                  break;
              }
            }
          }

          // Every recognised routing profile also marks the application as a router, so a page
          // listing 'car' without a router genre still gets GenreEnum.Router.
          if (!string.IsNullOrEmpty(swDescriptor.m_routingProfiles.m_list))
          {
            foreach (string item in swDescriptor.m_routingProfiles.m_list.ToLower().Split(new[] { ';', ',' }))
            {
              string profile = item.Trim();
              switch (profile)
              {
                case "car":
                  swDescriptor.m_genre.m_isRouter = true;
                  swDescriptor.m_genre.m_supported.Add(GenreEnum.Router);
                  swDescriptor.m_routingProfiles.m_isCarSupported = true;
                  swDescriptor.m_routingProfiles.m_supported.Add(RoutingProfilesEnum.Car);
                  break;
                case "bike":
                case "bicycle":
                  swDescriptor.m_genre.m_isRouter = true;
                  swDescriptor.m_genre.m_supported.Add(GenreEnum.Router);
                  swDescriptor.m_routingProfiles.m_isBikeSupported = true;
                  swDescriptor.m_routingProfiles.m_supported.Add(RoutingProfilesEnum.Bike);
                  break;
                case "foot":
                  swDescriptor.m_genre.m_isRouter = true;
                  swDescriptor.m_genre.m_supported.Add(GenreEnum.Router);
                  swDescriptor.m_routingProfiles.m_isFootSupported = true;
                  swDescriptor.m_routingProfiles.m_supported.Add(RoutingProfilesEnum.Foot);
                  break;
                case "wheelchair":
                  swDescriptor.m_genre.m_isRouter = true;
                  swDescriptor.m_genre.m_supported.Add(GenreEnum.Router);
                  swDescriptor.m_routingProfiles.m_isWheelchairSupported = true;
                  swDescriptor.m_routingProfiles.m_supported.Add(RoutingProfilesEnum.Wheelchair);
                  break;
                case "lorry":
                case "truck":
                  swDescriptor.m_genre.m_isRouter = true;
                  swDescriptor.m_genre.m_supported.Add(GenreEnum.Router);
                  swDescriptor.m_routingProfiles.m_isLorrySupported = true;
                  swDescriptor.m_routingProfiles.m_supported.Add(RoutingProfilesEnum.Lorry);
                  break;
                default:
                  unknownProfileSet.Add(profile);
                  break;
              }
            }

            // Any recognised profile sets m_calculateRoute to true; if none was recognised the
            // flag keeps its earlier value.
            swDescriptor.m_calculateRoute = (swDescriptor.m_routingProfiles.m_supported.Count > 0) ? true : swDescriptor.m_calculateRoute;
          }

          // Language items are matched as codes or a few written forms after lower-casing; 'en-gb'
          // and 'english' both map to English.
          if (!string.IsNullOrEmpty(swDescriptor.m_languages))
          {
            foreach (string item in swDescriptor.m_languages.ToLower().Split(new[] { ';', ',' }))
            {
              string lang = item.Trim();
              switch (lang)
              {
                case "en":
                case "english":
                case "en-us":
                case "en-au":
                case "en-ca":
                case "en-gb":
                  swDescriptor.m_languagesSet.Add(Language.English);
                  break;
                case "de":
                case "de-ch":
                // Combined items such as 'de:pl' or 'es:pt-br' count as their first language only,
                // because the split does not break on ':'.
                case "de:pl":
                  swDescriptor.m_languagesSet.Add(Language.German);
                  break;
                case "uk":
                case "ua":
                  swDescriptor.m_languagesSet.Add(Language.Ukrainian);
                  break;
                case "rus":
                case "ru":
                  swDescriptor.m_languagesSet.Add(Language.Russian);
                  break;
                case "fr":
                  swDescriptor.m_languagesSet.Add(Language.French);
                  break;
                case "it":
                  swDescriptor.m_languagesSet.Add(Language.Italian);
                  break;
                case "pl":
                  swDescriptor.m_languagesSet.Add(Language.Polish);
                  break;
                case "jp":
                case "ja":
                  swDescriptor.m_languagesSet.Add(Language.Japanese);
                  break;
                case "vi":
                  swDescriptor.m_languagesSet.Add(Language.Vietnamese);
                  break;
                case "pt":
                case "pt-br":
                  swDescriptor.m_languagesSet.Add(Language.Portuguese);
                  break;
                case "zh":
                case "zh-tw":
                case "zh-cn":
                case "zh-hk":
                case "zh-sg":
                case "zh-hans":
                case "zh-hant":
                  swDescriptor.m_languagesSet.Add(Language.Chinese);
                  break;
                case "cs":
                  swDescriptor.m_languagesSet.Add(Language.Czech);
                  break;
                case "ar":
                  swDescriptor.m_languagesSet.Add(Language.Arabic);
                  break;
                case "nl":
                  swDescriptor.m_languagesSet.Add(Language.Dutch);
                  break;
                case "ro":
                  swDescriptor.m_languagesSet.Add(Language.Romanian);
                  break;
                case "tr":
                  swDescriptor.m_languagesSet.Add(Language.Turkish);
                  break;
                case "es":
                case "es:pt-br":
                  swDescriptor.m_languagesSet.Add(Language.Spanish);
                  break;
                case "bg":
                  swDescriptor.m_languagesSet.Add(Language.Bulgarian);
                  break;
                case "fi":
                  swDescriptor.m_languagesSet.Add(Language.Finnish);
                  break;
                case "hu":
                  swDescriptor.m_languagesSet.Add(Language.Hungarian);
                  break;
                case "be":
                  swDescriptor.m_languagesSet.Add(Language.Belarusian);
                  break;
                case "uz":
                  swDescriptor.m_languagesSet.Add(Language.Uzbek);
                  break;
                case "kk":
                  swDescriptor.m_languagesSet.Add(Language.Kazakh);
                  break;
                case "el":
                  swDescriptor.m_languagesSet.Add(Language.Greek);
                  break;
                case "sk":
                  swDescriptor.m_languagesSet.Add(Language.Slovak);
                  break;
                case "af":
                  swDescriptor.m_languagesSet.Add(Language.Afrikaans);
                  break;
                case "am":
                  swDescriptor.m_languagesSet.Add(Language.Amharic);
                  break;
                case "an":
                  swDescriptor.m_languagesSet.Add(Language.Aragonese);
                  break;
                case "as":
                  swDescriptor.m_languagesSet.Add(Language.Assamese);
                  break;
                case "bs":
                  swDescriptor.m_languagesSet.Add(Language.Bosnian);
                  break;
                case "ca":
                  swDescriptor.m_languagesSet.Add(Language.Catalan);
                  break;
                case "ch":
                  swDescriptor.m_languagesSet.Add(Language.Chamorro);
                  break;
                case "da":
                  swDescriptor.m_languagesSet.Add(Language.Danish);
                  break;
                case "eo":
                  swDescriptor.m_languagesSet.Add(Language.Esperanto);
                  break;
                case "et":
                  swDescriptor.m_languagesSet.Add(Language.Estonian);
                  break;
                case "eu":
                case "eus":
                  swDescriptor.m_languagesSet.Add(Language.Basque);
                  break;
                case "fa":
                  swDescriptor.m_languagesSet.Add(Language.Persian);
                  break;
                case "ga":
                  swDescriptor.m_languagesSet.Add(Language.Irish);
                  break;
                case "gl":
                  swDescriptor.m_languagesSet.Add(Language.Galician);
                  break;
                case "he":
                  swDescriptor.m_languagesSet.Add(Language.Hebrew);
                  break;
                case "hi":
                  swDescriptor.m_languagesSet.Add(Language.Hindi);
                  break;
                case "hr":
                  swDescriptor.m_languagesSet.Add(Language.Croatian);
                  break;
                case "hy":
                  swDescriptor.m_languagesSet.Add(Language.Armenian);
                  break;
                case "id":
                  swDescriptor.m_languagesSet.Add(Language.Indonesian);
                  break;
                case "is":
                  swDescriptor.m_languagesSet.Add(Language.Icelandic);
                  break;
                case "ka":
                  swDescriptor.m_languagesSet.Add(Language.Georgian);
                  break;
                case "kn":
                  swDescriptor.m_languagesSet.Add(Language.Kannada);
                  break;
                case "ko":
                  swDescriptor.m_languagesSet.Add(Language.Korean);
                  break;
                case "lt":
                  swDescriptor.m_languagesSet.Add(Language.Lithuanian);
                  break;
                case "lv":
                  swDescriptor.m_languagesSet.Add(Language.Latvian);
                  break;
                case "ml":
                  swDescriptor.m_languagesSet.Add(Language.Malayalam);
                  break;
                case "mr":
                  swDescriptor.m_languagesSet.Add(Language.Marathi);
                  break;
                case "ms":
                  swDescriptor.m_languagesSet.Add(Language.Malay);
                  break;
                case "my":
                  swDescriptor.m_languagesSet.Add(Language.Burmese);
                  break;
                case "nb":
                  swDescriptor.m_languagesSet.Add(Language.NorwegianBokmal);
                  break;
                case "ne":
                  swDescriptor.m_languagesSet.Add(Language.Nepali);
                  break;
                case "nn":
                  swDescriptor.m_languagesSet.Add(Language.NorwegianNynorsk);
                  break;
                // In this list 'no' means Norwegian, whereas the accessibility list above treats
                // 'no' as none.
                case "no":
                  swDescriptor.m_languagesSet.Add(Language.Norwegian);
                  break;
                case "oc":
                  swDescriptor.m_languagesSet.Add(Language.Occitan);
                  break;
                case "pa":
                  swDescriptor.m_languagesSet.Add(Language.Panjabi);
                  break;
                case "sl":
                case "slo":
                  swDescriptor.m_languagesSet.Add(Language.Slovenian);
                  break;
                case "sr":
                case "sr-latn":
                  swDescriptor.m_languagesSet.Add(Language.Serbian);
                  break;
                case "sv":
                  swDescriptor.m_languagesSet.Add(Language.Swedish);
                  break;
                case "sw":
                  swDescriptor.m_languagesSet.Add(Language.Swahili);
                  break;
                case "te":
                  swDescriptor.m_languagesSet.Add(Language.Telugu);
                  break;
                case "tg":
                  swDescriptor.m_languagesSet.Add(Language.Tajik);
                  break;
                case "th":
                  swDescriptor.m_languagesSet.Add(Language.Thai);
                  break;
                case "tt":
                  swDescriptor.m_languagesSet.Add(Language.Tatar);
                  break;
                // Unrecognised codes, empty items included, are reported in the summary warning
                // after the loop.
                default:
                  unknownLanguageSet.Add(lang);
                  break;
              }
            }
          }

          // The descriptor is kept only if no earlier one had the same Name; duplicates are logged
          // and dropped, though their index was already used.
          if (uniqueNames.Add(swDescriptor.Name))
          {
            applicationList.Add(swDescriptor);
          }
          else
          {
            logger.LogMessage(string.Format("ERROR - Duplicated software found '{0}'", swDescriptor.Name));
          }
        }
      }
      // Each summary lists its distinct unknown values in quotes, each followed by ';', as in:
      // WARNING - Following EditSource values are unknown: "ftp";"";
      if (unknownEditSet.Count > 0)
      {
        StringBuilder message = new StringBuilder();
        message.Append("WARNING - Following EditSource values are unknown: ");
        foreach (string unkVal in unknownEditSet)
        {
          message.AppendFormat("\"{0}\";", unkVal);
        }

        logger.LogMessage(message.ToString());
      }
      if (unknownAccessibilitySet.Count > 0)
      {
        StringBuilder message = new StringBuilder();
        message.Append("WARNING - Following Accebility modes are unknown: ");
        foreach (string unkVal in unknownAccessibilitySet)
        {
          message.AppendFormat("\"{0}\";", unkVal);
        }

        logger.LogMessage(message.ToString());
      }
      // A category with no unknown values logs nothing; the others use the same format.
      if (unknownPlatformSet.Count > 0)
      {
        StringBuilder message = new StringBuilder();
        message.Append("WARNING - Following platforms are unknown: ");
        foreach (string unkVal in unknownPlatformSet)
        {
          message.AppendFormat("\"{0}\";", unkVal);
        }

        logger.LogMessage(message.ToString());
      }
      if (unknownLanguageSet.Count > 0)
      {
        StringBuilder message = new StringBuilder();
        message.Append("WARNING - Following Languages are unknown: ");
        foreach (string unkVal in unknownLanguageSet)
        {
          message.AppendFormat("\"{0}\";", unkVal);
        }

        logger.LogMessage(message.ToString());
      }
      if (unknownGenreSet.Count > 0)
      {
        StringBuilder message = new StringBuilder();
        message.Append("WARNING - Following Genres are unknown: ");
        foreach (string unkVal in unknownGenreSet)
        {
          message.AppendFormat("\"{0}\";", unkVal);
        }

        logger.LogMessage(message.ToString());
      }
      if (unknownMapSourceSet.Count > 0)
      {
        StringBuilder message = new StringBuilder();
        message.Append("WARNING - Following dataSources are unknown: ");
        foreach (string unkVal in unknownMapSourceSet)
        {
          message.AppendFormat("\"{0}\";", unkVal);
        }

        logger.LogMessage(message.ToString());
      }
      if (unknownProfileSet.Count > 0)
      {
        StringBuilder message = new StringBuilder();
        message.Append("WARNING - Following Routing profiles are unknown: ");
        foreach (string unkVal in unknownProfileSet)
        {
          message.AppendFormat("\"{0}\";", unkVal);
        }

        logger.LogMessage(message.ToString());
      }
      if (unknownMapDataEnumSet.Count > 0)
      {
        StringBuilder message = new StringBuilder();
        message.Append("WARNING - Following MapData are unknown: ");
        foreach (string unkVal in unknownMapDataEnumSet)
        {
          message.AppendFormat("\"{0}\";", unkVal);
        }

        logger.LogMessage(message.ToString());
      }
    }
  }
}
