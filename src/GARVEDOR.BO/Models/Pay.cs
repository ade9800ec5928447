/*
 * Five record shapes for payment data, each a flat set of auto-properties on BaseModel with no
 * logic of its own. They are linked only by shared key fields: payno appears in every class, and
 * piino appears in both PayItem and PayRfd, so rows of those two can be matched on it. The amount
 * fields (payamt, refundamt, taxamt) are long, so they hold whole numbers only. Some dates are
 * DateTime values while others are preformatted strings, and these classes never parse or check
 * either kind.
 */
using System;

namespace GARVEDOR.Model
{
    /// <summary>
    /// Nothing here ties payamt to refundamt. Any limit on refunds is up to the code that fills the
    /// object.
    /// </summary>
    public class Pay : BaseModel
    {
        public long payno { get; set; }
        public long userno { get; set; }
        public string userid { get; set; }
        public string username { get; set; }
        public string mobile { get; set; }
        public string email { get; set; }
        public string asname { get; set; }
        public string itemname { get; set; }
        public long payamt { get; set; }
        public long refundamt { get; set; }
        /// <summary>
        /// Each numeric code travels with a separate display string (ptype with ptypename, pstatus
        /// with pstatusname). The two are set independently, so changing one does not update the
        /// other.
        /// </summary>
        public int ptype { get; set; }
        public string ptypename { get; set; }
        public int pstatus { get; set; }
        public string pstatusname { get; set; }
        /// <summary>
        /// Unlike PayRfd, Pay has no rstatusname beside rstatus, so a display text for it must come
        /// from elsewhere.
        /// </summary>
        public int rstatus { get; set; }
        public string rbank { get; set; }
        public string rbankaccnum { get; set; }
        public string rbankuser { get; set; }
        /// <summary>
        /// Nullable, so a Pay may have no payoktime at all and readers must test for null first. By
        /// contrast, cdt below is never null and reads as DateTime.MinValue when unset.
        /// </summary>
        public DateTime? payoktime { get; set; }
        /// <summary>
        /// The string dates here are separate from payoktime and cdt. Nothing keeps them in step
        /// with those DateTime values.
        /// </summary>
        public string payymd { get; set; }
        public string cdtymd { get; set; }
        public DateTime cdt { get; set; }
    }

    /// <summary>
    /// Refers back to a Pay through payno, while piino is this item's own number that PayRfd can
    /// also carry.
    /// </summary>
    public class PayItem : BaseModel
    {
        public long piino { get; set; }
        public long payno { get; set; }
        public long userno { get; set; }
        public string username { get; set; }
        public string userid { get; set; }
        public string userpno { get; set; }
        public string mobile { get; set; }
        public string asname { get; set; }
        public string cshapename { get; set; }
        public string isrebatename { get; set; }
        public string itemname { get; set; }
        public long payamt { get; set; }
        public string pptypename { get; set; }
        public long refundamt { get; set; }
        public string cdtymd { get; set; }
        public string cdtymdhms { get; set; }
        public string payymd { get; set; }
        public int pstatus { get; set; }
        public string pstatusname2 { get; set; }
        public int rstatus { get; set; }
        public string rbank { get; set; }
        public string rbankaccnum { get; set; }
        /// <summary>
        /// Named tbankuser here, whereas Pay and PayRfd use rbankuser next to the same rbank and
        /// rbankaccnum fields. Any code copying between these classes must use each name exactly as
        /// written.
        /// </summary>
        public string tbankuser { get; set; }
        public int studyplace { get; set; }
        public string studyplacename { get; set; }
        public string sdateymd { get; set; }
        public string edateymd { get; set; }
        /// <summary>
        /// Another int code with its own name string, kept apart from studyplace and studyplacename
        /// above.
        /// </summary>
        public int cmistudyplace { get; set; }
        public string cmistudyplacename { get; set; }
        public string cmiestartymd { get; set; }
        public string tmname { get; set; }
        public string edukind { get; set; }
        public string tjname { get; set; }
        public string tgname { get; set; }
        public string tename { get; set; }
        public string completename { get; set; }
        public string viewurl { get; set; }
    }

    /// <summary>
    /// Carries both payno and piino, so one record can point at a Pay and at a specific PayItem
    /// together.
    /// </summary>
    public class PayRfd : BaseModel
    {
        public long rfdno { get; set; }
        public long payno { get; set; }
        public long piino { get; set; }
        public string itemname { get; set; }
        public long refundamt { get; set; }
        public int rstatus { get; set; }
        public string rstatusname { get; set; }
        public string rbank { get; set; }
        public string rbankaccnum { get; set; }
        public string rbankuser { get; set; }
        public string reason { get; set; }
        /// <summary>
        /// Nullable, so null (not set) stays distinct from an explicit 0.
        /// </summary>
        public long? fgnor { get; set; }
        public long? fgnob { get; set; }
        public DateTime cdt { get; set; }
    }

    /// <summary>
    /// Every date in this class is a string, and taxamt is a whole-number long.
    /// </summary>
    public class PayTax : BaseModel
    {
        public long taxno { get; set; }
        public long payno { get; set; }
        public string cdtymd { get; set; }
        public string payoktimeymd { get; set; }
        public string pstatusname2 { get; set; }
        public string username { get; set; }
        public string userid { get; set; }
        public string mobile { get; set; }
        public string itemname { get; set; }
        public string eendymd { get; set; }
        public string asname { get; set; }
        public string ceoname { get; set; }
        public string asaddr { get; set; }
        public string brno { get; set; }
        public string btype { get; set; }
        public string bkind { get; set; }
        public string manname { get; set; }
        public string telno { get; set; }
        public string email { get; set; }
        public int isreceipt { get; set; }
        public string isreceiptname { get; set; }
        public long taxamt { get; set; }
        public string taxdatereqymd { get; set; }
        public string taxdateymd { get; set; }
        public string realtaxdateymd { get; set; }
        /// <summary>
        /// A string, unlike the int status codes in the other classes, so comparisons on it are
        /// text comparisons.
        /// </summary>
        public string status { get; set; }
        public string viewurl { get; set; }
    }

    /// <summary>
    /// isdvr and dvrcode are int codes, each paired with a name string. dvrno is kept as a string
    /// rather than a number.
    /// </summary>
    public class PayDVR : BaseModel
    {
        public long payno { get; set; }
        public string username { get; set; }
        public string userid { get; set; }
        public string mobile { get; set; }
        public string itemname { get; set; }
        public string rcvname { get; set; }
        public string post { get; set; }
        public string addr1 { get; set; }
        public string addr2 { get; set; }
        public int isdvr { get; set; }
        public int dvrcode { get; set; }
        public string isdvrname { get; set; }
        public string dvrcodename { get; set; }
        public string dvrno { get; set; }
        public string payoktimeymd { get; set; }
        public string viewurl { get; set; }
    }
}
