/*
 * Declares the plain data shapes nested inside the OPS web page: classes holding shipment, label,
 * master-data and status-list records. They are declared here with public auto-properties only, so
 * nothing in them validates, converts or links values. Almost every property is a string, so
 * weights, counts, dimensions and date-times travel as text. The one typed exception is the
 * nullable FLTDATETIME of INMAWB. Several classes only bundle lists or single instances of the
 * others (listOPSs, listOPSViewByMAWB, listCNEESHIPPER, listISSMAWB), so one object can carry a
 * whole result set. Only listCNEESHIPPER initializes its list; every other list or object property
 * is null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;

namespace IXROLIX
{
    public partial class OPS : Page
    {

        #region OPS RE Views

        public partial class OPSReViews
        {
            /// <summary>
            /// Most of these property names also appear, spelled the same way, in the four
            /// OPSReViews status classes below, so name-based copying between them lines up. DEST,
            /// REMARK_MIX and NgayGioCheckLabel have no same-named counterpart there, so such
            /// copying leaves them unset.
            /// </summary>
            public string NOTIFY_AddPhu { get; set; }
            public string HANDLING_INFO { get; set; }
            public string PACKAGE { get; set; }
            public string BATTERRY { get; set; }
            public string REMARK_SLI { get; set; }
            public string PACKING_INSTRUCTION { get; set; }
            public string ISSUE_MAWB { get; set; }
            public string FORM_PIN { get; set; }
            public string FORM_US { get; set; }
            public string FORM_CSD_EU { get; set; }
            public string FORM_OTHER { get; set; }
            public string PaletNo { get; set; }
            /// <summary>
            /// Kept as text rather than DateTime, so no format is enforced when it is set. Any code
            /// that needs to compare or sort these values as dates must parse them first.
            /// </summary>
            public string PLANDATETIME { get; set; }
            public string MaSoThue { get; set; }
            public string BOOK { get; set; }
            public string HSCODE { get; set; }
            public string REMARK_MIX { get; set; }
            public string DEST { get; set; }
            public string NgayGioCheckLabel { get; set; }
        }






        /// <summary>
        /// Every member is a string, including the counts TongKienMAWB and KienHAWB. Ordering them
        /// as text gives text order rather than numeric order: an ordinal comparison puts "10"
        /// before "9". They need converting before any arithmetic or numeric check.
        /// </summary>
        public class Inlabel
        {
            public string HANGBAY { get; set; }
            public string MAWB { get; set; }
            public string FLTNO { get; set; }
            public string DEST_MAWB { get; set; }
            public string FWD { get; set; }
            public string HAWB { get; set; }
            public string DEST_HAWB { get; set; }
            public string SR { get; set; }
            public string KienHAWB { get; set; }
            public string REMARK_MAWB { get; set; }
            public string REMARK_DO { get; set; }
            public string TongKienMAWB { get; set; }
            public string PLT { get; set; }

        }

        /// <summary>
        /// DEST, DEST_MAWB and DEST_HAWB are three independent strings here, and nothing in the
        /// type keeps them consistent with one another.
        /// </summary>
        public class InMNF
        {
            public string MAWB { get; set; }
            public string HAWB { get; set; }
            public string DO { get; set; }
            public string MODEL { get; set; }
            /// <summary>
            /// GW, QTY, CTN and PLT are strings, so a total over several records needs each value
            /// parsed. A value that is not numeric text makes that parse fail rather than count as
            /// zero.
            /// </summary>
            public string GW { get; set; }
            public string DIM { get; set; }
            public string PLT { get; set; }
            public string CTN { get; set; }
            public string PO { get; set; }
            public string SR { get; set; }
            public string REMARK_MAWB { get; set; }
            public string FWD { get; set; }
            public string SOP { get; set; }
            public string SITE { get; set; }
            /// <summary>
            /// A string here but DateTime? in INMAWB, so moving a value between the two types needs
            /// an explicit format one way and a parse the other way.
            /// </summary>
            public string FLTDATETIME { get; set; }
            public string QTY { get; set; }
            public string DEST_MAWB { get; set; }
            public string DEST_HAWB { get; set; }
            public string FLTNO { get; set; }
            public string Warehouse { get; set; }
            public string REMARK_MIX { get; set; }
            public string ICT { get; set; }
            public string COMMODYTI { get; set; }
            public string BATTERRY { get; set; }
            public string DEST { get; set; }




        }

        /// <summary>
        /// Holds the same leading members as CNEESHIPPER, from Id through COMMODITY, but not its
        /// HienThi, NguoiTao, NgayTao, NguoiSua and NgaySua fields. The two are unrelated types, so
        /// one converts to the other only by member-by-member copying.
        /// </summary>
        public class CNEEShow
        {
            public string Id { get; set; }
            public string FWD { get; set; }
            public string DESTMAWB { get; set; }
            public string DESTHAWB { get; set; }
            /// <summary>
            /// Together with DESTMAWB and DESTHAWB this uses no underscore, while the status and
            /// label classes use DEST_MAWB and DEST_HAWB. Mapping by exact property name therefore
            /// does not pair them.
            /// </summary>
            public string DESTCODE { get; set; }
            public string SHIPPER { get; set; }
            public string SHIPPER_Add { get; set; }
            public string SHIPPER_Tax_No { get; set; }
            public string CNEE { get; set; }
            public string CNEE_Add { get; set; }
            public string CNEE_Tax_No { get; set; }
            public string NOTIFY { get; set; }
            public string NOTIFY_Add { get; set; }
            public string COMMODITY { get; set; }
        }


        /// <summary>
        /// Combines party fields also found in CNEESHIPPER with flight and handling fields also
        /// found in the status classes. Because FLTDATETIME is a string here, no date checking
        /// happens when it is filled.
        /// </summary>
        public class inPhieuCanClass
        {
            public string SHIPPER { get; set; }
            public string SHIPPER_Add { get; set; }
            public string CNEE { get; set; }
            public string CNEE_Add { get; set; }
            public string MAWB { get; set; }
            public string FLTNO { get; set; }
            public string FLTDATETIME { get; set; }
            public string PLT { get; set; }
            public string DEST_MAWB { get; set; }
            public string DEST_HAWB { get; set; }
            public string COMMODITY { get; set; }
            /// <summary>
            /// The four status classes below also carry a FullName2 property, so it can be copied
            /// across by name.
            /// </summary>
            public string FullName2 { get; set; }
            public string DEST { get; set; }
            public string HANDLING_INFO { get; set; }
            public string PACKAGE { get; set; }
            public string BATTERRY { get; set; }
            public string REMARK_SLI { get; set; }
            public string ChungNhan { get; set; }
            /// <summary>
            /// Named MST here while the status classes and OPSReViews use MaSoThue. Name-based
            /// mapping does not connect the two.
            /// </summary>
            public string MST { get; set; }
            public string Warehouse { get; set; }
            public string BOOK { get; set; }
            public string HSCODE { get; set; }
        }


        /// <summary>
        /// Shares Id, FWD, MODEL, COMMODITY, REMARK, HienThi, NguoiTao and NguoiSua with
        /// LISTCOMMODITY, but only this type has NgayTao and NgaySua. Copying from LISTCOMMODITY
        /// into this type leaves those two null.
        /// </summary>
        public class COMMOMDITY
        {
            public string Id { get; set; }
            public string FWD { get; set; }
            public string MODEL { get; set; }
            public string COMMODITY { get; set; }
            public string REMARK { get; set; }
            public string HienThi { get; set; }
            public string NguoiTao { get; set; }
            public string NgayTao { get; set; }
            public string NguoiSua { get; set; }
            public string NgaySua { get; set; }
        }



        /// <summary>
        /// Holds exactly the first members of MODELPI apart from its leading iu. MODELPI adds iu,
        /// HienThi and the NguoiTao, NgayTao, NguoiSua and NgaySua fields, and the two types share
        /// no base class.
        /// </summary>
        public class PIN
        {
            public string Id { get; set; }
            public string FWD { get; set; }
            public string MODEL { get; set; }
            public string PACKING_INSTRUCTION { get; set; }
            public string SECTION { get; set; }
            public string REMARK { get; set; }
        }



        /// <summary>
        /// This class and OPSReViewsPREACCEPT, OPSReViewsACCEPTED and OPSReViewsCOMPLETED declare
        /// the same property names and types in the same order, with no shared base class or
        /// interface. A field added to one must be added to all four to keep them aligned. Code
        /// cannot handle them through one type without copying values between instances.
        /// </summary>
        public class OPSReViewsBOOKING
        {
            public string Id { get; set; }
            public string MAWB { get; set; }
            public string FLTNO { get; set; }
            /// <summary>
            /// Text, not DateTime. Sorting a list of these records by this member orders the rows
            /// as strings, not as moments in time.
            /// </summary>
            public string FLTDatetime { get; set; }

            public string DEST_MAWB { get; set; }
            public string FWD { get; set; }
            public string HAWB { get; set; }
            public string DEST_HAWB { get; set; }
            public string DO { get; set; }
            public string PO { get; set; }
            public string SR { get; set; }
            public string PLT { get; set; }
            public string CTN { get; set; }
            public string QTY { get; set; }
            public string GW { get; set; }
            public string DIM { get; set; }
            public string MODEL { get; set; }
            public string REMARK_MAWB { get; set; }
            public string REMARK_DO { get; set; }
            /// <summary>
            /// SLIDateTime and SLIDatetime further down differ only in letter case. C# treats them
            /// as two separate properties, so assigning one leaves the other null. TRUCKDatetime
            /// and TruckDatetime behave the same way.
            /// </summary>
            public string SLIDateTime { get; set; }
            public string SLI { get; set; }
            public string LABEL { get; set; }
            public string DOC { get; set; }
            /// <summary>
            /// Independent of the Truck property further down; setting one does not affect the
            /// other.
            /// </summary>
            public string TRUCK_ID { get; set; }
            public string TRUCKDatetime { get; set; }
            public string SITE { get; set; }
            public string SOP { get; set; }
            public string ICT { get; set; }
            public string PICKUP_DATETIME { get; set; }
            public string HienThi { get; set; }
            public string NguoiTao { get; set; }
            public string NgayTao { get; set; }
            public string NguoiSua { get; set; }
            public string NgaySua { get; set; }
            public string FullName2 { get; set; }
            public string CNEE { get; set; }
            public string CNEE_Add { get; set; }
            public string SHIPPER { get; set; }
            public string SHIPPER_Add { get; set; }
            /// <summary>
            /// CNEE, CNEE_Add, SHIPPER, SHIPPER_Add, NOTIFY, NOTIFY_Add and COMMODITY each have a
            /// parallel property ending in Phu. Each pair is two unrelated strings, and nothing
            /// here copies one into the other or falls back between them.
            /// </summary>
            public string CNEEPhu { get; set; }
            public string CNEE_AddPhu { get; set; }
            public string SHIPPERPhu { get; set; }
            public string SHIPPER_AddPhu { get; set; }
            public string NOTIFY { get; set; }
            public string COMMODITY { get; set; }
            public string NOTIFY_Add { get; set; }
            public string Warehouse { get; set; }
            public string COMMODITYPhu { get; set; }
            public string NOTIFYPhu { get; set; }
            public string NOTIFY_AddPhu { get; set; }
            public string HANDLING_INFO { get; set; }
            public string PACKAGE { get; set; }
            public string BATTERRY { get; set; }
            public string REMARK_SLI { get; set; }
            /// <summary>
            /// Holds the same kind of value as MODELPI.PACKING_INSTRUCTION and
            /// PIN.PACKING_INSTRUCTION, under the same name, so name-based copying from those
            /// records fills it directly.
            /// </summary>
            public string PACKING_INSTRUCTION { get; set; }
            public string ISSUE_MAWB { get; set; }
            public string FORM_PIN { get; set; }
            public string FORM_US { get; set; }
            public string FORM_CSD_EU { get; set; }
            /// <summary>
            /// A single FORM_OTHER here, while listDOC carries FORM_OTHER_1, FORM_OTHER_2 and
            /// FORM_OTHER_3. Filling this from a listDOC record requires choosing or combining
            /// those three explicitly.
            /// </summary>
            public string FORM_OTHER { get; set; }
            public string PaletNo { get; set; }
            public string cutot { get; set; }
            public string cute { get; set; }
            public string Truck { get; set; }
            public string TruckDatetime { get; set; }
            public string SLIDatetime { get; set; }
            public string MaSoThue { get; set; }
            public string BOOK { get; set; }
            public string HSCODE { get; set; }
            public string PLANDATETIME { get; set; }


        }


        /// <summary>
        /// Same member list as OPSReViewsBOOKING, including the case-only pairs such as SLIDateTime
        /// and SLIDatetime, which remain two separate properties.
        /// </summary>
        public class OPSReViewsPREACCEPT
        {
            public string Id { get; set; }
            public string MAWB { get; set; }
            public string FLTNO { get; set; }
            public string FLTDatetime { get; set; }

            public string DEST_MAWB { get; set; }
            public string FWD { get; set; }
            public string HAWB { get; set; }
            public string DEST_HAWB { get; set; }
            public string DO { get; set; }
            public string PO { get; set; }
            public string SR { get; set; }
            public string PLT { get; set; }
            public string CTN { get; set; }
            public string QTY { get; set; }
            public string GW { get; set; }
            public string DIM { get; set; }
            public string MODEL { get; set; }
            public string REMARK_MAWB { get; set; }
            public string REMARK_DO { get; set; }
            /// <summary>
            /// Distinct from SLIDatetime further down in this class. A value written to one is not
            /// visible through the other.
            /// </summary>
            public string SLIDateTime { get; set; }
            public string SLI { get; set; }
            public string LABEL { get; set; }
            public string DOC { get; set; }
            public string TRUCK_ID { get; set; }
            public string TRUCKDatetime { get; set; }
            public string SITE { get; set; }
            public string SOP { get; set; }
            public string ICT { get; set; }
            public string PICKUP_DATETIME { get; set; }
            public string HienThi { get; set; }
            public string NguoiTao { get; set; }
            public string NgayTao { get; set; }
            public string NguoiSua { get; set; }
            public string NgaySua { get; set; }
            public string FullName2 { get; set; }
            public string CNEE { get; set; }
            public string CNEE_Add { get; set; }
            public string SHIPPER { get; set; }
            public string SHIPPER_Add { get; set; }
            public string CNEEPhu { get; set; }
            public string CNEE_AddPhu { get; set; }
            public string SHIPPERPhu { get; set; }
            public string SHIPPER_AddPhu { get; set; }
            public string NOTIFY { get; set; }
            public string COMMODITY { get; set; }
            public string NOTIFY_Add { get; set; }
            public string Warehouse { get; set; }
            public string COMMODITYPhu { get; set; }
            public string NOTIFYPhu { get; set; }
            public string NOTIFY_AddPhu { get; set; }
            public string HANDLING_INFO { get; set; }
            public string PACKAGE { get; set; }
            public string BATTERRY { get; set; }
            public string REMARK_SLI { get; set; }
            public string PACKING_INSTRUCTION { get; set; }
            public string ISSUE_MAWB { get; set; }
            public string FORM_PIN { get; set; }
            public string FORM_US { get; set; }
            public string FORM_CSD_EU { get; set; }
            public string FORM_OTHER { get; set; }
            public string PaletNo { get; set; }
            public string cutot { get; set; }
            public string cute { get; set; }
            public string Truck { get; set; }
            public string TruckDatetime { get; set; }
            public string SLIDatetime { get; set; }
            public string MaSoThue { get; set; }
            public string BOOK { get; set; }
            public string HSCODE { get; set; }
            public string PLANDATETIME { get; set; }
        }



        /// <summary>
        /// Same member list as the other status classes. Being a separate type, an instance cannot
        /// be placed in a list of OPSReViewsPREACCEPT or OPSReViewsBOOKING without building a new
        /// object.
        /// </summary>
        public class OPSReViewsACCEPTED
        {
            public string Id { get; set; }
            public string MAWB { get; set; }
            public string FLTNO { get; set; }
            public string FLTDatetime { get; set; }

            public string DEST_MAWB { get; set; }
            public string FWD { get; set; }
            public string HAWB { get; set; }
            public string DEST_HAWB { get; set; }
            public string DO { get; set; }
            public string PO { get; set; }
            public string SR { get; set; }
            public string PLT { get; set; }
            public string CTN { get; set; }
            public string QTY { get; set; }
            public string GW { get; set; }
            public string DIM { get; set; }
            public string MODEL { get; set; }
            public string REMARK_MAWB { get; set; }
            public string REMARK_DO { get; set; }
            /// <summary>
            /// Distinct from SLIDatetime below, which differs only in letter case.
            /// </summary>
            public string SLIDateTime { get; set; }
            public string SLI { get; set; }
            public string LABEL { get; set; }
            public string DOC { get; set; }
            public string TRUCK_ID { get; set; }
            public string TRUCKDatetime { get; set; }
            public string SITE { get; set; }
            public string SOP { get; set; }
            public string ICT { get; set; }
            public string PICKUP_DATETIME { get; set; }
            public string HienThi { get; set; }
            public string NguoiTao { get; set; }
            public string NgayTao { get; set; }
            public string NguoiSua { get; set; }
            public string NgaySua { get; set; }
            public string FullName2 { get; set; }
            public string CNEE { get; set; }
            public string CNEE_Add { get; set; }
            public string SHIPPER { get; set; }
            public string SHIPPER_Add { get; set; }
            public string CNEEPhu { get; set; }
            public string CNEE_AddPhu { get; set; }
            public string SHIPPERPhu { get; set; }
            public string SHIPPER_AddPhu { get; set; }
            public string NOTIFY { get; set; }
            public string COMMODITY { get; set; }
            public string NOTIFY_Add { get; set; }
            public string Warehouse { get; set; }
            public string COMMODITYPhu { get; set; }
            public string NOTIFYPhu { get; set; }
            public string NOTIFY_AddPhu { get; set; }
            public string HANDLING_INFO { get; set; }
            public string PACKAGE { get; set; }
            public string BATTERRY { get; set; }
            public string REMARK_SLI { get; set; }
            public string PACKING_INSTRUCTION { get; set; }
            public string ISSUE_MAWB { get; set; }
            public string FORM_PIN { get; set; }
            public string FORM_US { get; set; }
            public string FORM_CSD_EU { get; set; }
            public string FORM_OTHER { get; set; }
            public string PaletNo { get; set; }
            public string cutot { get; set; }
            public string cute { get; set; }
            public string Truck { get; set; }
            public string TruckDatetime { get; set; }
            public string SLIDatetime { get; set; }
            public string MaSoThue { get; set; }
            public string BOOK { get; set; }
            public string HSCODE { get; set; }
            public string PLANDATETIME { get; set; }
        }


        /// <summary>
        /// Same member list as the other three status classes; listOPSs keeps instances of this
        /// type in their own list.
        /// </summary>
        public class OPSReViewsCOMPLETED
        {
            public string Id { get; set; }
            public string MAWB { get; set; }
            public string FLTNO { get; set; }
            public string FLTDatetime { get; set; }

            public string DEST_MAWB { get; set; }
            public string FWD { get; set; }
            public string HAWB { get; set; }
            public string DEST_HAWB { get; set; }
            public string DO { get; set; }
            public string PO { get; set; }
            public string SR { get; set; }
            public string PLT { get; set; }
            public string CTN { get; set; }
            public string QTY { get; set; }
            public string GW { get; set; }
            public string DIM { get; set; }
            public string MODEL { get; set; }
            public string REMARK_MAWB { get; set; }
            public string REMARK_DO { get; set; }
            /// <summary>
            /// Distinct from SLIDatetime below, which differs only in letter case.
            /// </summary>
            public string SLIDateTime { get; set; }
            public string SLI { get; set; }
            public string LABEL { get; set; }
            public string DOC { get; set; }
            public string TRUCK_ID { get; set; }
            public string TRUCKDatetime { get; set; }
            public string SITE { get; set; }
            public string SOP { get; set; }
            public string ICT { get; set; }
            public string PICKUP_DATETIME { get; set; }
            public string HienThi { get; set; }
            public string NguoiTao { get; set; }
            public string NgayTao { get; set; }
            public string NguoiSua { get; set; }
            public string NgaySua { get; set; }
            public string FullName2 { get; set; }
            public string CNEE { get; set; }
            public string CNEE_Add { get; set; }
            public string SHIPPER { get; set; }
            public string SHIPPER_Add { get; set; }
            public string CNEEPhu { get; set; }
            public string CNEE_AddPhu { get; set; }
            public string SHIPPERPhu { get; set; }
            public string SHIPPER_AddPhu { get; set; }
            public string NOTIFY { get; set; }
            public string COMMODITY { get; set; }
            public string NOTIFY_Add { get; set; }
            public string Warehouse { get; set; }
            public string COMMODITYPhu { get; set; }
            public string NOTIFYPhu { get; set; }
            public string NOTIFY_AddPhu { get; set; }
            public string HANDLING_INFO { get; set; }
            public string PACKAGE { get; set; }
            public string BATTERRY { get; set; }
            public string REMARK_SLI { get; set; }
            public string PACKING_INSTRUCTION { get; set; }
            public string ISSUE_MAWB { get; set; }
            public string FORM_PIN { get; set; }
            public string FORM_US { get; set; }
            public string FORM_CSD_EU { get; set; }
            public string FORM_OTHER { get; set; }
            public string PaletNo { get; set; }
            public string cutot { get; set; }
            public string cute { get; set; }
            public string Truck { get; set; }
            public string TruckDatetime { get; set; }
            public string SLIDatetime { get; set; }
            public string MaSoThue { get; set; }
            public string BOOK { get; set; }
            public string HSCODE { get; set; }
            public string PLANDATETIME { get; set; }
        }
        /// <summary>
        /// Groups one list per status class. None of the four lists has an initializer, so each is
        /// null until assigned, and a reader must check for null before enumerating it or reading
        /// Count.
        /// </summary>
        public class listOPSs
        {
            public List<OPSReViewsBOOKING> oPSReViewsBOOKINGs { get; set; }
            public List<OPSReViewsPREACCEPT> oPSReViewsPREACCEPTs { get; set; }
            public List<OPSReViewsACCEPTED> oPSReViewsACCEPTEDs { get; set; }
            public List<OPSReViewsCOMPLETED> oPSReViewsCOMPLETEDs { get; set; }
        }
        /// <summary>
        /// Both lists hold the same element type, so which list a record sits in is the only thing
        /// telling the two groups apart. Neither list is initialized, so both start null.
        /// </summary>
        public class listOPSViewByMAWB
        {
            public List<OPSReViews> reOPSViewByMAWB { get; set; }
            public List<OPSReViews> reOPSViewAss { get; set; }
        }


        #endregion
        /// <summary>
        /// Combines CNEEShow's members with HienThi and the NguoiTao, NgayTao, NguoiSua and NgaySua
        /// fields. CNEEShow can be filled from this type by copying the shared names.
        /// </summary>
        public class CNEESHIPPER
        {
            public string Id { get; set; }
            public string FWD { get; set; }
            public string DESTMAWB { get; set; }
            public string DESTHAWB { get; set; }
            public string DESTCODE { get; set; }
            public string SHIPPER { get; set; }
            public string SHIPPER_Add { get; set; }
            public string SHIPPER_Tax_No { get; set; }
            public string CNEE { get; set; }
            public string CNEE_Add { get; set; }
            public string CNEE_Tax_No { get; set; }
            public string NOTIFY { get; set; }
            public string NOTIFY_Add { get; set; }
            public string COMMODITY { get; set; }
            public string HienThi { get; set; }
            public string NguoiTao { get; set; }
            public string NgayTao { get; set; }
            public string NguoiSua { get; set; }
            public string NgaySua { get; set; }

        }
        public class listCNEESHIPPER
        {
            /// <summary>
            /// Initialized to an empty list, so a new instance can be enumerated or added to
            /// straight away, and with no records Count is 0. The setter is public, so a caller can
            /// still replace the list with null.
            /// </summary>
            public List<CNEESHIPPER> items { get; set; } = new List<CNEESHIPPER>();
        }

        /// <summary>
        /// DESTMAWB and DESTHAWB here follow the no-underscore spelling of CNEESHIPPER, not the
        /// DEST_MAWB and DEST_HAWB spelling of the status classes.
        /// </summary>
        public class DESTINATION
        {
            public string iu { get; set; }
            public string Id { get; set; }
            public string PORT { get; set; }
            public string DESTMAWB { get; set; }
            public string DESTHAWB { get; set; }
            public string FWD { get; set; }
            public string REMARK { get; set; }
            public string HienThi { get; set; }
            public string NguoiTao { get; set; }
            public string NgayTao { get; set; }
            public string NguoiSua { get; set; }
            public string NgaySua { get; set; }

        }




        /// <summary>
        /// Extends the member set of PIN with iu at the front and HienThi plus the NguoiTao,
        /// NgayTao, NguoiSua and NgaySua fields at the end. A PIN can be filled from this type by
        /// copying the shared names.
        /// </summary>
        public class MODELPI
        {
            public string iu { get; set; }
            public string Id { get; set; }
            public string FWD { get; set; }
            public string MODEL { get; set; }
            public string PACKING_INSTRUCTION { get; set; }
            public string SECTION { get; set; }
            public string REMARK { get; set; }
            public string HienThi { get; set; }
            public string NguoiTao { get; set; }
            public string NgayTao { get; set; }
            public string NguoiSua { get; set; }
            public string NgaySua { get; set; }
        }



        /// <summary>
        /// Unlike COMMOMDITY, this type has no NgayTao or NgaySua member, so only the creator and
        /// editor fields without their dates are carried.
        /// </summary>
        public class LISTCOMMODITY
        {
            public string Id { get; set; }
            public string FWD { get; set; }
            public string MODEL { get; set; }
            public string COMMODITY { get; set; }
            public string REMARK { get; set; }
            public string HienThi { get; set; }
            public string NguoiTao { get; set; }
            public string NguoiSua { get; set; }
        }

        /// <summary>
        /// Pairs FLTNO with DEST as plain strings. Nothing here prevents two records with the same
        /// FLTNO and different DEST values.
        /// </summary>
        public class FLIGHTNO_DES
        {
            public string Id { get; set; }
            public string FLTNO { get; set; }
            public string DEST { get; set; }
            public string REMARK { get; set; }
            public string HienThi { get; set; }
            public string NguoiTao { get; set; }
            public string NguoiSua { get; set; }
        }

        /// <summary>
        /// The five Airline_ members use the same names as in INMAWB, so an airline record can be
        /// copied into an INMAWB by matching names.
        /// </summary>
        public class AIRLINE_INFO
        {
            public string Id { get; set; }
            public string Airline_Code { get; set; }
            public string Airline_Name { get; set; }
            public string Airline_Add { get; set; }
            public string Airline_Acc_No { get; set; }
            public string Airline_IATA_Code { get; set; }
            public string REMARK { get; set; }
            public string HienThi { get; set; }
            public string NguoiTao { get; set; }
            public string NguoiSua { get; set; }
        }


        /// <summary>
        /// Despite its name this is a single record, not a collection. Its FORM_OTHER_1 to
        /// FORM_OTHER_3 have no same-named match in the status classes, which have only FORM_OTHER.
        /// </summary>
        public class listDOC
        {
            public string Id { get; set; }
            public string FWD { get; set; }
            public string CODE_3_SO { get; set; }
            public string CODE_2_CHU { get; set; }
            public string ISSUE_MAWB { get; set; }
            public string FORM_PIN { get; set; }
            public string FORM_CSD_EU { get; set; }
            public string FORM_US { get; set; }
            public string FORM_OTHER_1 { get; set; }
            public string FORM_OTHER_2 { get; set; }
            public string FORM_OTHER_3 { get; set; }
            public string REMARK { get; set; }
            public string HienThi { get; set; }
            public string NguoiTao { get; set; }
            public string NguoiSua { get; set; }
        }
        public class MATERIAL
        {
            public string Id { get; set; }
            public string Material { get; set; }
            /// <summary>
            /// Spelled HSCode here but HSCODE in INMAWB, inPhieuCanClass and the status classes. C#
            /// treats these as different names, so exact-name mapping skips it.
            /// </summary>
            public string HSCode { get; set; }
            public string HienThi { get; set; }
            public string NguoiTao { get; set; }
            public string NgayTao { get; set; }
            public string NguoiSua { get; set; }
            public string NgaySua { get; set; }
        }

        /// <summary>
        /// Gathers in one record members that elsewhere sit in separate classes: flight and package
        /// data as in the status classes, party fields as in CNEESHIPPER, and airline fields as in
        /// AIRLINE_INFO. Any of them may stay null if its source is not copied in.
        /// </summary>
        public class INMAWB
        {
            public string MAWB { get; set; }
            public string HANGBAY { get; set; }
            public string FLTNO { get; set; }
            public string DEST_MAWB { get; set; }
            public string DEST_HAWB { get; set; }
            public string FWD { get; set; }
            public string GW { get; set; }
            public string PLT { get; set; }
            public string CNEE { get; set; }
            public string CNEE_Add { get; set; }
            public string SHIPPER { get; set; }
            public string SHIPPER_Add { get; set; }
            public string NOTIFY { get; set; }
            public string NOTIFY_Add { get; set; }
            public string COMMODITY { get; set; }
            public string Warehouse { get; set; }
            public string HANDLING_INFO { get; set; }
            public string BATTERRY { get; set; }
            public string REMARK_SLI { get; set; }
            public string PACKAGE { get; set; }
            /// <summary>
            /// CW and GW are separate strings, and no relation between them is computed or checked
            /// here.
            /// </summary>
            public string CW { get; set; }
            public string DIM { get; set; }
            public string DEST { get; set; }
            public string BOOK { get; set; }
            public string HSCODE { get; set; }
            public string Airline_Name { get; set; }
            public string Airline_Add { get; set; }
            public string Airline_Code { get; set; }
            public string Airline_Acc_No { get; set; }
            public string Airline_IATA_Code { get; set; }
            /// <summary>
            /// The only non-string property in these classes. A null means no date was set, and
            /// reading .Value on it in that state throws InvalidOperationException, so formatting
            /// code must check HasValue first.
            /// </summary>
            public DateTime? FLTDATETIME { get; set; }
            public string CITY { get; set; }
            public string Country { get; set; }
            public string HAWBChuaPin { get; set; }
            public string TongHAWBChuaPin { get; set; }
            public string QTY { get; set; }
            public string CTN { get; set; }
        }



        /// <summary>
        /// Bundles one INMAWB in reMAWB with two lists of the same INMAWB type and a list of InMNF
        /// records. All four properties start null, so each must be assigned before it is read.
        /// </summary>
        public class listISSMAWB
        {
            /// <summary>
            /// Uses the full INMAWB type for its items even though the property name points to one
            /// field. Every other INMAWB member on those items may remain null.
            /// </summary>
            public List<INMAWB> listDIM { get; set; }
            public INMAWB reMAWB { get; set; }
            public List<INMAWB> reHawbChuaPin { get; set; }
            /// <summary>
            /// Holds InMNF records, whose FLTDATETIME is a string. That is unlike the DateTime?
            /// FLTDATETIME on reMAWB in the same bundle.
            /// </summary>
            public List<InMNF> inMNFs { get; set; }
        }

    }
}
