/*
 * Loads attendance status rows from the CCStatus procedure and counts, for three locations, how
 * many distinct users appear and how many of them are Working. The user comes from column 1, the
 * status from column 10 and the location from column 12, trimmed.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace IXROLIX.UC
{
    public partial class TrangThaiNhanVien : System.Web.UI.UserControl
    {
        /// <summary>
        /// These lists are never filled, so CCStatus is called with no parameters.
        /// </summary>
        List<string> pname = new List<string>();
        List<string> pvalue = new List<string>();

        string uid = "";
        string io = "";
        int demvsip = 0;
        int demnb = 0;
        int demyp = 0;

        int demtongvsip = 0;
        int demtongnb = 0;
        int demtongyp = 0;

        string diadiem = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            GetOnlineUser();
        }
        private void GetOnlineUser()
        {
            System.Data.DataSet ds2 = new System.Data.DataSet();
            cs.SIUD siud2 = new cs.SIUD();
            ds2 = siud2.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringChamCong, "CCStatus", "s", pname, pvalue);

            // A row counts only when its user id differs from the previous row's, so a user is
            // counted once per run of adjacent rows. For example, rows A VSIP Working, A VSIP Off
            // and B VSIP Off leave demtongvsip at 2 and demvsip at 1. Only the first row of each
            // run sets the location and status, and any location other than the three named ones
            // adds nothing.
            for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
            {
                io = ds2.Tables[0].Rows[i][10].ToString();
                diadiem = ds2.Tables[0].Rows[i][12].ToString().Trim();
                // The first row is counted in every case, even with an empty user id, which the
                // comparison below would skip because uid starts empty.
                if (i == 0)
                {
                    uid = ds2.Tables[0].Rows[i][1].ToString();
                    if (diadiem == "VSIP")
                    {
                        demtongvsip = demtongvsip + 1;
                        if (io == "Working") { demvsip = demvsip + 1; }
                    }
                    else if (diadiem == "Nội Bài")
                    {
                        demtongnb = demtongnb + 1;
                        if (io == "Working") { demnb = demnb + 1; }
                    }
                    else if (diadiem == "Yên Phong")
                    {
                        demtongyp = demtongyp + 1;
                        if (io == "Working") { demyp = demyp + 1; }
                    }
                }
                else
                {
                    if (uid != ds2.Tables[0].Rows[i][1].ToString())
                    {
                        uid = ds2.Tables[0].Rows[i][1].ToString();
                        if (diadiem == "VSIP")
                        {
                            demtongvsip = demtongvsip + 1;
                            if (io == "Working") { demvsip = demvsip + 1; }
                        }
                        else if (diadiem == "Nội Bài")
                        {
                            demtongnb = demtongnb + 1;
                            if (io == "Working") { demnb = demnb + 1; }
                        }
                        else if (diadiem == "Yên Phong")
                        {
                            demtongyp = demtongyp + 1;
                            if (io == "Working") { demyp = demyp + 1; }
                        }
                    }
                }
            }

        }
    }
}
