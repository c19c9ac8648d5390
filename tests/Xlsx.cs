using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;

namespace IXROLIX.Tests;

/// <summary>The file server's folder, and the text of a workbook that the site wrote there.</summary>
static class Xlsx
{
    public static readonly string FtpDir = Environment.GetEnvironmentVariable("IXROLIX_FTP_DIR") ?? "run/ftp";

    /// <summary>The cell values and strings of a workbook on the file server, separated by spaces.</summary>
    public static string Text(string path)
    {
        using var zip = ZipFile.OpenRead(Path.Combine(FtpDir, path));
        var text = new StringBuilder();
        foreach (var e in zip.Entries.Where(e => e.FullName.StartsWith("xl/")))
            using (var r = new StreamReader(e.Open())) text.Append(Regex.Replace(r.ReadToEnd(), "<[^>]+>", " "));
        return text.ToString();
    }
}
