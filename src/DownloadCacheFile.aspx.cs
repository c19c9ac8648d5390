/*
 * Sends a byte array held in the ASP.NET application cache to a signed-in user as a file download.
 * The FileName query value serves both as the cache key and as the suggested download name.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;

namespace IXROLIX
{
    public partial class DownloadCacheFile : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["WebLoginName"] == null || (string)Session["WebLoginName"] == "") { Response.Redirect("~/DangNhap.aspx"); return; }
            string fileName = Request.QueryString["FileName"];
            if (string.IsNullOrEmpty(fileName))
            { Response.Write("File name is missing."); Response.End(); return; }

            Response.Clear();
            // The as cast yields null both when the key is absent or expired and when the entry is
            // not a byte array, so either case reports not found.
            byte[] arqByte = HttpRuntime.Cache[fileName] as byte[];
            if (arqByte != null)

            {
                using (MemoryStream stream = new MemoryStream(arqByte))
                {

                    Response.ContentType = cs.HamDungChung.GetMimeType(fileName);
                    Response.AddHeader("content-disposition", "attachment;filename=" + fileName);
                    Response.Buffer = true;
                    stream.WriteTo(Response.OutputStream);
                }
            }
            else { Response.Write("File not found in cache."); }
            Response.End();
        }
    }
}
