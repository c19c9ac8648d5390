using System.Collections.Generic;
using System.Data;

namespace IXROLIX.cs
{
    public class DnnCheck
    {
        // [0]: the table rows of the DNN whose packages stand at more than one location, [1]: how many.
        public string[] dsdnnc()
        {
            string html = "";
            DataSet ds = new SIUD().ScripSIUD(HamDungChung._connectionStringCARGO, "WebDNNKhacViTri", "s", new List<string>(), new List<string>());
            int n = ds != null && ds.Tables.Count > 0 ? ds.Tables[0].Rows.Count : 0;
            if (n > 0)
            {
                html = html + "<tr><td>STT</td><td>DNN</td><td>FWD</td><td>Vị Trí</td></tr>";
                for (int i = 0; i < n; i++)
                {
                    html = html + "<tr>";
                    html = html + "<td>" + (i + 1).ToString() + "</td>";
                    html = html + "<td>" + ds.Tables[0].Rows[i]["SoDNN"].ToString() + "</td>";
                    html = html + "<td>" + ds.Tables[0].Rows[i]["FWD"].ToString() + "</td>";
                    html = html + "<td>" + ds.Tables[0].Rows[i]["ViTri"].ToString() + "</td>";
                    html = html + "</tr>";
                }
            }
            return new string[] { html, n.ToString() };
        }
    }
}
