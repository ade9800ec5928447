/*
 * Plain property classes, all derived from BaseModel, that hold rows for users, user withdrawals,
 * counselling notes, companies, company contacts and yearly company fees. They hold no logic; each
 * numeric code that the screens show usually has a matching ...name string beside it. The nullable
 * members may be missing in a row, while non-nullable ones fall back to 0 or DateTime.MinValue
 * when a row leaves them unset. Users, Assign, AssignMan and AssignFee are linked through the
 * shared asno value.
 */
using System;

namespace GARVEDOR.Model
{
    /// <summary>
    /// One account row; accountController login reads userno, userid, username, usertype, asno and
    /// pwd from it to build the session user.
    /// </summary>
    public class Users : BaseModel
    {
        public long userno { get; set; }
        public string userid { get; set; }
        /// <summary>
        /// Holds the "salt$hash" text that login splits on '$' and compares with a freshly derived
        /// hash; a null value never matches.
        /// </summary>
        public string pwd { get; set; }
        public string username { get; set; }
        /// <summary>
        /// Login matches this value against the menus' usertype to choose the landing page.
        /// </summary>
        public int usertype { get; set; }
        public string usertypename { get; set; }
        /// <summary>
        /// Null when the user belongs to no company; login then stores ASNo as 0.
        /// </summary>
        public int? asno { get; set; }
        public string asname { get; set; }
        public int status { get; set; }
        public string statusname { get; set; }
        public string mobile { get; set; }
        public string email { get; set; }
        public string telno { get; set; }
        public string depart { get; set; }
        public int? ccposition { get; set; }
        public string ccpositionname { get; set; }
        public int? ccjob { get; set; }
        public int? bldgcat { get; set; }
        public string ccjobname { get; set; }
        public long? fgnoprofile { get; set; }
        public DateTime cdt { get; set; }
        /// <summary>
        /// The creation time is held both as a DateTime and as a separate string.
        /// </summary>
        public string cdtymd { get; set; }
    }

    /// <summary>
    /// A withdrawal record for one user, with its status code and name, the reason, and a time that
    /// stays null when none is set.
    /// </summary>
    public class UserLeave : BaseModel
    {
        public long userno { get; set; }
        public string userid { get; set; }
        public string username { get; set; }
        public string mobile { get; set; }
        public string email { get; set; }
        public int leavestatus { get; set; }
        public string leavestatusname { get; set; }
        public string leavereason { get; set; }
        public DateTime? leavedt { get; set; }
    }

    /// <summary>
    /// One counselling note on the user in userno; uno and uname hold a second user number and name
    /// next to it.
    /// </summary>
    public class Councel : BaseModel
    {
        public long cno { get; set; }
        public long userno { get; set; }
        public string content { get; set; }
        public long uno { get; set; }
        public string uname { get; set; }
        public DateTime cdt { get; set; }
    }

    /// <summary>
    /// Ties the user in userno to a class through classno, with ismaster as an int flag and display
    /// names for the rest.
    /// </summary>
    public class CMPR : BaseModel
    {
        public long cmno { get; set; }
        public long userno { get; set; }
        public int ismaster { get; set; }
        public string tmname { get; set; }
        public string cshapename { get; set; }
        public string cname { get; set; }
        public int classno { get; set; }
        public string sssename { get; set; }
    }

    /// <summary>
    /// One company row; asno is the key that Users, AssignMan and AssignFee point to, and ascode is
    /// a separate code.
    /// </summary>
    public class Assign : BaseModel
    {
        public int asno { get; set; }
        public int ascode { get; set; }
        public string asname { get; set; }
        public string ceoname { get; set; }
        public string brno { get; set; }
        public string brnofmt { get; set; }
        public string grno { get; set; }
        public string grnofmt { get; set; }
        public int? astype { get; set; }
        public string astypename { get; set; }
        public int? asctg { get; set; }
        public string asctgname { get; set; }
        public int? askey { get; set; }
        public string askeyname { get; set; }
        public string btype { get; set; }
        public string bkind { get; set; }
        public string post { get; set; }
        public string adr1 { get; set; }
        public string adr2 { get; set; }
        public string telno { get; set; }
        public string fax { get; set; }
        public string email { get; set; }
        public int isjoin { get; set; }
        public string isjoinname { get; set; }
        public int status { get; set; }
        public string statusname { get; set; }
        public DateTime? joindate { get; set; }
        public string joindateyear { get; set; }
        /// <summary>
        /// joinprice, fnprice and salesamount are long amounts, and mcount is an int count.
        /// </summary>
        public long joinprice { get; set; }
        public string fnstatusname { get; set; }
        public long fnprice { get; set; }
        public int mcount { get; set; }
        public long salesamount { get; set; }
        public int issite { get; set; }
        public string sitename { get; set; }
        public string siteurl { get; set; }
        public long? sitelogo { get; set; }
        public long? fgnobno { get; set; }
        public long? fgnobank { get; set; }
        public DateTime cdt { get; set; }
    }

    /// <summary>
    /// A contact person of the company in asno; mjtype with mjtypename gives the contact's kind,
    /// and there are two postcode and address pairs.
    /// </summary>
    public class AssignMan : BaseModel
    {
        public long amno { get; set; }
        public int asno { get; set; }
        public int ascode { get; set; }
        public string asname { get; set; }
        public string post { get; set; }
        public string adr1 { get; set; }
        public int mjtype { get; set; }
        public string mjtypename { get; set; }
        public string depart { get; set; }
        public string mname { get; set; }
        public string position { get; set; }
        public string telno { get; set; }
        public string mobile { get; set; }
        public string email { get; set; }
        public string post2 { get; set; }
        public string adr2 { get; set; }
    }

    /// <summary>
    /// One company fee entry per fyear, with the paid amount, status code and name, and a payment
    /// date that stays null until one is set.
    /// </summary>
    public class AssignFee : BaseModel
    {
        public long afno { get; set; }
        public int asno { get; set; }
        public int fyear { get; set; }
        public long fnprice { get; set; }
        public int fnstatus { get; set; }
        public string fnstatusname { get; set; }
        public DateTime? paydate { get; set; }
        public string memo { get; set; }
        public string uname { get; set; }
        public DateTime cdt { get; set; }
    }
}
