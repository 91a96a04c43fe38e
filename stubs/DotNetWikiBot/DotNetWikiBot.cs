// Stands in for the DotNetWikiBot client library, which no registry here serves. It holds only the
// members that OsmSoftwareCatalog calls, written from those callers, and does their work against a
// real MediaWiki through its web API at <site url>/w/api.php.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace DotNetWikiBot
{
  /// <summary>
  /// A wiki reached through its web API. The cookies of a login are kept for every later request.
  /// </summary>
  public class Site
  {
    private readonly string m_apiUrl;
    private readonly CookieContainer m_cookies = new CookieContainer();

    /// <summary>
    /// Logs in when userName is not empty; a refused login throws with the API's answer.
    /// </summary>
    public Site(string url, string userName, string userPass)
    {
      m_apiUrl = url.TrimEnd('/') + "/w/api.php";
      if (string.IsNullOrEmpty(userName))
        return;
      XmlNode token = Api("action=query&meta=tokens&type=login", null).SelectSingleNode("//tokens/@logintoken");
      XmlElement login = (XmlElement)Api("action=login", string.Format("lgname={0}&lgpassword={1}&lgtoken={2}",
        Uri.EscapeDataString(userName), Uri.EscapeDataString(userPass), Uri.EscapeDataString(token.Value)))
        .SelectSingleNode("/api/login");
      if (login.GetAttribute("result") != "Success")
        throw new InvalidOperationException("Login failed. " + login.OuterXml);
    }

    /// <summary>
    /// Sends one API request, as a POST when postData is given, and returns its XML answer. An
    /// error answer throws with its code and text.
    /// </summary>
    internal XmlDocument Api(string query, string postData)
    {
      XmlDocument answer = new XmlDocument();
      using (WebResponse response = Send(m_apiUrl + "?format=xml&" + query, postData))
      using (Stream stream = response.GetResponseStream())
        answer.Load(stream);
      XmlElement error = (XmlElement)answer.SelectSingleNode("/api/error");
      if (error != null)
        throw new InvalidOperationException(error.GetAttribute("code") + ": " + error.GetAttribute("info"));
      return answer;
    }

    /// <summary>
    /// Saves what url answers to filePath.
    /// </summary>
    internal void Download(string url, string filePath)
    {
      using (WebResponse response = Send(url, null))
      using (Stream stream = response.GetResponseStream())
      using (Stream file = File.Create(filePath))
        stream.CopyTo(file);
    }

    private WebResponse Send(string url, string postData)
    {
      HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
      request.CookieContainer = m_cookies;
      if (postData != null)
      {
        byte[] body = Encoding.UTF8.GetBytes(postData);
        request.Method = "POST";
        request.ContentType = "application/x-www-form-urlencoded";
        using (Stream stream = request.GetRequestStream())
          stream.Write(body, 0, body.Length);
      }
      return request.GetResponse();
    }

    internal static DateTime ParseTime(string value)
    {
      return DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
    }
  }

  /// <summary>
  /// A list of pages of one site, enumerated as Page objects.
  /// </summary>
  public class PageList : IEnumerable
  {
    private readonly Site m_site;
    private readonly List<Page> m_pages = new List<Page>();

    public PageList(Site site)
    {
      m_site = site;
    }

    /// <summary>
    /// Adds every page that transcludes title, following the API's continuation to the end.
    /// </summary>
    public void FillFromTransclusionsOfPage(string title)
    {
      string next = "";
      do
      {
        XmlDocument answer = m_site.Api("action=query&list=embeddedin&eilimit=max&eititle=" + Uri.EscapeDataString(title) + next, null);
        foreach (XmlElement ei in answer.SelectNodes("/api/query/embeddedin/ei"))
          m_pages.Add(new Page(m_site, ei.GetAttribute("title")));
        next = "";
        XmlNode more = answer.SelectSingleNode("/api/continue");
        if (more != null)
          foreach (XmlAttribute attribute in more.Attributes)
            next += "&" + attribute.Name + "=" + Uri.EscapeDataString(attribute.Value);
      }
      while (next != "");
    }

    public int Count()
    {
      return m_pages.Count;
    }

    public IEnumerator GetEnumerator()
    {
      return m_pages.GetEnumerator();
    }
  }

  /// <summary>
  /// One wiki page: its title, and once loaded its wikitext and the time of its latest revision
  /// (UTC).
  /// </summary>
  public class Page
  {
    private readonly Site m_site;
    public string title;
    public string text;
    public DateTime timestamp;

    public Page(Site site, string title)
    {
      m_site = site;
      this.title = title;
    }

    /// <summary>
    /// Loads the latest revision's wikitext and time; for a page that does not exist, text stays
    /// null.
    /// </summary>
    public void LoadWithMetadata()
    {
      XmlElement rev = (XmlElement)m_site.Api("action=query&prop=revisions&rvprop=content|timestamp&rvslots=main&titles="
        + Uri.EscapeDataString(title), null).SelectSingleNode("/api/query/pages/page/revisions/rev");
      if (rev == null)
        return;
      timestamp = Site.ParseTime(rev.GetAttribute("timestamp"));
      text = rev.SelectSingleNode("slots/slot").InnerText;
    }

    /// <summary>
    /// Downloads the file of this "File:" page to filePath, unless a copy there is not older than
    /// timestamp and the wiki's file is not newer. The downloaded file's write time is the wiki's
    /// upload time.
    /// </summary>
    public void DownloadImage(string filePath)
    {
      XmlElement info = (XmlElement)m_site.Api("action=query&prop=imageinfo&iiprop=url|timestamp&titles="
        + Uri.EscapeDataString(title), null).SelectSingleNode("/api/query/pages/page/imageinfo/ii");
      if (info == null)
        throw new FileNotFoundException("The wiki has no file '" + title + "'.");
      DateTime uploaded = Site.ParseTime(info.GetAttribute("timestamp"));
      if (File.Exists(filePath) && uploaded <= timestamp)
        return;
      m_site.Download(info.GetAttribute("url"), filePath);
      File.SetLastWriteTimeUtc(filePath, uploaded);
    }
  }
}
