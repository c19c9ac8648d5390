/*
 * Serves warehouse rack and location data to page script through one static web method. reList
 * makes a single stored-procedure call through the shared siud object, then reads up to five
 * result tables. The first table becomes Warehouse rows. The next four become Location10 through
 * Location13 rows, and every row from those four is also copied into one combined locationTotal
 * list. All six lists go back inside a returnList, with every column value converted to a trimmed
 * string.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using IXROLIX.cs;
using System.Web.Services;

namespace IXROLIX
{
    /// <summary>
    /// Only the static members here do any work, so reList needs no page instance or page
    /// lifecycle.
    /// </summary>
    public class KhoVsip2 : System.Web.UI.Page
    {
        /// <summary>
        /// Empty, so a normal request renders the markup with no server-side data; data arrives
        /// only through reList.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        #region ajax methods

        #region ai

        /// <summary>
        /// Held in a static field, so one SIUD instance is created when the class loads and is
        /// shared by every reList call from every request.
        /// </summary>
        private static SIUD siud = new SIUD();

        /// <summary>
        /// As a static page method marked WebMethod, it is callable from client script without a
        /// postback, and its return object is serialized as the response.
        /// </summary>
        [WebMethod]
        public static returnList reList(HamDungChung.ajaxGet ajaxGet)
        {
            Pr pr = new Pr();
            DataSet ds = new DataSet();

            returnList re = new returnList();
            var wh = new List<Warehouse>();
            var lcl10 = new List<Location10>();
            var lcl11 = new List<Location11>();
            var lcl12 = new List<Location12>();
            var lcl13 = new List<Location13>();
            var total = new List<locationTotal>();
            // Runs before the query so that whatever it leaves in pr.pname and pr.pvalue is what
            // ScripSIUD receives.
            pr.IUParameter("0");
            // The result tables are read by position, so the order in which Web_s_warehouse_vsip2
            // returns them decides which list each one fills.
            ds = siud.ScripSIUD(HamDungChung._connectionStringCARGO, "Web_s_warehouse_vsip2", "swp", pr.pname, pr.pvalue);
            // If no tables come back, every list below stays empty and the caller still gets six
            // empty lists rather than nulls.
            if (ds.Tables.Count != 0)
            {
                // An empty table is skipped, and only its own list stays empty.
                if (ds.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Column names must match exactly or the DataRow indexer throws. A
                        // database null becomes an empty string through ToString.
                        wh.Add(new Warehouse
                        {
                            warehouse = dr["Warehouse"].ToString().Trim(),
                            TotalRack = dr["TotalRack"].ToString().Trim(),
                            Rack = dr["Rack"].ToString().Trim(),
                        });

                    }
                }
                // Once any table exists, tables 1 to 4 are indexed directly, so the procedure is
                // expected to return all five; a shorter set throws here or below.
                if (ds.Tables[1].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[1].Rows)
                    {
                        lcl10.Add(new Location10
                        {
                            Vitri = dr["Vitri"].ToString().Trim(),
                            SoTang = dr["SoTang"].ToString().Trim(),
                            Rack = dr["Rack"].ToString().Trim(),
                            SoKien = dr["SoKien"].ToString().Trim(),
                            Warehouse = dr["Warehouse"].ToString().Trim()
                        });
                        // Each row is copied twice, into its own list and into total. Total keeps
                        // table order: with 3 rows in table 1 and 2 in table 3, total holds 5
                        // entries, with the 3 from table 1 first.
                        total.Add(new locationTotal
                        {
                            Vitri = dr["Vitri"].ToString().Trim(),
                            SoTang = dr["SoTang"].ToString().Trim(),
                            Rack = dr["Rack"].ToString().Trim(),
                            SoKien = dr["SoKien"].ToString().Trim(),
                            Warehouse = dr["Warehouse"].ToString().Trim()
                        });
                    }
                }
                if (ds.Tables[2].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[2].Rows)
                    {
                        lcl11.Add(new Location11
                        {
                            Vitri = dr["Vitri"].ToString().Trim(),
                            SoTang = dr["SoTang"].ToString().Trim(),
                            Rack = dr["Rack"].ToString().Trim(),
                            SoKien = dr["SoKien"].ToString().Trim(),
                            Warehouse = dr["Warehouse"].ToString().Trim()
                        });

                        // The same double copy for table 2, appended after all table 1 rows.
                        total.Add(new locationTotal
                        {
                            Vitri = dr["Vitri"].ToString().Trim(),
                            SoTang = dr["SoTang"].ToString().Trim(),
                            Rack = dr["Rack"].ToString().Trim(),
                            SoKien = dr["SoKien"].ToString().Trim(),
                            Warehouse = dr["Warehouse"].ToString().Trim()
                        });
                    }
                }
                if (ds.Tables[3].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[3].Rows)
                    {
                        lcl12.Add(new Location12
                        {
                            Vitri = dr["Vitri"].ToString().Trim(),
                            SoTang = dr["SoTang"].ToString().Trim(),
                            Rack = dr["Rack"].ToString().Trim(),
                            SoKien = dr["SoKien"].ToString().Trim(),
                            Warehouse = dr["Warehouse"].ToString().Trim()
                        });

                        // Table 3 rows land in total after those of tables 1 and 2.
                        total.Add(new locationTotal
                        {
                            Vitri = dr["Vitri"].ToString().Trim(),
                            SoTang = dr["SoTang"].ToString().Trim(),
                            Rack = dr["Rack"].ToString().Trim(),
                            SoKien = dr["SoKien"].ToString().Trim(),
                            Warehouse = dr["Warehouse"].ToString().Trim()
                        });
                    }
                }
                if (ds.Tables[4].Rows.Count != 0)
                {
                    foreach (DataRow dr in ds.Tables[4].Rows)
                    {
                        lcl13.Add(new Location13
                        {
                            Vitri = dr["Vitri"].ToString().Trim(),
                            SoTang = dr["SoTang"].ToString().Trim(),
                            Rack = dr["Rack"].ToString().Trim(),
                            SoKien = dr["SoKien"].ToString().Trim(),
                            Warehouse = dr["Warehouse"].ToString().Trim()
                        });
                        // Table 4 rows are the last ones appended to total.
                        total.Add(new locationTotal
                        {
                            Vitri = dr["Vitri"].ToString().Trim(),
                            SoTang = dr["SoTang"].ToString().Trim(),
                            Rack = dr["Rack"].ToString().Trim(),
                            SoKien = dr["SoKien"].ToString().Trim(),
                            Warehouse = dr["Warehouse"].ToString().Trim()
                        });
                    }
                }
            }
            // Every list is assigned even when empty, so each property of the response is always
            // present.
            re.warehouse = wh;
            re.location10 = lcl10;
            re.location11 = lcl11;
            re.location12 = lcl12;
            re.location13 = lcl13;
            re.locationTotal = total;
            return re;
        }

        #region returnlist
        /// <summary>
        /// The property names as written here, including their case, are the keys the caller reads.
        /// </summary>
        public class returnList
        {
            public List<Warehouse> warehouse { get; set; }
            public List<Location10> location10 { get; set; }
            public List<Location11> location11 { get; set; }
            public List<Location12> location12 { get; set; }
            public List<Location13> location13 { get; set; }
            public List<locationTotal> locationTotal { get; set; }
        }

        /// <summary>
        /// TotalRack and Rack are strings even if the database holds numbers, since reList copies
        /// each value through ToString.
        /// </summary>
        public class Warehouse
        {
            public string warehouse { get; set; }
            public string Rack { get; set; }
            public string TotalRack { get; set; }
        }
        /// <summary>
        /// Location10 to Location13 share one shape, and each receives the rows of one result
        /// table, 1 to 4 in order.
        /// </summary>
        public class Location10
        {
            public string Vitri { get; set; }
            public string SoTang { get; set; }
            public string Rack { get; set; }
            public string SoKien { get; set; }
            public string Warehouse { get; set; }



        }
        public class Location11
        {
            public string Vitri { get; set; }
            public string SoTang { get; set; }
            public string Rack { get; set; }
            public string SoKien { get; set; }
            public string Warehouse { get; set; }

        }
        public class Location12
        {
            public string Vitri { get; set; }
            public string SoTang { get; set; }
            public string Rack { get; set; }
            public string SoKien { get; set; }
            public string Warehouse { get; set; }
        }
        public class Location13
        {
            public string Vitri { get; set; }
            public string SoTang { get; set; }
            public string Rack { get; set; }
            public string SoKien { get; set; }
            public string Warehouse { get; set; }
        }
        /// <summary>
        /// Repeats the five location fields and adds TenHang and MaHang.
        /// </summary>
        public class locationTotal
        {
            public string Vitri { get; set; }
            public string SoTang { get; set; }
            public string Rack { get; set; }
            public string SoKien { get; set; }
            public string Warehouse { get; set; }
            /// <summary>
            /// reList never sets this or MaHang, so both stay null in its output.
            /// </summary>
            public string TenHang { get; set; }
            public string MaHang { get; set; }


        }
        #endregion
        #endregion

        #endregion
    }
}
