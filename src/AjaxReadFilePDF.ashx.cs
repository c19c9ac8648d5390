/*
 * Turns an uploaded PDF into database records. ProcessRequest checks the upload and hands it to
 * ConvertPdfToJson. That method saves the PDF under App_Data, has ConvertPdfToText run
 * pdf2json.exe on it, reads the JSON output and deletes both temporary files. The JSON is read as
 * a map from keys to string lists. Each non-empty list is picked apart by fixed positions and
 * written through the Web_s_quanlyintem_khachhang procedure along with the session user.
 */
namespace IXROLIX
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.IO;
    using System.Data;
    using Newtonsoft.Json;
    using System.Diagnostics;
    using System.Web.SessionState;

    using IXROLIX.cs;

    /// <summary>
    /// Summary description for AjaxReadFilePDF
    /// </summary>
    public class AjaxReadFilePDF : IHttpHandler, IRequiresSessionState
    {
        String WUGroup = "";
        /// <summary>
        /// Holds one request's value only, because IsReusable returns false and each request gets
        /// its own handler instance.
        /// </summary>
        public String userId = "";


        private SIUD siud = new SIUD();
        private Pr pr = new Pr();

        public void ProcessRequest(HttpContext context)
        {
            HttpPostedFile file = HttpContext.Current.Request.Files["file"];
            // Throws a NullReferenceException when the session has no WebUID entry, before the
            // upload is looked at.
            userId = HttpContext.Current.Session["WebUID"].ToString();

            //Trường hợp file chọn có tên "file", và file có dung lượng lớn hơn 0, và file có đuôi định dạng file là .pdf thì thực hiện hành động.
            if (file != null && file.ContentLength > 0 && Path.GetExtension(file.FileName).ToLower() == ".pdf")
            {
                // Gọi hàm 'ConvertPdfToJson' và truyền tham số file pdf vào thành ra chuối dữ liệu dạng json
                var jsonData = ConvertPdfToJson(file);

                string dinhdanh = "";
                string orgin = "";
                string awb_vc2 = "";
                string awb_piece = "";
                string awb_weight = "";
                string awb_consignee = "";
                string awb_consignor = "";
                string awb_nature = "";
                string so_kien = "";
                string so_kien2 = "";

                if (!String.IsNullOrEmpty(jsonData))
                {
                    // Each key of the JSON object becomes one entry, and its string array supplies
                    // the fields of one record.
                    var properties = JsonConvert.DeserializeObject<Dictionary<string, List<string>>>(jsonData);                    

                    foreach (var property in properties)
                    {
                        // Empty lists are skipped, so they cause no database write.
                        if(property.Value.Count > 0)
                        {
                            // Fields are read by fixed index. A list shorter than 24 items throws
                            // partway, and the record is still written with the fields read so
                            // far. E.g. with 12 items, indices 0, 2, 6, 9 and 10 are filled, index
                            // 14 throws, and consignee, consignor, nature and both piece counts
                            // stay empty.
                            try
                            {
                                dinhdanh = property.Value[0];
                                orgin = property.Value[2];
                                // E.g. "123-45678901" becomes "12345678901".
                                awb_vc2 = property.Value[6].Replace("-", "");// Loại bỏ ký tự - ra khỏi chuỗi
                                awb_piece = property.Value[9];
                                awb_weight = property.Value[10];
                                awb_consignee = property.Value[14];
                                awb_consignor = property.Value[16];
                                awb_nature = property.Value[20];
                                so_kien = property.Value[22];
                                so_kien2 = property.Value[23];
                            }
                            catch(Exception ex)
                            {
                                
                            }

                            // so_kien2 comes before so_kien in this argument list. pr.pname and
                            // pr.pvalue are read after this call and passed with the procedure
                            // name to UpdateSIUD.
                            pr.QuanLyInTemParameter("1", "", orgin, awb_vc2, awb_piece, awb_weight, awb_consignee, awb_consignor, awb_nature, so_kien2, so_kien, userId, "");
                            siud.UpdateSIUD(HamDungChung._connectionStringCARGO, "Web_s_quanlyintem_khachhang", "swp", pr.pname, pr.pvalue);

                            // Cleared after each write so that a short list in the next entry,
                            // which stops at the catch above, cannot carry this entry's values
                            // into its record.
                            dinhdanh = "";
                            orgin = "";
                            awb_vc2 = "";
                            awb_piece = "";
                            awb_weight = "";
                            awb_consignee = "";
                            awb_consignor = "";
                            awb_nature = "";
                            so_kien = "";
                            so_kien2 = "";
                        }    
                    }

                }
            }
        }
        public string ConvertPdfToJson(HttpPostedFile pdfFile)
        {
            // Returns an empty string instead of throwing; ProcessRequest treats that as nothing
            // to store.
            if (pdfFile == null || pdfFile.ContentLength == 0)
            {
                return "";
            }

            var uploadFolder = HttpContext.Current.Server.MapPath("~/App_Data");
            // Random names keep concurrent uploads from overwriting each other's temporary files
            // in the shared folder.
            string pdfPath = Path.Combine(uploadFolder, Path.GetRandomFileName() + ".pdf");
            string jsonPath = Path.Combine(uploadFolder, Path.GetRandomFileName() + ".json");

            try
            {
                // The stream is closed before the converter starts, so the PDF is fully written to
                // disk.
                using (var fileStream = new FileStream(pdfPath, FileMode.Create, FileAccess.Write))
                {
                    pdfFile.InputStream.CopyTo(fileStream);
                }

                var exePath = HttpContext.Current.Server.MapPath("~/App_Data/pdf2json.exe");
                ConvertPdfToText(exePath, pdfPath, jsonPath);

                var result = File.ReadAllText(jsonPath);
                return result;
            }
            catch (Exception ex)
            {
                
               // Any failure, including a non-zero converter exit code, ends as an empty string.
               return "";
            }
            finally
            {
                // Runs on success and failure alike, so neither temporary file outlives the call.
                if (File.Exists(pdfPath))
                {
                    File.Delete(pdfPath);
                }

                if (File.Exists(jsonPath))
                {
                    File.Delete(jsonPath);
                }
            }
        }
        private void ConvertPdfToText(string exePath, string pdfPath, string jsonPath)
        {
            // Paths are quoted so that paths with spaces reach the converter as single arguments.
            // UseShellExecute must be false for output redirection.
            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                FileName = exePath,
                Arguments = $"--input \"{pdfPath}\" --output \"{jsonPath}\"",
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using (Process process = Process.Start(startInfo))
            {
                // Blocks the request thread until the converter exits.
                process.WaitForExit();

                // Turns a non-zero exit code into an exception, which ConvertPdfToJson catches.
                if (process.ExitCode != 0)
                {
                    throw new Exception("Error occurred while converting PDF to JSON.");
                }
            }
        }




        public bool IsReusable { get { return false; } }
    }
}
