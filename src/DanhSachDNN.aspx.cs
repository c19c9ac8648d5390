/*
 * Builds the DNN list for the logged-in user, on first load only. Page_Load reads the group and
 * user id from session, and a switch on the group sets chuoi (report filter fragment), chuoix
 * (forwarder value sent to the database), and which headers show with which captions. Users listed
 * in listIdAdmin can force the PT layout with AdminSet=PT. LoadTable then runs WebDanhSachDNN and
 * renders one encoded row per record with a computed volume, plus a totals line. View=1 also
 * builds a filtered report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using IXROLIX.cs;
using System.Data;
using System.Data.SqlClient;
namespace IXROLIX
{
    public partial class DanhSachDNN : System.Web.UI.Page
    {
        /// <summary>
        /// Group code from Session["WUGroup"]; it drives the filters, the visible headers and which
        /// cells each row gets.
        /// </summary>
        string wug = "";
        /// <summary>
        /// Fragment appended to the report FilterString; null or empty means no forwarder
        /// restriction.
        /// </summary>
        string chuoi = "";
        string chuoix = "";
        string[] kichthuoc_split;
        string soshippment = "";
        string sodnn = "";
        string kienso = "";
        string sokien = "";
        string trongluong = "";
        string kichthuoc = "";
        string vitri = "";
        string ngaynhap = "";
        string gionhap = "";
        string fwd = "";
        string html = "";
        String ghichuDnn = "";
        /// <summary>
        /// Volume of the current row, derived from kichthuoc; sokhoi_tong sums it over all rows for
        /// the totals line.
        /// </summary>
        double sokhoi = 0;
        double sokhoi_tong = 0;
        string gQS = "";
        string model = "";
        /// <summary>
        /// User ids, compared against WebUID rather than the group, that may switch to the PT
        /// layout with AdminSet=PT.
        /// </summary>
        List<string> listIdAdmin = new List<string>() { "1", "8", "9", "7" };
        string uid = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Everything here runs only on the first request. On postback this code sets no fields
            // and rebuilds no table.
            if (!IsPostBack)
            {
                // Session values are cast directly. A missing key gives null, which falls to the
                // default case.
                wug = (string)Session["WUGroup"];
                uid = (string)Session["WebUID"];
                chuoi = null;
                thSoKhoi.Visible = false;
                thModel.Visible = false;
                thGhiChuDNN.Visible = false;
                gQS = Request.QueryString["AdminSet"];
                switch (wug)
                {
                    case "1": // Admin
                        // Group 1 sees every forwarder, has an empty report filter, and gets the
                        // model and note headers.
                        chuoix = "DRAVARIO, AGI, SCK, EI, N/A";
                        chuoi = "";
                        thModel.Visible = true;
                        thGhiChuDNN.Visible = true;
                        break;
                    case "3":
                        chuoi = "And [FWD] = 'DRAVARIO'";
                        chuoix = "DRAVARIO";
                        break;
                    case "4":
                        chuoi = "And [FWD] = 'AGI'";
                        chuoix = "AGI";
                        break;
                    case "5":
                        chuoi = "And [FWD] = 'SCK'";
                        chuoix = "SCK";
                        thGhiChuDNN.Visible = true;
                        break;
                    case "6":
                        chuoi = "And [FWD] = 'EI'";
                        chuoix = "EI";
                        break;
                    case "7":
                        chuoi = "And [FWD] = 'DAM'";
                        chuoix = "DAM";
                        break;
                    // Group 10 gets the PT layout. Three buttons and the piece, count and location
                    // headers are hidden, volume and model are shown, and captions switch to
                    // invoice terms.
                    case "10":
                        chuoi = "And [FWD] = 'PT'";
                        chuoix = "PT";
                        iDNNKC.Visible = false;
                        iDNNKM.Visible = false;
                        iTCDL.Visible = false;

                        thKienSo.Visible = false;
                        thSoKhoi.Visible = true;
                        thSoKien.Visible = false;
                        thViTri.Visible = false;
                        thModel.Visible = true;
                        txtDSDNN.InnerText = "INVOICE LIST";
                        thSoShippment.InnerText = "INVOICE";
                        thDNN.InnerText = "PALLET ID";
                        thTrongLuong.InnerText = "GW";
                        thKichThuoc.InnerText = "DIM";
                        thSoKhoi.InnerText = "VOL";
                        thNgayNhap.InnerText = "DATE CRT";
                        thGioNhap.InnerText = "TIME CRT";
                        break;
                    case "28":
                        // Group 28 filters on the WNC column instead of FWD.
                        chuoi = "And [WNC] = 'WNC'";
                        chuoix = "SF.WNC";
                        break;
                    case "53":
                        chuoi = "And [FWD] = 'MOR'";
                        chuoix = "MOR";
                        break;
                    // Unknown or missing groups keep chuoi null and chuoix empty, and hide two of
                    // the buttons.
                    default:
                        iTCDL.Visible = false;
                        iDNNKC.Visible = false;
                        break;
                }
                // Applied after the switch, so it replaces whatever the group set. wug itself is
                // unchanged, which is why LoadTable also tests gQS to choose the PT cells.
                if (listIdAdmin.Any(x => x == uid))
                {
                    if (gQS== "PT")
                    {
                        chuoi = "And [FWD] = 'PT'";
                        chuoix = "PT";
                        iDNNKC.Visible = false;
                        iDNNKM.Visible = false;
                        iTCDL.Visible = false;

                        thKienSo.Visible = false;
                        thSoKhoi.Visible = true;
                        thSoKien.Visible = false;
                        thViTri.Visible = false;
                        thModel.Visible = true;
                        txtDSDNN.InnerText = "INVOICE LIST";
                        thSoShippment.InnerText = "INVOICE";
                        thDNN.InnerText = "PALLET ID";
                        thTrongLuong.InnerText = "GW";
                        thKichThuoc.InnerText = "DIM";
                        thSoKhoi.InnerText = "VOL";
                        thNgayNhap.InnerText = "DATE CRT";
                        thGioNhap.InnerText = "TIME CRT";
                    }
                }
                
                LoadTable();
                // Concatenating a null chuoi yields just the base filter. For example, group 4
                // gives "[DuyetSLI] = False AND [NgayLamSLI] IS NULL And [FWD] = 'AGI'".
                if (Request.QueryString["View"] == "1")
                {
                    XtraReportConsolManifest report = new XtraReportConsolManifest();
                    this.ASPxDocumentViewer1.Report = report;
                    this.ASPxDocumentViewer1.Report.FilterString = null;
                    this.ASPxDocumentViewer1.Report.FilterString = "[DuyetSLI] = False AND [NgayLamSLI] IS NULL " + chuoi ;
                    report.CreateDocument();
                    this.ASPxDocumentViewer1.Report = report;
                }

                
            }
        }


        public void LoadTable()
        {
            DataSet ds = new DataSet();
            IXROLIX.cs.ConnReturnDSwP conn = new IXROLIX.cs.ConnReturnDSwP();
            List<string> para = new List<string>();
            List<string> paravalue = new List<string>();
            para.Add("@fwd");
            para.Add("@so");
            paravalue.Add(chuoix);
            // @so is the user's group without All=1, and "1" with it. Admin PT mode sends "10" in
            // both cases, e.g. uid 8 with AdminSet=PT always gets "10".
            if (Request.QueryString["All"] != "1")
            {
                if (listIdAdmin.Any(x => x == uid) && gQS == "PT")
                    paravalue.Add("10");
                else
                    paravalue.Add(wug);
            }
            else
            {
                if (listIdAdmin.Any(x => x == uid) && gQS == "PT")
                    paravalue.Add("10");
                else
                paravalue.Add("1");
            }
            ds = conn.ReturnDswP("WebDanhSachDNN", para, paravalue);
            if (ds.Tables[0].Rows.Count != 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {

                    soshippment = ds.Tables[0].Rows[i][0].ToString();
                    sodnn = ds.Tables[0].Rows[i][1].ToString();
                    kienso = ds.Tables[0].Rows[i][2].ToString();
                    sokien = ds.Tables[0].Rows[i][3].ToString();
                    trongluong = ds.Tables[0].Rows[i][4].ToString();
                    kichthuoc = ds.Tables[0].Rows[i][5].ToString();
                    vitri = ds.Tables[0].Rows[i][6].ToString();
                    // Group 1 reads column NgayNhap and everyone else NgayNhap1; the other values
                    // come from fixed positions 0 to 10 and 15.
                    if (wug == "1")
                    {
                        ngaynhap = ds.Tables[0].Rows[i]["NgayNhap"].ToString();
                    }
                    else
                    {
                        ngaynhap = ds.Tables[0].Rows[i]["NgayNhap1"].ToString();
                    }
                    gionhap = ds.Tables[0].Rows[i][8].ToString();
                    fwd = ds.Tables[0].Rows[i][9].ToString();
                    model = ds.Tables[0].Rows[i][10].ToString();
                    ghichuDnn = ds.Tables[0].Rows[i][15].ToString();
                    // Dimensions are parsed as LxWxH after removing spaces: "120 x 80 x 100" gives
                    // 120*80*100/1000000 = 0.96. Fewer than three parts, a non-numeric part or an
                    // uppercase X gives 0, and parts after the third are ignored.
                    kichthuoc_split = kichthuoc.Trim().Replace(" ", "").Split('x');
                    float kt0, kt1, kt2;
                    if (kichthuoc_split.Length >= 3 && float.TryParse(kichthuoc_split[0], out kt0) && float.TryParse(kichthuoc_split[1], out kt1) && float.TryParse(kichthuoc_split[2], out kt2))
                        sokhoi = kt0 * kt1 * kt2 / 1000000;
                    else
                        sokhoi = 0;
                    // Accumulated across all rows for the VOL total.
                    sokhoi_tong = sokhoi_tong + sokhoi;
                    html = html + "<tr>";
                    html = html + "<td>" + (i + 1).ToString() + "</td>";
                    html = html + "<td>" + HttpUtility.HtmlEncode(soshippment) + "</td>";
                    // Model cell for group 10, PT mode or group 1, the cases whose thModel header
                    // is made visible.
                    if ((wug == "10" || gQS == "PT") || wug == "1")
                        html = html + "<td>" + HttpUtility.HtmlEncode(model) + "</td>";
                    html = html + "<td>" + HttpUtility.HtmlEncode(sodnn) + "</td>";
                    // Piece number and count are left out in the PT layout, where their headers
                    // are hidden.
                    if (wug != "10" && gQS != "PT")
                    {
                        html = html + "<td>" + HttpUtility.HtmlEncode(kienso) + "</td>";
                        html = html + "<td>" + HttpUtility.HtmlEncode(sokien) + "</td>";
                    }
                    html = html + "<td>" + HttpUtility.HtmlEncode(trongluong) + "</td>";
                    html = html + "<td>" + HttpUtility.HtmlEncode(kichthuoc) + "</td>";
                    if (wug != "10" && gQS != "PT")
                    {
                        html = html + "<td>" + HttpUtility.HtmlEncode(vitri) + "</td>";
                    }
                    // Volume cell for group 10, or for admins in PT mode, with two decimals, e.g.
                    // 0.96 shows as "0.96".
                    if (wug == "10" || (listIdAdmin.Any(x => x == uid) && gQS == "PT"))
                    {
                        html = html + "<td>" + string.Format("{0:0.00}", sokhoi) + "</td>";
                    }
                    
                    html = html + "<td>" + HttpUtility.HtmlEncode(ngaynhap) + "</td>";
                    html = html + "<td>" + HttpUtility.HtmlEncode(gionhap) + "</td>";
                    // Weighing date and time cells exist only for groups 4 and 1. Group 4 gets
                    // values only on AGI rows and two empty cells otherwise, so every row has the
                    // same number of cells.
                    if (wug == "4" || wug == "1")
                    {
                        if ((wug == "4" && fwd == "AGI") || wug == "1")
                        {
                            html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["NgayCanXong"].ToString()) + "</td>";
                            html = html + "<td>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["GioCanXong"].ToString()) + "</td>";
                        }
                        else
                        {
                            html = html + "<td></td>";
                            html = html + "<td></td>";
                        }
                        
                    }
                    html = html + "<td>" + HttpUtility.HtmlEncode(fwd) + "</td>";
                    // Note cell only for groups 1 and 5, the groups whose thGhiChuDNN header is
                    // shown.
                    if (wug == "1" || wug == "5")
                    {
                        html = html + "<td>" + HttpUtility.HtmlEncode(ghichuDnn) + "</td>";
                    }
                    html = html + "</tr>";
                    
                }
                LiteralDSDNN.Text = html;
                // PCS and GW come from row 0 of the second result set. VOL is the summed volume
                // with group separators, e.g. 1234.5 shows as "1,234.50".
                LiteralTinh.Text = "<b>TOTAL||  </b> PCS: <span style=\"color: red; font-weight: bold\";margin-right: 20px;>" + (ds.Tables[1].Rows[0][0]).ToString() + "</span> |  GW: <span style=\"color: red; font-weight: bold\">" + (ds.Tables[1].Rows[0][1]).ToString() + "</span>   |  VOL: <span style=\"color: red; font-weight: bold\">" + string.Format("{0:0,0.00}", sokhoi_tong) + "</span>  ";
            }
        }
    }
}
