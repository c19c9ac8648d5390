// A stand-in for iTextSharp's PdfReader and parser.PdfTextExtractor.GetTextFromPage, the only iTextSharp
// members that the site calls (no served iTextSharp package has the text extractor). PdfPig reads the PDF.
using System;
using System.IO;
using UglyToad.PdfPig;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace iTextSharp.text.pdf
{
    public class PdfReader : IDisposable
    {
        internal readonly PdfDocument Document;

        public PdfReader(Stream isp)
        {
            var ms = new MemoryStream();
            isp.CopyTo(ms);
            Document = PdfDocument.Open(ms.ToArray());
        }

        public int NumberOfPages => Document.NumberOfPages;

        public void Dispose() => Document.Dispose();
    }
}

namespace iTextSharp.text.pdf.parser
{
    public static class PdfTextExtractor
    {
        /// <summary>The text of a page (numbered from 1), line by line.</summary>
        public static string GetTextFromPage(PdfReader reader, int pageNumber)
        {
            return ContentOrderTextExtractor.GetText(reader.Document.GetPage(pageNumber));
        }
    }
}
