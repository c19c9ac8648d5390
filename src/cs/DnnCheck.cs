using System.Collections.Generic;
using System.Data;

namespace IXROLIX.cs
{
    /// <summary>Import declarations (DNN) whose pieces stand at more than one location.</summary>
    public class DnnCheck
    {
        /// <summary>[0]: the table rows as HTML, [1]: how many such DNN there are.</summary>
        public string[] dsdnnc()
        {
            string html = "";
            int dem = 0;
            DataSet ds = new SIUD().ScripSIUD(HamDungChung._connectionStringCARGO, "WebDNNKhacViTri", "s", new List<string>(), new List<string>());
            if (ds != null && ds.Tables.Count > 0)
            {
                dem = ds.Tables[0].Rows.Count;
                for (int i = 0; i < dem; i++)
                {
                    html += "<tr><td>" + (i + 1).ToString() + "</td><td>" + System.Web.HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["SoDNN"].ToString()) + "</td><td>" + System.Web.HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["ViTri"].ToString()) + "</td></tr>";
                }
            }
            return new string[] { html, dem.ToString() };
        }
    }
}
