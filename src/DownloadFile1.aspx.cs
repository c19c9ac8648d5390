/*
 * Streams a file from an FTP server to the browser as an attachment, for sessions whose WUGroup is
 * 42, 1, 37 or 6. Page_Load requires non-empty Root, Folder and FileName query values.
 * DownloadFile then checks the root against a configured comma-separated list and rejects folder
 * paths with a ".." segment and file names that contain slashes. It then builds the URL from the
 * configured server address and downloads with the configured credentials.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Net;
using System.IO;
using IXROLIX.cs;

namespace IXROLIX
{
    public partial class DownloadFile1 : System.Web.UI.Page
    {
        static string user = ConfigurationManager.AppSettings["FTPUsername"];     // User Name
        static string pass = ConfigurationManager.AppSettings["FTPPassword"]; // Password
        static string ftp = ConfigurationManager.AppSettings["FTPServer"];
        static string ftpRootConfig = ConfigurationManager.AppSettings["FTPRoot"];

        /// <summary>
        /// Static initializers run in textual order, so ftpRootConfig is set before this Split
        /// runs. A missing FTPRoot setting makes the type initializer throw. The items are not
        /// trimmed, so a setting of "a, b" yields " b", and a Root of b does not match.
        /// </summary>
        static string[] ftpRoots = ftpRootConfig.Split(',');

        string WUGroup = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            WUGroup = (string)Session["WUGroup"];
            // Any other group, including a missing one, is redirected to the default page.
            if ((WUGroup == "42") || (WUGroup == "1") || (WUGroup == "37") || (WUGroup == "6"))
            {
                // If any of the three values is missing or empty, the page renders without
                // starting a download.
                if ((Request.QueryString["Root"] != null) && (Request.QueryString["Root"] != "") && (Request.QueryString["Folder"] != null) && (Request.QueryString["Folder"] != "") && (Request.QueryString["FileName"] != null) && (Request.QueryString["FileName"] != ""))
                {
                    DownloadFile(Request.QueryString["Root"], Request.QueryString["Folder"], Request.QueryString["FileName"]);
                }
                else
                {

                }
            }
            else
            {
                Response.Redirect("/default.aspx");
            }
        }

        public void DownloadFile(string ftpRoot, string ftpFolder, string fileName)
        {
            // If any check fails, nothing is written and the page renders normally.
            if (ftpRoots.Contains(ftpRoot) && IsRelativeFolder(ftpFolder) && IsPlainFileName(fileName))
            {
                //Download file here
                WebClient request = new WebClient();
                string urlFile = "";
                byte[] fileData = null;

                request.Credentials = new NetworkCredential(user, pass);
                // A Folder of "none" means the file sits directly under the root. Parts are joined
                // by plain concatenation, so the FTPServer setting must supply any separator
                // before the root; for example, root r with f.pdf gives ftp + "r/f.pdf".
                if (ftpFolder != "none")
                {
                    urlFile = ftp + ftpRoot + "/" + ftpFolder + "/" + fileName;
                }
                else
                {
                    urlFile = ftp + ftpRoot + "/" + fileName;
                }
                // The whole file is loaded into memory; a failed FTP request throws WebException
                // out of the page.
                fileData = request.DownloadData(urlFile);

                Response.Clear();
                MemoryStream ms = new MemoryStream(fileData);
                Response.ContentType = cs.HamDungChung.GetMimeType(fileName);
                Response.AddHeader("content-disposition", "attachment;filename=" + fileName);
                Response.Buffer = true;
                ms.WriteTo(Response.OutputStream);
                // Response.End stops page processing, so no page markup is appended after the file
                // bytes.
                Response.End();
            }
        }

        private static bool IsRelativeFolder(string folder)
        {
            // The value is decoded before splitting, so a/%2E%2E/b becomes a/../b and is rejected;
            // segments are split on both forward and back slashes.
            string decoded = Uri.UnescapeDataString(folder);
            foreach (string part in decoded.Split('/', '\\'))
            {
                // Trim also catches a segment of " .. ", while a single "." or an empty segment
                // passes.
                if (part.Trim() == "..")
                {
                    return false;
                }
            }
            return true;
        }

        private static bool IsPlainFileName(string name)
        {
            string decoded = Uri.UnescapeDataString(name);
            // Any slash remaining after decoding is rejected, so x%2Fy.txt fails, as does a bare
            // "..".
            return decoded.IndexOfAny(new char[] { '/', '\\' }) < 0 && decoded.Trim() != "..";
        }
    }
}
