/*
 * Collects stored-procedure parameters as two parallel lists, one of names and one of values,
 * matched by index. Each builder method clears both lists first and then appends its pairs, so an
 * instance holds only the set from the last call. The pair layout fits SIUD methods such as
 * ScripSIUD, which add one parameter per name and read the value at the same index.
 */
using System.Collections.Generic;

namespace IXROLIX.KhaiBaoYTe.cs
{
    public class Pr
    {
        #region
        /// <summary>
        /// Names include the leading @. Entry i here pairs with entry i of pvalue, so the two lists
        /// must always grow together.
        /// </summary>
        public List<string> pname = new List<string>();
        public List<string> pvalue = new List<string>();
        #endregion

        public void IUParameter(string iu)
        {
            pname.Clear(); pvalue.Clear();
            pname.Add("@iu"); pvalue.Add(iu);
        }

        public void KhaiBaoYTeParameter(string iu, string Id, string NgayKhaiBao, string NhanVienId, string HoTen, string NamSinh, string GioiTinh, string CongTy,
            string CMT_HoChieu, string QuocTich, string SDT, string DiaChiThuongTru, string DauHieu1, string DauHieu2, string DauHieu3, string DauHieu4, string DauHieu5,
            string DauHieu6, string TiepXuc1, string TiepXuc2, string TiepXuc3, string TiepXuc4)
        {
            // Clearing first stops pairs from an earlier call being sent again. This call leaves
            // 22 pairs, starting with @iu at index 0.
            pname.Clear(); pvalue.Clear();
            pname.Add("@iu"); pvalue.Add(iu);
            pname.Add("@Id"); pvalue.Add(Id);
            pname.Add("@NgayKhaiBao"); pvalue.Add(NgayKhaiBao);
            pname.Add("@NhanVienId"); pvalue.Add(NhanVienId);
            pname.Add("@HoTen"); pvalue.Add(HoTen);
            pname.Add("@NamSinh"); pvalue.Add(NamSinh);
            pname.Add("@GioiTinh"); pvalue.Add(GioiTinh);
            pname.Add("@CongTy"); pvalue.Add(CongTy);
            pname.Add("@CMT_HoChieu"); pvalue.Add(CMT_HoChieu);
            pname.Add("@QuocTich"); pvalue.Add(QuocTich);
            pname.Add("@SDT"); pvalue.Add(SDT);
            pname.Add("@DiaChiThuongTru"); pvalue.Add(DiaChiThuongTru);
            pname.Add("@DauHieu1"); pvalue.Add(DauHieu1);
            pname.Add("@DauHieu2"); pvalue.Add(DauHieu2);
            pname.Add("@DauHieu3"); pvalue.Add(DauHieu3);
            pname.Add("@DauHieu4"); pvalue.Add(DauHieu4);
            pname.Add("@DauHieu5"); pvalue.Add(DauHieu5);
            pname.Add("@DauHieu6"); pvalue.Add(DauHieu6);
            pname.Add("@TiepXuc1"); pvalue.Add(TiepXuc1);
            pname.Add("@TiepXuc2"); pvalue.Add(TiepXuc2);
            pname.Add("@TiepXuc3"); pvalue.Add(TiepXuc3);
            pname.Add("@TiepXuc4"); pvalue.Add(TiepXuc4);
        }
    }
}
