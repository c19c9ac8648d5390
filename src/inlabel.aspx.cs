/*
 * Sends a fixed receipt text to a network thermal printer as a raster image, and offers a PDF
 * upload endpoint plus an Excel export helper. The print button reads the printer address from
 * configuration and calls PrintToTcpPrinter. That method renders the text with
 * CreateBitmapFromText, packs the image into an ESC/POS raster command with ConvertBitmapToEscPos,
 * and writes those bytes and a cut command over one TCP connection. ProcessPdf is a static page
 * method that validates an uploaded file and reads each page's text. ExportToExcel writes rows of
 * strings into the bytes of an xlsx workbook.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using IXROLIX.cs;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;
using System.Net.Sockets;
using System.Drawing;
using System.Text;
using OfficeOpenXml;

namespace IXROLIX
{
    public partial class inlabel : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        protected void PrintButton_Click(object sender, EventArgs e)
        {
            // The address comes from the PrinterIP app setting; if it is absent, ip is null and
            // the TcpClient constructor throws, which the catch in PrintToTcpPrinter reports.
            string printerIp = System.Configuration.ConfigurationManager.AppSettings["PrinterIP"];  // Địa chỉ IP của máy in
            int printerPort = 9100;            // Cổng thường được sử dụng cho in TCP P9100
            string content = "\x1B! DEMO COURT CENTER ph«ng tiÕng viÖt \n" +
                     "\x1B!\0DEMO COURT\n\n" +
                     "SĐT: 0900000001\n" +
                     "Địa chỉ: 1 Đường Mẫu, Phường Mẫu, Quận Mẫu, Thành phố Mẫu\n\n" +
                     "Thông tin khách hàng:\n" +
                     "Khách hàng: Khách Mẫu\n" +
                     "SĐT: 0900000002\n\n" +
                     "Chi tiết đơn:\n" +
                     "Sân 1: 16h00 - 17h00 | Ngày 31/07/2024\n" +
                     "Sân 1: 17h00 - 18h00 | Ngày 31/07/2024\n\n" +
                     "T.Gian  Dịch vụ  Đ.Giá  SL  T.Tiền\n" +
                     "31/07  Sân 1    100k   1h  100.000\n" +
                     "31/07  Sân 1    150k   1h  150.000\n\n" +
                     "31/07  Coca     15k    10c 150.000\n" +
                     "31/07  Revise   10k    5c   50.000\n\n" +
                     "Tổng: 450.000\n\n" +
                     "Số tiền cần thanh toán: 250.000\n\n" +
                     "Tài khoản ngân hàng:\n" +
                     "Tên: KHACH MAU\n" +
                     "Số tài khoản: 0000000000\n" +
                     "Ngân hàng: TECHCOMBANK\n\n" +
                     "Ưng dụng DemoBooking\n" +
                     "29/07/2024 - 10:42\n\n";


            PrintToTcpPrinter(printerIp, printerPort, content);
        }

        private void PrintToTcpPrinter(string ip, int port, string data)
        {
            // Any failure from rendering, connecting or writing is caught and written into the
            // page response rather than propagating.
            try
            {
                // Convert the string data to a byte array
                System.Text.Encoding utf8 = System.Text.Encoding.UTF8;
                byte[] utf8Bytes = utf8.GetBytes(data);
                string utf8Text = System.Text.Encoding.UTF8.GetString(utf8Bytes);

                // Convert UTF-8 text to bitmap
                System.Drawing.Bitmap bitmap = CreateBitmapFromText(utf8Text, new System.Drawing.Font("Arial", 12), System.Drawing.Brushes.Black, System.Drawing.Color.White);

                // Convert bitmap to ESC/POS command
                byte[] escPosData = ConvertBitmapToEscPos(bitmap);

                // Send the ESC/POS data to the printer
                using (System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient(ip, port))
                {
                    // The raster block is written before the cut bytes on the same stream, so the
                    // cut follows the image; disposing the client after Flush closes the
                    // connection.
                    using (System.Net.Sockets.NetworkStream stream = client.GetStream())
                    {
                        stream.Write(escPosData, 0, escPosData.Length);

                        // Optional: Add a cut paper command if supported by the printer
                        // Sample ESC/POS command to cut paper:
                        byte[] cutPaperCommand = new byte[] { 0x1B, 0x69 }; // ESC i (partial cut) or ESC m (full cut)
                        stream.Write(cutPaperCommand, 0, cutPaperCommand.Length);

                        // Send the data to the printer
                        stream.Flush();
                    }
                }
            }
            catch (Exception ex)
            {
                Response.Write("Error printing to TCP printer: " + ex.Message);
            }
        }

        private System.Drawing.Bitmap CreateBitmapFromText(string text, System.Drawing.Font font, System.Drawing.Brush textBrush, System.Drawing.Color backgroundColor)
        {
            // Define bitmap size according to printer's paper width and height
            int width = 600;  // Example width
            // Width stays fixed at 600 pixels while the height follows the text; the 1×1 bitmap
            // exists only to supply a Graphics object for measuring.
            int height;
            using (System.Drawing.Bitmap measureBitmap = new System.Drawing.Bitmap(1, 1))
            using (System.Drawing.Graphics measureGraphics = System.Drawing.Graphics.FromImage(measureBitmap))
            {
                // Height follows the measured text plus the drawing offset above and below
                height = (int)Math.Ceiling(measureGraphics.MeasureString(text, font).Height) + 20;
            }

            // With the text drawn at (10,10), a measured height of 283.4 gives 284 + 20 = 304
            // rows.
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height);

            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
            {
                // Set background
                graphics.Clear(backgroundColor);

                // Draw text on bitmap
                graphics.DrawString(text, font, textBrush, new System.Drawing.PointF(10, 10));
            }

            return bitmap;
        }

        private byte[] ConvertBitmapToEscPos(System.Drawing.Bitmap bitmap)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                System.Drawing.Bitmap monochromeBitmap = new System.Drawing.Bitmap(bitmap.Width, bitmap.Height);

                // Convert bitmap to monochrome
                for (int y = 0; y < bitmap.Height; y++)
                {
                    for (int x = 0; x < bitmap.Width; x++)
                    {
                        System.Drawing.Color pixelColor = bitmap.GetPixel(x, y);
                        // A pixel whose mean of R, G and B is below 128 becomes pure black,
                        // otherwise pure white; for example (100,120,140) averages 120 and turns
                        // black, while (130,130,130) turns white.
                        int grayscale = (pixelColor.R + pixelColor.G + pixelColor.B) / 3;
                        System.Drawing.Color monochromeColor = grayscale < 128 ? System.Drawing.Color.Black : System.Drawing.Color.White;
                        monochromeBitmap.SetPixel(x, y, monochromeColor);
                    }
                }

                // Write ESC/POS commands to load bitmap image
                int widthBytes = (monochromeBitmap.Width + 7) / 8;
                // GS v 0 in mode 0, followed by the width in bytes and the height in rows, each
                // given as low byte then high byte; 600 columns give widthBytes (600+7)/8 = 75,
                // and a 304-row image gives 0x30, 0x01.
                byte[] bitmapCommand = new byte[] { 0x1D, 0x76, 0x30, 0x00, (byte)(widthBytes & 0xFF), (byte)(widthBytes >> 8), (byte)(monochromeBitmap.Height & 0xFF), (byte)(monochromeBitmap.Height >> 8) };
                ms.Write(bitmapCommand, 0, bitmapCommand.Length);

                for (int y = 0; y < monochromeBitmap.Height; y++)
                {
                    // Each row is packed eight pixels per byte, so every row emits exactly
                    // widthBytes bytes, which matches the header.
                    for (int x = 0; x < monochromeBitmap.Width; x += 8)
                    {
                        byte b = 0x00;
                        for (int bit = 0; bit < 8; bit++)
                        {
                            // When the width is not a multiple of 8, bit positions past the right
                            // edge stay 0, which gives white padding.
                            if (x + bit < monochromeBitmap.Width)
                            {
                                // Testing R alone is enough because these pixels are only pure
                                // black or pure white; the leftmost pixel maps to bit 0x80, so
                                // pixel x+3 sets 0x10.
                                if (monochromeBitmap.GetPixel(x + bit, y).R == 0) // Check for black pixels
                                {
                                    b |= (byte)(0x80 >> bit);
                                }
                            }
                        }
                        ms.WriteByte(b);
                    }
                }

                // The result is the 8-byte header followed by widthBytes × height data bytes.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Reads the file from the current request's posted files, so the client must send it under
        /// the field name pdfFile.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string ProcessPdf()
        {
            System.Web.HttpPostedFile pdfFile = System.Web.HttpContext.Current.Request.Files["pdfFile"];
            // Accepts only a non-empty file whose extension, compared in lower case, is .pdf;
            // anything else, including no file at all, throws.
            if (pdfFile != null && pdfFile.ContentLength > 0 && System.IO.Path.GetExtension(pdfFile.FileName).ToLower() == ".pdf")
            {
                using (PdfReader reader = new PdfReader(pdfFile.InputStream))
                {
                    string pdfText = string.Empty;
                    // iTextSharp page numbers start at 1, so the loop runs through NumberOfPages
                    // inclusive and appends the page texts with no separator.
                    for (int page = 1; page <= reader.NumberOfPages; page++)
                    {
                        pdfText += PdfTextExtractor.GetTextFromPage(reader, page);
                    }

                    return "ok";
                }
            }
            else
            {
                throw new Exception("Invalid PDF file");
            }
        }

        private static List<string[]> ProcessPdfText(string pdfText)
        {
            var data = new List<string[]>();
            return data;
        }

        private static byte[] ExportToExcel(List<string[]> data)
        {
            using (var package = new ExcelPackage())
            {
                var worksheet = package.Workbook.Worksheets.Add("LabelData");
                // EPPlus rows and columns are 1-based, hence the +1; rows may differ in length,
                // and an empty list yields a workbook with one empty LabelData sheet.
                for (int row = 0; row < data.Count; row++)
                {
                    for (int col = 0; col < data[row].Length; col++)
                    {
                        worksheet.Cells[row + 1, col + 1].Value = data[row][col];
                    }
                }
                return package.GetAsByteArray();
            }
        }
    }
}
