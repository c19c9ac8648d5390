namespace IXROLIX.cs
{
    /// <summary>
    /// This class is used to pass parameters to database
    /// </summary>
    public class Pr
    {
        //append parameters for stored procedure, ensure that the parameters' names same to database parameters' name
        public System.Collections.Generic.List<string> pname = new System.Collections.Generic.List<string>();
        /// <summary>
        /// pvalue[i] is the value for pname[i]. The two lists are paired only by index, so every
        /// method must add exactly one value per name, in the same relative order.
        /// </summary>
        public System.Collections.Generic.List<string> pvalue = new System.Collections.Generic.List<string>();


        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists
        /// </summary>
        /// <param name="iu"></param>
        public void IUParameter(string iu)
        {
            // Both lists are emptied first so entries from an earlier call on the same instance
            // never carry over into this stored procedure call.
            pname.Clear(); pvalue.Clear();
            // Names carry the leading "@" so they match the stored procedure's parameter names as
            // written.
            pname.Add("@iu");
            // A null argument is stored as a null entry, because List<string> accepts null. The
            // entry still takes its slot, so pairing by index holds.
            pvalue.Add(iu);
        }
        public void Search4Parameter(string iu , string param1, string param2, string param3, string param4)
        {
            // Every builder replaces the whole parameter set, so one Pr instance holds the
            // parameters for one call at a time.
            pname.Clear(); pvalue.Clear();
            pname.Add("@iu");
            pvalue.Add(iu);
            // The generic names @param1 to @param4 are fixed. Callers pass values positionally and
            // their meaning depends on the procedure that receives them.
            pname.Add("@param1");
            pvalue.Add(param1);
            pname.Add("@param2");
            pvalue.Add(param2);
            pname.Add("@param3");
            pvalue.Add(param3);
            pname.Add("@param4");
            pvalue.Add(param4);
        }
        public void WebUserLoginParameter(string UserName, string PassWord, string LocalIPAdress, string PublicIPAdress, string Browser)
        {
            pname.Clear(); pvalue.Clear();
            // Credentials and client details travel as plain strings in the same lists as any
            // other value. Nothing here transforms them.
            pname.Add("@UserName");
            pvalue.Add(UserName);
            pname.Add("@PassWord");
            pvalue.Add(PassWord);
            pname.Add("@LocalIPAdress");
            pvalue.Add(LocalIPAdress);
            pname.Add("@PublicIPAdress");
            pvalue.Add(PublicIPAdress);
            pname.Add("@Browser");
            pvalue.Add(Browser);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Bang Cham Cong
        /// </summary>
        /// <param name="nam"></param>
        /// <param name="thang"></param>
        public void BangChamCongParameter(string nam, string thang)
        {
            pname.Clear(); pvalue.Clear();
            // Both names are added before both values. This is safe only because the value order
            // below (nam, then thang) mirrors the name order (@nam, then @thang).
            pname.Add("@nam");
            pname.Add("@thang");
            // This must stay in the same order as the two names above. Swapping these lines would
            // send the year as @thang and the month as @nam.
            pvalue.Add(nam);
            pvalue.Add(thang);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Bao Cao Ca Nhan
        /// </summary>
        /// <param name="nvid"></param>
        /// <param name="thang"></param>
        /// <param name="nam"></param>
        public void BaoCaoCaNhanParameter(string nvid, string thang, string nam)
        {
            pname.Clear(); pvalue.Clear();
            // Here names and values are added alternately, so each pair lines up at once and the
            // same index rule holds.
            pname.Add("@nvid");
            pvalue.Add(nvid);
            pname.Add("@thang");
            pvalue.Add(thang);
            pname.Add("@nam");
            pvalue.Add(nam);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Bao Cao Tong Hop
        /// </summary>
        /// <param name="nam"></param>
        public void BaoCaoTongHopParameter(string nam)
        {
            // This overload sends only @nam. The two-argument overload below adds @thang first, so
            // the two produce lists of different length and order.
            pname.Clear(); pvalue.Clear();
            pname.Add("@nam");
            pvalue.Add(nam);
        }
        public void BaoCaoTongHopParameter(string thang,string nam)
        {
            pname.Clear(); pvalue.Clear();
            // @thang is at index 0 and @nam at index 1, which is the reverse of
            // BangChamCongParameter.
            pname.Add("@thang");
            pvalue.Add(thang);
            pname.Add("@nam");
            pvalue.Add(nam);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Bao Cao Cap Nhat Chuyen Cua (BCCwU)
        /// </summary>
        /// <param name="thang"></param>
        /// <param name="nam"></param>
        /// <param name="nvid"></param>
        public void BCCwUParameter(string thang, string nam, string nvid)
        {
            pname.Clear(); pvalue.Clear();
            // The argument order matches the name order here: thang, nam, nvid.
            pname.Add("@thang");
            pvalue.Add(thang);
            pname.Add("@nam");
            pvalue.Add(nam);
            pname.Add("@nvid");
            pvalue.Add(nvid);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Check Before Send MNF
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="mawb"></param>
        public void CheckBeforeSendMNFParam(string iu, string mawb)
        {
            // Only @iu and @mawb are sent, and always as index 0 and 1.
            pname.Clear(); pvalue.Clear();
            pname.Add("@iu");
            pvalue.Add(iu);
            pname.Add("@mawb");
            pvalue.Add(mawb);

        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Bao Cao NSLD (DaoTao)
        /// </summary>
        /// <param name="tungay"></param>
        /// <param name="denngay"></param>
        public void DGNSLDParameter(string tungay, string denngay)
        {
            pname.Clear(); pvalue.Clear();
            // Names are added first, then values, in matching order: @tungay with tungay, @denngay
            // with denngay.
            pname.Add("@tungay");
            pname.Add("@denngay");
            pvalue.Add(tungay);
            pvalue.Add(denngay);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Document Control System - DGRActivity
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="mawb"></param>
        /// <param name="activity"></param>
        /// <param name="activitytime"></param>
        /// <param name="activitycreator"></param>
        /// <param name="activitytype"></param>
        /// <param name="visible"></param>
        public void DGRActivityParam(string iu, string id, string mawb, string activity, string activitytime, string activitycreator, string activitytype, string visible)
        {
            pname.Clear(); pvalue.Clear();
            // @iu and @id are added as names before their values. The remaining names come
            // afterwards, so each value block must follow the same order as its name block.
            pname.Add("@iu");
            pname.Add("@id");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(id);
            // The names from this point take index 2 onward, and the values added after them must
            // follow the same order.
            pname.Add("@mawb");
            pname.Add("@activity");
            pname.Add("@activitytime");
            pname.Add("@activitycreator");
            pname.Add("@activitytype");
            pname.Add("@visible");
            // The value sequence mawb, activity, activitytime, activitycreator, activitytype,
            // visible lines up with the six names just added.
            pvalue.Add(mawb);
            pvalue.Add(activity);
            pvalue.Add(activitytime);
            pvalue.Add(activitycreator);
            pvalue.Add(activitytype);
            pvalue.Add(visible);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Document Control System - DGRChecklist
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="mawb"></param>
        /// <param name="checklist_template_id"></param>
        /// <param name="checked_"></param>
        /// <param name="user_lastcheck"></param>
        /// <param name="time_lastcheck"></param>
        public void DGRChecklistParam(string iu, string id, string mawb, string checklist_template_id, string checked_, string user_lastcheck, string time_lastcheck)
        {
            pname.Clear(); pvalue.Clear();
            // The same interleaved pattern as DGRActivityParam: two names, two values, then the
            // rest of the names and the rest of the values.
            pname.Add("@iu");
            pname.Add("@id");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(id);
            pname.Add("@mawb");
            pname.Add("@checklist_template_id");
            // The C# argument is checked_ because "checked" is a C# keyword. The database name
            // stays @checked.
            pname.Add("@checked");
            pname.Add("@user_lastcheck");
            pname.Add("@time_lastcheck");
            pvalue.Add(mawb);
            pvalue.Add(checklist_template_id);
            // checked_ fills the slot of @checked, which is index 4.
            pvalue.Add(checked_);
            pvalue.Add(user_lastcheck);
            pvalue.Add(time_lastcheck);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Document Control System - DGREmailList
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="email"></param>
        /// <param name="type"></param>
        /// <param name="group_"></param>
        /// <param name="active"></param>
        public void DGREmailListParam(string iu, string id, string email, string type, string group_, string active)
        {
            pname.Clear(); pvalue.Clear();
            pname.Add("@iu");
            pname.Add("@id");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(id);
            pname.Add("@email");
            pname.Add("@type");
            pname.Add("@group_");
            pname.Add("@active");
            pvalue.Add(email);
            pvalue.Add(type);
            pvalue.Add(group_);
            pvalue.Add(active);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Document Control System - DGREmailLog
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="mawb"></param>
        /// <param name="senddatetime"></param>
        /// <param name="sender"></param>
        /// <param name="emaillist"></param>
        /// <param name="log"></param>
        /// <param name="check_done"></param>
        public void DGREmailLogParam(string iu, string id, string mawb, string senddatetime, string sender, string emaillist, string log, string check_done)
        {
            pname.Clear(); pvalue.Clear();
            // The first two names and values are paired before the remaining six, which keeps the
            // indexes aligned.
            pname.Add("@iu");
            pname.Add("@id");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(id);
            pname.Add("@mawb");
            pname.Add("@senddatetime");
            pname.Add("@sender");
            pname.Add("@emaillist");
            pname.Add("@log");
            // @check_done is the last name and check_done is the last value, both at index 7.
            pname.Add("@check_done");
            pvalue.Add(mawb);
            pvalue.Add(senddatetime);
            pvalue.Add(sender);
            pvalue.Add(emaillist);
            pvalue.Add(log);
            pvalue.Add(check_done);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Document Control System - DGR
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="mawb"></param>
        /// <param name="fltno"></param>
        /// <param name="fltdate"></param>
        /// <param name="flttime"></param>
        /// <param name="dest"></param>
        /// <param name="fwd"></param>
        /// <param name="d_o"></param>
        /// <param name="model"></param>
        /// <param name="overpack"></param>
        /// <param name="pallet"></param>
        /// <param name="ctns"></param>
        /// <param name="netweight_ctns"></param>
        /// <param name="netweight_plts"></param>
        /// <param name="remark"></param>
        /// <param name="rqst_rcv"></param>
        /// <param name="chk_done"></param>
        /// <param name="truckout"></param>
        /// <param name="truckid"></param>
        /// <param name="nba_rcv"></param>
        /// <param name="acceppted"></param>
        /// <param name="doc"></param>
        /// <param name="invoice"></param>
        /// <param name="usercreated"></param>
        /// <param name="usermodified"></param>
        /// <param name="material_code"></param>
        /// <param name="remarkupdate"></param>
        public void DGRParam(string iu, string id, string mawb, string fltno, string fltdate, string flttime, string dest, string fwd, string d_o, string model, string overpack, string pallet, string ctns, string netweight_ctns, string netweight_plts, string remark, string rqst_rcv, string chk_done, string truckout, string truckid, string nba_rcv, string acceppted, string doc, string invoice, string usercreated, string usermodified, string material_code, string remarkupdate)
        {
            pname.Clear(); pvalue.Clear();
            // The interleaved layout: @iu and @id with their values first, then 26 names followed
            // by 26 values in the same order.
            pname.Add("@iu");
            pname.Add("@id");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(id);
            pname.Add("@mawb");
            pname.Add("@fltno");
            pname.Add("@fltdate");
            pname.Add("@flttime");
            pname.Add("@dest");
            pname.Add("@fwd");
            // The C# argument d_o is sent under the name @do. The names are not derived from the
            // argument names, so renaming one side does not rename the other.
            pname.Add("@do");
            pname.Add("@model");
            pname.Add("@overpack");
            pname.Add("@pallet");
            pname.Add("@ctns");
            pname.Add("@netweight_ctns");
            pname.Add("@netweight_plts");
            pname.Add("@remark");
            pname.Add("@rqst_rcv");
            pname.Add("@chk_done");
            pname.Add("@truckout");
            pname.Add("@truckid");
            pname.Add("@nba_rcv");
            // The spelling @acceppted must match the database parameter exactly, since the name
            // string is passed through as written.
            pname.Add("@acceppted");
            pname.Add("@doc");
            pname.Add("@invoice");
            pname.Add("@usercreated");
            pname.Add("@usermodified");
            pname.Add("@material_code");
            pname.Add("@remarkupdate");
            pvalue.Add(mawb);
            pvalue.Add(fltno);
            pvalue.Add(fltdate);
            pvalue.Add(flttime);
            pvalue.Add(dest);
            pvalue.Add(fwd);
            // d_o sits at the same index as @do above.
            pvalue.Add(d_o);
            pvalue.Add(model);
            pvalue.Add(overpack);
            pvalue.Add(pallet);
            pvalue.Add(ctns);
            pvalue.Add(netweight_ctns);
            pvalue.Add(netweight_plts);
            pvalue.Add(remark);
            pvalue.Add(rqst_rcv);
            pvalue.Add(chk_done);
            pvalue.Add(truckout);
            pvalue.Add(truckid);
            pvalue.Add(nba_rcv);
            pvalue.Add(acceppted);
            pvalue.Add(doc);
            pvalue.Add(invoice);
            pvalue.Add(usercreated);
            pvalue.Add(usermodified);
            pvalue.Add(material_code);
            // remarkupdate is the last value, matching @remarkupdate as the last name, for 28
            // entries in each list.
            pvalue.Add(remarkupdate);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Document Control System - DGRPIN
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="material_code"></param>
        /// <param name="model_name"></param>
        /// <param name="watt_hour"></param>
        /// <param name="description"></param>
        /// <param name="capacity_mah"></param>
        /// <param name="weight_gram"></param>
        /// <param name="remark"></param>
        /// <param name="usercreated"></param>
        /// <param name="datecreated"></param>
        /// <param name="usermodified"></param>
        /// <param name="datemodified"></param>
        /// <param name="visible"></param>
        public void DGRPINParameter(string iu, string id, string material_code, string model_name, string watt_hour, string description, string capacity_mah, string weight_gram, string remark, string usercreated, string datecreated, string usermodified, string datemodified, string visible)
        {
            pname.Clear(); pvalue.Clear();
            // @iu and @id come first, then twelve more names, then twelve values in the same
            // order, for 14 entries in each list.
            pname.Add("@iu");
            pname.Add("@id");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(id);
            pname.Add("@material_code");
            pname.Add("@model_name");
            pname.Add("@watt_hour");
            pname.Add("@description");
            pname.Add("@capacity_mah");
            pname.Add("@weight_gram");
            pname.Add("@remark");
            pname.Add("@usercreated");
            pname.Add("@datecreated");
            pname.Add("@usermodified");
            pname.Add("@datemodified");
            pname.Add("@visible");
            pvalue.Add(material_code);
            pvalue.Add(model_name);
            pvalue.Add(watt_hour);
            pvalue.Add(description);
            pvalue.Add(capacity_mah);
            pvalue.Add(weight_gram);
            pvalue.Add(remark);
            pvalue.Add(usercreated);
            pvalue.Add(datecreated);
            pvalue.Add(usermodified);
            pvalue.Add(datemodified);
            // visible closes the list at index 13, pairing with @visible.
            pvalue.Add(visible);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in DonHang
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="donhangid"></param>
        /// <param name="ngaytao"></param>
        /// <param name="nguoitaoid"></param>
        /// <param name="no"></param>
        /// <param name="nguoiduyet"></param>
        /// <param name="duyet"></param>
        /// <param name="ngayduyet"></param>
        /// <param name="nguoicap"></param>
        /// <param name="dacap"></param>
        /// <param name="ngaycap"></param>
        /// <param name="chitietdonhangid"></param>
        /// <param name="vattuid"></param>
        /// <param name="soluong"></param>
        /// <param name="soluongthucduyet"></param>
        /// <param name="soluongthuccap"></param>
        public void DonHangParameter(string iu, string donhangid, string ngaytao, string nguoitaoid, string no, string nguoiduyet, string duyet, string ngayduyet, string nguoicap, string dacap, string ngaycap, string chitietdonhangid, string vattuid, string soluong, string soluongthucduyet, string soluongthuccap)
        {
            pname.Clear(); pvalue.Clear();
            // All 16 names are added before any value, so the value order below must mirror this
            // list exactly.
            pname.Add("@iu");
            pname.Add("@donhangid");
            pname.Add("@ngaytao");
            pname.Add("@nguoitaoid");
            // The argument named no is sent as @no.
            pname.Add("@no");
            pname.Add("@nguoiduyet");
            pname.Add("@duyet");
            pname.Add("@ngayduyet");
            pname.Add("@nguoicap");
            pname.Add("@dacap");
            pname.Add("@ngaycap");
            pname.Add("@chitietdonhangid");
            pname.Add("@vattuid");
            pname.Add("@soluong");
            pname.Add("@soluongthucduyet");
            pname.Add("@soluongthuccap");

            // Values start at index 0 with iu and follow the name order one for one.
            pvalue.Add(iu);
            pvalue.Add(donhangid);
            pvalue.Add(ngaytao);
            pvalue.Add(nguoitaoid);
            pvalue.Add(no);
            pvalue.Add(nguoiduyet);
            pvalue.Add(duyet);
            pvalue.Add(ngayduyet);
            pvalue.Add(nguoicap);
            pvalue.Add(dacap);
            pvalue.Add(ngaycap);
            pvalue.Add(chitietdonhangid);
            pvalue.Add(vattuid);
            pvalue.Add(soluong);
            pvalue.Add(soluongthucduyet);
            // soluongthuccap is index 15, the last slot, paired with @soluongthuccap.
            pvalue.Add(soluongthuccap);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Export excel
        /// </summary>
        /// <param name="iu"></param>
        public void exportParameter(string iu)
        {
            pname.Clear(); pvalue.Clear();
            // The single parameter @iu, the same shape as IUParameter and HoSoNhanSuParameter.
            pname.Add("@iu");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Baggage System - DGR
        /// </summary>
        /// <param name="mawb"></param>
        public void HandlingdgrCheckExistParameter(string mawb)
        {
            pname.Clear(); pvalue.Clear();
            // Only @mawb is sent; there is no @iu in this set.
            pname.Add("@mawb");
            //add the variables of the page  to pvalue
            pvalue.Add(mawb);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Ho So Nhan Su
        /// </summary>
        /// <param name="iu"></param>
        public void HoSoNhanSuParameter(string iu)
        {
            pname.Clear(); pvalue.Clear();
            pname.Add("@iu");
            pvalue.Add(iu);
        }
        public void InputDraberexParameter(string iu, string id, string modelno, string cipl, string pallet, string mawb, string hawb, string hawbdes, string flightno, string flightdate, string flighttime, string flightdes, string visible, string userinput, string timeinput, string remark)
        {
            pname.Clear(); pvalue.Clear();
            // The 16 names here are followed by 16 values in the same order, starting with iu.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@modelno");
            pname.Add("@cipl");
            pname.Add("@pallet");
            pname.Add("@mawb");
            pname.Add("@hawb");
            pname.Add("@hawbdes");
            pname.Add("@flightno");
            pname.Add("@flightdate");
            pname.Add("@flighttime");
            pname.Add("@flightdes");
            pname.Add("@visible");
            pname.Add("@userinput");
            pname.Add("@timeinput");
            pname.Add("@remark");
            //append the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(modelno);
            pvalue.Add(cipl);
            pvalue.Add(pallet);
            pvalue.Add(mawb);
            pvalue.Add(hawb);
            pvalue.Add(hawbdes);
            pvalue.Add(flightno);
            pvalue.Add(flightdate);
            pvalue.Add(flighttime);
            pvalue.Add(flightdes);
            pvalue.Add(visible);
            pvalue.Add(userinput);
            pvalue.Add(timeinput);
            pvalue.Add(remark);
        }
        public void InputKwesParameter(string iu, string id, string shipper, string cnee, string pallet, string mawb, string hawb, string hawbdes, string flightno, string flightdate, string flighttime, string flightdes, string visible, string userinput, string timeinput, string remark, string ctn)
        {
            pname.Clear(); pvalue.Clear();
            // This set differs from InputDraberexParameter: it has @shipper and @cnee in place of
            // @modelno and @cipl, and @ctn is appended last.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@shipper");
            pname.Add("@cnee");
            pname.Add("@pallet");
            pname.Add("@mawb");
            pname.Add("@hawb");
            pname.Add("@hawbdes");
            pname.Add("@flightno");
            pname.Add("@flightdate");
            pname.Add("@flighttime");
            pname.Add("@flightdes");
            pname.Add("@visible");
            pname.Add("@userinput");
            pname.Add("@timeinput");
            pname.Add("@remark");
            // @ctn is the 17th name and ctn is the 17th value.
            pname.Add("@ctn");
            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(shipper);
            pvalue.Add(cnee);
            pvalue.Add(pallet);
            pvalue.Add(mawb);
            pvalue.Add(hawb);
            pvalue.Add(hawbdes);
            pvalue.Add(flightno);
            pvalue.Add(flightdate);
            pvalue.Add(flighttime);
            pvalue.Add(flightdes);
            pvalue.Add(visible);
            pvalue.Add(userinput);
            pvalue.Add(timeinput);
            pvalue.Add(remark);
            pvalue.Add(ctn);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Ke Hoach Doi Tac
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="ten"></param>
        /// <param name="loai"></param>
        /// <param name="tendaydu"></param>
        /// <param name="sdt"></param>
        /// <param name="diachi"></param>
        public void KHDTParameter(string iu, string id, string ten, string loai, string tendaydu, string sdt, string diachi)
        {
            pname.Clear(); pvalue.Clear();
            // The names and values are two blocks of seven in matching order.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@ten");
            pname.Add("@loai");
            pname.Add("@tendaydu");
            pname.Add("@sdt");
            pname.Add("@diachi");
            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(ten);
            pvalue.Add(loai);
            pvalue.Add(tendaydu);
            pvalue.Add(sdt);
            pvalue.Add(diachi);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Logistic Ban Giao Chung Tu View
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="SoVanDon"></param>
        /// <param name="SoContainer"></param>
        /// <param name="NgayGioNhanChungTu"></param>
        /// <param name="NgayGioGuiChungTuHaiQuan"></param>
        /// <param name="NgayGioGuiChungTuChoDonViVanChuyen"></param>
        /// <param name="QL_NguoiTao"></param>
        /// <param name="QL_NguoiSua"></param>
        /// <param name="KeHoachId"></param>
        /// <param name="UpdateAllWithSameVanDon"></param>
        public void LogisticBanGiaoChungTuViewParameter(string iu, string id, string SoVanDon, string SoContainer, string NgayGioNhanChungTu, string NgayGioGuiChungTuHaiQuan, string NgayGioGuiChungTuChoDonViVanChuyen, string QL_NguoiTao, string QL_NguoiSua, string KeHoachId, string UpdateAllWithSameVanDon)
        {
            pname.Clear(); pvalue.Clear();
            // Names first, then values, eleven of each, in the same order.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@SoVanDon");
            pname.Add("@SoContainer");
            pname.Add("@NgayGioNhanChungTu");
            pname.Add("@NgayGioGuiChungTuHaiQuan");
            pname.Add("@NgayGioGuiChungTuChoDonViVanChuyen");
            pname.Add("@QL_NguoiTao");
            pname.Add("@QL_NguoiSua");
            pname.Add("@KeHoachId");
            // @UpdateAllWithSameVanDon is passed as a string like every other value here. Its type
            // on the database side is not set by this class.
            pname.Add("@UpdateAllWithSameVanDon");
            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(SoVanDon);
            pvalue.Add(SoContainer);
            pvalue.Add(NgayGioNhanChungTu);
            pvalue.Add(NgayGioGuiChungTuHaiQuan);
            pvalue.Add(NgayGioGuiChungTuChoDonViVanChuyen);
            pvalue.Add(QL_NguoiTao);
            pvalue.Add(QL_NguoiSua);
            pvalue.Add(KeHoachId);
            pvalue.Add(UpdateAllWithSameVanDon);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Logistic Binh Luan
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="KeHoachId"></param>
        /// <param name="NoiDung"></param>
        /// <param name="QL_NguoiTao"></param>
        public void LogisticBinhLuanParameter(string iu, string Id, string KeHoachId, string NoiDung, string QL_NguoiTao)
        {
            pname.Clear(); pvalue.Clear();
            // Five names, then five values in the same order.
            pname.Add("@iu");
            // This method uses @Id with a capital I. The exact name string must match the
            // procedure.
            pname.Add("@Id");
            pname.Add("@KeHoachId");
            pname.Add("@NoiDung");
            pname.Add("@QL_NguoiTao");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(KeHoachId);
            pvalue.Add(NoiDung);
            pvalue.Add(QL_NguoiTao);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Logistic Giao Hang View
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="SoVanDon"></param>
        /// <param name="SoContainer"></param>
        /// <param name="SoBienBan"></param>
        /// <param name="NgayGioDenNhaMay"></param>
        /// <param name="NgayGioGiaoHang"></param>
        /// <param name="NguoiNhanHang"></param>
        /// <param name="DuyetChungTu"></param>
        /// <param name="GhiChu"></param>
        /// <param name="QL_NguoiTao"></param>
        /// <param name="QL_NguoiSua"></param>
        /// <param name="KeHoachId"></param>
        /// <param name="ThongTinGiaoHang"></param>
        /// <param name="NgayGioYeuCau"></param>
        /// <param name="NgayGioDongHangXong"></param>
        /// <param name="TaiPOD"></param>
        public void LogisticGiaoHangViewParameter(string iu, string Id, string SoVanDon, string SoContainer, string SoBienBan, string NgayGioDenNhaMay, string NgayGioGiaoHang, string NguoiNhanHang, string DuyetChungTu, string GhiChu, string QL_NguoiTao, string QL_NguoiSua, string KeHoachId, string ThongTinGiaoHang, string NgayGioYeuCau, string NgayGioDongHangXong, string TaiPOD)
        {
            pname.Clear(); pvalue.Clear();
            // Seventeen names, then seventeen values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@SoVanDon");
            pname.Add("@SoContainer");
            pname.Add("@SoBienBan");
            pname.Add("@NgayGioDenNhaMay");
            pname.Add("@NgayGioGiaoHang");
            pname.Add("@NguoiNhanHang");
            pname.Add("@DuyetChungTu");
            pname.Add("@GhiChu");
            pname.Add("@QL_NguoiTao");
            pname.Add("@QL_NguoiSua");
            pname.Add("@KeHoachId");
            pname.Add("@ThongTinGiaoHang");
            pname.Add("@NgayGioYeuCau");
            pname.Add("@NgayGioDongHangXong");
            // @TaiPOD is the last name, paired with TaiPOD as the last value.
            pname.Add("@TaiPOD");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(SoVanDon);
            pvalue.Add(SoContainer);
            pvalue.Add(SoBienBan);
            pvalue.Add(NgayGioDenNhaMay);
            pvalue.Add(NgayGioGiaoHang);
            pvalue.Add(NguoiNhanHang);
            pvalue.Add(DuyetChungTu);
            pvalue.Add(GhiChu);
            pvalue.Add(QL_NguoiTao);
            pvalue.Add(QL_NguoiSua);
            pvalue.Add(KeHoachId);
            pvalue.Add(ThongTinGiaoHang);
            pvalue.Add(NgayGioYeuCau);
            pvalue.Add(NgayGioDongHangXong);
            pvalue.Add(TaiPOD);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Logistic Ke Hoach View
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="SoVanDon"></param>
        /// <param name="SoContainer"></param>
        /// <param name="SoChiHangTau"></param>
        /// <param name="KieuContainer_LoaiVanChuyen"></param>
        /// <param name="LoaiHinhXuatNhap"></param>
        /// <param name="LoaiHinhVanChuyen"></param>
        /// <param name="SoKien"></param>
        /// <param name="TrongLuong"></param>
        /// <param name="NgayYeuCauGiaoHang"></param>
        /// <param name="QL_NguoiTao"></param>
        /// <param name="QL_NguoiSua"></param>
        /// <param name="KhachHang"></param>
        /// <param name="NgayGioNhanKeHoach"></param>
        /// <param name="NgayGioContDenNhaMay"></param>
        /// <param name="NgayGioTauDiHoacDen"></param>
        /// <param name="GhiChu"></param>
        /// <param name="NgayGioContDenNhaMayThucTe"></param>
        /// <param name="NhaCungCapVanTai"></param>
        /// <param name="Tuyen"></param>
        /// <param name="GrossTare"></param>
        /// <param name="KhoTraHang"></param>
        /// <param name="SoToKhai"></param>
        public void LogisticKeHoachViewParameter(string iu, string id, string SoVanDon, string SoContainer, string SoChiHangTau, string KieuContainer_LoaiVanChuyen, string LoaiHinhXuatNhap, string LoaiHinhVanChuyen, string SoKien, string TrongLuong, string NgayYeuCauGiaoHang, string QL_NguoiTao, string QL_NguoiSua, string KhachHang, string NgayGioNhanKeHoach, string NgayGioContDenNhaMay, string NgayGioTauDiHoacDen, string GhiChu, string NgayGioContDenNhaMayThucTe, string NhaCungCapVanTai, string Tuyen, string GrossTare, string KhoTraHang, string SoToKhai)
        {
            pname.Clear(); pvalue.Clear();
            // Twenty-four names, then twenty-four values in matching order.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@SoVanDon");
            pname.Add("@SoContainer");
            pname.Add("@SoChiHangTau");
            pname.Add("@KieuContainer_LoaiVanChuyen");
            pname.Add("@LoaiHinhXuatNhap");
            pname.Add("@LoaiHinhVanChuyen");
            pname.Add("@SoKien");
            pname.Add("@TrongLuong");
            pname.Add("@NgayYeuCauGiaoHang");
            pname.Add("@QL_NguoiTao");
            pname.Add("@QL_NguoiSua");
            pname.Add("@KhachHang");
            pname.Add("@NgayGioNhanKeHoach");
            pname.Add("@NgayGioContDenNhaMay");
            pname.Add("@NgayGioTauDiHoacDen");
            pname.Add("@GhiChu");
            pname.Add("@NgayGioContDenNhaMayThucTe");
            pname.Add("@NhaCungCapVanTai");
            pname.Add("@Tuyen");
            pname.Add("@GrossTare");
            pname.Add("@KhoTraHang");
            pname.Add("@SoToKhai");
            // This value block must mirror the 24 names above exactly. An insertion in one block
            // needs the same insertion in the other.
            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(SoVanDon);
            pvalue.Add(SoContainer);
            pvalue.Add(SoChiHangTau);
            pvalue.Add(KieuContainer_LoaiVanChuyen);
            pvalue.Add(LoaiHinhXuatNhap);
            pvalue.Add(LoaiHinhVanChuyen);
            pvalue.Add(SoKien);
            pvalue.Add(TrongLuong);
            pvalue.Add(NgayYeuCauGiaoHang);
            pvalue.Add(QL_NguoiTao);
            pvalue.Add(QL_NguoiSua);
            pvalue.Add(KhachHang);
            pvalue.Add(NgayGioNhanKeHoach);
            pvalue.Add(NgayGioContDenNhaMay);
            pvalue.Add(NgayGioTauDiHoacDen);
            pvalue.Add(GhiChu);
            pvalue.Add(NgayGioContDenNhaMayThucTe);
            pvalue.Add(NhaCungCapVanTai);
            pvalue.Add(Tuyen);
            pvalue.Add(GrossTare);
            pvalue.Add(KhoTraHang);
            pvalue.Add(SoToKhai);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Logistic Thong Tin To Khai View
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="SoVanDon"></param>
        /// <param name="SoContainer"></param>
        /// <param name="SoToKhai"></param>
        /// <param name="SoHoaDon"></param>
        /// <param name="LoaiHinhToKhai"></param>
        /// <param name="LuongToKhai"></param>
        /// <param name="NgayGioNhanYeuCau"></param>
        /// <param name="NgayGioDangKyToKhai"></param>
        /// <param name="NgayGioThongQuan"></param>
        /// <param name="QL_NguoiTao"></param>
        /// <param name="QL_NguoiSua"></param>
        /// <param name="KeHoachId"></param>
        /// <param name="CapNhatCungVanDon"></param>
        public void LogisticThongTinToKhaiViewParameter(string iu, string Id, string SoVanDon, string SoContainer, string SoToKhai, string SoHoaDon, string LoaiHinhToKhai, string LuongToKhai, string NgayGioNhanYeuCau, string NgayGioDangKyToKhai, string NgayGioThongQuan, string QL_NguoiTao, string QL_NguoiSua, string KeHoachId, string CapNhatCungVanDon)
        {
            pname.Clear(); pvalue.Clear();

            // Fifteen names, then fifteen values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@SoVanDon");
            pname.Add("@SoContainer");
            pname.Add("@SoToKhai");
            pname.Add("@SoHoaDon");
            pname.Add("@LoaiHinhToKhai");
            pname.Add("@LuongToKhai");
            pname.Add("@NgayGioNhanYeuCau");
            pname.Add("@NgayGioDangKyToKhai");
            pname.Add("@NgayGioThongQuan");
            pname.Add("@QL_NguoiTao");
            pname.Add("@QL_NguoiSua");
            pname.Add("@KeHoachId");
            pname.Add("@CapNhatCungVanDon");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(SoVanDon);
            pvalue.Add(SoContainer);
            pvalue.Add(SoToKhai);
            pvalue.Add(SoHoaDon);
            pvalue.Add(LoaiHinhToKhai);
            pvalue.Add(LuongToKhai);
            pvalue.Add(NgayGioNhanYeuCau);
            pvalue.Add(NgayGioDangKyToKhai);
            pvalue.Add(NgayGioThongQuan);
            pvalue.Add(QL_NguoiTao);
            pvalue.Add(QL_NguoiSua);
            pvalue.Add(KeHoachId);
            pvalue.Add(CapNhatCungVanDon);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Logistic Thong Tin Van Chuyen View
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="SoVanDon"></param>
        /// <param name="SoContainer"></param>
        /// <param name="DonViVanChuyen"></param>
        /// <param name="BienKiemSoat"></param>
        /// <param name="TenLaiXe"></param>
        /// <param name="ChungMinhThu"></param>
        /// <param name="SoDienThoai"></param>
        /// <param name="QL_NguoiTao"></param>
        /// <param name="QL_NguoiSua"></param>
        /// <param name="KeHoachId"></param>
        public void LogisticThongTinVanChuyenViewParameter(string iu, string Id, string SoVanDon, string SoContainer, string DonViVanChuyen, string BienKiemSoat, string TenLaiXe, string ChungMinhThu, string SoDienThoai, string QL_NguoiTao, string QL_NguoiSua, string KeHoachId)
        {
            pname.Clear(); pvalue.Clear();

            // Twelve names, then twelve values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@SoVanDon");
            pname.Add("@SoContainer");
            pname.Add("@DonViVanChuyen");
            pname.Add("@BienKiemSoat");
            pname.Add("@TenLaiXe");
            pname.Add("@ChungMinhThu");
            pname.Add("@SoDienThoai");
            pname.Add("@QL_NguoiTao");
            pname.Add("@QL_NguoiSua");
            pname.Add("@KeHoachId");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(SoVanDon);
            pvalue.Add(SoContainer);
            pvalue.Add(DonViVanChuyen);
            pvalue.Add(BienKiemSoat);
            pvalue.Add(TenLaiXe);
            pvalue.Add(ChungMinhThu);
            pvalue.Add(SoDienThoai);
            pvalue.Add(QL_NguoiTao);
            pvalue.Add(QL_NguoiSua);
            pvalue.Add(KeHoachId);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Logistic Thu Tuc Giam Sat Hai Quan View
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="SoVanDon"></param>
        /// <param name="SoContainer"></param>
        /// <param name="DaiLyGiamSatHaiQuan"></param>
        /// <param name="KhuVucGiamSatHaiQuan"></param>
        /// <param name="NgayGioLamGiamSatHaiQuan"></param>
        /// <param name="NguoiLamGiamSatHaiQuan"></param>
        /// <param name="NgayGioKiemHoa"></param>
        /// <param name="QL_NguoiTao"></param>
        /// <param name="QL_NguoiSua"></param>
        /// <param name="KeHoachId"></param>
        /// <param name="CapNhatCungVanDon"></param>
        public void LogisticThuTucGiamSatHaiQuanViewParameter(string iu, string Id, string SoVanDon, string SoContainer, string DaiLyGiamSatHaiQuan, string KhuVucGiamSatHaiQuan, string NgayGioLamGiamSatHaiQuan, string NguoiLamGiamSatHaiQuan, string NgayGioKiemHoa, string QL_NguoiTao, string QL_NguoiSua, string KeHoachId, string CapNhatCungVanDon)
        {
            pname.Clear(); pvalue.Clear();

            // Thirteen names, then thirteen values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@SoVanDon");
            pname.Add("@SoContainer");
            pname.Add("@DaiLyGiamSatHaiQuan");
            pname.Add("@KhuVucGiamSatHaiQuan");
            pname.Add("@NgayGioLamGiamSatHaiQuan");
            pname.Add("@NguoiLamGiamSatHaiQuan");
            pname.Add("@NgayGioKiemHoa");
            pname.Add("@QL_NguoiTao");
            pname.Add("@QL_NguoiSua");
            pname.Add("@KeHoachId");
            pname.Add("@CapNhatCungVanDon");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(SoVanDon);
            pvalue.Add(SoContainer);
            pvalue.Add(DaiLyGiamSatHaiQuan);
            pvalue.Add(KhuVucGiamSatHaiQuan);
            pvalue.Add(NgayGioLamGiamSatHaiQuan);
            pvalue.Add(NguoiLamGiamSatHaiQuan);
            pvalue.Add(NgayGioKiemHoa);
            pvalue.Add(QL_NguoiTao);
            pvalue.Add(QL_NguoiSua);
            pvalue.Add(KeHoachId);
            pvalue.Add(CapNhatCungVanDon);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Logistic View
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="ngay"></param>
        public void LogisticViewParameter(string iu, string ngay)
        {
            pname.Clear(); pvalue.Clear();
            // Two names, then two values: iu, then ngay.
            pname.Add("@iu");
            pname.Add("@ngay");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(ngay);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Logistic tim kiem khac
        /// </summary>
        /// <param name="SoVanDon"></param>
        /// <param name="SoContainer"></param>
        public void LogisticTimKiemParameter(string SoVanDon, string SoContainer)
        {
            pname.Clear(); pvalue.Clear();
            // There is no @iu here; only the two search fields are sent.
            pname.Add("@SoVanDon");
            pname.Add("@SoContainer");
            //add the variables of the page  to pvalue
            pvalue.Add(SoVanDon);
            pvalue.Add(SoContainer);
  
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Chi Tieu Cap Do Loi
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="mucdoloiid"></param>
        /// <param name="tenmucdoloi"></param>
        /// <param name="diem"></param>
        /// <param name="donvidiem"></param>
        /// <param name="ghichu"></param>
        public void MucDoLoiParameter(string iu, string mucdoloiid, string tenmucdoloi, string diem, string donvidiem, string ghichu)
        {
            pname.Clear(); pvalue.Clear();
            // Six names, then six values in matching order.
            pname.Add("@iu");
            pname.Add("@mucdoloiid");
            pname.Add("@tenmucdoloi");
            pname.Add("@diem");
            pname.Add("@donvidiem");
            pname.Add("@ghichu");
            pvalue.Add(iu);
            pvalue.Add(mucdoloiid);
            pvalue.Add(tenmucdoloi);
            pvalue.Add(diem);
            pvalue.Add(donvidiem);
            pvalue.Add(ghichu);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in NBA
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="awbid"></param>
        /// <param name="mawbid"></param>
        /// <param name="flightno"></param>
        /// <param name="flidate"></param>
        /// <param name="attime"></param>
        /// <param name="pcs"></param>
        /// <param name="weight"></param>
        /// <param name="commondityname"></param>
        /// <param name="shipper"></param>
        /// <param name="consignee"></param>
        /// <param name="remark"></param>
        /// <param name="alsid"></param>
        /// <param name="ccamount"></param>
        /// <param name="cccurrency"></param>
        public void NBAGETParameter(string iu, string id, string awbid, string mawbid, string flightno, string flidate, string attime, string pcs, string weight, string commondityname, string shipper, string consignee, string remark, string alsid, string ccamount, string cccurrency)
        {
            pname.Clear(); pvalue.Clear();

            // Sixteen names, then sixteen values. The spellings @flidate and @commondityname are
            // kept as the database expects them.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@awbid");
            pname.Add("@mawbid");
            pname.Add("@flightno");
            pname.Add("@flidate");
            pname.Add("@attime");
            pname.Add("@pcs");
            pname.Add("@weight");
            pname.Add("@commondityname");
            pname.Add("@shipper");
            pname.Add("@consignee");
            pname.Add("@remark");
            pname.Add("@alsid");
            pname.Add("@ccamount");
            pname.Add("@cccurrency");
            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(awbid);
            pvalue.Add(mawbid);
            pvalue.Add(flightno);
            pvalue.Add(flidate);
            pvalue.Add(attime);
            pvalue.Add(pcs);
            pvalue.Add(weight);
            pvalue.Add(commondityname);
            pvalue.Add(shipper);
            pvalue.Add(consignee);
            pvalue.Add(remark);
            pvalue.Add(alsid);
            pvalue.Add(ccamount);
            pvalue.Add(cccurrency);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in LBL
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="blid"></param>
        /// <param name="gnlid"></param>
        /// <param name="noidung"></param>
        /// <param name="nvid"></param>
        public void ParamGNLBL(string iu, string blid, string gnlid, string noidung, string nvid)
        {
            pname.Clear(); pvalue.Clear();
            // Five names, then five values in matching order.
            pname.Add("@iu");
            pname.Add("@blid");
            pname.Add("@gnlid");
            pname.Add("@noidung");
            pname.Add("@nvid");
            pvalue.Add(iu);
            pvalue.Add(blid);
            pvalue.Add(gnlid);
            pvalue.Add(noidung);
            pvalue.Add(nvid);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Authentication Authorization
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="TaiKhoanId"></param>
        /// <param name="PhanQuyen"></param>
        public void PhanQuyenParameter(string iu, string Id, string TaiKhoanId, string PhanQuyen)
        {
            pname.Clear(); pvalue.Clear();
            // Four names, then four values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@TaiKhoanId");
            pname.Add("@PhanQuyen");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(TaiKhoanId);
            pvalue.Add(PhanQuyen);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Chi Tieu Nguoi Nhan Vien Chi Tiet (KPI)
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="nvid"></param>
        /// <param name="chitieuid"></param>
        /// <param name="diem"></param>
        public void QuanLyChiTieuNhomChiTietParameter(string iu, string id, string nvid, string chitieuid, string diem)
        {
            pname.Clear(); pvalue.Clear();
            // Five names, then five values in matching order.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@nvid");
            pname.Add("@chitieuid");
            pname.Add("@diem");
            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(nvid);
            pvalue.Add(chitieuid);
            pvalue.Add(diem);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Chi Tieu Nguoi Nhan Vien Cargo (KPI)
        /// </summary>
        /// <param name="nhomchitieuid"></param>
        public void QuanLyChiTieuNhomNhanVienGetCargoParameter(string nhomchitieuid)
        {
            pname.Clear(); pvalue.Clear();
            // A single parameter, @nhomchitieuid, with no @iu.
            pname.Add("@nhomchitieuid");
            pvalue.Add(nhomchitieuid);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Hang Thuong Khach Hang
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="tenkh"></param>
        /// <param name="dienthoai"></param>
        /// <param name="diachi"></param>
        /// <param name="ghichu"></param>
        /// <param name="makh"></param>
        public void QuanLyHangThuong_KhachHang_Parameter(string iu, string id, string tenkh, string dienthoai, string diachi, string ghichu, string makh)
        {
            pname.Clear(); pvalue.Clear();
            // Seven names, then seven values in matching order.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@tenkh");
            pname.Add("@dienthoai");
            pname.Add("@diachi");
            pname.Add("@ghichu");
            pname.Add("@makh");
            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(tenkh);
            pvalue.Add(dienthoai);
            pvalue.Add(diachi);
            pvalue.Add(ghichu);
            pvalue.Add(makh);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Chung Tu Luu Ho So
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="loai"></param>
        /// <param name="tungay"></param>
        /// <param name="denngay"></param>
        /// <param name="makh"></param>
        /// <param name="customer"></param>
        public void QuanLyHangThuongParameter(string iu, string loai, string tungay, string denngay, string makh, string customer)
        {
            pname.Clear(); pvalue.Clear();
            // Six names, then six values in matching order.
            pname.Add("@iu");
            pname.Add("@loai");
            pname.Add("@tungay");
            pname.Add("@denngay");
            pname.Add("@makh");
            pname.Add("@customer");
            pvalue.Add(iu);
            pvalue.Add(loai);
            pvalue.Add(tungay);
            pvalue.Add(denngay);
            pvalue.Add(makh);
            pvalue.Add(customer);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Chung Tu Luu Ho So Report
        /// </summary>
        /// <param name="makh"></param>
        public void QuanLyHangThuongReportParameter(string makh)
        {
            pname.Clear(); pvalue.Clear();
            // A single parameter, @makh.
            pname.Add("@makh");
            pvalue.Add(makh);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in KPI
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="thang"></param>
        /// <param name="nam"></param>
        /// <param name="quanlykhenthuongid"></param>
        /// <param name="ngaykhenthuong"></param>
        /// <param name="hotenid"></param>
        /// <param name="thietlapkhenthuongid"></param>
        /// <param name="nguoitaoid"></param>
        /// <param name="ghichu"></param>
        public void QuanLyKhenThuongParameter(string iu, string thang, string nam, string quanlykhenthuongid, string ngaykhenthuong, string hotenid, string thietlapkhenthuongid, string nguoitaoid, string ghichu)
        {
            pname.Clear(); pvalue.Clear();
            
            // The name order here puts @ghichu before @nguoitaoid, unlike the argument order. The
            // values below follow the name order, not the argument order.
            pname.Add("@iu");
            pname.Add("@thang");
            pname.Add("@nam");
            pname.Add("@quanlykhenthuongid");
            pname.Add("@ngaykhenthuong");
            pname.Add("@hotenid");
            pname.Add("@thietlapkhenthuongid");
            // @ghichu is at index 7 and @nguoitaoid at index 8.
            pname.Add("@ghichu");
            pname.Add("@nguoitaoid");

            pvalue.Add(iu);
            pvalue.Add(thang);
            pvalue.Add(nam);
            pvalue.Add(quanlykhenthuongid);
            pvalue.Add(ngaykhenthuong);
            pvalue.Add(hotenid);
            pvalue.Add(thietlapkhenthuongid);
            // ghichu is added before nguoitaoid to match the name order above, even though the
            // method signature lists nguoitaoid first.
            pvalue.Add(ghichu);
            pvalue.Add(nguoitaoid);



        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in KPI
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="thang"></param>
        /// <param name="nam"></param>
        /// <param name="quanlyloiid"></param>
        /// <param name="ngayphatsinh"></param>
        /// <param name="giophatsinh"></param>
        /// <param name="diadiemphatsinh"></param>
        /// <param name="chitietloi"></param>
        /// <param name="phuonganxuly"></param>
        /// <param name="hotenid"></param>
        /// <param name="nguoiphathien"></param>
        /// <param name="nguyennhan"></param>
        /// <param name="nguoixacnhannguyennhan"></param>
        /// <param name="vitriloiid"></param>
        /// <param name="tenloiid"></param>
        /// <param name="mucdoxulyid"></param>
        /// <param name="ghichu"></param>
        /// <param name="nguoixacnhanxuly"></param>
        /// <param name="nguoitaoid"></param>
        /// <param name="idloi"></param>
        /// <param name="nguoixacnhanxulytamthoi"></param>
        public void QuanLyLoi1Parameter(string iu, string thang, string nam, string quanlyloiid, string ngayphatsinh, string giophatsinh, string diadiemphatsinh, string chitietloi, string phuonganxuly, string hotenid, string nguoiphathien, string nguyennhan, string nguoixacnhannguyennhan, string vitriloiid, string tenloiid, string mucdoxulyid, string ghichu, string nguoixacnhanxuly, string nguoitaoid, string idloi, string nguoixacnhanxulytamthoi)
        {
            pname.Clear(); pvalue.Clear();
            
            // Twenty-one names, then twenty-one values in matching order.
            pname.Add("@iu");
            pname.Add("@thang");
            pname.Add("@nam");
            pname.Add("@quanlyloiid");
            pname.Add("@ngayphatsinh");
            pname.Add("@giophatsinh");
            pname.Add("@diadiemphatsinh");
            pname.Add("@chitietloi");
            pname.Add("@phuonganxuly");
            pname.Add("@hotenid");
            pname.Add("@nguoiphathien");
            pname.Add("@nguyennhan");
            pname.Add("@nguoixacnhannguyennhan");
            pname.Add("@vitriloiid");
            pname.Add("@tenloiid");
            pname.Add("@mucdoxulyid");
            pname.Add("@ghichu");
            pname.Add("@nguoixacnhanxuly");
            pname.Add("@nguoitaoid");
            pname.Add("@idloi");
            pname.Add("@nguoixacnhanxulytamthoi");

            pvalue.Add(iu);
            pvalue.Add(thang);
            pvalue.Add(nam);
            pvalue.Add(quanlyloiid);
            pvalue.Add(ngayphatsinh);
            pvalue.Add(giophatsinh);
            pvalue.Add(diadiemphatsinh);
            pvalue.Add(chitietloi);
            pvalue.Add(phuonganxuly);
            pvalue.Add(hotenid);
            pvalue.Add(nguoiphathien);
            pvalue.Add(nguyennhan);
            pvalue.Add(nguoixacnhannguyennhan);
            pvalue.Add(vitriloiid);
            pvalue.Add(tenloiid);
            pvalue.Add(mucdoxulyid);
            pvalue.Add(ghichu);
            pvalue.Add(nguoixacnhanxuly);
            pvalue.Add(nguoitaoid);
            pvalue.Add(idloi);
            pvalue.Add(nguoixacnhanxulytamthoi);


        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in KPI
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="thang"></param>
        /// <param name="nam"></param>
        /// <param name="quanlynhomchitietid"></param>
        /// <param name="nhomid"></param>
        /// <param name="nvid"></param>
        /// <param name="danhgia"></param>
        /// <param name="nguoithemid"></param>
        /// <param name="duyet"></param>
        public void QuanLyNhomChiTietParameter(string iu, string thang, string nam, string quanlynhomchitietid, string nhomid, string nvid, string danhgia, string nguoithemid, string duyet)
        {
            pname.Clear(); pvalue.Clear();
            // Nine names, then nine values in matching order.
            pname.Add("@iu");
            pname.Add("@thang");
            pname.Add("@nam");
            pname.Add("@quanlynhomchitietid");
            pname.Add("@nhomid");
            pname.Add("@nvid");
            pname.Add("@danhgia");
            pname.Add("@nguoithemid");
            pname.Add("@duyet");
            pvalue.Add(iu);
            pvalue.Add(thang);
            pvalue.Add(nam);
            pvalue.Add(quanlynhomchitietid);
            pvalue.Add(nhomid);
            pvalue.Add(nvid);
            pvalue.Add(danhgia);
            pvalue.Add(nguoithemid);
            pvalue.Add(duyet);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in KPI
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="thang"></param>
        /// <param name="nam"></param>
        /// <param name="quanlynhomid"></param>
        /// <param name="tennhom"></param>
        /// <param name="capdonhom"></param>
        /// <param name="nhomcha"></param>
        /// <param name="thutu"></param>
        /// <param name="ghichu"></param>
        /// <param name="nguoitaoid"></param>
        /// <param name="duyet"></param>
        public void QuanLyNhomParameter(string iu, string thang, string nam, string quanlynhomid, string tennhom, string capdonhom, string nhomcha, string thutu, string ghichu, string nguoitaoid, string duyet)
        {
            pname.Clear(); pvalue.Clear();
            // Eleven names, then eleven values in matching order.
            pname.Add("@iu");
            pname.Add("@thang");
            pname.Add("@nam");
            pname.Add("@quanlynhomid");
            pname.Add("@tennhom");
            pname.Add("@capdonhom");
            pname.Add("@nhomcha");
            pname.Add("@thutu");
            pname.Add("@ghichu");
            pname.Add("@nguoitaoid");
            pname.Add("@duyet");
            pvalue.Add(iu);
            pvalue.Add(thang);
            pvalue.Add(nam);
            pvalue.Add(quanlynhomid);
            pvalue.Add(tennhom);
            pvalue.Add(capdonhom);
            pvalue.Add(nhomcha);
            pvalue.Add(thutu);
            pvalue.Add(ghichu);
            pvalue.Add(nguoitaoid);
            pvalue.Add(duyet);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Quan Ly KPI
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="tentaikhoan"></param>
        /// <param name="matkhau"></param>
        /// <param name="manhanvien"></param>
        public void QuanLyTaiKhoanKPIParameter(string iu, string id, string tentaikhoan, string matkhau, string manhanvien)
        {
            pname.Clear(); pvalue.Clear();
            // Five names, then five values. The password value is passed through as given.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@tentaikhoan");
            pname.Add("@matkhau");
            pname.Add("@manhanvien");
            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(tentaikhoan);
            pvalue.Add(matkhau);
            pvalue.Add(manhanvien);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Quan Ly Y Thuc Duyet (KPI)
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="ythucid"></param>
        /// <param name="duyet"></param>
        /// <param name="nguoiduyetid"></param>
        public void QuanLyYThucDuyetParameter(string iu, string id, string ythucid, string duyet, string nguoiduyetid)
        {
            pname.Clear(); pvalue.Clear();
            // Five names, then five values in matching order.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@ythucid");
            pname.Add("@duyet");
            pname.Add("@nguoiduyetid");

            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(ythucid);
            pvalue.Add(duyet);
            pvalue.Add(nguoiduyetid);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Quan Ly Y Thuc (KPI)
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="thang"></param>
        /// <param name="nam"></param>
        /// <param name="id"></param>
        /// <param name="nvid"></param>
        /// <param name="tlytid"></param>
        /// <param name="diem"></param>
        /// <param name="ghichu"></param>
        /// <param name="nguoitaoid"></param>
        /// <param name="nhomid"></param>
        /// <param name="loginaccountid"></param>
        public void QuanLyYThucParameter(string iu, string thang, string nam, string id, string nvid, string tlytid, string diem, string ghichu, string nguoitaoid, string nhomid, string loginaccountid)
        {
            pname.Clear(); pvalue.Clear();
            // Eleven names, then eleven values in matching order.
            pname.Add("@iu");
            pname.Add("@thang");
            pname.Add("@nam");
            pname.Add("@id");
            pname.Add("@nvid");
            pname.Add("@tlytid");
            pname.Add("@diem");
            pname.Add("@ghichu");
            pname.Add("@nguoitaoid");
            pname.Add("@nhomid");
            pname.Add("@loginaccountid");
            pvalue.Add(iu);
            pvalue.Add(thang);
            pvalue.Add(nam);
            pvalue.Add(id);
            pvalue.Add(nvid);
            pvalue.Add(tlytid);
            pvalue.Add(diem);
            pvalue.Add(ghichu);
            pvalue.Add(nguoitaoid);
            pvalue.Add(nhomid);
            pvalue.Add(loginaccountid);

        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Account Nhom
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="MaNhom"></param>
        /// <param name="TenNhom"></param>
        /// <param name="DienGiai"></param>
        /// <param name="NhomCha"></param>
        /// <param name="ThemTaiKhoan"></param>
        /// <param name="ThuTu"></param>
        public void TaiKhoanNhomParameter(string iu, string Id, string MaNhom, string TenNhom, string DienGiai, string NhomCha, string ThemTaiKhoan, string ThuTu)
        {
            pname.Clear(); pvalue.Clear();
            // Eight names, then eight values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@MaNhom");
            pname.Add("@TenNhom");
            pname.Add("@DienGiai");
            pname.Add("@NhomCha");
            pname.Add("@ThemTaiKhoan");
            pname.Add("@ThuTu");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(MaNhom);
            pvalue.Add(TenNhom);
            pvalue.Add(DienGiai);
            pvalue.Add(NhomCha);
            pvalue.Add(ThemTaiKhoan);
            pvalue.Add(ThuTu);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Account
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="TaiKhoan"></param>
        /// <param name="MatKhau"></param>
        /// <param name="TenHienThi"></param>
        /// <param name="NhomId"></param>
        /// <param name="HoSoNhanSuId"></param>
        public void TaiKhoanParameter(string iu, string Id, string TaiKhoan, string MatKhau, string TenHienThi, string NhomId, string HoSoNhanSuId)
        {
            pname.Clear(); pvalue.Clear();
            // Seven names, then seven values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@TaiKhoan");
            pname.Add("@MatKhau");
            pname.Add("@TenHienThi");
            pname.Add("@NhomId");
            pname.Add("@HoSoNhanSuId");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(TaiKhoan);
            pvalue.Add(MatKhau);
            pvalue.Add(TenHienThi);
            pvalue.Add(NhomId);
            pvalue.Add(HoSoNhanSuId);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Cong table in DB
        /// </summary>
        /// <param name="checkinsert"></param>
        /// <param name="nvid"></param>
        /// <param name="cong"></param>
        public void TempCongParameter(string checkinsert, string nvid, string cong)
        {
            pname.Clear(); pvalue.Clear();
            // Three names, then three values: checkinsert, nvid, cong.
            pname.Add("@checkinsert");
            pname.Add("@nvid");
            pname.Add("@cong");
            pvalue.Add(checkinsert);

            pvalue.Add(nvid);
            pvalue.Add(cong);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Ten Loi
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="tenloiid"></param>
        /// <param name="vitriloiid"></param>
        /// <param name="tenloi"></param>
        /// <param name="ghichu"></param>
        /// <param name="donviloi"></param>
        /// <param name="diemtru"></param>
        /// <param name="donvidiemid"></param>
        public void TenLoiParameter(string iu, string tenloiid, string vitriloiid, string tenloi, string ghichu, string donviloi, string diemtru, string donvidiemid)
        {
            pname.Clear(); pvalue.Clear();
            // Eight names, then eight values in matching order.
            pname.Add("@iu");
            pname.Add("@tenloiid");
            pname.Add("@vitriloiid");
            pname.Add("@tenloi");
            pname.Add("@ghichu");
            pname.Add("@donviloi");
            pname.Add("@diemtru");
            pname.Add("@donvidiemid");
            pvalue.Add(iu);
            pvalue.Add(tenloiid);
            pvalue.Add(vitriloiid);
            pvalue.Add(tenloi);
            pvalue.Add(ghichu);
            pvalue.Add(donviloi);
            pvalue.Add(diemtru);
            pvalue.Add(donvidiemid);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Thanh Toan Cong No
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="makh"></param>
        /// <param name="loaihinh"></param>
        /// <param name="thang"></param>
        /// <param name="nam"></param>
        /// <param name="ky"></param>
        /// <param name="ngay_bd_ky"></param>
        /// <param name="ngay_kt_ky"></param>
        /// <param name="sanluong"></param>
        /// <param name="giatri"></param>
        /// <param name="giatrisauthue"></param>
        /// <param name="ngaygio_gui_bangke"></param>
        /// <param name="nguoi_gui_bangke"></param>
        /// <param name="ngaygio_xacnhan_bangke"></param>
        /// <param name="nguoi_xacnhan_bangke"></param>
        /// <param name="ngay_chuyen_sl_ketoan"></param>
        /// <param name="nguoi_chuyen_sl_ketoan"></param>
        /// <param name="ngay_phathanh"></param>
        /// <param name="nguoi_phathanh"></param>
        /// <param name="ngay_chuyenphat"></param>
        /// <param name="nguoi_chuyenphat"></param>
        /// <param name="ngay_thanhtoan"></param>
        /// <param name="nguoi_thanhtoan"></param>
        /// <param name="ghichu"></param>
        /// <param name="loai_thanhtoan"></param>
        /// <param name="hienthi"></param>
        /// <param name="ngaytao"></param>
        /// <param name="nguoitao"></param>
        /// <param name="sohoadon"></param>
        /// <param name="DaNhanHDGoc_NgayGio"></param>
        /// <param name="DaNhanHDGoc_SoHD"></param>
        /// <param name="DaNhanHDGoc_LoaiThanhToan"></param>
        /// <param name="DaNhanHDGoc_NguoiNhan"></param>
        /// <param name="DaNhanHDGoc_NguoiChiTra"></param>
        /// <param name="DaChuyenHDKeToan_NgayGio"></param>
        /// <param name="DaChuyenHDKeToan_NguoiChuyen"></param>
        /// <param name="SoSO"></param>
        /// <param name="ChiHo"></param>
        public void ThanhToanParameter(string iu, string id, string makh, string loaihinh, string thang, string nam, string ky, string ngay_bd_ky, string ngay_kt_ky, string sanluong, string giatri, string giatrisauthue, string ngaygio_gui_bangke, string nguoi_gui_bangke, string ngaygio_xacnhan_bangke, string nguoi_xacnhan_bangke, string ngay_chuyen_sl_ketoan, string nguoi_chuyen_sl_ketoan, string ngay_phathanh, string nguoi_phathanh, string ngay_chuyenphat, string nguoi_chuyenphat, string ngay_thanhtoan, string nguoi_thanhtoan, string ghichu,string loai_thanhtoan,string hienthi,string ngaytao,string nguoitao, string sohoadon, string DaNhanHDGoc_NgayGio, string DaNhanHDGoc_SoHD, string DaNhanHDGoc_LoaiThanhToan, string DaNhanHDGoc_NguoiNhan, string DaNhanHDGoc_NguoiChiTra, string DaChuyenHDKeToan_NgayGio, string DaChuyenHDKeToan_NguoiChuyen,string SoSO, string ChiHo)
        {
            pname.Clear(); pvalue.Clear();
            // Thirty-nine names, then thirty-nine values. Both blocks must be changed together
            // when a field is added or removed.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@makh");
            pname.Add("@loaihinh");
            pname.Add("@thang");
            pname.Add("@nam");
            pname.Add("@ky");
            pname.Add("@ngay_bd_ky");
            pname.Add("@ngay_kt_ky");
            pname.Add("@sanluong");
            pname.Add("@giatri");
            pname.Add("@giatrisauthue");
            pname.Add("@ngaygio_gui_bangke");
            pname.Add("@nguoi_gui_bangke");
            pname.Add("@ngaygio_xacnhan_bangke");
            pname.Add("@nguoi_xacnhan_bangke");
            pname.Add("@ngay_chuyen_sl_ketoan");
            pname.Add("@nguoi_chuyen_sl_ketoan");
            pname.Add("@ngay_phathanh");
            pname.Add("@nguoi_phathanh");
            pname.Add("@ngay_chuyenphat");
            pname.Add("@nguoi_chuyenphat");
            pname.Add("@ngay_thanhtoan");
            pname.Add("@nguoi_thanhtoan");
            pname.Add("@ghichu");
            pname.Add("@loai_thanhtoan");
            pname.Add("@hienthi");
            pname.Add("@ngaytao");
            pname.Add("@nguoitao");
            pname.Add("@sohoadon");
            pname.Add("@DaNhanHDGoc_NgayGio");
            pname.Add("@DaNhanHDGoc_SoHD");
            pname.Add("@DaNhanHDGoc_LoaiThanhToan");
            pname.Add("@DaNhanHDGoc_NguoiNhan");
            pname.Add("@DaNhanHDGoc_NguoiChiTra");
            pname.Add("@DaChuyenHDKeToan_NgayGio");
            pname.Add("@DaChuyenHDKeToan_NguoiChuyen");
            pname.Add("@SoSO");
            pname.Add("@ChiHo");
            // This value block follows the name block one for one, from iu at index 0 to ChiHo at
            // index 38.
            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(makh);
            pvalue.Add(loaihinh);
            pvalue.Add(thang);
            pvalue.Add(nam);
            pvalue.Add(ky);
            pvalue.Add(ngay_bd_ky);
            pvalue.Add(ngay_kt_ky);
            pvalue.Add(sanluong);
            pvalue.Add(giatri);
            pvalue.Add(giatrisauthue);
            pvalue.Add(ngaygio_gui_bangke);
            pvalue.Add(nguoi_gui_bangke);
            pvalue.Add(ngaygio_xacnhan_bangke);
            pvalue.Add(nguoi_xacnhan_bangke);
            pvalue.Add(ngay_chuyen_sl_ketoan);
            pvalue.Add(nguoi_chuyen_sl_ketoan);
            pvalue.Add(ngay_phathanh);
            pvalue.Add(nguoi_phathanh);
            pvalue.Add(ngay_chuyenphat);
            pvalue.Add(nguoi_chuyenphat);
            pvalue.Add(ngay_thanhtoan);
            pvalue.Add(nguoi_thanhtoan);
            pvalue.Add(ghichu);
            pvalue.Add(loai_thanhtoan);
            pvalue.Add(hienthi);
            pvalue.Add(ngaytao);
            pvalue.Add(nguoitao);
            pvalue.Add(sohoadon);
            pvalue.Add(DaNhanHDGoc_NgayGio);
            pvalue.Add(DaNhanHDGoc_SoHD);
            pvalue.Add(DaNhanHDGoc_LoaiThanhToan);
            pvalue.Add(DaNhanHDGoc_NguoiNhan);
            pvalue.Add(DaNhanHDGoc_NguoiChiTra);
            pvalue.Add(DaChuyenHDKeToan_NgayGio);
            pvalue.Add(DaChuyenHDKeToan_NguoiChuyen);
            pvalue.Add(SoSO);
            pvalue.Add(ChiHo);
            
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in ERP
        /// </summary>
        /// <param name="idthanhtoan"></param>
        /// <param name="ngaybdky"></param>
        /// <param name="ngayktky"></param>
        /// <param name="daily"></param>
        public void ERPParameter(string idthanhtoan, string ngaybdky, string ngayktky,string daily)
        {
            pname.Clear(); pvalue.Clear();
            // Four names with no @iu: idthanhtoan, ngaybdky, ngayktky, daily.
            pname.Add("@idthanhtoan");
            pname.Add("@ngaybdky");
            pname.Add("@ngayktky");
            pname.Add("@daily");
            pvalue.Add(idthanhtoan);
            pvalue.Add(ngaybdky);
            pvalue.Add(ngayktky);
            pvalue.Add(daily);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Thanh Toan Dinh Kem
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="dinhkem"></param>
        public void ThanhToanDinhKemParameter(string iu, string id, string dinhkem)
        {
            pname.Clear(); pvalue.Clear();

            // Three names, then three values in matching order.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@dinhkem");

            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(dinhkem);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Thanh Toan Cong No
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="nam"></param>
        public void ThanhToanCongNoParameter(string iu, string nam)
        {
            pname.Clear(); pvalue.Clear();
            // Two names, then two values: iu, nam.
            pname.Add("@iu");
            pname.Add("@nam");
            pvalue.Add(iu);
            pvalue.Add(nam);
        }

        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Thanh Toan Thong Ke
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="nam"></param>
        /// <param name="thang"></param>
        /// <param name="khachhang"></param>
        /// <param name="loai_thanhtoan"></param>
        /// <param name="loaihinh"></param>
        
        public void ThanhToanThongKeParameter(string iu, string nam, string thang, string khachhang, string loai_thanhtoan, string loaihinh)
        {
            pname.Clear(); pvalue.Clear();
            // Here @nam comes before @thang, and the values follow the same order.
            pname.Add("@iu");
            pname.Add("@nam");
            pname.Add("@thang");
            pname.Add("@khachhang");
            pname.Add("@loai_thanhtoan");
            pname.Add("@loaihinh");
            pvalue.Add(iu);
            pvalue.Add(nam);
            pvalue.Add(thang);
            pvalue.Add(khachhang);
            pvalue.Add(loai_thanhtoan);
            pvalue.Add(loaihinh);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Thiet Lap Chi Tieu Nguoi Nhom Chi Tiet
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="nhomchitieuid"></param>
        /// <param name="tenchitieu"></param>
        /// <param name="diemchitieu"></param>
        /// <param name="donvitinh"></param>
        /// <param name="tytrongchitieu"></param>
        /// <param name="chitieucargo"></param>
        public void ThietLapChiTieuNhomChiTietParameter(string iu, string id, string nhomchitieuid, string tenchitieu, string diemchitieu, string donvitinh, string tytrongchitieu, string chitieucargo)
        {
            pname.Clear(); pvalue.Clear();
            // Eight names, then eight values in matching order.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@nhomchitieuid");
            pname.Add("@tenchitieu");
            pname.Add("@diemchitieu");
            pname.Add("@donvitinh");
            pname.Add("@tytrongchitieu");
            pname.Add("@chitieucargo");

            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(nhomchitieuid);
            pvalue.Add(tenchitieu);
            pvalue.Add(diemchitieu);
            pvalue.Add(donvitinh);
            pvalue.Add(tytrongchitieu);
            pvalue.Add(chitieucargo);

        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Thiet Lap Chi Tieu Nguoi Nhom Chi Tiet Nhan Vien
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="nhomchitieuid"></param>
        /// <param name="nvid"></param>
        public void ThietLapChiTieuNhomNhanVienParameter(string iu, string id, string nhomchitieuid, string nvid)
        {
            pname.Clear(); pvalue.Clear();
            // Four names, then four values in matching order.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@nhomchitieuid");
            pname.Add("@nvid");
            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(nhomchitieuid);
            pvalue.Add(nvid);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Thiet Lap Chi Tieu Nguoi Nhom
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="tennhomchitieu"></param>
        /// <param name="thang"></param>
        /// <param name="nam"></param>
        public void ThietLapChiTieuNhomParameter(string iu, string id, string tennhomchitieu, string thang, string nam)
        {
            pname.Clear(); pvalue.Clear();
            // Five names, then five values in matching order.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@tennhomchitieu");
            pname.Add("@thang");
            pname.Add("@nam");
            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(tennhomchitieu);
            pvalue.Add(thang);
            pvalue.Add(nam);

        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Thiet Lap Khen Thuong
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="tenkhenthuong"></param>
        /// <param name="diem"></param>
        /// <param name="ghichu"></param>
        public void ThietLapKhenThuongParameter(string iu, string id, string tenkhenthuong, string diem, string ghichu)
        {
            pname.Clear(); pvalue.Clear();
            
            // Five names, then five values in matching order.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@tenkhenthuong");
            pname.Add("@diem");
            pname.Add("@ghichu");

            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(tenkhenthuong);
            pvalue.Add(diem);
            pvalue.Add(ghichu);

        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Thiet Lap Y Thuc
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="thang"></param>
        /// <param name="nam"></param>
        /// <param name="id"></param>
        /// <param name="tenythuc"></param>
        /// <param name="thutu"></param>
        /// <param name="ghichu"></param>
        /// <param name="phantram"></param>
        /// <param name="maythuc"></param>
        public void ThietLapYThucParameter(string iu, string thang, string nam, string id, string tenythuc, string thutu, string ghichu, string phantram, string maythuc)
        {
            pname.Clear(); pvalue.Clear();
            // The name order (@iu, @id, @tenythuc, @thang, @nam, ...) differs from the argument
            // order. The values below follow the name order.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@tenythuc");
            pname.Add("@thang");
            pname.Add("@nam");
            pname.Add("@thutu");
            pname.Add("@ghichu");
            pname.Add("@phantram");
            pname.Add("@maythuc");

            // The values are added as iu, id, tenythuc, thang, nam to match the names, not the
            // order in the method signature.
            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(tenythuc);
            pvalue.Add(thang);
            pvalue.Add(nam);
            pvalue.Add(thutu);
            pvalue.Add(ghichu);
            pvalue.Add(phantram);
            pvalue.Add(maythuc);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Vi Tri Loi
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="vitriloiid"></param>
        /// <param name="vitriloi"></param>
        public void ViTriLoiParameter(string iu, string vitriloiid, string vitriloi)
        {
            pname.Clear(); pvalue.Clear();
            // Three names, then three values in matching order.
            pname.Add("@iu");
            pname.Add("@vitriloiid");
            pname.Add("@vitriloi");

            pvalue.Add(iu);
            pvalue.Add(vitriloiid);
            pvalue.Add(vitriloi);

        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Quan Ly Lich Lam Viec
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="thang"></param>
        /// <param name="nam"></param>
        /// <param name="ngay"></param>
        public void Web_QuanLyLichLamViecParameter(string iu, string thang, string nam, string ngay)
        {
            pname.Clear(); pvalue.Clear();
            // Four names, then four values in matching order.
            pname.Add("@iu");
            pname.Add("@thang");
            pname.Add("@nam");
            pname.Add("@ngay");
            pvalue.Add(iu);
            pvalue.Add(thang);
            pvalue.Add(nam);
            pvalue.Add(ngay);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Bao Cao Web
        /// </summary>
        /// <param name="baocao"></param>
        /// <param name="tungay"></param>
        /// <param name="denngay"></param>
        /// <param name="FWD"></param>
        public void WebBaoCaoParameter(string baocao, string tungay, string denngay, string FWD)
        {
            pname.Clear(); pvalue.Clear();

            // Four names with no @iu: baocao, tungay, denngay, FWD.
            pname.Add("@baocao");
            pname.Add("@tungay");
            pname.Add("@denngay");
            pname.Add("@FWD");

            pvalue.Add(baocao);
            pvalue.Add(tungay);
            pvalue.Add(denngay);
            pvalue.Add(FWD);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Web Status
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="mawb"></param>
        /// <param name="active"></param>
        /// <param name="status"></param>
        /// <param name="userid"></param>
        public void WebStatus(string iu, string id, string mawb, string active, string status, string userid)
        {
            pname.Clear(); pvalue.Clear();
            // Six names, then six values in matching order.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@mawb");
            pname.Add("@active");
            pname.Add("@status");
            pname.Add("@userid");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(mawb);
            pvalue.Add(active);
            pvalue.Add(status);
            pvalue.Add(userid);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Mau Bao Cao
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="BoPhan"></param>
        /// <param name="MauBaoCao"></param>
        /// <param name="ThuTu"></param>
        public void MauBaoCaoParameter(string iu, string Id, string BoPhan, string MauBaoCao, string ThuTu)
        {
            pname.Clear(); pvalue.Clear();
            // Five names, then five values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@BoPhan");
            pname.Add("@MauBaoCao");
            pname.Add("@ThuTu");

            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(BoPhan);
            pvalue.Add(MauBaoCao);
            pvalue.Add(ThuTu);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Bieu Mau Bao Cao
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="MauBaoCaoId"></param>
        /// <param name="NgayBaoCao"></param>
        /// <param name="NoiDungBaoCao"></param>
        /// <param name="Nguoi"></param>
        public void BaoCaoParameter(string iu, string Id, string MauBaoCaoId, string NgayBaoCao, string NoiDungBaoCao,string Nguoi)
        {
            pname.Clear(); pvalue.Clear();
            // Six names, then six values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@MauBaoCaoId");
            pname.Add("@NgayBaoCao");
            pname.Add("@NoiDungBaoCao");
            pname.Add("@Nguoi");

            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(MauBaoCaoId);
            pvalue.Add(NgayBaoCao);
            pvalue.Add(NoiDungBaoCao);
            pvalue.Add(Nguoi);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in User Bao Cao
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="WebUserId"></param>
        /// <param name="MauBaoCao"></param>
        public void UserBaoCaoParameter(string iu, string id, string WebUserId, string MauBaoCao)
        {
            pname.Clear(); pvalue.Clear();
            // Four names, then four values in matching order.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@WebUserId");
            pname.Add("@MauBaoCao");
            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(WebUserId);
            pvalue.Add(MauBaoCao);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Hang Thuong
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="customer"></param>
        public void HangThuongCustomersParameter(string iu, string customer)
        {
            pname.Clear(); pvalue.Clear();
            // Two names, then two values: iu, customer.
            pname.Add("@iu");
            pname.Add("@customer");

            pvalue.Add(iu);
            pvalue.Add(customer);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Logistic Thong Tin Khach Hang
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="MaCongTy"></param>
        /// <param name="TenCongTy"></param>
        /// <param name="CongTyNhanHang"></param>
        /// <param name="DiaChi"></param>
        /// <param name="SoDienThoai"></param>
        public void LogisticsThongTinKhachHangParameter(string iu, string Id, string MaCongTy, string TenCongTy, string CongTyNhanHang, string DiaChi, string SoDienThoai)
        {
            pname.Clear(); pvalue.Clear();
            // Seven names, then seven values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@MaCongTy");
            pname.Add("@TenCongTy");
            pname.Add("@CongTyNhanHang");
            pname.Add("@DiaChi");
            pname.Add("@SoDienThoai");

            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(MaCongTy);
            pvalue.Add(TenCongTy);
            pvalue.Add(CongTyNhanHang);
            pvalue.Add(DiaChi);
            pvalue.Add(SoDienThoai);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in DGR Bao cao
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="tungay"></param>
        /// <param name="denngay"></param>
        public void DGRBaoCaoParameter(string iu, string tungay, string denngay)
        {
            pname.Clear(); pvalue.Clear();
            // Three names, then three values: iu, tungay, denngay.
            pname.Add("@iu");
            pname.Add("@tungay");
            pname.Add("@denngay");
            pvalue.Add(iu);
            pvalue.Add(tungay);
            pvalue.Add(denngay);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Xuat hoa don
        /// </summary>
        /// <param name="tungay"></param>
        /// <param name="denngay"></param>
        public void THANHTOAN_BAOCAO(string tungay, string denngay)
        {
            pname.Clear(); pvalue.Clear();
            // A date range only, with no @iu.
            pname.Add("@tungay");
            pname.Add("@denngay");
            pvalue.Add(tungay);
            pvalue.Add(denngay);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Xuat hoa don khach hang
        /// </summary>
        /// <param name="khachhang"></param>
        /// <param name="tungay"></param>
        /// <param name="denngay"></param>
        public void THANHTOAN_BAOCAO_CUSTOMER(string khachhang, string tungay, string denngay)
        {
            pname.Clear(); pvalue.Clear();
            // Three names with no @iu: khachhang, tungay, denngay.
            pname.Add("@khachhang");
            pname.Add("@tungay");
            pname.Add("@denngay");
            pvalue.Add(khachhang);
            pvalue.Add(tungay);
            pvalue.Add(denngay);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in bang ke chi tiet van tai
        /// </summary>
        /// <param name="TuNgay"></param>
        /// <param name="DenNgay"></param>
        /// <param name="DichVu"></param>
        /// <param name="DonViVanChuyen"></param>
        public void THANHTOAN_BAOCAO_BANG_KE_CHI_TIET_VAN_TAI(string TuNgay, string DenNgay, string DichVu, string DonViVanChuyen)
        {
            pname.Clear(); pvalue.Clear();
            // Four names with no @iu, in the order TuNgay, DenNgay, DichVu, DonViVanChuyen.
            pname.Add("@TuNgay");
            pname.Add("@DenNgay");
            pname.Add("@DichVu");
            pname.Add("@DonViVanChuyen");
            pvalue.Add(TuNgay);
            pvalue.Add(DenNgay);
            pvalue.Add(DichVu);
            pvalue.Add(DonViVanChuyen);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Quan Ly Loi (KPI)
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="MaSo"></param>
        /// <param name="BoPhan"></param>
        /// <param name="NgayPhatSinh"></param>
        /// <param name="NoiDung"></param>
        /// <param name="ViTriPhatSinh"></param>
        /// <param name="NguyenNhan"></param>
        /// <param name="XuLy"></param>
        /// <param name="CaNhanDonViNhanBaoCao"></param>
        /// <param name="NguoiTaoSua"></param>
        /// <param name="TuNgay"></param>
        /// <param name="DenNgay"></param>
        public void QuanLyLoiParameter(string iu, string Id, string MaSo, string BoPhan, string NgayPhatSinh, string NoiDung, string ViTriPhatSinh, string NguyenNhan, string XuLy, string CaNhanDonViNhanBaoCao, string NguoiTaoSua, string TuNgay, string DenNgay)
        {
            pname.Clear(); pvalue.Clear();

            // Thirteen names, then thirteen values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@MaSo");
            pname.Add("@BoPhan");
            pname.Add("@NgayPhatSinh");
            pname.Add("@NoiDung");
            pname.Add("@ViTriPhatSinh");
            pname.Add("@NguyenNhan");
            pname.Add("@XuLy");
            pname.Add("@CaNhanDonViNhanBaoCao");
            pname.Add("@NguoiTaoSua");
            pname.Add("@TuNgay");
            pname.Add("@DenNgay");

            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(MaSo);
            pvalue.Add(BoPhan);
            pvalue.Add(NgayPhatSinh);
            pvalue.Add(NoiDung);
            pvalue.Add(ViTriPhatSinh);
            pvalue.Add(NguyenNhan);
            pvalue.Add(XuLy);
            pvalue.Add(CaNhanDonViNhanBaoCao);
            pvalue.Add(NguoiTaoSua);
            pvalue.Add(TuNgay);
            pvalue.Add(DenNgay);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Quan Ly Loi View Nhan Vien
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="MaSo"></param>
        /// <param name="MaSo1"></param>
        /// <param name="MaSo2"></param>
        /// <param name="MaSo3"></param>
        /// <param name="NoiDung"></param>
        /// <param name="ViTri"></param>
        /// <param name="NguyenNhan"></param>
        /// <param name="CacBuocXuLy"></param>
        /// <param name="TrachNhiemXuLy"></param>
        /// <param name="TrachNhiemKiemTra"></param>
        /// <param name="CaNhanDonViNhanBaoCao"></param>
        /// <param name="TrachNhiemTheoDoi"></param>
        /// <param name="NguoiTaoSua"></param>
        /// <param name="NgayTaoSua"></param>
        public void QuanLyLoiViPhamParameter(string iu, string Id, string MaSo, string MaSo1, string MaSo2, string MaSo3, string NoiDung, string ViTri, string NguyenNhan, string CacBuocXuLy, string TrachNhiemXuLy, string TrachNhiemKiemTra, string CaNhanDonViNhanBaoCao, string TrachNhiemTheoDoi, string NguoiTaoSua, string NgayTaoSua)
        {
            pname.Clear(); pvalue.Clear();

            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@MaSo");
            pname.Add("@MaSo1");
            pname.Add("@MaSo2");
            pname.Add("@MaSo3");
            pname.Add("@NoiDung");
            pname.Add("@ViTri");
            pname.Add("@NguyenNhan");
            pname.Add("@CacBuocXuLy");
            pname.Add("@TrachNhiemXuLy");
            pname.Add("@TrachNhiemKiemTra");
            pname.Add("@CaNhanDonViNhanBaoCao");
            pname.Add("@TrachNhiemTheoDoi");
            pname.Add("@NguoiTaoSua");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(MaSo);
            pvalue.Add(MaSo1);
            pvalue.Add(MaSo2);
            pvalue.Add(MaSo3);
            pvalue.Add(NoiDung);
            pvalue.Add(ViTri);
            pvalue.Add(NguyenNhan);
            pvalue.Add(CacBuocXuLy);
            pvalue.Add(TrachNhiemXuLy);
            pvalue.Add(TrachNhiemKiemTra);
            pvalue.Add(CaNhanDonViNhanBaoCao);
            pvalue.Add(TrachNhiemTheoDoi);
            pvalue.Add(NguoiTaoSua);

        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Quan Ly Loi Danh Sach Nhan Vien
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="DanhSachId"></param>
        /// <param name="NhanVienId"></param>
        /// <param name="MaKhachHang"></param>
        /// <param name="Loai"></param>
        public void QuanLyLoiDanhSachNhanVienParameter(string iu, string Id, string DanhSachId, string NhanVienId, string MaKhachHang, string Loai)
        {
            pname.Clear(); pvalue.Clear();
            // Six names, then six values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@DanhSachId");
            pname.Add("@NhanVienId");
            pname.Add("@MaKhachHang");
            pname.Add("@Loai");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(DanhSachId);
            pvalue.Add(NhanVienId);
            pvalue.Add(MaKhachHang);
            pvalue.Add(Loai);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Quan Ly Loi Permisstion
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="DanhSachId"></param>
        /// <param name="PhuongAnXuLy"></param>
        /// <param name="LyDo"></param>
        /// <param name="NgayYeuCauXuLyXong"></param>
        /// <param name="NguoiPheDuyet"></param>
        /// <param name="KiemTraXacNhan"></param>
        /// <param name="BienPhapTiepTheo"></param>
        /// <param name="NgayKiemTra"></param>
        /// <param name="NguoiKiemTra"></param>
        /// <param name="NguoiXacNhanDongSuVu"></param>
        /// <param name="TuNgay"></param>
        /// <param name="DenNgay"></param>
        public void QuanLyLoiPheDuyetParameter(string iu, string Id, string DanhSachId, string PhuongAnXuLy, string LyDo, string NgayYeuCauXuLyXong, string NguoiPheDuyet, string KiemTraXacNhan, string BienPhapTiepTheo, string NgayKiemTra, string NguoiKiemTra, string NguoiXacNhanDongSuVu, string TuNgay, string DenNgay)
        {
            pname.Clear(); pvalue.Clear();

            // Fourteen names, then fourteen values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@DanhSachId");
            pname.Add("@PhuongAnXuLy");
            pname.Add("@LyDo");
            pname.Add("@NgayYeuCauXuLyXong");
            pname.Add("@NguoiPheDuyet");
            pname.Add("@KiemTraXacNhan");
            pname.Add("@BienPhapTiepTheo");
            pname.Add("@NgayKiemTra");
            pname.Add("@NguoiKiemTra");
            pname.Add("@NguoiXacNhanDongSuVu");
            pname.Add("@TuNgay");
            pname.Add("@DenNgay");

            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(DanhSachId);
            pvalue.Add(PhuongAnXuLy);
            pvalue.Add(LyDo);
            pvalue.Add(NgayYeuCauXuLyXong);
            pvalue.Add(NguoiPheDuyet);
            pvalue.Add(KiemTraXacNhan);
            pvalue.Add(BienPhapTiepTheo);
            pvalue.Add(NgayKiemTra);
            pvalue.Add(NguoiKiemTra);
            pvalue.Add(NguoiXacNhanDongSuVu);
            pvalue.Add(TuNgay);
            pvalue.Add(DenNgay);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Logistic Truck Gia Mua Cost
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="Tuyen"></param>
        /// <param name="Sub"></param>
        /// <param name="Mode"></param>
        /// <param name="ServiceType"></param>
        /// <param name="Origin"></param>
        /// <param name="OriginCity"></param>
        /// <param name="Destination"></param>
        /// <param name="DestinationCity"></param>
        /// <param name="ServiceGroup"></param>
        /// <param name="EquipmentType"></param>
        /// <param name="LeadTime"></param>
        /// <param name="TheTich"></param>
        /// <param name="TaiTrong"></param>
        /// <param name="KichThuoc_Dai"></param>
        /// <param name="KichThuoc_Rong"></param>
        /// <param name="KichThuoc_Cao"></param>
        /// <param name="MaNhaCungCap"></param>
        /// <param name="TruckingCost"></param>
        /// <param name="FreeDetention"></param>
        /// <param name="DetentionCost"></param>
        /// <param name="MaximumDentionCost"></param>
        /// <param name="HandlingCost"></param>
        /// <param name="CustomsSuperviseCost"></param>
        /// <param name="CustomsSuperviseCost_RedCD"></param>
        /// <param name="LoadingUnloadingCost"></param>
        /// <param name="Remark"></param>
        /// <param name="NguoiTaoSua"></param>
        public void TruckGiaMuaParameter(string iu, string Id, string Tuyen, string Sub, string Mode, string ServiceType, string Origin, string OriginCity, string Destination, string DestinationCity, string ServiceGroup, string EquipmentType, string LeadTime, string TheTich, string TaiTrong, string KichThuoc_Dai, string KichThuoc_Rong, string KichThuoc_Cao, string MaNhaCungCap, string TruckingCost, string FreeDetention, string DetentionCost, string MaximumDentionCost, string HandlingCost, string CustomsSuperviseCost, string CustomsSuperviseCost_RedCD, string LoadingUnloadingCost, string Remark, string NguoiTaoSua)
        {
            pname.Clear(); pvalue.Clear();
            // Twenty-nine names, then twenty-nine values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@Tuyen");
            pname.Add("@Sub");
            pname.Add("@Mode");
            pname.Add("@ServiceType");
            pname.Add("@Origin");
            pname.Add("@OriginCity");
            pname.Add("@Destination");
            pname.Add("@DestinationCity");
            pname.Add("@ServiceGroup");
            pname.Add("@EquipmentType");
            pname.Add("@LeadTime");
            pname.Add("@TheTich");
            pname.Add("@TaiTrong");
            pname.Add("@KichThuoc_Dai");
            pname.Add("@KichThuoc_Rong");
            pname.Add("@KichThuoc_Cao");
            pname.Add("@MaNhaCungCap");
            pname.Add("@TruckingCost");
            pname.Add("@FreeDetention");
            pname.Add("@DetentionCost");
            // The spelling @MaximumDentionCost must match the database parameter exactly.
            pname.Add("@MaximumDentionCost");
            pname.Add("@HandlingCost");
            pname.Add("@CustomsSuperviseCost");
            pname.Add("@CustomsSuperviseCost_RedCD");
            pname.Add("@LoadingUnloadingCost");
            pname.Add("@Remark");
            pname.Add("@NguoiTaoSua");

            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(Tuyen);
            pvalue.Add(Sub);
            pvalue.Add(Mode);
            pvalue.Add(ServiceType);
            pvalue.Add(Origin);
            pvalue.Add(OriginCity);
            pvalue.Add(Destination);
            pvalue.Add(DestinationCity);
            pvalue.Add(ServiceGroup);
            pvalue.Add(EquipmentType);
            pvalue.Add(LeadTime);
            pvalue.Add(TheTich);
            pvalue.Add(TaiTrong);
            pvalue.Add(KichThuoc_Dai);
            pvalue.Add(KichThuoc_Rong);
            pvalue.Add(KichThuoc_Cao);
            pvalue.Add(MaNhaCungCap);
            pvalue.Add(TruckingCost);
            pvalue.Add(FreeDetention);
            pvalue.Add(DetentionCost);
            pvalue.Add(MaximumDentionCost);
            pvalue.Add(HandlingCost);
            pvalue.Add(CustomsSuperviseCost);
            pvalue.Add(CustomsSuperviseCost_RedCD);
            pvalue.Add(LoadingUnloadingCost);
            pvalue.Add(Remark);
            pvalue.Add(NguoiTaoSua);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Logistic Truck Khach Hang
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="MaKH"></param>
        /// <param name="TenCongTy"></param>
        /// <param name="DiaChi"></param>
        /// <param name="MaSoThue"></param>
        /// <param name="GhiChu"></param>
        /// <param name="NguoiTaoSua"></param>
        public void TruckKhachHangParameter(string iu, string Id, string MaKH, string TenCongTy, string DiaChi, string MaSoThue, string GhiChu, string NguoiTaoSua)
        {
            pname.Clear(); pvalue.Clear();
            // Eight names, then eight values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@MaKH");
            pname.Add("@TenCongTy");
            pname.Add("@DiaChi");
            pname.Add("@MaSoThue");
            pname.Add("@GhiChu");
            pname.Add("@NguoiTaoSua");

            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(MaKH);
            pvalue.Add(TenCongTy);
            pvalue.Add(DiaChi);
            pvalue.Add(MaSoThue);
            pvalue.Add(GhiChu);
            pvalue.Add(NguoiTaoSua);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Logistic Truck Tuyen
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="Tuyen"></param>
        /// <param name="Origin"></param>
        /// <param name="OriginCity"></param>
        /// <param name="Destination"></param>
        /// <param name="DestinationCity"></param>
        /// <param name="GhiChu"></param>
        /// <param name="NguoiTaoSua"></param>
        public void TruckTuyenParameter(string iu, string Id, string Tuyen, string Origin, string OriginCity, string Destination, string DestinationCity, string GhiChu, string NguoiTaoSua)
        {
            pname.Clear(); pvalue.Clear();
            // Nine names, then nine values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@Tuyen");
            pname.Add("@Origin");
            pname.Add("@OriginCity");
            pname.Add("@Destination");
            pname.Add("@DestinationCity");
            pname.Add("@GhiChu");
            pname.Add("@NguoiTaoSua");

            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(Tuyen);
            pvalue.Add(Origin);
            pvalue.Add(OriginCity);
            pvalue.Add(Destination);
            pvalue.Add(DestinationCity);
            pvalue.Add(GhiChu);
            pvalue.Add(NguoiTaoSua);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Checkin Checkout
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="GetIOID"></param>
        /// <param name="DiMuon"></param>
        /// <param name="LyDoDiMuon"></param>
        /// <param name="ChiTiet"></param>
        /// <param name="CanBoChoPhep"></param>
        /// <param name="nam"></param>
        /// <param name="thang"></param>
        public void QuanLyChamCong_DiMuon_Parameter(string iu, string GetIOID, string DiMuon, string LyDoDiMuon, string ChiTiet, string CanBoChoPhep, string nam, string thang)
        {
            pname.Clear(); pvalue.Clear();
            // Eight names, then eight values. @nam comes before @thang.
            pname.Add("@iu");
            pname.Add("@GetIOID");
            pname.Add("@DiMuon");
            pname.Add("@LyDoDiMuon");
            pname.Add("@ChiTiet");
            pname.Add("@CanBoChoPhep");
            pname.Add("@nam");
            pname.Add("@thang");
            pvalue.Add(iu);
            pvalue.Add(GetIOID);
            pvalue.Add(DiMuon);
            pvalue.Add(LyDoDiMuon);
            pvalue.Add(ChiTiet);
            pvalue.Add(CanBoChoPhep);
            pvalue.Add(nam);
            pvalue.Add(thang);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in App Logistic
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="HoanThanh"></param>
        /// <param name="NgayBatDau"></param>
        /// <param name="HanKetThuc"></param>
        /// <param name="UuTien"></param>
        /// <param name="SuaNoiDung"></param>
        /// <param name="NoiDung"></param>
        /// <param name="BoPhan"></param>
        /// <param name="CaNhan"></param>
        /// <param name="NguoiTaoSua"></param>
        /// <param name="tungay"></param>
        /// <param name="denngay"></param>
        /// <param name="userid"></param>
        /// <param name="PhanLoai"></param>
        public void CongViecBangTinParameter(string iu, string Id, string HoanThanh, string NgayBatDau, string HanKetThuc, string UuTien, string SuaNoiDung,string NoiDung, string BoPhan, string CaNhan, string NguoiTaoSua, string tungay, string denngay, string userid, string PhanLoai)
        {
            pname.Clear(); pvalue.Clear();
            // Fifteen names, then fifteen values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@HoanThanh");
            pname.Add("@NgayBatDau");
            pname.Add("@HanKetThuc");
            pname.Add("@UuTien");
            pname.Add("@SuaNoiDung");
            pname.Add("@NoiDung");
            pname.Add("@BoPhan");
            pname.Add("@CaNhan");
            pname.Add("@NguoiTaoSua");
            pname.Add("@tungay");
            pname.Add("@denngay");
            pname.Add("@userid");
            pname.Add("@PhanLoai");

            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(HoanThanh);
            pvalue.Add(NgayBatDau);
            pvalue.Add(HanKetThuc);
            pvalue.Add(UuTien);
            pvalue.Add(SuaNoiDung);
            pvalue.Add(NoiDung);
            pvalue.Add(BoPhan);
            pvalue.Add(CaNhan);
            pvalue.Add(NguoiTaoSua);
            pvalue.Add(tungay);
            pvalue.Add(denngay);
            pvalue.Add(userid);
            pvalue.Add(PhanLoai);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Logistic cong viec thuc hien
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="BangTinId"></param>
        /// <param name="UserId"></param>
        /// <param name="NoiDung"></param>
        /// <param name="tungay"></param>
        /// <param name="denngay"></param>
        public void CongViecThucHienParameter(string iu, string Id, string BangTinId, string UserId, string NoiDung,string tungay, string denngay)
        {
            pname.Clear(); pvalue.Clear();
            // Seven names, then seven values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@BangTinId");
            pname.Add("@UserId");
            pname.Add("@NoiDung");
            pname.Add("@tungay");
            pname.Add("@denngay");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(BangTinId);
            pvalue.Add(UserId);
            pvalue.Add(NoiDung);
            pvalue.Add(tungay);
            pvalue.Add(denngay);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Logistic cong viec doi tuong
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="BoPhan"></param>
        /// <param name="CaNhan"></param>
        /// <param name="Admin"></param>
        /// <param name="GhiChu"></param>
        /// <param name="NguoiTaoSua"></param>
        /// <param name="userid"></param>
        public void CongViecDoiTuongParameter(string iu, string Id, string BoPhan, string CaNhan, string Admin, string GhiChu, string NguoiTaoSua, string userid)
        {
            pname.Clear(); pvalue.Clear();
            // Eight names, then eight values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@BoPhan");
            pname.Add("@CaNhan");
            pname.Add("@Admin");
            pname.Add("@GhiChu");
            pname.Add("@NguoiTaoSua");
            pname.Add("@userid");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(BoPhan);
            pvalue.Add(CaNhan);
            pvalue.Add(Admin);
            pvalue.Add(GhiChu);
            pvalue.Add(NguoiTaoSua);
            pvalue.Add(userid);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Logistic Danh Gia Temp
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="PhienBan"></param>
        /// <param name="SapXep"></param>
        /// <param name="NgayHieuLuc"></param>
        /// <param name="NgayHetHieuLuc"></param>
        /// <param name="NoiDung"></param>
        /// <param name="GhiChu"></param>
        /// <param name="NguoiTaoSua"></param>
        public void LogisticsDanhGiaTempParameter(string iu, string Id, string PhienBan, string SapXep, string NgayHieuLuc, string NgayHetHieuLuc, string NoiDung, string GhiChu, string NguoiTaoSua)
        {
            pname.Clear(); pvalue.Clear();
            // Nine names, then nine values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@PhienBan");
            pname.Add("@SapXep");
            pname.Add("@NgayHieuLuc");
            pname.Add("@NgayHetHieuLuc");
            pname.Add("@NoiDung");
            pname.Add("@GhiChu");
            pname.Add("@NguoiTaoSua");

            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(PhienBan);
            pvalue.Add(SapXep);
            pvalue.Add(NgayHieuLuc);
            pvalue.Add(NgayHetHieuLuc);
            pvalue.Add(NoiDung);
            pvalue.Add(GhiChu);
            pvalue.Add(NguoiTaoSua);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Logistic Danh Gia
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="KeHoachId"></param>
        /// <param name="DanhGia_TempId"></param>
        /// <param name="DanhGia"></param>
        /// <param name="GhiChu"></param>
        /// <param name="NguoiTaoSua"></param>
        public void LogisticsDanhGiaParameter(string iu, string Id, string KeHoachId, string DanhGia_TempId, string DanhGia, string GhiChu, string NguoiTaoSua)
        {
            pname.Clear(); pvalue.Clear();
            // Seven names, then seven values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@KeHoachId");
            pname.Add("@DanhGia_TempId");
            pname.Add("@DanhGia");
            pname.Add("@GhiChu");
            pname.Add("@NguoiTaoSua");

            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(KeHoachId);
            pvalue.Add(DanhGia_TempId);
            pvalue.Add(DanhGia);
            pvalue.Add(GhiChu);
            pvalue.Add(NguoiTaoSua);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Email List
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="email_name"></param>
        /// <param name="email"></param>
        /// <param name="type"></param>
        /// <param name="active"></param>
        /// <param name="group_"></param>
        /// <param name="dgr"></param>
        /// <param name="eusu"></param>
        public void EmailListParameter(string iu, string id, string email_name, string email, string type, string active, string group_, string dgr, string eusu)
        {
            pname.Clear(); pvalue.Clear();
            // Nine names, then nine values. The same set is built by EmailListParam further down.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@email_name");
            pname.Add("@email");
            pname.Add("@type");
            pname.Add("@active");
            pname.Add("@group_");
            pname.Add("@dgr");
            pname.Add("@eusu");

            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(email_name);
            pvalue.Add(email);
            pvalue.Add(type);
            pvalue.Add(active);
            pvalue.Add(group_);
            pvalue.Add(dgr);
            pvalue.Add(eusu);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Thanh Toan Bao Cao
        /// </summary>
        /// <param name="iu"></param>
        public void THANHTOAN_BAOCAO_DONVIVANTAIParameter(string iu)
        {
            pname.Clear(); pvalue.Clear();
            // A single parameter, @iu.
            pname.Add("@iu");
            pvalue.Add(iu);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in DGN
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="listdnn"></param>
        public void TruyVanDNNParameter(string iu, string listdnn)
        {
            pname.Clear(); pvalue.Clear();
            // Two names, then two values: iu, listdnn.
            pname.Add("@iu");
            pname.Add("@listdnn");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(listdnn);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Check CHam Cong
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="thang"></param>
        /// <param name="nam"></param>
        /// <param name="nvid"></param>
        /// <param name="chamcongid"></param>
        /// <param name="loaichamcong"></param>
        /// <param name="ngaygiochamcong"></param>
        /// <param name="nguoitaosua"></param>
        /// <param name="noidung"></param>
        /// <param name="lydo"></param>
        public void ChiTietCongParameter(string iu, string thang, string nam, string nvid, string chamcongid, string loaichamcong, string ngaygiochamcong, string nguoitaosua, string noidung, string lydo)
        {
            pname.Clear(); pvalue.Clear();
            // Ten names, then ten values in matching order.
            pname.Add("@iu");
            pname.Add("@thang");
            pname.Add("@nam");
            pname.Add("@nvid");
            pname.Add("@chamcongid");
            pname.Add("@loaichamcong");
            pname.Add("@ngaygiochamcong");
            pname.Add("@nguoitaosua");
            pname.Add("@noidung");
            pname.Add("@lydo");

            pvalue.Add(iu);
            pvalue.Add(thang);
            pvalue.Add(nam);
            pvalue.Add(nvid);
            pvalue.Add(chamcongid);
            pvalue.Add(loaichamcong);
            pvalue.Add(ngaygiochamcong);
            pvalue.Add(nguoitaosua);
            pvalue.Add(noidung);
            pvalue.Add(lydo);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Hang Xuat Air
        /// </summary>
        /// <param name="tungay"></param>
        /// <param name="denngay"></param>
        /// <param name="KhachHang"></param>
        public void AirBaoCaoParameter(string tungay, string denngay, string KhachHang)
        {
            pname.Clear(); pvalue.Clear();
            // Three names with no @iu: tungay, denngay, KhachHang.
            pname.Add("@tungay");
            pname.Add("@denngay");
            pname.Add("@KhachHang");
            pvalue.Add(tungay);
            pvalue.Add(denngay);
            pvalue.Add(KhachHang);
        }
        public void NhanVienLuongTraCuuParameter(string taikhoan, string matkhau, string cmt, string ngaysinh,string mabaomat)
        {
            pname.Clear(); pvalue.Clear();
            // Five names with no @iu. The values are passed through as given.
            pname.Add("@taikhoan");
            pname.Add("@matkhau");
            pname.Add("@cmt");
            pname.Add("@ngaysinh");
            pname.Add("@mabaomat");
            pvalue.Add(taikhoan);
            pvalue.Add(matkhau);
            pvalue.Add(cmt);
            pvalue.Add(ngaysinh);
            pvalue.Add(mabaomat);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Ke Hoach Giao hang
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="kehoachtungay"></param>
        /// <param name="kehoachdenngay"></param>
        /// <param name="Id"></param>
        /// <param name="PlanDateTime"></param>
        /// <param name="DeliveryDate"></param>
        /// <param name="DeliveryInTime"></param>
        /// <param name="OrderNo"></param>
        /// <param name="PoNo"></param>
        /// <param name="CustomerCode"></param>
        /// <param name="CustomerName"></param>
        /// <param name="DealerWH"></param>
        /// <param name="CarInfo"></param>
        /// <param name="DeliveryRequie"></param>
        /// <param name="ProductId"></param>
        /// <param name="ProductName"></param>
        /// <param name="QuailityOrder"></param>
        /// <param name="QuailityPromotion"></param>
        /// <param name="QuailityStock"></param>
        /// <param name="QuailityPromotionStock"></param>
        /// <param name="WHOutStatus"></param>
        /// <param name="WHOutWH"></param>
        /// <param name="PromotionDate"></param>
        /// <param name="Remark"></param>
        /// <param name="TinhTrangGiao"></param>
        /// <param name="NguoiTaoSua"></param>
        /// <param name="Folder"></param>
        /// <param name="BigRoute"></param>
        /// <param name="SmallRoute"></param>
        /// <param name="TruckID"></param>
        /// <param name="TruckInfo"></param>
        /// <param name="TypeTruck"></param>
        /// <param name="RemarkTruck"></param>
        /// <param name="CheckReceiveFromFactory"></param>
        /// <param name="TruckVendor"></param>
        /// <param name="BoxReceive"></param>
        /// <param name="PMTReceive"></param>
        /// <param name="ReceiveNguoiGiaoHang"></param>
        /// <param name="ReceiveNguoiNhanHang"></param>
        /// <param name="ReceiveRemark"></param>
        /// <param name="NhanTaiDCNgayGio"></param>
        /// <param name="NhanTaiDCNguoiNhan"></param>
        /// <param name="NhanTaiDCGhiChu"></param>
        /// <param name="GiaoHangNgayGio"></param>
        /// <param name="GiaoHangNguoiGiao"></param>
        /// <param name="GiaoHangNguoiNhan"></param>
        /// <param name="GiaoHangGhiNhanBatThuong"></param>
        /// <param name="GiaoHangGhiChu"></param>
        /// <param name="NgayNhanPOD"></param>
        /// <param name="SmallRouteNgayGioKeHoachXeDen"></param>
        /// <param name="SmallRouteNgayGioThucXuatTuVSIP"></param>
        public void DistributionDeliveryOrderParameter(string iu,string kehoachtungay, string kehoachdenngay, string Id, string PlanDateTime, string DeliveryDate, string DeliveryInTime, string OrderNo, string PoNo, string CustomerCode, string CustomerName, string DealerWH, string CarInfo, string DeliveryRequie, string ProductId, string ProductName,
            string QuailityOrder, string QuailityPromotion, string QuailityStock, string QuailityPromotionStock, string WHOutStatus, string WHOutWH, string PromotionDate, string Remark,
            string TinhTrangGiao, string NguoiTaoSua

            , string Folder, string BigRoute, string SmallRoute, string TruckID, string TruckInfo, string TypeTruck, string RemarkTruck,

            string CheckReceiveFromFactory, string TruckVendor, string BoxReceive, string PMTReceive, string ReceiveNguoiGiaoHang, string ReceiveNguoiNhanHang, string ReceiveRemark,
            string NhanTaiDCNgayGio, string NhanTaiDCNguoiNhan, string NhanTaiDCGhiChu,

            string GiaoHangNgayGio, string GiaoHangNguoiGiao, string GiaoHangNguoiNhan,
            string GiaoHangGhiNhanBatThuong, string GiaoHangGhiChu, string NgayNhanPOD
            , string SmallRouteNgayGioKeHoachXeDen, string SmallRouteNgayGioThucXuatTuVSIP
            )
        {
            pname.Clear(); pvalue.Clear();
            // Fifty-one names, then fifty-one values. The blank lines split both blocks into the
            // same groups, so a change to one group must be made to the matching group in the
            // other block.
            pname.Add("@iu");
            pname.Add("@kehoachtungay");
            pname.Add("@kehoachdenngay");
            pname.Add("@Id");
            pname.Add("@PlanDateTime");
            pname.Add("@DeliveryDate");
            pname.Add("@DeliveryInTime");
            pname.Add("@OrderNo");
            pname.Add("@PoNo");
            pname.Add("@CustomerCode");
            pname.Add("@CustomerName");
            pname.Add("@DealerWH");
            pname.Add("@CarInfo");
            pname.Add("@DeliveryRequie");
            pname.Add("@ProductId");
            pname.Add("@ProductName");
            pname.Add("@QuailityOrder");
            pname.Add("@QuailityPromotion");
            pname.Add("@QuailityStock");
            pname.Add("@QuailityPromotionStock");
            pname.Add("@WHOutStatus");
            pname.Add("@WHOutWH");
            pname.Add("@PromotionDate");
            pname.Add("@Remark");
            pname.Add("@TinhTrangGiao");
            pname.Add("@NguoiTaoSua");


            // The second group of names starts here at index 26 with @Folder.
            pname.Add("@Folder");
            pname.Add("@BigRoute");
            pname.Add("@SmallRoute");
            pname.Add("@TruckID");
            pname.Add("@TruckInfo");
            pname.Add("@TypeTruck");
            pname.Add("@RemarkTruck");
            pname.Add("@CheckReceiveFromFactory");
            pname.Add("@TruckVendor");
            pname.Add("@BoxReceive");
            pname.Add("@PMTReceive");
            pname.Add("@ReceiveNguoiGiaoHang");
            pname.Add("@ReceiveNguoiNhanHang");
            pname.Add("@ReceiveRemark");
            pname.Add("@NhanTaiDCNgayGio");
            pname.Add("@NhanTaiDCNguoiNhan");
            pname.Add("@NhanTaiDCGhiChu");
            pname.Add("@GiaoHangNgayGio");
            pname.Add("@GiaoHangNguoiGiao");
            pname.Add("@GiaoHangNguoiNhan");
            pname.Add("@GiaoHangGhiNhanBatThuong");
            pname.Add("@GiaoHangGhiChu");
            pname.Add("@NgayNhanPOD");
            pname.Add("@SmallRouteNgayGioKeHoachXeDen");
            pname.Add("@SmallRouteNgayGioThucXuatTuVSIP");

            // The values follow the same two groups, iu through NguoiTaoSua, then Folder onward.
            pvalue.Add(iu);
            pvalue.Add(kehoachtungay);
            pvalue.Add(kehoachdenngay);
            pvalue.Add(Id);
            pvalue.Add(PlanDateTime);
            pvalue.Add(DeliveryDate);
            pvalue.Add(DeliveryInTime);
            pvalue.Add(OrderNo);
            pvalue.Add(PoNo);
            pvalue.Add(CustomerCode);
            pvalue.Add(CustomerName);
            pvalue.Add(DealerWH);
            pvalue.Add(CarInfo);
            pvalue.Add(DeliveryRequie);
            pvalue.Add(ProductId);
            pvalue.Add(ProductName);
            pvalue.Add(QuailityOrder);
            pvalue.Add(QuailityPromotion);
            pvalue.Add(QuailityStock);
            pvalue.Add(QuailityPromotionStock);
            pvalue.Add(WHOutStatus);
            pvalue.Add(WHOutWH);
            pvalue.Add(PromotionDate);
            pvalue.Add(Remark);
            pvalue.Add(TinhTrangGiao);
            pvalue.Add(NguoiTaoSua);

            // Folder is at index 26, matching @Folder.
            pvalue.Add(Folder);
            pvalue.Add(BigRoute);
            pvalue.Add(SmallRoute);
            pvalue.Add(TruckID);
            pvalue.Add(TruckInfo);
            pvalue.Add(TypeTruck);
            pvalue.Add(RemarkTruck);
            pvalue.Add(CheckReceiveFromFactory);
            pvalue.Add(TruckVendor);
            pvalue.Add(BoxReceive);
            pvalue.Add(PMTReceive);
            pvalue.Add(ReceiveNguoiGiaoHang);
            pvalue.Add(ReceiveNguoiNhanHang);
            pvalue.Add(ReceiveRemark);
            pvalue.Add(NhanTaiDCNgayGio);
            pvalue.Add(NhanTaiDCNguoiNhan);
            pvalue.Add(NhanTaiDCGhiChu);
            pvalue.Add(GiaoHangNgayGio);
            pvalue.Add(GiaoHangNguoiGiao);
            pvalue.Add(GiaoHangNguoiNhan);
            pvalue.Add(GiaoHangGhiNhanBatThuong);
            pvalue.Add(GiaoHangGhiChu);
            pvalue.Add(NgayNhanPOD);
            pvalue.Add(SmallRouteNgayGioKeHoachXeDen);
            pvalue.Add(SmallRouteNgayGioThucXuatTuVSIP);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Distributuion Product
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="ProductId"></param>
        /// <param name="ProductName"></param>
        /// <param name="ProductCode"></param>
        /// <param name="ProductType"></param>
        /// <param name="_Weight"></param>
        /// <param name="Leng"></param>
        /// <param name="Wide"></param>
        /// <param name="High"></param>
        /// <param name="Cbm"></param>
        /// <param name="Remark"></param>
        /// <param name="HienThi"></param>
        /// <param name="NguoiTaoSua"></param>
        public void DistributionProductParameter(string iu, string Id, string ProductId, string ProductName, string ProductCode, string ProductType, string _Weight,
            string Leng, string Wide, string High, string Cbm, string Remark, string HienThi, string NguoiTaoSua)
        {
            pname.Clear(); pvalue.Clear();
            // Fourteen names, then fourteen values. The argument _Weight is sent as @_Weight.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@ProductId");
            pname.Add("@ProductName");
            pname.Add("@ProductCode");
            pname.Add("@ProductType");
            pname.Add("@_Weight");
            pname.Add("@Leng");
            pname.Add("@Wide");
            pname.Add("@High");
            pname.Add("@Cbm");
            pname.Add("@Remark");
            pname.Add("@HienThi");
            pname.Add("@NguoiTaoSua");

            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(ProductId);
            pvalue.Add(ProductName);
            pvalue.Add(ProductCode);
            pvalue.Add(ProductType);
            pvalue.Add(_Weight);
            pvalue.Add(Leng);
            pvalue.Add(Wide);
            pvalue.Add(High);
            pvalue.Add(Cbm);
            pvalue.Add(Remark);
            pvalue.Add(HienThi);
            pvalue.Add(NguoiTaoSua);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Distubution Customers
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="CustomerCode"></param>
        /// <param name="CustomerName"></param>
        /// <param name="HouseNo"></param>
        /// <param name="Street"></param>
        /// <param name="Disrict"></param>
        /// <param name="Address"></param>
        /// <param name="GroupCustomer"></param>
        /// <param name="Remark"></param>
        /// <param name="Vung"></param>
        /// <param name="ThanhPhoTinh"></param>
        /// <param name="QuanHuyen"></param>
        /// <param name="QuocLo"></param>
        /// <param name="CachDC"></param>
        /// <param name="NguoiTaoSua"></param>
        public void DistributionCustomersParameter(string iu, string Id, string CustomerCode, string CustomerName, string HouseNo,
            string Street, string Disrict, string Address, string GroupCustomer, string Remark, string Vung, string ThanhPhoTinh, string QuanHuyen, string QuocLo, string CachDC
            , string NguoiTaoSua)
        {
            pname.Clear(); pvalue.Clear();
            // Sixteen names, then sixteen values. The spelling @Disrict must match the database
            // parameter.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@CustomerCode");
            pname.Add("@CustomerName");
            pname.Add("@HouseNo");
            pname.Add("@Street");
            pname.Add("@Disrict");
            pname.Add("@Address");
            pname.Add("@GroupCustomer");
            pname.Add("@Remark");
            pname.Add("@Vung");
            pname.Add("@ThanhPhoTinh");
            pname.Add("@QuanHuyen");
            pname.Add("@QuocLo");
            pname.Add("@CachDC");
            pname.Add("@NguoiTaoSua");

            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(CustomerCode);
            pvalue.Add(CustomerName);
            pvalue.Add(HouseNo);
            pvalue.Add(Street);
            pvalue.Add(Disrict);
            pvalue.Add(Address);
            pvalue.Add(GroupCustomer);
            pvalue.Add(Remark);
            pvalue.Add(Vung);
            pvalue.Add(ThanhPhoTinh);
            pvalue.Add(QuanHuyen);
            pvalue.Add(QuocLo);
            pvalue.Add(CachDC);
            pvalue.Add(NguoiTaoSua);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Distribution Route
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="SmallRoute"></param>
        /// <param name="BigRoute"></param>
        /// <param name="AutoRoute"></param>
        public void DistributionRouteParameter(string iu, string SmallRoute, string BigRoute, string AutoRoute)
        {
            pname.Clear(); pvalue.Clear();
            // Four names, then four values in matching order.
            pname.Add("@iu");
            pname.Add("@SmallRoute");
            pname.Add("@BigRoute");
            pname.Add("@AutoRoute");

            pvalue.Add(iu);
            pvalue.Add(SmallRoute);
            pvalue.Add(BigRoute);
            pvalue.Add(AutoRoute);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Quan Ly Han hang Xuat
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="FWD"></param>
        public void QuanLyHangXuat(string iu, string FWD)
        {
            pname.Clear(); pvalue.Clear();
            // Two names, then two values: iu, FWD.
            pname.Add("@iu");
            pname.Add("@FWD");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(FWD);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Quan Ly hang nhap
        /// </summary>
        /// <param name="iu"></param>
        public void QuanLyHangNhap(string iu)
        {
            pname.Clear(); pvalue.Clear();
            pname.Add("@iu");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in ThongKeHangNhap
        /// </summary>
        /// <param name="fwd"></param>
        public void ThongKeHangNhap(string fwd)
        {
            pname.Clear(); pvalue.Clear();
            // The lowercase @fwd is used here. Elsewhere @FWD appears in capitals, so the exact
            // string follows each procedure.
            pname.Add("@fwd");
            //add the variables of the page  to pvalue
            pvalue.Add(fwd);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Quan ly hang nhap thong ke
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="fwd"></param>
        public void QuanLyHangNhap_ThongKe(string iu, string fwd)
        {
            pname.Clear(); pvalue.Clear();
            pname.Add("@iu");
            pname.Add("@fwd");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(fwd);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Ke Hoach Lay Hang
        /// </summary>
        /// <param name="ngaytd"></param>
        public void KeHoachLayHang(string ngaytd)
        {
            pname.Clear(); pvalue.Clear();
            // A single parameter, @ngaytd.
            pname.Add("@ngaytd");
            //add the variables of the page  to pvalue
            pvalue.Add(ngaytd);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Chi Phi Phat Sinh
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="id"></param>
        /// <param name="KeHoachId"></param>
        /// <param name="VendorTruck_PhiLuuCa"></param>
        /// <param name="VendorTruck_PhiNopCDKhongPhoi"></param>
        /// <param name="VendorTruck_KiemHoaKhongHang"></param>
        /// <param name="VendorTruck_ChiPhiKhac"></param>
        /// <param name="KhachHang_PhiLuuCa"></param>
        /// <param name="KhachHang_PhiNopCDKhongPhoi"></param>
        /// <param name="KhachHang_KiemHoaKhongHang"></param>
        /// <param name="KhachHang_ChiPhiKhac"></param>
        /// <param name="GhiChu_PhiLuuCa"></param>
        /// <param name="GhiChu_PhiNopCDKhongPhoi"></param>
        /// <param name="GhiChu_KiemHoaKhongHang"></param>
        /// <param name="GhiChu_ChiPhiKhac"></param>
        /// <param name="NguoiTaoSua"></param>
        public void ChiPhiPhatSinh(string iu, string id, string KeHoachId, string VendorTruck_PhiLuuCa , string VendorTruck_PhiNopCDKhongPhoi, string VendorTruck_KiemHoaKhongHang , string VendorTruck_ChiPhiKhac ,string KhachHang_PhiLuuCa , string KhachHang_PhiNopCDKhongPhoi  , string KhachHang_KiemHoaKhongHang , string KhachHang_ChiPhiKhac , string GhiChu_PhiLuuCa , string GhiChu_PhiNopCDKhongPhoi  , string GhiChu_KiemHoaKhongHang , string GhiChu_ChiPhiKhac , string NguoiTaoSua )
        {
            pname.Clear(); pvalue.Clear();
            // Sixteen names, then sixteen values in matching order.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@KeHoachId");
            pname.Add("@VendorTruck_PhiLuuCa");
            pname.Add("@VendorTruck_PhiNopCDKhongPhoi");
            pname.Add("@VendorTruck_KiemHoaKhongHang");
            pname.Add("@VendorTruck_ChiPhiKhac");
            pname.Add("@KhachHang_PhiLuuCa");
            pname.Add("@KhachHang_PhiNopCDKhongPhoi");
            pname.Add("@KhachHang_KiemHoaKhongHang");
            pname.Add("@KhachHang_ChiPhiKhac");
            pname.Add("@GhiChu_PhiLuuCa");
            pname.Add("@GhiChu_PhiNopCDKhongPhoi");
            pname.Add("@GhiChu_KiemHoaKhongHang");
            pname.Add("@GhiChu_ChiPhiKhac");
            pname.Add("@NguoiTaoSua");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(KeHoachId);
            pvalue.Add(VendorTruck_PhiLuuCa);
            pvalue.Add(VendorTruck_PhiNopCDKhongPhoi);
            pvalue.Add(VendorTruck_KiemHoaKhongHang);
            pvalue.Add(VendorTruck_ChiPhiKhac);
            pvalue.Add(KhachHang_PhiLuuCa);
            pvalue.Add(KhachHang_PhiNopCDKhongPhoi);
            pvalue.Add(KhachHang_KiemHoaKhongHang);
            pvalue.Add(KhachHang_ChiPhiKhac);
            pvalue.Add(GhiChu_PhiLuuCa);
            pvalue.Add(GhiChu_PhiNopCDKhongPhoi);
            pvalue.Add(GhiChu_KiemHoaKhongHang);
            pvalue.Add(GhiChu_ChiPhiKhac);
            pvalue.Add(NguoiTaoSua);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Thong Ke SAN LUONG
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="NgayXuat"></param>
        public void ThongKeSanLuongParameter(string iu, string NgayXuat)
        {
            pname.Clear(); pvalue.Clear();
            // Two names, then two values: iu, NgayXuat.
            pname.Add("@iu");
            pname.Add("@NgayXuat");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(NgayXuat);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Thong Ke sLuong DG
        /// </summary>
        /// <param name="tungay"></param>
        /// <param name="denngay"></param>
        /// <param name="yearthongke"></param>
        public void ThongKeSanLuongDG(string tungay, string denngay, string yearthongke)
        {
            pname.Clear(); pvalue.Clear();
            // Three names with no @iu.
            pname.Add("@tungay");
            pname.Add("@denngay");
            pname.Add("@yearthongke");
            //add the variables of the page  to pvalue
            pvalue.Add(tungay);
            pvalue.Add(denngay);
            pvalue.Add(yearthongke);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Vat Tu
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="MaVatTu"></param>
        /// <param name="TenVatTu"></param>
        /// <param name="Anh"></param>
        /// <param name="DonViTinh"></param>
        /// <param name="TrongLuong"></param>
        /// <param name="KichThuoc"></param>
        /// <param name="SoLuong"></param>
        /// <param name="ThongSoKhac"></param>
        /// <param name="ThuocVatTu"></param>
        /// <param name="HienThi"></param>
        /// <param name="NgayTaoSua"></param>
        /// <param name="NguoiTaoSua"></param>
        public void Danhsachvattu(string iu, string Id, string MaVatTu, string TenVatTu, string Anh, string DonViTinh, string TrongLuong, string KichThuoc, string SoLuong, string ThongSoKhac, string ThuocVatTu, string HienThi, string NgayTaoSua, string NguoiTaoSua)
        {
            pname.Clear(); pvalue.Clear();
            // Fourteen names, then fourteen values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@MaVatTu");
            pname.Add("@TenVatTu");
            pname.Add("@Anh");
            pname.Add("@DonViTinh");
            pname.Add("@TrongLuong");
            pname.Add("@KichThuoc");
            pname.Add("@SoLuong");
            pname.Add("@ThongSoKhac");
            pname.Add("@ThuocVatTu");
            pname.Add("@HienThi");
            pname.Add("@NgayTaoSua");
            pname.Add("@NguoiTaoSua");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(MaVatTu);
            pvalue.Add(TenVatTu);
            pvalue.Add(Anh);
            pvalue.Add(DonViTinh);
            pvalue.Add(TrongLuong);
            pvalue.Add(KichThuoc);
            pvalue.Add(SoLuong);
            pvalue.Add(ThongSoKhac);
            pvalue.Add(ThuocVatTu);
            pvalue.Add(HienThi);
            pvalue.Add(NgayTaoSua);
            pvalue.Add(NguoiTaoSua);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in De Nghi cap phat
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="HoTen"></param>
        /// <param name="DonViBoPhan"></param>
        /// <param name="LoaiCapPhat"></param>
        /// <param name="NgayDeNghi"></param>
        /// <param name="NguoiDeNghi"></param>
        /// <param name="TruongBoPhan"></param>
        /// <param name="TruongBoPhanXacNhan"></param>
        /// <param name="DaCapVatTu"></param>
        /// <param name="NguoiCapVatTu"></param>
        /// <param name="HienThi"></param>
        /// <param name="NgayTaoSua"></param>
        /// <param name="NguoiTaoSua"></param>
        public void Denghicapphat(string iu, string Id, string HoTen, string DonViBoPhan, string LoaiCapPhat, string NgayDeNghi, string NguoiDeNghi, string TruongBoPhan, string TruongBoPhanXacNhan, string DaCapVatTu, string NguoiCapVatTu, string HienThi, string NgayTaoSua, string NguoiTaoSua)
        {
            pname.Clear(); pvalue.Clear();
            // Fourteen names, then fourteen values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@HoTen");
            pname.Add("@DonViBoPhan");
            pname.Add("@LoaiCapPhat");
            pname.Add("@NgayDeNghi");
            pname.Add("@NguoiDeNghi");
            pname.Add("@TruongBoPhan");
            pname.Add("@TruongBoPhanXacNhan");
            pname.Add("@DaCapVatTu");
            pname.Add("@NguoiCapVatTu");
            pname.Add("@HienThi");
            pname.Add("@NgayTaoSua");
            pname.Add("@NguoiTaoSua");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(HoTen);
            pvalue.Add(DonViBoPhan);
            pvalue.Add(LoaiCapPhat);
            pvalue.Add(NgayDeNghi);
            pvalue.Add(NguoiDeNghi);
            pvalue.Add(TruongBoPhan);
            pvalue.Add(TruongBoPhanXacNhan);
            pvalue.Add(DaCapVatTu);
            pvalue.Add(NguoiCapVatTu);
            pvalue.Add(HienThi);
            pvalue.Add(NgayTaoSua);
            pvalue.Add(NguoiTaoSua);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in De Nghi cap phat chi tiet
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="DeNghiCapPhatId"></param>
        /// <param name="VatTuId"></param>
        /// <param name="SoLuongYeuCau"></param>
        /// <param name="SoLuongThucTe"></param>
        /// <param name="GhiChu"></param>
        /// <param name="HienThi"></param>
        /// <param name="NgayTaoSua"></param>
        /// <param name="NguoiTaoSua"></param>
        public void DeNghiCapPhatChiTiet(string iu, string Id, string DeNghiCapPhatId, string VatTuId, string SoLuongYeuCau, string SoLuongThucTe, string GhiChu, string HienThi, string NgayTaoSua, string NguoiTaoSua)
        {
            pname.Clear(); pvalue.Clear();
            // Ten names, then ten values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@DeNghiCapPhatId");
            pname.Add("@VatTuId");
            pname.Add("@SoLuongYeuCau");
            pname.Add("@SoLuongThucTe");
            pname.Add("@GhiChu");
            pname.Add("@HienThi");
            pname.Add("@NgayTaoSua");
            pname.Add("@NguoiTaoSua");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(DeNghiCapPhatId);
            pvalue.Add(VatTuId);
            pvalue.Add(SoLuongYeuCau);
            pvalue.Add(SoLuongThucTe);
            pvalue.Add(GhiChu);
            pvalue.Add(HienThi);
            pvalue.Add(NgayTaoSua);
            pvalue.Add(NguoiTaoSua);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Nhap xuat ton
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="ChiTietCapPhatId"></param>
        /// <param name="VatTuId"></param>
        /// <param name="SoLuong"></param>
        /// <param name="LoaiXuatNhapTon"></param>
        /// <param name="NgayXuatNhapTon"></param>
        /// <param name="NguoiXuatNhapTon"></param>
        /// <param name="HienThi"></param>
        /// <param name="NgayTaoSua"></param>
        /// <param name="NguoiTaoSua"></param>
        public void NhapXuatTon(string iu, string Id, string ChiTietCapPhatId, string VatTuId, string SoLuong, string LoaiXuatNhapTon, string NgayXuatNhapTon, string NguoiXuatNhapTon, string HienThi, string NgayTaoSua, string NguoiTaoSua)
        {
            pname.Clear(); pvalue.Clear();
            // Eleven names, then eleven values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@ChiTietCapPhatId");
            pname.Add("@VatTuId");
            pname.Add("@SoLuong");
            pname.Add("@LoaiXuatNhapTon");
            pname.Add("@NgayXuatNhapTon");
            pname.Add("@NguoiXuatNhapTon");
            pname.Add("@HienThi");
            pname.Add("@NgayTaoSua");
            pname.Add("@NguoiTaoSua");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(ChiTietCapPhatId);
            pvalue.Add(VatTuId);
            pvalue.Add(SoLuong);
            pvalue.Add(LoaiXuatNhapTon);
            pvalue.Add(NgayXuatNhapTon);
            pvalue.Add(NguoiXuatNhapTon);
            pvalue.Add(HienThi);
            pvalue.Add(NgayTaoSua);
            pvalue.Add(NguoiTaoSua);
        }

        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Thong tin kho hang
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="NhaMay"></param>
        /// <param name="DiaChi"></param>
        /// <param name="TTXuatHDNangHa"></param>
        /// <param name="TTXuatHD_CSHT"></param>
        /// <param name="YeuCauDacBiet"></param>
        /// <param name="HienThi"></param>
        /// <param name="NgayTaoSua"></param>
        /// <param name="NguoiTaoSua"></param>
        public void ThongTinKhachHangLogistic(string iu, string Id, string NhaMay, string DiaChi, string TTXuatHDNangHa, string TTXuatHD_CSHT, string YeuCauDacBiet, string HienThi, string NgayTaoSua, string NguoiTaoSua)
        {
            pname.Clear(); pvalue.Clear();
            // Ten names, then ten values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@NhaMay");
            pname.Add("@DiaChi");
            pname.Add("@TTXuatHDNangHa");
            pname.Add("@TTXuatHD_CSHT");
            pname.Add("@YeuCauDacBiet");
            pname.Add("@HienThi");
            pname.Add("@NgayTaoSua");
            pname.Add("@NguoiTaoSua");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(NhaMay);
            pvalue.Add(DiaChi);
            pvalue.Add(TTXuatHDNangHa);
            pvalue.Add(TTXuatHD_CSHT);
            pvalue.Add(YeuCauDacBiet);
            pvalue.Add(HienThi);
            pvalue.Add(NgayTaoSua);
            pvalue.Add(NguoiTaoSua);
        }

        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Ke hoach logistic
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="ngay"></param>
        public void KehoachLogistic(string iu, string ngay)
        {
            pname.Clear(); pvalue.Clear();
            // Two names, then two values: iu, ngay.
            pname.Add("@iu");
            pname.Add("@ngay");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(ngay);
        }

        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in VendorVanTaiHang Logistic
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="tungay"></param>
        /// <param name="denngay"></param>
        /// <param name="loaihinhvanchuyen"></param>
        /// <param name="khachhang"></param>
        /// <param name="nhacungcapvantai"></param>
        public void LogisticVendorVanTaiHang(string iu, string tungay, string denngay, string loaihinhvanchuyen, string khachhang, string nhacungcapvantai)
        {
            pname.Clear(); pvalue.Clear();
            // Six names, then six values in matching order.
            pname.Add("@iu");
            pname.Add("@tungay");
            pname.Add("@denngay");
            pname.Add("@loaihinhvanchuyen");
            pname.Add("@khachhang");
            pname.Add("@nhacungcapvantai");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(tungay);
            pvalue.Add(denngay);
            pvalue.Add(loaihinhvanchuyen);
            pvalue.Add(khachhang);
            pvalue.Add(nhacungcapvantai);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Thong ke logistic thang
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="thang"></param>
        /// <param name="nam"></param>
        public void ThongKeLogisticThang(string iu, string thang, string nam)
        {
            pname.Clear(); pvalue.Clear();
            // Three names, then three values: iu, thang, nam.
            pname.Add("@iu");
            pname.Add("@thang");
            pname.Add("@nam");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(thang);
            pvalue.Add(nam);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Thong ke kpi thang
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="bophan"></param>
        /// <param name="thang"></param>
        /// <param name="nam"></param>
        public void ThongKeKPIThang(string iu,  string bophan, string thang, string nam)
        {
            pname.Clear(); pvalue.Clear();
            // Four names, then four values: iu, bophan, thang, nam.
            pname.Add("@iu");
            pname.Add("@bophan");
            pname.Add("@thang");
            pname.Add("@nam");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(bophan);
            pvalue.Add(thang);
            pvalue.Add(nam);
        }

        public void QuanLyCongVanHQ_CongVanParameter(string iu, string Id, string CongVan, string NguoiTaoSua)
        {
            
            pname.Clear(); pvalue.Clear();
            // Four names, then four values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@CongVan");
            pname.Add("@NguoiTaoSua");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(CongVan);
            pvalue.Add(NguoiTaoSua);
        }

        public void QuanLyCongVanHQ_DanhSachParameter(string iu, string Id, string CongVanId, string NgayGioCongVan, string KhachHangGuiId, string SoMawb, string SoHawb, string KhachHangSuaId, string NoiDung, string NguoiTaoSua)
        {
            pname.Clear(); pvalue.Clear();
            // Ten names, then ten values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@CongVanId");
            pname.Add("@NgayGioCongVan");
            pname.Add("@KhachHangGuiId");
            pname.Add("@SoMawb");
            pname.Add("@SoHawb");
            pname.Add("@KhachHangSuaId");
            pname.Add("@NoiDung");
            pname.Add("@NguoiTaoSua");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(CongVanId);
            pvalue.Add(NgayGioCongVan);
            pvalue.Add(KhachHangGuiId);
            pvalue.Add(SoMawb);
            pvalue.Add(SoHawb);
            pvalue.Add(KhachHangSuaId);
            pvalue.Add(NoiDung);
            pvalue.Add(NguoiTaoSua);
        }

        public void QuanLyCongVanHQ_KhachHangParameter(string iu, string Id, string MaKhachHang, string KhachHang, string DiaChi, string NguoiTaoSua)
        {
            pname.Clear(); pvalue.Clear();
            // Six names, then six values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@MaKhachHang");
            pname.Add("@KhachHang");
            pname.Add("@DiaChi");
            pname.Add("@NguoiTaoSua");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(MaKhachHang);
            pvalue.Add(KhachHang);
            pvalue.Add(DiaChi);
            pvalue.Add(NguoiTaoSua);
        }

        public void QuanLyCongVanHQ_KhoParameter(string iu, string Id, string MaKho, string TenKho, string NguoiTaoSua)
        {
            pname.Clear(); pvalue.Clear();
            // Five names, then five values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@MaKho");
            pname.Add("@TenKho");
            pname.Add("@NguoiTaoSua");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(MaKho);
            pvalue.Add(TenKho);
            pvalue.Add(NguoiTaoSua);
        }

        public void BaoCaoHangXuat_Parameter(string iu, string tungay,string denngay,string FWD)
        {
            pname.Clear(); pvalue.Clear();
            // Four names, then four values in matching order.
            pname.Add("@iu");
            pname.Add("@tungay");
            pname.Add("@denngay");
            pname.Add("@FWD");
            pvalue.Add(iu);
            pvalue.Add(tungay);
            pvalue.Add(denngay);
            pvalue.Add(FWD);
        }

        public void CanDIM(string iu, string SoMaWB, string SoHAWB)
        {

            pname.Clear(); pvalue.Clear();
            // The name @SoMaWB keeps its mixed case as written.
            pname.Add("@iu");
            pname.Add("@SoMaWB");
            pname.Add("@SoHAWB");

            pvalue.Add(iu);
            pvalue.Add(SoMaWB);
            pvalue.Add(SoHAWB);
        }

        public void ChamCongLoiParameter(string iu,  string thang, string nam)
        {
            pname.Clear(); pvalue.Clear();
            // Three names, then three values: iu, thang, nam.
            pname.Add("@iu");
            pname.Add("@thang");
            pname.Add("@nam");
            pvalue.Add(iu);
            pvalue.Add(thang);
            pvalue.Add(nam);
        }

        public void QuanLyKhoHangParameter(string iu, string loai, string tungay, string denngay, string makh, string customer)
        {
            pname.Clear(); pvalue.Clear();
            
            // This builds the same six names as QuanLyHangThuongParameter.
            pname.Add("@iu");
            pname.Add("@loai");
            pname.Add("@tungay");
            pname.Add("@denngay");
            pname.Add("@makh");
            pname.Add("@customer");
            pvalue.Add(iu);
            pvalue.Add(loai);
            pvalue.Add(tungay);
            pvalue.Add(denngay);
            pvalue.Add(makh);
            pvalue.Add(customer);
        }

        public void ProductCodeParameter(string iu,
            string ID ,string PaletID , string ProductCode , string Quantity, string DateProduct, string PO ,string NguoiTao , string NgayTao , string NguoiSua , string NgaySua)
        {
            pname.Clear(); pvalue.Clear();

            // Eleven names, then eleven values in matching order.
            pname.Add("@iu");
            pname.Add("@ID");
            pname.Add("@PaletID");
            pname.Add("@ProductCode");
            pname.Add("@Quantity");
            pname.Add("@DateProduct");
            pname.Add("@PO");
            pname.Add("@NguoiTao");
            pname.Add("@NgayTao");
            pname.Add("@NguoiSua");
            pname.Add("@NgaySua");
            
            pvalue.Add(iu);
            pvalue.Add(ID);
            pvalue.Add(PaletID);
            pvalue.Add(ProductCode);
            pvalue.Add(Quantity);
            pvalue.Add(DateProduct);
            pvalue.Add(PO);
            pvalue.Add(NguoiTao);
            pvalue.Add(NgayTao);
            pvalue.Add(NguoiSua);
            pvalue.Add(NgaySua);
        }

        public void QuanLyHangXuatDRAVARIO(string iu, string FWD)
        {
            pname.Clear(); pvalue.Clear();
            // Two names, then two values: iu, FWD.
            pname.Add("@iu");
            pname.Add("@FWD");
            pvalue.Add(iu);
            pvalue.Add(FWD);
        }

        public void TruyVanPOParameter(string iu, string listdnn)
        {
            pname.Clear(); pvalue.Clear();
            pname.Add("@iu");
            // The argument listdnn is sent under the name @listpo. The name string, not the
            // argument name, is what the procedure sees.
            pname.Add("@listpo");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(listdnn);
        }

        public void XemDimExcelParameter(string iu, string SoMaWB, string SoHAWB)
        {
            pname.Clear(); pvalue.Clear();
            // Three names, then three values: iu, SoMaWB, SoHAWB.
            pname.Add("@iu");
            pname.Add("@SoMaWB");
            pname.Add("@SoHAWB");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(SoMaWB);
            pvalue.Add(SoHAWB);
        }

        public void HeThongEIParameter(string iu, string id ,string KeHoachId, string UserEI ,string DatetimeEI, string GhiChuEI, string DuyetEI , string HienThi, string NguoiTao, string NgayTao, string NguoiSua ,string NgaySua)
        {
            pname.Clear(); pvalue.Clear();

            // Twelve names, then twelve values in matching order.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@KeHoachId");
            pname.Add("@UserEI");
            pname.Add("@DatetimeEI");
            pname.Add("@GhiChuEI");
            pname.Add("@DuyetEI");
            pname.Add("@HienThi");
            pname.Add("@NguoiTao");
            pname.Add("@NgayTao");
            pname.Add("@NguoiSua");
            pname.Add("@NgaySua");

            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(KeHoachId);
            pvalue.Add(UserEI);
            pvalue.Add(DatetimeEI);
            pvalue.Add(GhiChuEI);
            pvalue.Add(DuyetEI);
            pvalue.Add(HienThi);
            pvalue.Add(NguoiTao);
            pvalue.Add(NgayTao);
            pvalue.Add(NguoiSua);
            pvalue.Add(NgaySua);

        }

        public void OPSParameter(string iu, string Id ,string MAWB,string FLTNO,string FLTDATETIME,string DEST_MAWB,string FWD,string HAWB,
            string DEST_HAWB ,string DO,string PO,string SR,string PLT,string CTN,string QTY,string GW ,
string DIM,string MODEL,string REMARK_MAWB ,string REMARK_DO,string SLIDateTime ,string SLI,string LABEL ,string DOC , string TRUCK_ID,string TRUCKDATETIME,string SITE,
string SOP , string ICT , string PICKUP_DATETIME
, string HienThi, string NguoiTao, string NgayTao, string NguoiSua ,string NgaySua, string PaletNo, string PLANDATETIME, string REMARK_MIX
            )
        {
            pname.Clear(); pvalue.Clear();

            // Thirty-eight names, then thirty-eight values. The last three (@PaletNo,
            // @PLANDATETIME, @REMARK_MIX) come after the audit fields, and their values do too.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@MAWB");
            pname.Add("@FLTNO");
            pname.Add("@FLTDATETIME");
            pname.Add("@DEST_MAWB");
            pname.Add("@FWD");
            pname.Add("@HAWB");
            pname.Add("@DEST_HAWB");
            pname.Add("@DO");
            pname.Add("@PO");
            pname.Add("@SR");
            pname.Add("@PLT");
            pname.Add("@CTN");
            pname.Add("@QTY");
            pname.Add("@GW");
            pname.Add("@DIM");
            pname.Add("@MODEL");
            pname.Add("@REMARK_MAWB");
            pname.Add("@REMARK_DO");
            pname.Add("@SLIDateTime");
            pname.Add("@SLI");
            pname.Add("@LABEL");
            pname.Add("@DOC");
            pname.Add("@TRUCK_ID");
            pname.Add("@TRUCKDATETIME");
            pname.Add("@SITE");
            pname.Add("@SOP");
            pname.Add("@ICT");
            pname.Add("@PICKUP_DATETIME");
            pname.Add("@HienThi");
            pname.Add("@NguoiTao");
            pname.Add("@NgayTao");
            pname.Add("@NguoiSua");
            pname.Add("@NgaySua");
            pname.Add("@PaletNo");
            pname.Add("@PLANDATETIME");
            pname.Add("@REMARK_MIX");

            // The values mirror the 38 names above, ending with REMARK_MIX at index 37.
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(MAWB);
            pvalue.Add(FLTNO);
            pvalue.Add(FLTDATETIME);
            pvalue.Add(DEST_MAWB);
            pvalue.Add(FWD);
            pvalue.Add(HAWB);
            pvalue.Add(DEST_HAWB);
            pvalue.Add(DO);
            pvalue.Add(PO);
            pvalue.Add(SR);
            pvalue.Add(PLT);
            pvalue.Add(CTN);
            pvalue.Add(QTY);
            pvalue.Add(GW);
            pvalue.Add(DIM);
            pvalue.Add(MODEL);
            pvalue.Add(REMARK_MAWB);
            pvalue.Add(REMARK_DO);
            pvalue.Add(SLIDateTime);
            pvalue.Add(SLI);
            pvalue.Add(LABEL);
            pvalue.Add(DOC);
            pvalue.Add(TRUCK_ID);
            pvalue.Add(TRUCKDATETIME);
            pvalue.Add(SITE);
            pvalue.Add(SOP);
            pvalue.Add(ICT);
            pvalue.Add(PICKUP_DATETIME);
            pvalue.Add(HienThi);
            pvalue.Add(NguoiTao);
            pvalue.Add(NgayTao);
            pvalue.Add(NguoiSua);
            pvalue.Add(NgaySua);
            pvalue.Add(PaletNo);
            pvalue.Add(PLANDATETIME);
            pvalue.Add(REMARK_MIX);

        }

        public void UpdateDuyetCNEEParameter(string iu,string Id ,string SHIPPER,string SHIPPER_Add,string SHIPPER_Tax_No,
            string CNEE, string CNEE_Add ,string CNEE_Tax_No ,string NOTIFY ,string NOTIFY_Add ,string COMMODITY ,string MAWB, 
            string DuyetCNEE,string HANDLING_INFO,string PACKAGE ,string BATTERRY ,string REMARK_SLI ,string MaSoThue,string  BOOK,string HSCODE ,string REMARK_MAWB)
        {
            pname.Clear(); pvalue.Clear();

            // Twenty-one names, then twenty-one values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@SHIPPER");
            pname.Add("@SHIPPER_Add");
            pname.Add("@SHIPPER_Tax_No");
            pname.Add("@CNEE");
            pname.Add("@CNEE_Add");
            pname.Add("@CNEE_Tax_No");
            pname.Add("@NOTIFY");
            pname.Add("@NOTIFY_Add");
            pname.Add("@COMMODITY");
            pname.Add("@MAWB");
            pname.Add("@DuyetCNEE");
            pname.Add("@HANDLING_INFO");
            pname.Add("@PACKAGE");
            pname.Add("@BATTERRY");
            pname.Add("@REMARK_SLI");
            pname.Add("@MaSoThue");
            pname.Add("@BOOK");
            pname.Add("@HSCODE");
            pname.Add("@REMARK_MAWB");
            
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(SHIPPER);
            pvalue.Add(SHIPPER_Add);
            pvalue.Add(SHIPPER_Tax_No);
            pvalue.Add(CNEE);
            pvalue.Add(CNEE_Add);
            pvalue.Add(CNEE_Tax_No);
            pvalue.Add(NOTIFY);
            pvalue.Add(NOTIFY_Add);
            pvalue.Add(COMMODITY);
            pvalue.Add(MAWB);
            pvalue.Add(DuyetCNEE);
            pvalue.Add(HANDLING_INFO);
            pvalue.Add(PACKAGE);
            pvalue.Add(BATTERRY);
            pvalue.Add(REMARK_SLI);
            pvalue.Add(MaSoThue);
            pvalue.Add(BOOK);
            pvalue.Add(HSCODE);
            pvalue.Add(REMARK_MAWB);
            
        }

        public void HN_GiaoHang_Parameter(string iu, string ID, string SoKien, string INVOICE, string NgayGioGiao, 
            string DiaChiGiaoHang, string NguoiNhanHang, string SoDienThoaiNguoiNhan, string SoBU, string REMARK, string HienThi
, string NguoiTao, string NgayTao, string NguoiSua, string NgaySua)
        {
            pname.Clear(); pvalue.Clear();
            // Fifteen names, then fifteen values in matching order.
            pname.Add("@iu");
            pname.Add("@ID");
            pname.Add("@SoKien");
            pname.Add("@INVOICE");
            pname.Add("@NgayGioGiao");
            pname.Add("@DiaChiGiaoHang");
            pname.Add("@NguoiNhanHang");
            pname.Add("@SoDienThoaiNguoiNhan");
            pname.Add("@SoBU");
            pname.Add("@REMARK");
            pname.Add("@HienThi");
            pname.Add("@NguoiTao");
            pname.Add("@NgayTao");
            pname.Add("@NguoiSua");
            pname.Add("@NgaySua");
            pvalue.Add(iu);
            pvalue.Add(ID);
            pvalue.Add(SoKien);
            pvalue.Add(INVOICE);
            pvalue.Add(NgayGioGiao);
            pvalue.Add(DiaChiGiaoHang);
            pvalue.Add(NguoiNhanHang);
            pvalue.Add(SoDienThoaiNguoiNhan);
            pvalue.Add(SoBU);
            pvalue.Add(REMARK);
            pvalue.Add(HienThi);
            pvalue.Add(NguoiTao);
            pvalue.Add(NgayTao);
            pvalue.Add(NguoiSua);
            pvalue.Add(NgaySua);
        }

        public void PODTimKiem(string iu, string NguoiNhanHang, string NhaCungCap, string DiaChiGiao
, string NgayGiaoHang, string GioGiaoHang
            )
        {
            pname.Clear(); pvalue.Clear();
            // Six names, then six values in matching order.
            pname.Add("@iu");
            pname.Add("@NguoiNhanHang");
            pname.Add("@NhaCungCap");
            pname.Add("@DiaChiGiao");
            pname.Add("@NgayGiaoHang");
            pname.Add("@GioGiaoHang");
            pvalue.Add(iu);
            pvalue.Add(NguoiNhanHang);
            pvalue.Add(NhaCungCap);
            pvalue.Add(DiaChiGiao);
            pvalue.Add(NgayGiaoHang);
            pvalue.Add(GioGiaoHang);
        }
        public void CapNhatGiaoHangParameter(string iu,  string tungay, string denngay)
        {
            pname.Clear(); pvalue.Clear();
            // Three names, then three values: iu, tungay, denngay.
            pname.Add("@iu");
            pname.Add("@tungay");
            pname.Add("@denngay");
            pvalue.Add(iu);
            pvalue.Add(tungay);
            pvalue.Add(denngay);
        }
        public void CheckMAWBParameter(string iu,string SoMaWB , string inLabelCheck, string danTemCheck, string scanPOCheck , string toKhaiCheck , string issueDocCheck,
string NVCapNhatLabel , string NVCapNhatTem , string NVScanPO , string NVToKhai , string NVIssuaDoc 
, string NgayGioInLabel , string NgayGioDanTem , string NgayGioScanPO , string NgayGioToKhai , string NgayGioIssueDoc 
           )
        {
            pname.Clear(); pvalue.Clear();
            // Seventeen names, then seventeen values. The spelling @NVIssuaDoc must match the
            // database parameter.
            pname.Add("@iu");
            pname.Add("@SoMaWB");
            pname.Add("@inLabelCheck");
            pname.Add("@danTemCheck");
            pname.Add("@scanPOCheck");
            pname.Add("@toKhaiCheck");
            pname.Add("@issueDocCheck");
            pname.Add("@NVCapNhatLabel");
            pname.Add("@NVCapNhatTem");
            pname.Add("@NVScanPO");
            pname.Add("@NVToKhai");
            pname.Add("@NVIssuaDoc");
            pname.Add("@NgayGioInLabel");
            pname.Add("@NgayGioDanTem");
            pname.Add("@NgayGioScanPO");
            pname.Add("@NgayGioToKhai");
            pname.Add("@NgayGioIssueDoc");

            pvalue.Add(iu);
            pvalue.Add(SoMaWB);
            pvalue.Add(inLabelCheck);
            pvalue.Add(danTemCheck);
            pvalue.Add(scanPOCheck);
            pvalue.Add(toKhaiCheck);
            pvalue.Add(issueDocCheck);
            pvalue.Add(NVCapNhatLabel);
            pvalue.Add(NVCapNhatTem);
            pvalue.Add(NVScanPO);       
            pvalue.Add(NVToKhai);
            pvalue.Add(NVIssuaDoc);
            pvalue.Add(NgayGioInLabel);
            pvalue.Add(NgayGioDanTem);
            pvalue.Add(NgayGioScanPO);
            pvalue.Add(NgayGioToKhai);
            pvalue.Add(NgayGioIssueDoc);
        }
        public void MAWBParameter(string iu, string MAWB )
        {
            pname.Clear(); pvalue.Clear();
            // Two names, then two values: iu, MAWB.
            pname.Add("@iu");
            pname.Add("@MAWB");
            pvalue.Add(iu);
            pvalue.Add(MAWB);
        }

        public void BookingsParameter(string iu,
        string MAWB, string HAWB, string FLT_No ,
            string FLT_Date ,string FLT_Time ,string DestMAWB,string DestHAWB,string DestTRANSIT,string EST_PCS,string EST_GW,
            string EST_VOL,string DO_DNN,string PO,string ModelNo,string CIPL,string SHIPPER,string CNEE ,string COMMODITY ,
            string ATA_DATETIME,string FWD,string REMARK
            ,string NguoiTao,string NgayTao,string NguoiSua,string NgaySua,string HienThi,string MaTheoDoi, string InTemDRAVARIO)
        {
            pname.Clear(); pvalue.Clear();
            // Twenty-nine names, then twenty-nine values in matching order.
            pname.Add("@iu");
            pname.Add("@MAWB");
            pname.Add("@HAWB");
            pname.Add("@FLT_No");
            pname.Add("@FLT_Date");
            pname.Add("@FLT_Time");
            pname.Add("@DestMAWB");
            pname.Add("@DestHAWB");
            pname.Add("@DestTRANSIT");
            pname.Add("@EST_PCS");
            pname.Add("@EST_GW");
            pname.Add("@EST_VOL");
            pname.Add("@DO_DNN");
            pname.Add("@PO");
            pname.Add("@ModelNo");
            pname.Add("@CIPL");
            pname.Add("@SHIPPER");
            pname.Add("@CNEE");
            pname.Add("@COMMODITY");
            pname.Add("@ATA_DATETIME");
            pname.Add("@FWD");
            pname.Add("@REMARK");
            pname.Add("@NguoiTao");
            pname.Add("@NgayTao");
            pname.Add("@NguoiSua");
            pname.Add("@NgaySua");
            pname.Add("@HienThi");
            pname.Add("@MaTheoDoi");
            pname.Add("@InTemDRAVARIO");
            pvalue.Add(iu);
            pvalue.Add(MAWB);
            pvalue.Add(HAWB);
            pvalue.Add(FLT_No);
            pvalue.Add(FLT_Date);
            pvalue.Add(FLT_Time);
            pvalue.Add(DestMAWB);
            pvalue.Add(DestHAWB);
            pvalue.Add(DestTRANSIT);
            pvalue.Add(EST_PCS);
            pvalue.Add(EST_GW);
            pvalue.Add(EST_VOL);
            pvalue.Add(DO_DNN);
            pvalue.Add(PO);
            pvalue.Add(ModelNo);
            pvalue.Add(CIPL);
            pvalue.Add(SHIPPER);
            pvalue.Add(CNEE);
            pvalue.Add(COMMODITY);
            pvalue.Add(ATA_DATETIME);
            pvalue.Add(FWD);
            pvalue.Add(REMARK);
            pvalue.Add(NguoiTao);
            pvalue.Add(NgayTao);
            pvalue.Add(NguoiSua);
            pvalue.Add(NgaySua);
            pvalue.Add(HienThi);
            pvalue.Add(MaTheoDoi);
            pvalue.Add(InTemDRAVARIO);


        }
        public void HQGSParameter(string iu , string tungay , string denngay
            )
        {
            pname.Clear(); pvalue.Clear();
            // Three names, then three values: iu, tungay, denngay.
            pname.Add("@iu");
            pname.Add("@tungay");
            pname.Add("@denngay");
            pvalue.Add(iu);
            pvalue.Add(tungay);
            pvalue.Add(denngay);
        }
        public void SuatAnParameter(string iu ,string ID ,  string MaNV ,  string CongTy,  string BoPhan,  string SoLuongSuat,  string NgayAn,  string BuaAn ,  string HienThi ,  string GhiChu ,  string NgayTao ,  string NguoiTao, string NgaySua , string NguoiSua, string thang , string nam
            )
        {
            pname.Clear(); pvalue.Clear();
            // Sixteen names, then sixteen values in matching order.
            pname.Add("@iu");

            pname.Add("@ID");
            pname.Add("@MaNV");
            pname.Add("@CongTy");
            pname.Add("@BoPhan");
            pname.Add("@SoLuongSuat");
            pname.Add("@NgayAn");
            pname.Add("@BuaAn");
            pname.Add("@HienThi");
            pname.Add("@GhiChu");
            pname.Add("@NgayTao");
            pname.Add("@NguoiTao");
            pname.Add("@NgaySua");
            pname.Add("@NguoiSua");
            pname.Add("@thang");
            pname.Add("@nam");
            pvalue.Add(iu);

            pvalue.Add(ID);
            pvalue.Add(MaNV);
            pvalue.Add(CongTy);
            pvalue.Add(BoPhan);
            pvalue.Add(SoLuongSuat);
            pvalue.Add(NgayAn);
            pvalue.Add(BuaAn);
            pvalue.Add(HienThi);
            pvalue.Add(GhiChu);
            pvalue.Add(NgayTao);
            pvalue.Add(NguoiTao);
            pvalue.Add(NgaySua);
            pvalue.Add(NguoiSua);
            pvalue.Add(thang);
            pvalue.Add(nam);
        }
        public void TruckPODParameter(string iu, 
          string ID  ,string BienSoXe,string LaiXe,string SoDienThoai,string SoCMND,string TaiTrong, 
          string NguoiTao,string NgayTao,string NguoiSua,string NgaySua
            )
        {
            pname.Clear(); pvalue.Clear();
            // Eleven names, then eleven values in matching order.
            pname.Add("@iu");
            pname.Add("@ID");
            pname.Add("@BienSoXe");
            pname.Add("@LaiXe");
            pname.Add("@SoDienThoai");
            pname.Add("@SoCMND");
            pname.Add("@TaiTrong");
            pname.Add("@NguoiTao");
            pname.Add("@NgayTao");
            pname.Add("@NguoiSua");
            pname.Add("@NgaySua");
            pvalue.Add(iu);
            pvalue.Add(ID);
            pvalue.Add(BienSoXe);
            pvalue.Add(LaiXe);
            pvalue.Add(SoDienThoai);
            pvalue.Add(SoCMND);
            pvalue.Add(TaiTrong);
            pvalue.Add(NguoiTao);
            pvalue.Add(NgayTao);
            pvalue.Add(NguoiSua);
            pvalue.Add(NgaySua);
            
        }
        public void BaoCaoSuatAnParameter(string iu, string thang , string nam
            )
        {
            pname.Clear(); pvalue.Clear();
            // Three names, then three values: iu, thang, nam.
            pname.Add("@iu");
            pname.Add("@thang");
            pname.Add("@nam");
            pvalue.Add(iu);
            pvalue.Add(thang);
            pvalue.Add(nam);
        }
        public void AirlineAWBParameter(string iu, string ID, string DauAWB, string AirlinesName, string IATADesignator, string ICAODesignator, string _CountryTerritory, string HienThi
            )
        {
            pname.Clear(); pvalue.Clear();
            // Eight names, then eight values. The argument _CountryTerritory is sent as
            // @_CountryTerritory.
            pname.Add("@iu");
            pname.Add("@ID");
            pname.Add("@DauAWB");
            pname.Add("@AirlinesName");
            pname.Add("@IATADesignator");
            pname.Add("@ICAODesignator");
            pname.Add("@_CountryTerritory");
            pname.Add("@HienThi");
            pvalue.Add(iu);
            pvalue.Add(ID);
            pvalue.Add(DauAWB);
            pvalue.Add(AirlinesName);
            pvalue.Add(IATADesignator);
            pvalue.Add(ICAODesignator);
            pvalue.Add(_CountryTerritory);
            pvalue.Add(HienThi);
        }
        public void AirLineParameter(string iu, string MAWB
            )
        {
            pname.Clear(); pvalue.Clear();
            // Two names, then two values: iu, MAWB.
            pname.Add("@iu");
            pname.Add("@MAWB");
            pvalue.Add(iu);
            pvalue.Add(MAWB);
        }
        public void MSTParameter(string iu,string id, string MAWB
, string MaSoThue, string ChungNhan
            )
        {
            pname.Clear(); pvalue.Clear();
            // Five names, then five values in matching order.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@MAWB");
            pname.Add("@MaSoThue");
            pname.Add("@ChungNhan");
            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(MAWB);
            pvalue.Add(MaSoThue);
            pvalue.Add(ChungNhan);
        }
        public void CheckOPSParameter(string iu, string id, string MAWB
, string NVCheck
            )
        {
            pname.Clear(); pvalue.Clear();
            // Four names, then four values in matching order.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@MAWB");
            pname.Add("@NVCheck");
            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(MAWB);
            pvalue.Add(NVCheck);
        }
        public void CNEESHIPPERParameter(string iu,
            string id, string FWD, string DESTMAWB,
string DESTHAWB, string DESTCODE, string SHIPPER, string SHIPPER_Add
, string SHIPPER_Tax_No, string CNEE, string CNEE_Add, string CNEE_Tax_No, string NOTIFY, string NOTIFY_Add, string COMMODITY
, string HienThi, string NguoiTao, string NgayTao, string NguoiSua, string NgaySua
            )
        {
            pname.Clear(); pvalue.Clear();
            // Twenty names, then twenty values in matching order.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@FWD");
            pname.Add("@DESTMAWB");
            pname.Add("@DESTHAWB");
            pname.Add("@DESTCODE");
            pname.Add("@SHIPPER");
            pname.Add("@SHIPPER_Add");
            pname.Add("@SHIPPER_Tax_No");
            pname.Add("@CNEE");
            pname.Add("@CNEE_Add");
            pname.Add("@CNEE_Tax_No");
            pname.Add("@NOTIFY");
            pname.Add("@NOTIFY_Add");
            pname.Add("@COMMODITY");
            pname.Add("@HienThi");
            pname.Add("@NguoiTao");
            pname.Add("@NgayTao");
            pname.Add("@NguoiSua");
            pname.Add("@NgaySua");
            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(FWD);
            pvalue.Add(DESTMAWB);
            pvalue.Add(DESTHAWB);
            pvalue.Add(DESTCODE);
            pvalue.Add(SHIPPER);
            pvalue.Add(SHIPPER_Add);
            pvalue.Add(SHIPPER_Tax_No);
            pvalue.Add(CNEE);
            pvalue.Add(CNEE_Add);
            pvalue.Add(CNEE_Tax_No);
            pvalue.Add(NOTIFY);
            pvalue.Add(NOTIFY_Add);
            pvalue.Add(COMMODITY);
            pvalue.Add(HienThi);
            pvalue.Add(NguoiTao);
            pvalue.Add(NgayTao);
            pvalue.Add(NguoiSua);
            pvalue.Add(NgaySua);
        }
        public void DESTParameter(string iu,
            string Id, string PORT, string DESTMAWB,
string DESTHAWB, string FWD, string REMARK, string HienThi, string NguoiTao, string NgayTao, string NguoiSua, string NgaySua
            )
        {
            pname.Clear(); pvalue.Clear();
            // Twelve names, then twelve values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@PORT");
            pname.Add("@DESTMAWB");
            pname.Add("@DESTHAWB");
            pname.Add("@FWD");
            pname.Add("@REMARK");
            pname.Add("@HienThi");
            pname.Add("@NguoiTao");
            pname.Add("@NgayTao");
            pname.Add("@NguoiSua");
            pname.Add("@NgaySua");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(PORT);
            pvalue.Add(DESTMAWB);
            pvalue.Add(DESTHAWB);
            pvalue.Add(FWD);
            pvalue.Add(REMARK);
            pvalue.Add(HienThi);
            pvalue.Add(NguoiTao);
            pvalue.Add(NgayTao);
            pvalue.Add(NguoiSua);
            pvalue.Add(NgaySua);
        }
        public void MODELPIParameter(string iu,
            string Id, string FWD, string MODEL,
string PACKING_INSTRUCTION, string SECTION, string REMARK, string HienThi, string NguoiTao, string NgayTao, string NguoiSua, string NgaySua
            )
        {
            pname.Clear(); pvalue.Clear();
            // Twelve names, then twelve values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@FWD");
            pname.Add("@MODEL");
            pname.Add("@PACKING_INSTRUCTION");
            pname.Add("@SECTION");
            pname.Add("@REMARK");
            pname.Add("@HienThi");
            pname.Add("@NguoiTao");
            pname.Add("@NgayTao");
            pname.Add("@NguoiSua");
            pname.Add("@NgaySua");


            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(FWD);
            pvalue.Add(MODEL);
            pvalue.Add(PACKING_INSTRUCTION);
            pvalue.Add(SECTION);
            pvalue.Add(REMARK);
            pvalue.Add(HienThi);
            pvalue.Add(NguoiTao);
            pvalue.Add(NgayTao);
            pvalue.Add(NguoiSua);
            pvalue.Add(NgaySua);
        }
        public void COMMODITYParameter(string iu,
            string Id, string FWD, string MODEL,
string COMMODITY, string REMARK, string HienThi, string NguoiTao, string NgayTao, string NguoiSua, string NgaySua
            )
        {
            pname.Clear(); pvalue.Clear();
            // Eleven names, then eleven values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@FWD");
            pname.Add("@MODEL");
            pname.Add("@COMMODITY");
            pname.Add("@REMARK");
            pname.Add("@HienThi");
            pname.Add("@NguoiTao");
            pname.Add("@NgayTao");
            pname.Add("@NguoiSua");
            pname.Add("@NgaySua");


            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(FWD);
            pvalue.Add(MODEL);
            pvalue.Add(COMMODITY);
            pvalue.Add(REMARK);
            pvalue.Add(HienThi);
            pvalue.Add(NguoiTao);
            pvalue.Add(NgayTao);
            pvalue.Add(NguoiSua);
            pvalue.Add(NgaySua);
        }
        public void FLIGHTNO_DESParameter(string iu,
            string Id, string FLTNO, string DEST,
string REMARK, string HienThi, string NguoiTao, string NgayTao, string NguoiSua, string NgaySua
            )
        {
            pname.Clear(); pvalue.Clear();
            // Ten names, then ten values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@FLTNO");
            pname.Add("@DEST");
            pname.Add("@REMARK");
            pname.Add("@HienThi");
            pname.Add("@NguoiTao");
            pname.Add("@NgayTao");
            pname.Add("@NguoiSua");
            pname.Add("@NgaySua");


            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(FLTNO);
            pvalue.Add(DEST);
            pvalue.Add(REMARK);
            pvalue.Add(HienThi);
            pvalue.Add(NguoiTao);
            pvalue.Add(NgayTao);
            pvalue.Add(NguoiSua);
            pvalue.Add(NgaySua);
        }
        public void AIRLINE_INFOParameter(string iu,
            string Id, string Airline_Code, string Airline_Name,
string Airline_Add, string Airline_Acc_No, string Airline_IATA_Code, string REMARK, string HienThi, string NguoiTao, string NgayTao, string NguoiSua, string NgaySua
            )
        {
            pname.Clear(); pvalue.Clear();
            // Thirteen names, then thirteen values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@Airline_Code");
            pname.Add("@Airline_Name");
            pname.Add("@Airline_Add");
            pname.Add("@Airline_Acc_No");
            pname.Add("@Airline_IATA_Code");
            pname.Add("@REMARK");
            pname.Add("@HienThi");
            pname.Add("@NguoiTao");
            pname.Add("@NgayTao");
            pname.Add("@NguoiSua");
            pname.Add("@NgaySua");


            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(Airline_Code);
            pvalue.Add(Airline_Name);
            pvalue.Add(Airline_Add);
            pvalue.Add(Airline_Acc_No);
            pvalue.Add(Airline_IATA_Code);
            pvalue.Add(REMARK);
            pvalue.Add(HienThi);
            pvalue.Add(NguoiTao);
            pvalue.Add(NgayTao);
            pvalue.Add(NguoiSua);
            pvalue.Add(NgaySua);
        }
        public void DOCParameter(string iu,
            string id, string FWD, string CODE_3_SO, string CODE_2_CHU,
string ISSUE_MAWB, string FORM_PIN, string FORM_CSD_EU, string FORM_US, string FORM_OTHER_1, string FORM_OTHER_2
, string FORM_OTHER_3, string REMARK, string HienThi, string NguoiTao, string NgayTao, string NguoiSua, string NgaySua
            )
        {
            pname.Clear(); pvalue.Clear();
            // Eighteen names, then eighteen values in matching order.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@FWD");
            pname.Add("@CODE_3_SO");
            pname.Add("@CODE_2_CHU");
            pname.Add("@ISSUE_MAWB");
            pname.Add("@FORM_PIN");
            pname.Add("@FORM_CSD_EU");
            pname.Add("@FORM_US");
            pname.Add("@FORM_OTHER_1");
            pname.Add("@FORM_OTHER_2");
            pname.Add("@FORM_OTHER_3");
            pname.Add("@REMARK");
            pname.Add("@HienThi");
            pname.Add("@NguoiTao");
            pname.Add("@NgayTao");
            pname.Add("@NguoiSua");
            pname.Add("@NgaySua");

            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(FWD);
            pvalue.Add(CODE_3_SO);
            pvalue.Add(CODE_2_CHU);
            pvalue.Add(ISSUE_MAWB);
            pvalue.Add(FORM_PIN);
            pvalue.Add(FORM_CSD_EU);
            pvalue.Add(FORM_US);
            pvalue.Add(FORM_OTHER_1);
            pvalue.Add(FORM_OTHER_2);
            pvalue.Add(FORM_OTHER_3);
            pvalue.Add(REMARK);
            pvalue.Add(HienThi);
            pvalue.Add(NguoiTao);
            pvalue.Add(NgayTao);
            pvalue.Add(NguoiSua);
            pvalue.Add(NgaySua);

        }
        public void MATERIALParameter(string iu,
            string Id, string Material, string HSCode,
string HienThi, string NguoiTao, string NgayTao, string NguoiSua, string NgaySua
            )
        {
            pname.Clear(); pvalue.Clear();
            // Nine names, then nine values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@Material");
            pname.Add("@HSCode");
            pname.Add("@HienThi");
            pname.Add("@NguoiTao");
            pname.Add("@NgayTao");
            pname.Add("@NguoiSua");
            pname.Add("@NgaySua");


            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(Material);
            pvalue.Add(HSCode);
            pvalue.Add(HienThi);
            pvalue.Add(NguoiTao);
            pvalue.Add(NgayTao);
            pvalue.Add(NguoiSua);
            pvalue.Add(NgaySua);
        }
        public void PODParameter(string iu 
, string ID, string SoKien, string INVOICE, string NgayGioGiao, string DiaChiGiaoHang, string NguoiNhanHang
, string SoDienThoaiNguoiNhan, string SoBU, string REMARK, string HienThi, string NguoiTao, string NgayTao, string NguoiSua, string NgaySua
, string SoTMS, string SoPOD
            )
        {
            pname.Clear(); pvalue.Clear();
            // Seventeen names, then seventeen values. @SoTMS and @SoPOD follow the audit fields,
            // and their values are placed the same way.
            pname.Add("@iu");

            pname.Add("@ID");
            pname.Add("@SoKien");
            pname.Add("@INVOICE");
            pname.Add("@NgayGioGiao");
            pname.Add("@DiaChiGiaoHang");
            pname.Add("@NguoiNhanHang");
            pname.Add("@SoDienThoaiNguoiNhan");
            pname.Add("@SoBU");
            pname.Add("@REMARK");

            pname.Add("@HienThi");
            pname.Add("@NguoiTao");
            pname.Add("@NgayTao");
            pname.Add("@NguoiSua");
            pname.Add("@NgaySua");

            pname.Add("@SoTMS");
            pname.Add("@SoPOD");

            pvalue.Add(iu);

            pvalue.Add(ID);
            pvalue.Add(SoKien);
            pvalue.Add(INVOICE);
            pvalue.Add(NgayGioGiao);
            pvalue.Add(DiaChiGiaoHang);
            pvalue.Add(NguoiNhanHang);
            pvalue.Add(SoDienThoaiNguoiNhan);
            pvalue.Add(SoBU);
            pvalue.Add(REMARK);

            pvalue.Add(HienThi);
            pvalue.Add(NguoiTao);
            pvalue.Add(NgayTao);
            pvalue.Add(NguoiSua);
            pvalue.Add(NgaySua);

            pvalue.Add(SoTMS);
            pvalue.Add(SoPOD);
        }
        public void QuanLyPODParameter(string iu 
           , string ID, string SoKien, string INVOICE, string NgayGioGiao, string DiaChiGiaoHang, string NguoiNhanHang
, string SoDienThoaiNguoiNhan, string SoBU, string REMARK, string HienThi, string NguoiTao, string NgayTao, string NguoiSua, string NgaySua
, string SoTMS, string SoPOD
           , string DonDieuPhoi,  string BKS,  string LaiXe,  string SoCMTND,  string SoDienThoaiLaiXe,  string CBM,  string GW,  string NgayGioBKS,
string TaiTrong, string PIC , string SoSeal
            )
        {
            pname.Clear(); pvalue.Clear();
            // This starts with the same 17 names as PODParameter, then adds eleven transport
            // fields, for 28 in all.
            pname.Add("@iu");

            pname.Add("@ID");
            pname.Add("@SoKien");
            pname.Add("@INVOICE");
            pname.Add("@NgayGioGiao");
            pname.Add("@DiaChiGiaoHang");
            pname.Add("@NguoiNhanHang");
            pname.Add("@SoDienThoaiNguoiNhan");
            pname.Add("@SoBU");
            pname.Add("@REMARK");

            pname.Add("@HienThi");
            pname.Add("@NguoiTao");
            pname.Add("@NgayTao");
            pname.Add("@NguoiSua");
            pname.Add("@NgaySua");

            pname.Add("@SoTMS");
            pname.Add("@SoPOD");

            // The transport group begins here at index 17. Its values must follow NgaySua, SoTMS
            // and SoPOD in the same order.
            pname.Add("@DonDieuPhoi");
            pname.Add("@BKS");
            pname.Add("@LaiXe");
            pname.Add("@SoCMTND");
            pname.Add("@SoDienThoaiLaiXe");
            pname.Add("@CBM");
            pname.Add("@GW");
            pname.Add("@NgayGioBKS");
            pname.Add("@TaiTrong");
            pname.Add("@PIC");
            pname.Add("@SoSeal");

            pvalue.Add(iu);

            pvalue.Add(ID);
            pvalue.Add(SoKien);
            pvalue.Add(INVOICE);
            pvalue.Add(NgayGioGiao);
            pvalue.Add(DiaChiGiaoHang);
            pvalue.Add(NguoiNhanHang);
            pvalue.Add(SoDienThoaiNguoiNhan);
            pvalue.Add(SoBU);
            pvalue.Add(REMARK);

            pvalue.Add(HienThi);
            pvalue.Add(NguoiTao);
            pvalue.Add(NgayTao);
            pvalue.Add(NguoiSua);
            pvalue.Add(NgaySua);

            pvalue.Add(SoTMS);
            pvalue.Add(SoPOD);

            pvalue.Add(DonDieuPhoi);
            pvalue.Add(BKS);
            pvalue.Add(LaiXe);
            pvalue.Add(SoCMTND);
            pvalue.Add(SoDienThoaiLaiXe);
            pvalue.Add(CBM);
            pvalue.Add(GW);
            pvalue.Add(NgayGioBKS);
            pvalue.Add(TaiTrong);
            pvalue.Add(PIC);
            pvalue.Add(SoSeal);
        }
        public void APPLE_KeHoach_Parameter(string iu,
            string Id, string HAWB, string CONSIGNEE_NAME, string Type, string DN, string ETD, string ETA, string PLT, string GW, string CTN, string STATUS, string DUE_FOR_CUSTOMS_CLEARANCE, string ACTUAL_CUSTOMS_CLEARANCE, string ESTIMATE_WH_ARRIVAL_TIME, string DEIVERY_TRUCK_PLATE, string DRIVER_NAME, string DRIVER_PHONE, string CARGO_ASSISTANT_NAME, string CARGO_ASSISTANT_PHONE, string HIENTHI, string NGAYTAO, string NGUOITAO, string NGAYSUA, string NGUOISUA)
        {
            pname.Clear(); pvalue.Clear();
            // Twenty-five names, then twenty-five values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@HAWB");
            pname.Add("@CONSIGNEE_NAME");
            pname.Add("@Type");
            pname.Add("@DN");
            pname.Add("@ETD");
            pname.Add("@ETA");
            pname.Add("@PLT");
            pname.Add("@GW");
            pname.Add("@CTN");
            pname.Add("@STATUS");
            pname.Add("@DUE_FOR_CUSTOMS_CLEARANCE");
            pname.Add("@ACTUAL_CUSTOMS_CLEARANCE");
            pname.Add("@ESTIMATE_WH_ARRIVAL_TIME");
            pname.Add("@DEIVERY_TRUCK_PLATE");
            pname.Add("@DRIVER_NAME");
            pname.Add("@DRIVER_PHONE");
            pname.Add("@CARGO_ASSISTANT_NAME");
            pname.Add("@CARGO_ASSISTANT_PHONE");
            pname.Add("@HIENTHI");
            pname.Add("@NGAYTAO");
            pname.Add("@NGUOITAO");
            pname.Add("@NGAYSUA");
            pname.Add("@NGUOISUA");

            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(HAWB);
            pvalue.Add(CONSIGNEE_NAME);
            pvalue.Add(Type);
            pvalue.Add(DN);
            pvalue.Add(ETD);
            pvalue.Add(ETA);
            pvalue.Add(PLT);
            pvalue.Add(GW);
            pvalue.Add(CTN);
            pvalue.Add(STATUS);
            pvalue.Add(DUE_FOR_CUSTOMS_CLEARANCE);
            pvalue.Add(ACTUAL_CUSTOMS_CLEARANCE);
            pvalue.Add(ESTIMATE_WH_ARRIVAL_TIME);
            pvalue.Add(DEIVERY_TRUCK_PLATE);
            pvalue.Add(DRIVER_NAME);
            pvalue.Add(DRIVER_PHONE);
            pvalue.Add(CARGO_ASSISTANT_NAME);
            pvalue.Add(CARGO_ASSISTANT_PHONE);
            pvalue.Add(HIENTHI);
            pvalue.Add(NGAYTAO);
            pvalue.Add(NGUOITAO);
            pvalue.Add(NGAYSUA);
            pvalue.Add(NGUOISUA);
        }
        public void XuatKhoAppleParameter(string iu, string BKSXuat, string NgayGioXuat, string LaiXe, string NVXuat, 
            string TrangThaiCheck, string PLT_ID, string KienSo, string DN,string SSCC,string HAWB,string SoDienThoai,string CMND,string KeyWord)
        {
            pname.Clear(); pvalue.Clear();

            // Fourteen names, then fourteen values in matching order.
            pname.Add("@iu");
            pname.Add("@BKSXuat");
            pname.Add("@NgayGioXuat");
            pname.Add("@LaiXe");
            pname.Add("@NVXuat");
            pname.Add("@TrangThaiCheck");
            pname.Add("@PLT_ID");
            pname.Add("@KienSo");
            pname.Add("@DN");
            pname.Add("@SSCC");
            pname.Add("@HAWB");
            pname.Add("@SoDienThoai");
            pname.Add("@CMND");
            pname.Add("@KeyWord");

            pvalue.Add(iu);
            pvalue.Add(BKSXuat);
            pvalue.Add(NgayGioXuat);
            pvalue.Add(LaiXe);
            pvalue.Add(NVXuat);
            pvalue.Add(TrangThaiCheck);
            pvalue.Add(PLT_ID);
            pvalue.Add(KienSo);
            pvalue.Add(DN);
            pvalue.Add(SSCC);
            pvalue.Add(HAWB);
            pvalue.Add(SoDienThoai);
            pvalue.Add(CMND);
            pvalue.Add(KeyWord);
        }

        public void EmailListParam(string iu, string id, string email_name, string email, string type, string active, string group_, string dgr, string eusu)
        {
            pname.Clear(); pvalue.Clear();
            // This builds the same nine names as EmailListParameter.
            pname.Add("@iu");
            pname.Add("@id");
            pname.Add("@email_name");
            pname.Add("@email");
            pname.Add("@type");
            pname.Add("@active");
            pname.Add("@group_");
            pname.Add("@dgr");
            pname.Add("@eusu");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(id);
            pvalue.Add(email_name);
            pvalue.Add(email);
            pvalue.Add(type);
            pvalue.Add(active);
            pvalue.Add(group_);
            pvalue.Add(dgr);
            pvalue.Add(eusu);
        }
        public void XemAnhHoaDonParameter(string iu, string FWD)
        {
            pname.Clear(); pvalue.Clear();
            // Two names, then two values: iu, FWD.
            pname.Add("@iu");
            pname.Add("@FWD");
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(FWD);
        }

        public void searchFMParameter(string iu, string kho , string keyword)
        {
            pname.Clear(); pvalue.Clear();
            // Three names, then three values: iu, kho, keyword.
            pname.Add("@iu");
            pname.Add("@kho");
            pname.Add("@keyword");

            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(kho);
            pvalue.Add(keyword);
        }
        public void UpdateFWDParameter(string iu,  string HAWB , string FWD)
        {
            pname.Clear(); pvalue.Clear();
            // Three names, then three values: iu, HAWB, FWD.
            pname.Add("@iu");
            
            pname.Add("@HAWB");
            pname.Add("@FWD");
           
            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(HAWB);
            pvalue.Add(FWD);
            
        }
        public void ThongTinKho_POD(string iu,  string Id , string DiaChiGiaoHang ,string NguoiNhan ,string SDT ,string SoBU , string NguoiTaoSua  ,string NgayTaoSua ,string ThoiGianNhanHang )
        {
            pname.Clear(); pvalue.Clear();

            // Nine names, then nine values in matching order.
            pname.Add("@iu");

            pname.Add("@Id");
            pname.Add("@DiaChiGiaoHang");
            pname.Add("@NguoiNhan");
            pname.Add("@SDT");
            pname.Add("@SoBU");
            pname.Add("@NguoiTaoSua");
            pname.Add("@NgayTaoSua");
            pname.Add("@ThoiGianNhanHang");
            

            pvalue.Add(iu);

            pvalue.Add(Id);
            pvalue.Add(DiaChiGiaoHang);
            pvalue.Add(NguoiNhan);
            pvalue.Add(SDT);
            pvalue.Add(SoBU);
            pvalue.Add(NguoiTaoSua);
            pvalue.Add(NgayTaoSua);
            pvalue.Add(ThoiGianNhanHang);
        }
        /// <summary>
        /// Method to tranfer paramaters from Data Record to "pname", "pvalue" lists using in Trien Khai van ban
        /// </summary>
        /// <param name="iu"></param>
        /// <param name="Id"></param>
        /// <param name="KhoHang"></param>
        /// <param name="HangHangKhong"></param>
        /// <param name="ViTri"></param>
        /// <param name="BoPhan"></param>
        /// <param name="NgayTrienKhai"></param>
        /// <param name="NgayHieuLuc"></param>
        /// <param name="NgayHetHieuLuc"></param>
        /// <param name="NoiDung"></param>
        /// <param name="NoiDungChiTiet"></param>
        /// <param name="PhanLoai"></param>
        /// <param name="HienThi"></param>
        /// <param name="NguoiTaoSua"></param>
        /// <param name="NgayTaoSua"></param>
        public void TrienKhaiVanBan(string iu, string Id, string KhoHang, string HangHangKhong, string ViTri, string BoPhan, string NgayTrienKhai, string NgayHieuLuc, string NgayHetHieuLuc, string NoiDung, string NoiDungChiTiet, string PhanLoai, string HienThi, string NguoiTaoSua, string NgayTaoSua)
        {
            pname.Clear(); pvalue.Clear();
            // Fifteen names, then fifteen values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@KhoHang");
            pname.Add("@HangHangKhong");
            pname.Add("@ViTri");
            pname.Add("@BoPhan");
            pname.Add("@NgayTrienKhai");
            pname.Add("@NgayHieuLuc");
            pname.Add("@NgayHetHieuLuc");
            pname.Add("@NoiDung");
            pname.Add("@NoiDungChiTiet");
            pname.Add("@PhanLoai");
            pname.Add("@HienThi");
            pname.Add("@NguoiTaoSua");
            pname.Add("@NgayTaoSua");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(KhoHang);
            pvalue.Add(HangHangKhong);
            pvalue.Add(ViTri);
            pvalue.Add(BoPhan);
            pvalue.Add(NgayTrienKhai);
            pvalue.Add(NgayHieuLuc);
            pvalue.Add(NgayHetHieuLuc);
            pvalue.Add(NoiDung);
            pvalue.Add(NoiDungChiTiet);
            pvalue.Add(PhanLoai);
            pvalue.Add(HienThi);
            pvalue.Add(NguoiTaoSua);
            pvalue.Add(NgayTaoSua);
        }
        public void reDNNParameter(string iu, string HAWB)
        {
            pname.Clear(); pvalue.Clear();
            // Two names, then two values: iu, HAWB.
            pname.Add("@iu");
            pname.Add("@HAWB");

            pvalue.Add(iu);
            pvalue.Add(HAWB);
        }

        public void KiemTonHangNhapParameter(string iu
, string MAWB, string HAWB, string SoKien
            )
        {
            pname.Clear(); pvalue.Clear();
            // Four names, then four values in matching order.
            pname.Add("@iu");
            pname.Add("@MAWB");
            pname.Add("@HAWB");
            pname.Add("@SoKien");
            pvalue.Add(iu);
            pvalue.Add(MAWB);
            pvalue.Add(HAWB);
            pvalue.Add(SoKien);
        }
        public void BookingVsips(string iu,
        string MAWB, string HAWB, string OneHand, string INVDNN, string PartNumber, string NhaMay, string BienSoXe,
            string FLT_No, string FLT_Date, string FLT_Time , string EST_PCS, string EST_GW ,  string DestMAWB, string FWD, string REMARK
    , string PO , string NguoiTao , string NgayKeHoach , string MaTheoDoi, string DestHAWB , int STTHAWB, string InTemDRAVARIO)
        {
            pname.Clear(); pvalue.Clear();
            // Twenty-three names, then twenty-three values in matching order.
            pname.Add("@iu");
            pname.Add("@MAWB");
            pname.Add("@HAWB");
            pname.Add("@OneHand");
            pname.Add("@INVDNN");
            pname.Add("@PartNumber");
            pname.Add("@NhaMay");
            pname.Add("@BienSoXe");
            pname.Add("@FLT_No");
            pname.Add("@FLT_Date");
            pname.Add("@FLT_Time");
            pname.Add("@EST_PCS");
            pname.Add("@EST_GW");
            pname.Add("@DestMAWB");
            pname.Add("@FWD");
            pname.Add("@REMARK");
            pname.Add("@PO");
            pname.Add("@NguoiTao");
            pname.Add("@NgayKeHoach");
            pname.Add("@MaTheoDoi");
            pname.Add("@DestHAWB");
            pname.Add("@STTHAWB");
            pname.Add("@InTemDRAVARIO");
            pvalue.Add(iu);
            pvalue.Add(MAWB);
            pvalue.Add(HAWB);
            pvalue.Add(OneHand);
            pvalue.Add(INVDNN);
            pvalue.Add(PartNumber);
            pvalue.Add(NhaMay);
            pvalue.Add(BienSoXe);
            pvalue.Add(FLT_No);
            pvalue.Add(FLT_Date);
            pvalue.Add(FLT_Time);
            pvalue.Add(EST_PCS);
            pvalue.Add(EST_GW);
            pvalue.Add(DestMAWB);
            pvalue.Add(FWD);
            pvalue.Add(REMARK);
            pvalue.Add(PO);
            pvalue.Add(NguoiTao);
            pvalue.Add(NgayKeHoach);
            pvalue.Add(MaTheoDoi);
            pvalue.Add(DestHAWB);
            // STTHAWB is the one int argument in this class. It is turned into a string with
            // ToString() so it fits the List<string>, and the text follows the current culture's
            // number format.
            pvalue.Add(STTHAWB.ToString());
            pvalue.Add(InTemDRAVARIO);
        }
        public void updateHawbBooking(string iu, string SoMaWB, 
            string SoHAWB, string FLT_No ,  string FLT_Date,  string FLT_Time , string Intem)
        {
            pname.Clear(); pvalue.Clear();
            // Seven names, then seven values in matching order.
            pname.Add("@iu");
            pname.Add("@SoMaWB");
            pname.Add("@SoHAWB");
            pname.Add("@FLT_No");
            pname.Add("@FLT_Date");
            pname.Add("@FLT_Time");
            pname.Add("@Intem");
            pvalue.Add(iu);
            pvalue.Add(SoMaWB);
            pvalue.Add(SoHAWB);
            pvalue.Add(FLT_No);
            pvalue.Add(FLT_Date);
            pvalue.Add(FLT_Time);
            pvalue.Add(Intem);
        }

        public void GiaoNhanDOC(string iu,
            string Mawb, string NVVsipNhanDOC, string VsipNhanDOC, string ThoiGianNhanDocVsip,
            string BKSXeGiaoDOC, string NVVsipGiaoDOCXe, string XeGiaoDOC, string ThoiGianXeGiaoDOC,
            string NVNBANhanDOC, string NBANhanDOC, string ThoiGianNhanDOCNBA,
            string NBAGiaoAirlineDOC, string AirlineNhanDOC, string ThoiGianNhanDOCAirline
            , string UpAnh, string ThongTinTheoXe
            )
        {
            pname.Clear(); pvalue.Clear();

            // Sixteen names, then sixteen values, grouped by the blank lines in the same way in
            // both blocks.
            pname.Add("@iu");

            pname.Add("@Mawb");
            pname.Add("@NVVsipNhanDOC");
            pname.Add("@VsipNhanDOC");
            pname.Add("@ThoiGianNhanDocVsip");

             pname.Add("@BKSXeGiaoDOC");
             pname.Add("@NVVsipGiaoDOCXe");
             pname.Add("@XeGiaoDOC");
             pname.Add("@ThoiGianXeGiaoDOC");

            pname.Add("@NVNBANhanDOC");
            pname.Add("@NBANhanDOC");
            pname.Add("@ThoiGianNhanDOCNBA");

            pname.Add("@NBAGiaoAirlineDOC");
            pname.Add("@AirlineNhanDOC");
            pname.Add("@ThoiGianNhanDOCAirline");

            pname.Add("@UpAnh");
            pname.Add("@ThongTinTheoXe");
            
            pvalue.Add(iu);

            pvalue.Add(Mawb);
            pvalue.Add(NVVsipNhanDOC);
            pvalue.Add(VsipNhanDOC);
            pvalue.Add(ThoiGianNhanDocVsip);

            pvalue.Add(BKSXeGiaoDOC);
            pvalue.Add(NVVsipGiaoDOCXe);
            pvalue.Add(XeGiaoDOC);
            pvalue.Add(ThoiGianXeGiaoDOC);

            pvalue.Add(NVNBANhanDOC);
            pvalue.Add(NBANhanDOC);
            pvalue.Add(ThoiGianNhanDOCNBA);

            pvalue.Add(NBAGiaoAirlineDOC);
            pvalue.Add(AirlineNhanDOC);
            pvalue.Add(ThoiGianNhanDOCAirline);

            pvalue.Add(UpAnh);
            pvalue.Add(ThongTinTheoXe);
        }
        public void IntemDRAVARIO(string iu,  string pltId , string vitri)
        {
            pname.Clear(); pvalue.Clear();

            // Three names, then three values: iu, pltId, vitri.
            pname.Add("@iu");

            pname.Add("@pltId");          
            pname.Add("@vitri");
            

            pvalue.Add(iu);

            pvalue.Add(pltId);            
            pvalue.Add(vitri);
        }
        public void NhapKeHoach_CPN(string iu,
            string Id, string MaTheoDoi, string MAWB, string HAWB, string SoKienTB, string GM, string CM, string ChuyenBayTB, string NgayBayTB, string GioBayTB, string NgayNhanTB, string GioNhanTB, string FWDS, string TinhTrangTB, string GhiChuTB, string Status1, string NgayYeuCauTraHang, string GioYeuCauTraHang, string DVTraHang, string NhaCC, string TenHang, string MaKho, string NVNhapPre, string NgayNhapPre, string DVHQ_NBA, string MaHS, string Invoice, string Pic, string DO, string DiemDi, string NguoiNhanTrenMAWB, string MaTheoDoi_KHKH, string SoTMS, string CBM
            )
        {
            pname.Clear(); pvalue.Clear();
            // Thirty-five names, then thirty-five values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@MaTheoDoi");
            pname.Add("@MAWB");
            pname.Add("@HAWB");
            pname.Add("@SoKienTB");
            pname.Add("@GM");
            pname.Add("@CM");
            pname.Add("@ChuyenBayTB");
            pname.Add("@NgayBayTB");
            pname.Add("@GioBayTB");
            pname.Add("@NgayNhanTB");
            pname.Add("@GioNhanTB");
            pname.Add("@FWDS");
            pname.Add("@TinhTrangTB");
            pname.Add("@GhiChuTB");
            pname.Add("@Status1");
            pname.Add("@NgayYeuCauTraHang");
            pname.Add("@GioYeuCauTraHang");
            pname.Add("@DVTraHang");
            pname.Add("@NhaCC");
            pname.Add("@TenHang");
            pname.Add("@MaKho");
            pname.Add("@NVNhapPre");
            pname.Add("@NgayNhapPre");
            pname.Add("@DVHQ_NBA");
            pname.Add("@MaHS");
            pname.Add("@Invoice");
            pname.Add("@Pic");
            pname.Add("@DO");
            pname.Add("@DiemDi");
            pname.Add("@NguoiNhanTrenMAWB");
            pname.Add("@MaTheoDoi_KHKH");
            pname.Add("@SoTMS");
            pname.Add("@CBM");

            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(MaTheoDoi);
            pvalue.Add(MAWB);
            pvalue.Add(HAWB);
            pvalue.Add(SoKienTB);
            pvalue.Add(GM);
            pvalue.Add(CM);
            pvalue.Add(ChuyenBayTB);
            pvalue.Add(NgayBayTB);
            pvalue.Add(GioBayTB);
            pvalue.Add(NgayNhanTB);
            pvalue.Add(GioNhanTB);
            pvalue.Add(FWDS);
            pvalue.Add(TinhTrangTB);
            pvalue.Add(GhiChuTB);
            pvalue.Add(Status1);
            pvalue.Add(NgayYeuCauTraHang);
            pvalue.Add(GioYeuCauTraHang);
            pvalue.Add(DVTraHang);
            pvalue.Add(NhaCC);
            pvalue.Add(TenHang);
            pvalue.Add(MaKho);
            pvalue.Add(NVNhapPre);
            pvalue.Add(NgayNhapPre);
            pvalue.Add(DVHQ_NBA);
            pvalue.Add(MaHS);
            pvalue.Add(Invoice);
            pvalue.Add(Pic);
            pvalue.Add(DO);
            pvalue.Add(DiemDi);
            pvalue.Add(NguoiNhanTrenMAWB);
            pvalue.Add(MaTheoDoi_KHKH);
            pvalue.Add(SoTMS);
            pvalue.Add(CBM);
        }

        public void QuanLyInTemParameter(string iu, string Id
            , string BarcodeMawb
, string MawbNumber
, string DesMawb
, string MawbQt
, string SSCC
, string HawbNumber
, string DesHawb
, string HawbCount
, string HawbQt
, string NguoiTaoSua
, string NgayTaoSua
            )
        {
            pname.Clear(); pvalue.Clear();
            // Thirteen names, then thirteen values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@BarcodeMawb");
            pname.Add("@MawbNumber");
            pname.Add("@DesMawb");
            pname.Add("@MawbQt");
            pname.Add("@SSCC");
            pname.Add("@HawbNumber");
            pname.Add("@DesHawb");
            pname.Add("@HawbCount");
            pname.Add("@HawbQt");
            pname.Add("@NguoiTaoSua");
            pname.Add("@NgayTaoSua");
            
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(BarcodeMawb);
            pvalue.Add(MawbNumber);
            pvalue.Add(DesMawb);
            pvalue.Add(MawbQt);
            pvalue.Add(SSCC);
            pvalue.Add(HawbNumber);
            pvalue.Add(DesHawb);
            pvalue.Add(HawbCount);
            pvalue.Add(HawbQt);
            pvalue.Add(NguoiTaoSua);
            pvalue.Add(NgayTaoSua);

        } 
        public void ChiHoNCCPrameter(string iu, string Id, string NCC, string TenCty, string SoTK, string NganHang,
            string NguoiHuongThu, string KiHieuHoaDon1, string KiHieuHoaDon2, string NguoiTaoSua, string NgayTaoSua)
        {
            pname.Clear(); pvalue.Clear();
            // Eleven names, then eleven values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@NCC");
            pname.Add("@TenCty");
            pname.Add("@SoTK");
            pname.Add("@NganHang");
            pname.Add("@NguoiHuongThu");
            pname.Add("@KiHieuHoaDon1");
            pname.Add("@KiHieuHoaDon2");
            pname.Add("@NguoiTaoSua");
            pname.Add("@NgayTaoSua");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(NCC);
            pvalue.Add(TenCty);
            pvalue.Add(SoTK);
            pvalue.Add(NganHang);
            pvalue.Add(NguoiHuongThu);
            pvalue.Add(KiHieuHoaDon1);
            pvalue.Add(KiHieuHoaDon2);
            pvalue.Add(NguoiTaoSua);
            pvalue.Add(NgayTaoSua);
        }
        public void ChiHoParameter(string iu, string Id, string NCU, string LoaiHinh, 
            string NgayCk, string KhachHang, string AWBBILL, string KiHieuHD, string SoHD, 
            string NgayHD, string TenNguoiBan, string PhiChungTuNhap, string SoTruocThue,
            string ThanhTien, string HoaDonKhach, string Check_ChiHo, string GhiChu,
            string TrangThaiDNTT, string IDNhap, string NguoiTaoSua, string NgayTaoSua, string TrangThaiDoiChieuKhach, string DuyetThanhToan, string SoDeNghiThanhToan, string FileDinhKem, string ThanhToanNCC)
        {
            pname.Clear(); pvalue.Clear();
            // Twenty-six names, then twenty-six values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@NCU");
            pname.Add("@LoaiHinh");
            pname.Add("@NgayCk");
            pname.Add("@KhachHang");
            pname.Add("@AWBBILL");
            pname.Add("@KiHieuHD");
            pname.Add("@SoHD");
            pname.Add("@NgayHD");
            pname.Add("@TenNguoiBan");
            pname.Add("@PhiChungTuNhap");
            pname.Add("@SoTruocThue");
            pname.Add("@ThanhTien");
            pname.Add("@HoaDonKhach");
            pname.Add("@Check_ChiHo");
            pname.Add("@GhiChu");
            pname.Add("@TrangThaiDNTT");
            pname.Add("@IDNhap");
            pname.Add("@NguoiTaoSua");
            pname.Add("@NgayTaoSua");
            pname.Add("@TrangThaiDoiChieuKhach");
            pname.Add("@DuyetThanhToan");
            pname.Add("@SoDeNghiThanhToan");
            pname.Add("@FileDinhKem");
            pname.Add("@ThanhToanNCC");

            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(NCU);
            pvalue.Add(LoaiHinh);
            pvalue.Add(NgayCk);
            pvalue.Add(KhachHang);
            pvalue.Add(AWBBILL);
            pvalue.Add(KiHieuHD);
            pvalue.Add(SoHD);
            pvalue.Add(NgayHD);
            pvalue.Add(TenNguoiBan);
            pvalue.Add(PhiChungTuNhap);
            pvalue.Add(SoTruocThue);
            pvalue.Add(ThanhTien);
            pvalue.Add(HoaDonKhach);
            pvalue.Add(Check_ChiHo);
            pvalue.Add(GhiChu);
            pvalue.Add(TrangThaiDNTT);
            pvalue.Add(IDNhap);
            pvalue.Add(NguoiTaoSua);
            pvalue.Add(NgayTaoSua);
            pvalue.Add(TrangThaiDoiChieuKhach);
            pvalue.Add(DuyetThanhToan);
            pvalue.Add(SoDeNghiThanhToan);
            pvalue.Add(FileDinhKem);
            pvalue.Add(ThanhToanNCC);
        }
        public void ChiHoKhachHangParameter(string iu, string Id, string KhachHang,
            string HienThi, string NguoiTao, string NgayTaoSua, string NguoiSuaSua)
        {
            pname.Clear(); pvalue.Clear();
            // Seven names, then seven values. The name @NguoiSuaSua is used as written.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@KhachHang");
            pname.Add("@HienThi");
            pname.Add("@NguoiTao");
            pname.Add("@NgayTaoSua");
            pname.Add("@NguoiSuaSua");
            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(KhachHang);
            pvalue.Add(HienThi);
            pvalue.Add(NguoiTao);
            pvalue.Add(NgayTaoSua);
            pvalue.Add(NguoiSuaSua);
        }

        public void DichVuChargeweghtParameter(string iu,string CargoTerminal,  string FWD , string TuNgay , string DenNgay, string DuyetSLI)
        {
            pname.Clear(); pvalue.Clear();
            // Six names, then six values in matching order.
            pname.Add("@iu");
            pname.Add("@CargoTerminal");
            pname.Add("@FWD");
            pname.Add("@TuNgay");
            pname.Add("@DenNgay");
            pname.Add("@DuyetSLI");

            //add the variables of the page  to pvalue
            pvalue.Add(iu);
            pvalue.Add(CargoTerminal);
            pvalue.Add(FWD);
            pvalue.Add(TuNgay);
            pvalue.Add(DenNgay);
            pvalue.Add(DuyetSLI);
            
        }

        public void ChuyenPhatNhanhParameter(string iu,
            string Id, string HAWB, string PCS, string GW, string CBM, string SoTMS, string SoInvoice, string NCC, string NgayGioYeuCauTraHang, string PIC, string KhoCPN, string CDNo, string BU, string KhoGiaoHang, string FWD, string BKSXe, string TenLaiXe, string SDT, string CCCD, string TaiTrong, string SoSeal, string NgayGioThucTe, string GhiChu, string HienThi, string NguoiTaoSua, string NgayTaoSua,
            string NgayGioThongBao, string MaTheoDoi, string DonViVanTai, string SoNiemPhong, string DonDieuPhoi
            , string Pallet,string Carton, string DiaChiGiaoHang, string NguoiNhanHang, string SDTNguoiNhanHang, string NgayGioGiaoHangXong)
        {
            pname.Clear(); pvalue.Clear();

            // Thirty-eight names, then thirty-eight values in matching order.
            pname.Add("@iu");
            pname.Add("@Id");
            pname.Add("@HAWB");
            pname.Add("@PCS");
            pname.Add("@GW");
            pname.Add("@CBM");
            pname.Add("@SoTMS");
            pname.Add("@SoInvoice");
            pname.Add("@NCC");
            pname.Add("@NgayGioYeuCauTraHang");
            pname.Add("@PIC");
            pname.Add("@KhoCPN");
            pname.Add("@CDNo");
            pname.Add("@BU");
            pname.Add("@KhoGiaoHang");
            pname.Add("@FWD");
            pname.Add("@BKSXe");
            pname.Add("@TenLaiXe");
            pname.Add("@SDT");
            pname.Add("@CCCD");
            pname.Add("@TaiTrong");
            pname.Add("@SoSeal");
            pname.Add("@NgayGioThucTe");
            pname.Add("@GhiChu");
            pname.Add("@HienThi");
            pname.Add("@NguoiTaoSua");
            pname.Add("@NgayTaoSua");
            pname.Add("@NgayGioThongBao");
            pname.Add("@MaTheoDoi");
            pname.Add("@DonViVanTai");
            pname.Add("@SoNiemPhong");
            pname.Add("@DonDieuPhoi");
            pname.Add("@Pallet");
            pname.Add("@Carton");
            pname.Add("@DiaChiGiaoHang");
            pname.Add("@NguoiNhanHang");
            pname.Add("@SDTNguoiNhanHang");
            pname.Add("@NgayGioGiaoHangXong");


            pvalue.Add(iu);
            pvalue.Add(Id);
            pvalue.Add(HAWB);
            pvalue.Add(PCS);
            pvalue.Add(GW);
            pvalue.Add(CBM);
            pvalue.Add(SoTMS);
            pvalue.Add(SoInvoice);
            pvalue.Add(NCC);
            pvalue.Add(NgayGioYeuCauTraHang);
            pvalue.Add(PIC);
            pvalue.Add(KhoCPN);
            pvalue.Add(CDNo);
            pvalue.Add(BU);
            pvalue.Add(KhoGiaoHang);
            pvalue.Add(FWD);
            pvalue.Add(BKSXe);
            pvalue.Add(TenLaiXe);
            pvalue.Add(SDT);
            pvalue.Add(CCCD);
            pvalue.Add(TaiTrong);
            pvalue.Add(SoSeal);
            pvalue.Add(NgayGioThucTe);
            pvalue.Add(GhiChu);
            pvalue.Add(HienThi);
            pvalue.Add(NguoiTaoSua);
            pvalue.Add(NgayTaoSua);
            pvalue.Add(NgayGioThongBao);
            pvalue.Add(MaTheoDoi);
            pvalue.Add(DonViVanTai);
            pvalue.Add(SoNiemPhong);
            pvalue.Add(DonDieuPhoi);
            pvalue.Add(Pallet);
            pvalue.Add(Carton);
            pvalue.Add(DiaChiGiaoHang);
            pvalue.Add(NguoiNhanHang);
            pvalue.Add(SDTNguoiNhanHang);
            pvalue.Add(NgayGioGiaoHangXong);
        }

        public void HangNhapBatThuong(string iu,
            string Mawb, string Hawb, string SoKien, string MSCA, string Crushed, string Wet, string FDCA, string Torn, string Broken, string OVCD, string Others, string Withoutlabel, string GhiChu, string NgayTaoSua, string NguoiTaoSua, string TrangThai)
        {
            pname.Clear(); pvalue.Clear();
            // Seventeen names, then seventeen values in matching order.
            pname.Add("@iu");
            pname.Add("@Mawb");
            pname.Add("@Hawb");
            pname.Add("@SoKien");
            pname.Add("@MSCA");
            pname.Add("@Crushed");
            pname.Add("@Wet");
            pname.Add("@FDCA");
            pname.Add("@Torn");
            pname.Add("@Broken");
            pname.Add("@OVCD");
            pname.Add("@Others");
            pname.Add("@Withoutlabel");
            pname.Add("@GhiChu");
            pname.Add("@NgayTaoSua");
            pname.Add("@NguoiTaoSua");
            pname.Add("@TrangThai");

            pvalue.Add(iu);
            pvalue.Add(Mawb);
            pvalue.Add(Hawb);
            pvalue.Add(SoKien);
            pvalue.Add(MSCA);
            pvalue.Add(Crushed);
            pvalue.Add(Wet);
            pvalue.Add(FDCA);
            pvalue.Add(Torn);
            pvalue.Add(Broken);
            pvalue.Add(OVCD);
            pvalue.Add(Others);
            pvalue.Add(Withoutlabel);
            pvalue.Add(GhiChu);
            pvalue.Add(NgayTaoSua);
            pvalue.Add(NguoiTaoSua);
            pvalue.Add(TrangThai);
        }
    }
}
