using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;

namespace IXROLIX.Tests;

/// <summary>The file server's folder, and minimal .xlsx files: empty templates that the site fills, the text of a filled one.</summary>
static class Xlsx
{
    public static readonly string FtpDir = Environment.GetEnvironmentVariable("IXROLIX_FTP_DIR") ?? "run/ftp";

    public static void Template(string path, int sheets)
    {
        path = Path.Combine(FtpDir, path);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.Delete(path);
        const string main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main", rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships",
            pkg = "http://schemas.openxmlformats.org/package/2006/relationships", ct = "application/vnd.openxmlformats-officedocument.spreadsheetml";
        var n = Enumerable.Range(1, sheets);
        using var zip = ZipFile.Open(path, ZipArchiveMode.Create);
        void Add(string name, string xml) { using var w = new StreamWriter(zip.CreateEntry(name).Open()); w.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + xml); }
        Add("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>"
            + $"<Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"{ct}.sheet.main+xml\"/>"
            + string.Concat(n.Select(i => $"<Override PartName=\"/xl/worksheets/sheet{i}.xml\" ContentType=\"{ct}.worksheet+xml\"/>")) + "</Types>");
        Add("_rels/.rels", $"<Relationships xmlns=\"{pkg}\"><Relationship Id=\"rId1\" Type=\"{rel}/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
        Add("xl/workbook.xml", $"<workbook xmlns=\"{main}\" xmlns:r=\"{rel}\"><sheets>" + string.Concat(n.Select(i => $"<sheet name=\"S{i}\" sheetId=\"{i}\" r:id=\"rId{i}\"/>")) + "</sheets></workbook>");
        Add("xl/_rels/workbook.xml.rels", $"<Relationships xmlns=\"{pkg}\">" + string.Concat(n.Select(i => $"<Relationship Id=\"rId{i}\" Type=\"{rel}/worksheet\" Target=\"worksheets/sheet{i}.xml\"/>")) + "</Relationships>");
        foreach (var i in n) Add($"xl/worksheets/sheet{i}.xml", $"<worksheet xmlns=\"{main}\"><sheetData/></worksheet>");
    }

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
