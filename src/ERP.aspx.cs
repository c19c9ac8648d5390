/*
 * Builds ERP billing XML files from cargo data and uploads them over FTP. Page_Load lets only
 * sessions whose WUGroup is "1" continue. GetXMLValue then runs a stored procedure and copies
 * invoice-level values from the first row of the first result table into one shared XmlValue. For
 * each row of the second table it overwrites the header and the single item, then hands the object
 * to CreateXML. CreateXML downloads a base template and an item template from FTP, writes the
 * values into fixed element paths, appends the item and uploads the result as its own file; the
 * FTP settings and data-access object are static and shared by all requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using System.Net;
using System.IO;
using System.Data;

namespace IXROLIX
{
    public class ERP : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the session's group code; it is null when the session has no "WUGroup" entry, and
        /// null fails the check below like any value other than "1".
        /// </summary>
        private string WUGroup = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // The cast gives null rather than throwing when the key is absent, because a null
            // object casts to string.
            WUGroup = (string)Session["WUGroup"];

            if (WUGroup != "1")
            {
                // Response.Redirect with only a URL ends the response, so GetXMLValue below runs
                // only for group "1".
                Response.Redirect("/default.aspx");
            }

            // Runs on every load, postbacks included, so each request regenerates and re-uploads
            // all files for the fixed parameters.
            GetXMLValue();
        }

        /// <summary>
        /// Created once for the class and shared by every page instance and every request.
        /// </summary>
        private static IXROLIX.cs.SIUD siud = new IXROLIX.cs.SIUD();

        /// <summary>
        /// These three settings are read once when the class is initialized, not on each request.
        /// </summary>
        private static string user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        private static string pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        /// <summary>
        /// "ERP/" is appended to the configured server address, so templates are read from its BASE
        /// subfolder and results are written into it; a missing setting leaves just "ERP/".
        /// </summary>
        private static string ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"] + "ERP/";

        /// <summary>
        /// One file's worth of values: the billing block, a debit-note block, one sales-order
        /// header and its item list. Every property starts as an empty string or an empty object,
        /// so any value GetXMLValue never assigns is written to the template as empty text instead
        /// of failing on null.
        /// </summary>
        public class XmlValue
        {
            public BILLING BILLING { get; set; } = new BILLING();
            public DEBITNOTE DEBITNOTE { get; set; } = new DEBITNOTE();
            public HEADER_SO HEADER_SO { get; set; } = new HEADER_SO();
            /// <summary>
            /// CreateXML appends one template ITEM element per entry, in list order.
            /// </summary>
            public List<ITEM> ListITEM { get; set; } = new List<ITEM>();
        }

        /// <summary>
        /// Each property mirrors, one to one, an element name under ZBILLING/BILLING in the base
        /// template.
        /// </summary>
        public class BILLING
        {
            public string ZO_BILL_ID { get; set; } = "";
            public string ZO_CASH_FLAG { get; set; } = "";
            public string BILL_TYPE { get; set; } = "";
            public string SALES_ORG { get; set; } = "";
            public string DISTR_CHAN { get; set; } = "";
            public string DIVISION { get; set; } = "";
            public string BILL_DATE { get; set; } = "";
            public string ZO_PARTN_NO { get; set; } = "";
            public string ZO_PARTN_NAME { get; set; } = "";
            public string ZO_OTP_NAME { get; set; } = "";
            public string ZO_OTP_ADDR { get; set; } = "";
            public string ZO_OTP_TAXNO { get; set; } = "";
            public string ZVAT_BOOK { get; set; } = "";
            public string ZVAT_SERIAL { get; set; } = "";
            public string ZVAT_NO { get; set; } = "";
        }

        /// <summary>
        /// GetXMLValue sets neither property, so CreateXML writes empty text into both debit-note
        /// elements.
        /// </summary>
        public class DEBITNOTE
        {
            public string ZO_HEADER_ID { get; set; } = "";
            public string COLLECT_NO { get; set; } = "";
        }

        /// <summary>
        /// Mirrors the children of ZSO/ZSO/HEADER_SO; GetXMLValue fills only some of them and the
        /// rest stay empty.
        /// </summary>
        public class HEADER_SO
        {
            public string ZO_HEADER_ID { get; set; } = "";
            public string ZO_TRANS_TYPE { get; set; } = "";
            public string SALES_ORG { get; set; } = "";
            public string DISTR_CHAN { get; set; } = "";
            public string DIVISION { get; set; } = "";
            public string COLLECT_NO { get; set; } = "";
            public string DOC_DATE { get; set; } = "";
            public string PURCH_NO_C { get; set; } = "";
            public string NAME { get; set; } = "";
            public string REF_1 { get; set; } = "";
            public string CURRENCY { get; set; } = "";
            public string EXCHG_RATE { get; set; } = "";
            public string ZO_PARTN_NO { get; set; } = "";
            public string ZO_PARTN_NAME { get; set; } = "";
            public string ZO_OTP_NAME { get; set; } = "";
            public string ZO_OTP_ADDR { get; set; } = "";
            public string ZO_OTP_TAXNO { get; set; } = "";
            public string ZO_TERMINAL { get; set; } = "";
            public string ZO_FWD { get; set; } = "";
            public string PMNTTRMS { get; set; } = "";
            public string PYMT_METH { get; set; } = "";
            public string INCOTERMS1 { get; set; } = "";
            public string INCOTERMS2 { get; set; } = "";
            public string ZGROSS_WGHT_H { get; set; } = "";
            public string ZNET_WEIGHT_H { get; set; } = "";
            public string ZUNTOF_WGHT_H { get; set; } = "";
        }

        /// <summary>
        /// Mirrors the children of the item template's ITEM element.
        /// </summary>
        public class ITEM
        {
            public string ITM_NUMBER { get; set; } = "";
            public string ZO_MATERIAL { get; set; } = "";
            public string ZO_TARGET_QTY { get; set; } = "";
            public string ZO_TARGET_QU { get; set; } = "";
            public string ZO_GROSS_WGHT { get; set; } = "";
            public string ZO_NET_WEIGHT { get; set; } = "";
            public string ZO_UNTOF_WGHT { get; set; } = "";
            public string ZO_SHORT_TEXT { get; set; } = "";
            public string COND_VALUE { get; set; } = "";
            public string TAX_VALUE { get; set; } = "";
            public string ZO_TAX { get; set; } = "";
            public string SHORT_TEXT { get; set; } = "";
            public string GI_DATE { get; set; } = "";
        }

        /// <summary>
        /// Needs two result tables. Table 0 must have at least one row, read for ngay_phathanh,
        /// sohoadon, loaihinh, giatri and tax. Table 1 gives one output file per row, read for
        /// ngaylamsli, SoHAWB, SoMaWB and trongluong. An empty table 0 throws on Rows[0]; an empty
        /// table 1 produces no files.
        /// </summary>
        public void GetXMLValue()
        {
            IXROLIX.cs.Pr pr = new IXROLIX.cs.Pr();
            DataSet ds = new DataSet();
            XmlValue xmlValue = new XmlValue();

            string fromdate = "2018/02/01";
            string todate = "2018/02/01";
            string mawb = "806";
            string userid = "AGI";

            // ERPParameter is called before pr.pname and pr.pvalue are read for the query on the
            // next line, so this order must stay.
            pr.ERPParameter(mawb, fromdate, todate, userid);
            // Runs "Web_ERP" on the cargo connection string; the returned DataSet's tables are
            // then read by index, not by name.
            ds = siud.ScripSIUD(IXROLIX.cs.HamDungChung._connectionStringCARGO, "Web_ERP", "swp", pr.pname, pr.pvalue);

            #region BILLING
            // The billing block is set once, before the loop, so every file from this run carries
            // the same billing values and invoice number.
            xmlValue.BILLING.ZO_BILL_ID = mawb; //ma so tong
            xmlValue.BILLING.ZO_CASH_FLAG = "1";
            xmlValue.BILLING.BILL_TYPE = "ZF2";
            xmlValue.BILLING.SALES_ORG = "1300";
            xmlValue.BILLING.DISTR_CHAN = "01";
            xmlValue.BILLING.DIVISION = "02";
            xmlValue.BILLING.BILL_DATE = ds.Tables[0].Rows[0]["ngay_phathanh"].ToString(); // ngay phat hanh hoa don
            xmlValue.BILLING.ZO_PARTN_NO = "AGI"; // lay comay mh
            xmlValue.BILLING.ZVAT_BOOK = "01";
            xmlValue.BILLING.ZVAT_SERIAL = "AE/17P";
            xmlValue.BILLING.ZVAT_NO = ds.Tables[0].Rows[0]["sohoadon"].ToString(); // thang nay lay so hoa don
            #endregion

            // The same xmlValue object is reused on each pass: header fields are overwritten and
            // the item list is cleared, so each CreateXML call sees only the current row's values
            // plus the shared billing block.
            for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
            {
                #region HEADER_SO
                // Example: with mawb "806", row 0 gives "E8060" and row 12 gives "E80612"; the
                // same string is the upload file name passed below.
                xmlValue.HEADER_SO.ZO_HEADER_ID = "E" + mawb + i.ToString(); // E ma tong + so thu tu hawb
                // The comparison is exact and case-sensitive: "EXP" gives "ZO15", and any other
                // value, including empty, gives "ZO11". It reads table 0 row 0, so every file in a
                // run gets the same type.
                xmlValue.HEADER_SO.ZO_TRANS_TYPE = ds.Tables[0].Rows[0]["loaihinh"].ToString() == "EXP" ? "ZO15" : "ZO11"; // thang nay lay theo  xuat or nhap
                xmlValue.HEADER_SO.COLLECT_NO = mawb;
                xmlValue.HEADER_SO.DOC_DATE = ds.Tables[1].Rows[i]["ngaylamsli"].ToString(); // ngay clear
                xmlValue.HEADER_SO.PURCH_NO_C = ds.Tables[1].Rows[i]["SoHAWB"].ToString(); // hawb
                xmlValue.HEADER_SO.NAME = ds.Tables[1].Rows[i]["SoMaWB"].ToString(); // MaWB
                xmlValue.HEADER_SO.PMNTTRMS = "0001";
                xmlValue.HEADER_SO.ZGROSS_WGHT_H = ds.Tables[1].Rows[i]["trongluong"].ToString();
                xmlValue.HEADER_SO.ZUNTOF_WGHT_H = "KG";
                #endregion

                // Clearing is needed because the list persists across passes; without it, the file
                // for row i would also carry the items of every earlier row.
                xmlValue.ListITEM.Clear();
                // ITM_NUMBER is i + 1, so row 0's item is "1" while its header id ends in "0". The
                // target quantity repeats the row's trongluong, which is also the header gross
                // weight. COND_VALUE and TAX_VALUE come from table 0 row 0, so they are identical
                // in every file.
                xmlValue.ListITEM.Add(new ITEM()
                {
                    ITM_NUMBER = (i + 1).ToString(),
                    ZO_MATERIAL = "IT0001",
                    ZO_TARGET_QTY = ds.Tables[1].Rows[i]["trongluong"].ToString(),
                    ZO_TARGET_QU = "KG",
                    ZO_SHORT_TEXT = "",
                    COND_VALUE = ds.Tables[0].Rows[0]["giatri"].ToString(),
                    TAX_VALUE = ds.Tables[0].Rows[0]["tax"].ToString(),
                });

                // Because the file name equals ZO_HEADER_ID, rerunning with the same mawb writes
                // to the same file names on the server.
                CreateXML(xmlValue, ds.Tables[0].Rows[0]["sohoadon"].ToString(), "E" + mawb + i.ToString());
            }
        }

        /// <summary>
        /// Both templates are downloaded afresh on every call, so no values from a previous call
        /// carry over. It throws WebException if either download fails. It throws
        /// NullReferenceException if the base template lacks any element path selected below.
        /// </summary>
        public void CreateXML(XmlValue xmlValue, string sohoadon, string filename)
        {
            WebClient client = new WebClient();
            XmlDocument XMLBASE = new XmlDocument();
            XmlDocument ITEMXML = new XmlDocument();
            MemoryStream FORITEM_SO = new MemoryStream();
            string BASE = "";
            string BASEITEM = "";
            byte[] mrReqFileContent = null;
            byte[] mrReqFileContentItem = null;
            #region DownloadFile
            string templateFolder = "BASE";

            // The same credentials are used for both template downloads and for the upload.
            client.Credentials = new NetworkCredential(user, pass);
            BASE = ftp + templateFolder + @"/ALS_ERP_BASE.xml";
            BASEITEM = ftp + templateFolder + @"/ALS_ERP_BASE_ITEM.xml";
            try
            {
                mrReqFileContent = client.DownloadData(BASE);
                mrReqFileContentItem = client.DownloadData(BASEITEM);
            }
            catch (WebException)
            {

                // A bare throw keeps the original stack trace; a failed download stops the method
                // before anything is uploaded.
                throw;
            }

            // With no resolver, Load does not fetch external DTDs or entities that the templates
            // reference.
            XMLBASE.XmlResolver = null;
            ITEMXML.XmlResolver = null;
            // Wrapping the downloaded bytes in a MemoryStream lets XmlDocument parse them and
            // detect the encoding from the bytes themselves.
            XMLBASE.Load(new MemoryStream(mrReqFileContent));
            ITEMXML.Load(new MemoryStream(mrReqFileContentItem));
            #endregion

            #region XMLBASE
            // Each path must match an existing element: SelectSingleNode returns null when nothing
            // matches, and the InnerText assignment then throws. When several elements match, only
            // the first in document order is set.
            XmlNode ZO_BILL_ID = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/BILLING/ZO_BILL_ID");
            // Setting InnerText replaces any placeholder text or children in the template element;
            // characters such as '&' or '<' in the data are escaped when the document is saved.
            ZO_BILL_ID.InnerText = xmlValue.BILLING.ZO_BILL_ID;

            XmlNode ZO_CASH_FLAG = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/BILLING/ZO_CASH_FLAG");
            ZO_CASH_FLAG.InnerText = xmlValue.BILLING.ZO_CASH_FLAG;

            XmlNode BILL_TYPE = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/BILLING/BILL_TYPE");
            BILL_TYPE.InnerText = xmlValue.BILLING.BILL_TYPE;

            XmlNode SALES_ORG = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/BILLING/SALES_ORG");
            SALES_ORG.InnerText = xmlValue.BILLING.SALES_ORG;

            XmlNode DISTR_CHAN = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/BILLING/DISTR_CHAN");
            DISTR_CHAN.InnerText = xmlValue.BILLING.DISTR_CHAN;

            XmlNode DIVISION = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/BILLING/DIVISION");
            DIVISION.InnerText = xmlValue.BILLING.DIVISION;

            XmlNode BILL_DATE = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/BILLING/BILL_DATE");
            BILL_DATE.InnerText = xmlValue.BILLING.BILL_DATE;

            XmlNode ZO_PARTN_NO = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/BILLING/ZO_PARTN_NO");
            ZO_PARTN_NO.InnerText = xmlValue.BILLING.ZO_PARTN_NO;

            XmlNode ZO_PARTN_NAME = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/BILLING/ZO_PARTN_NAME");
            ZO_PARTN_NAME.InnerText = xmlValue.BILLING.ZO_PARTN_NAME;

            XmlNode ZO_OTP_NAME = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/BILLING/ZO_OTP_NAME");
            ZO_OTP_NAME.InnerText = xmlValue.BILLING.ZO_OTP_NAME;

            XmlNode ZO_OTP_ADDR = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/BILLING/ZO_OTP_ADDR");
            ZO_OTP_ADDR.InnerText = xmlValue.BILLING.ZO_OTP_ADDR;

            XmlNode ZO_OTP_TAXNO = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/BILLING/ZO_OTP_TAXNO");
            ZO_OTP_TAXNO.InnerText = xmlValue.BILLING.ZO_OTP_TAXNO;

            XmlNode ZVAT_BOOK = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/BILLING/ZVAT_BOOK");
            ZVAT_BOOK.InnerText = xmlValue.BILLING.ZVAT_BOOK;

            XmlNode ZVAT_SERIAL = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/BILLING/ZVAT_SERIAL");
            ZVAT_SERIAL.InnerText = xmlValue.BILLING.ZVAT_SERIAL;

            XmlNode ZVAT_NO = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/BILLING/ZVAT_NO");
            ZVAT_NO.InnerText = xmlValue.BILLING.ZVAT_NO;
            #endregion

            #region XMLDEBIT
            // The debit-note elements sit under ZDEBITNOTE/DEBITNOTE inside ZBILLING, beside the
            // BILLING block.
            XmlNode DN_ZO_HEADER_ID = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZDEBITNOTE/DEBITNOTE/ZO_HEADER_ID");
            DN_ZO_HEADER_ID.InnerText = xmlValue.DEBITNOTE.ZO_HEADER_ID;

            XmlNode DN_COLLECT_NO = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZDEBITNOTE/DEBITNOTE/COLLECT_NO");
            DN_COLLECT_NO.InnerText = xmlValue.DEBITNOTE.COLLECT_NO;
            #endregion

            #region XMLSO
            // The doubled ZSO follows the template's nesting: an outer ZSO holding an inner ZSO
            // that contains HEADER_SO and ITEM_SO.
            XmlNode SO_ZO_HEADER_ID = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/ZO_HEADER_ID");
            SO_ZO_HEADER_ID.InnerText = xmlValue.HEADER_SO.ZO_HEADER_ID;

            XmlNode SO_ZO_TRANS_TYPE = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/ZO_TRANS_TYPE");
            SO_ZO_TRANS_TYPE.InnerText = xmlValue.HEADER_SO.ZO_TRANS_TYPE;

            XmlNode SO_SALES_ORG = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/SALES_ORG");
            SO_SALES_ORG.InnerText = xmlValue.HEADER_SO.SALES_ORG;

            XmlNode SO_DISTR_CHAN = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/DISTR_CHAN");
            SO_DISTR_CHAN.InnerText = xmlValue.HEADER_SO.DISTR_CHAN;

            XmlNode SO_DIVISION = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/DIVISION");
            SO_DIVISION.InnerText = xmlValue.HEADER_SO.DIVISION;

            XmlNode SO_COLLECT_NO = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/COLLECT_NO");
            SO_COLLECT_NO.InnerText = xmlValue.HEADER_SO.COLLECT_NO;

            XmlNode SO_DOC_DATE = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/DOC_DATE");
            SO_DOC_DATE.InnerText = xmlValue.HEADER_SO.DOC_DATE;

            XmlNode SO_PURCH_NO_C = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/PURCH_NO_C");
            SO_PURCH_NO_C.InnerText = xmlValue.HEADER_SO.PURCH_NO_C;

            XmlNode SO_NAME = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/NAME");
            SO_NAME.InnerText = xmlValue.HEADER_SO.NAME;

            XmlNode SO_REF_1 = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/REF_1");
            SO_REF_1.InnerText = xmlValue.HEADER_SO.REF_1;

            XmlNode SO_CURRENCY = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/CURRENCY");
            SO_CURRENCY.InnerText = xmlValue.HEADER_SO.CURRENCY;

            XmlNode SO_EXCHG_RATE = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/EXCHG_RATE");
            SO_EXCHG_RATE.InnerText = xmlValue.HEADER_SO.EXCHG_RATE;

            XmlNode SO_ZO_PARTN_NO = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/ZO_PARTN_NO");
            SO_ZO_PARTN_NO.InnerText = xmlValue.HEADER_SO.ZO_PARTN_NO;

            XmlNode SO_ZO_PARTN_NAME = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/ZO_PARTN_NAME");
            SO_ZO_PARTN_NAME.InnerText = xmlValue.HEADER_SO.ZO_PARTN_NAME;

            XmlNode SO_ZO_OTP_NAME = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/ZO_OTP_NAME");
            SO_ZO_OTP_NAME.InnerText = xmlValue.HEADER_SO.ZO_OTP_NAME;

            XmlNode SO_ZO_OTP_ADDR = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/ZO_OTP_ADDR");
            SO_ZO_OTP_ADDR.InnerText = xmlValue.HEADER_SO.ZO_OTP_ADDR;

            XmlNode SO_ZO_OTP_TAXNO = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/ZO_OTP_TAXNO");
            SO_ZO_OTP_TAXNO.InnerText = xmlValue.HEADER_SO.ZO_OTP_TAXNO;

            XmlNode ZO_TERMINAL = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/ZO_TERMINAL");
            ZO_TERMINAL.InnerText = xmlValue.HEADER_SO.ZO_TERMINAL;

            XmlNode ZO_FWD = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/ZO_FWD");
            ZO_FWD.InnerText = xmlValue.HEADER_SO.ZO_FWD;

            XmlNode PMNTTRMS = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/PMNTTRMS");
            PMNTTRMS.InnerText = xmlValue.HEADER_SO.PMNTTRMS;

            XmlNode PYMT_METH = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/PYMT_METH");
            PYMT_METH.InnerText = xmlValue.HEADER_SO.PYMT_METH;

            XmlNode INCOTERMS1 = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/INCOTERMS1");
            INCOTERMS1.InnerText = xmlValue.HEADER_SO.INCOTERMS1;

            XmlNode INCOTERMS2 = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/INCOTERMS2");
            INCOTERMS2.InnerText = xmlValue.HEADER_SO.INCOTERMS2;

            XmlNode ZGROSS_WGHT_H = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/ZGROSS_WGHT_H");
            ZGROSS_WGHT_H.InnerText = xmlValue.HEADER_SO.ZGROSS_WGHT_H;

            XmlNode ZNET_WEIGHT_H = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/ZNET_WEIGHT_H");
            ZNET_WEIGHT_H.InnerText = xmlValue.HEADER_SO.ZNET_WEIGHT_H;

            XmlNode ZUNTOF_WGHT_H = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/HEADER_SO/ZUNTOF_WGHT_H");
            ZUNTOF_WGHT_H.InnerText = xmlValue.HEADER_SO.ZUNTOF_WGHT_H;

            #endregion

            // For each item, fills the item template's fields and then adds a deep copy of its
            // ITEM element to the base document.
            for (int i = 0; i < xmlValue.ListITEM.Count; i++)
            {
                // itemx refers to the same document as ITEMXML, not a copy, so each pass
                // overwrites the same nodes; only the copy imported below keeps a given item's
                // values.
                XmlDocument itemx = ITEMXML;

                #region FILLVALUE
                XmlNode ITM_NUMBER_ = itemx.SelectSingleNode("//ITEM/ITM_NUMBER");
                ITM_NUMBER_.InnerText = xmlValue.ListITEM[i].ITM_NUMBER;

                XmlNode SO_ZO_MATERIAL = itemx.SelectSingleNode("//ITEM/ZO_MATERIAL");
                SO_ZO_MATERIAL.InnerText = xmlValue.ListITEM[i].ZO_MATERIAL;

                XmlNode ZO_TARGET_QTY = itemx.SelectSingleNode("//ITEM/ZO_TARGET_QTY");
                ZO_TARGET_QTY.InnerText = xmlValue.ListITEM[i].ZO_TARGET_QTY;

                XmlNode SO_ZO_TARGET_QU = itemx.SelectSingleNode("//ITEM/ZO_TARGET_QU");
                SO_ZO_TARGET_QU.InnerText = xmlValue.ListITEM[i].ZO_TARGET_QU;

                XmlNode SO_ZO_GROSS_WGHT = itemx.SelectSingleNode("//ITEM/ZO_GROSS_WGHT");
                SO_ZO_GROSS_WGHT.InnerText = xmlValue.ListITEM[i].ZO_GROSS_WGHT;

                XmlNode SO_ZO_NET_WEIGHT = itemx.SelectSingleNode("//ITEM/ZO_NET_WEIGHT");
                SO_ZO_NET_WEIGHT.InnerText = xmlValue.ListITEM[i].ZO_NET_WEIGHT;

                XmlNode SO_ZO_UNTOF_WGHT = itemx.SelectSingleNode("//ITEM/ZO_UNTOF_WGHT");
                SO_ZO_UNTOF_WGHT.InnerText = xmlValue.ListITEM[i].ZO_UNTOF_WGHT;

                XmlNode SO_ZO_SHORT_TEXT = itemx.SelectSingleNode("//ITEM/ZO_SHORT_TEXT");
                SO_ZO_SHORT_TEXT.InnerText = xmlValue.ListITEM[i].ZO_SHORT_TEXT;

                XmlNode SO_COND_VALUE = itemx.SelectSingleNode("//ITEM/COND_VALUE");
                SO_COND_VALUE.InnerText = xmlValue.ListITEM[i].COND_VALUE;

                XmlNode SO_TAX_VALUE = itemx.SelectSingleNode("//ITEM/TAX_VALUE");
                SO_TAX_VALUE.InnerText = xmlValue.ListITEM[i].TAX_VALUE;

                XmlNode SO_ZO_TAX = itemx.SelectSingleNode("//ITEM/ZO_TAX");
                SO_ZO_TAX.InnerText = xmlValue.ListITEM[i].ZO_TAX;

                XmlNode SO_SHORT_TEXT = itemx.SelectSingleNode("//ITEM/SHORT_TEXT");
                SO_SHORT_TEXT.InnerText = xmlValue.ListITEM[i].SHORT_TEXT;

                XmlNode SO_GI_DATE = itemx.SelectSingleNode("//ITEM/GI_DATE");
                SO_GI_DATE.InnerText = xmlValue.ListITEM[i].GI_DATE;
                #endregion

                // A node from one XmlDocument cannot be appended to another directly, so
                // ImportNode with deep set to true copies the whole ITEM subtree first;
                // AppendChild puts it after any children ITEM_SO already has.
                XmlNode ITEM_SO = XMLBASE.SelectSingleNode("//ALS_SD_INT/ZBILLING/ZSO/ZSO/ITEM_SO");
                ITEM_SO.AppendChild(ITEM_SO.OwnerDocument.ImportNode(itemx.DocumentElement, true));
            }


            // Writes the filled base document into the memory stream; its length becomes the
            // upload's content length.
            XMLBASE.Save(FORITEM_SO);

            /* upload */
            try
            {
                // The upload name is the header id plus ".xml", inside the ERP folder.
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftp + @"/" + filename + ".xml");
                request.Method = WebRequestMethods.Ftp.UploadFile;
                request.Credentials = new NetworkCredential(user, pass);
                request.ContentLength = FORITEM_SO.Length;
                // In passive mode the client opens the data connection; binary mode sends the
                // bytes unchanged.
                request.UsePassive = true;
                request.UseBinary = true;
                request.ServicePoint.ConnectionLimit = (int)FORITEM_SO.Length;
                request.EnableSsl = false;

                using (Stream requestStream = request.GetRequestStream())
                {
                    // ToArray copies the whole buffer regardless of where Save left the stream
                    // position, so no rewind is needed.
                    var data = FORITEM_SO.ToArray();
                    requestStream.Write(data, 0, data.Length);
                    requestStream.Close();
                }

                // GetResponse waits for the server to confirm the finished transfer; closing it
                // releases the connection.
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                response.Close();
            }
            catch (WebException ee)
            {
                // Replaces the WebException with a plain Exception carrying only the FTP server's
                // status text, so callers lose the original exception type and stack.
                throw new Exception(((FtpWebResponse)ee.Response).StatusDescription);
            }
        }

    }
}
