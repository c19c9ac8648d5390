// A stand-in for pdf2json.exe, which can't be had here. `pdf2json --input <pdf> --output <json>` writes a
// JSON object with one entry per page ("1", "2", ...), whose value is the page's text lines in reading
// order (top to bottom, left to right). PdfPig reads the PDF.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using UglyToad.PdfPig;

static class Program
{
    static int Main(string[] args)
    {
        string input = args[Array.IndexOf(args, "--input") + 1], output = args[Array.IndexOf(args, "--output") + 1];
        var pages = new Dictionary<string, List<string>>();
        using (var pdf = PdfDocument.Open(input))
            foreach (var page in pdf.GetPages())
                pages[page.Number.ToString()] = page.GetWords()
                    .GroupBy(w => Math.Round(w.BoundingBox.Bottom))
                    .OrderByDescending(l => l.Key)
                    .Select(l => string.Join(" ", l.OrderBy(w => w.BoundingBox.Left).Select(w => w.Text)))
                    .ToList();
        File.WriteAllText(output, new JavaScriptSerializer().Serialize(pages));
        return 0;
    }
}
