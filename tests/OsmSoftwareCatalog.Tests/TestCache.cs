using System.IO;

namespace OsmSoftwareCatalog.Tests
{
    internal static class TestCache
    {
        /// <summary>
        /// Writes pages to a new temp folder as SyncPage does: "&lt;title&gt;.wiki" with the title
        /// on the first line and the wikitext after it. Takes title, text, title, text, ...
        /// </summary>
        public static string Write(params string[] titlesAndTexts)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            for (int i = 0; i < titlesAndTexts.Length; i += 2)
                File.WriteAllText(Path.Combine(dir, SoftwareDataProvider.DecorateFileName(titlesAndTexts[i]) + ".wiki"),
                    titlesAndTexts[i] + "\n" + titlesAndTexts[i + 1]);
            return dir;
        }
    }
}
