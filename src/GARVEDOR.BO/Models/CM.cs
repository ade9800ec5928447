/*
 * Row models around the cmno key, made of plain settable properties. SqlMapper.Get fills them from
 * columns of the same name, ignoring case, and Save reads them back by exact property name when a
 * model is the parameter. None of these classes computes a value: name fields such as cshapename
 * or tmname, and totals such as infeetotal, hold only what the statement selects. Nullable dates
 * print as empty cells in ExportExcel when null.
 */
using System;

namespace GARVEDOR.Model
{
    /// <summary>
    /// pcmno is nullable and stays null for a NULL column, while cmno reads 0 when the statement
    /// does not select it.
    /// </summary>
    public class CM : BaseModel
    {
        public long cmno { get; set; }
        public long? pcmno { get; set; }
        public int tmno { get; set; }
        public int tyear { get; set; }
        public string tmname { get; set; }
        public int cgno { get; set; }
        public string cgname { get; set; }
        public string pcgname { get; set; }
        public string cname { get; set; }
        public int classno { get; set; }
        public int cshape { get; set; }
        public string cshapename { get; set; }
        /// <summary>
        /// sdate and edate print in ExportExcel through Table.Val as yyyy-MM-dd HH:mm, time
        /// included.
        /// </summary>
        public DateTime? sdate { get; set; }
        public DateTime? edate { get; set; }
        public string sssename { get; set; }
        /// <summary>
        /// infee and outfee are long; a DECIMAL column goes through Convert.ChangeType, which
        /// rounds 1500.5 to 1500 and 1501.5 to 1502.
        /// </summary>
        public long infee { get; set; }
        public long outfee { get; set; }
        public int status { get; set; }
        public int lcount { get; set; }
        public int lectcount { get; set; }
        public string text { get; set; }
    }

    /// <summary>
    /// tyear and tseq are separate ints; tmname is not built from them here and comes from its own
    /// column.
    /// </summary>
    public class Term : BaseModel
    {
        public int tmno { get; set; }
        public int tyear { get; set; }
        public int tseq { get; set; }
        public string tmname { get; set; }
    }

    /// <summary>
    /// pcgno is int?, so a NULL column keeps it null; pcgname is read independently of pcgno.
    /// </summary>
    public class CG : BaseModel
    {
        public int cgno { get; set; }
        public int? pcgno { get; set; }
        public string cgname { get; set; }
        public string pcgname { get; set; }
        public int istop { get; set; }
        public int isuse { get; set; }
    }

    /// <summary>
    /// attrate and passpoint are decimal and print through Convert.ToString in the current culture;
    /// ex0rate, ex1rate and sd0rate are int? and stay null for NULL columns.
    /// </summary>
    public class CMEV : BaseModel
    {
        public long cmno { get; set; }
        public int cshape { get; set; }
        public decimal attrate { get; set; }
        public decimal passpoint { get; set; }
        public int? ex0rate { get; set; }
        public int? ex1rate { get; set; }
        public int? sd0rate { get; set; }
    }

    /// <summary>
    /// isonline and isscd are ints, so Has treats 0 as present when a CMInning is a statement
    /// parameter.
    /// </summary>
    public class CMInning : BaseModel
    {
        public long cmino { get; set; }
        public long cmno { get; set; }
        public int inning { get; set; }
        public string title { get; set; }
        public DateTime? sdate { get; set; }
        public DateTime? edate { get; set; }
        public int isonline { get; set; }
        public int isscd { get; set; }
        public string cname { get; set; }
        public int classno { get; set; }
        public string studyplacename { get; set; }
        public int lcount { get; set; }
    }

    public class CMinningscd : BaseModel
    {
        public long cmisno { get; set; }
        public long cmno { get; set; }
        public long cmino { get; set; }
        public string title { get; set; }
        public DateTime? sdate { get; set; }
        public DateTime? edate { get; set; }
    }

    /// <summary>
    /// extype is a plain int with no name field in this class, unlike rstype and rstypename in
    /// CMRS.
    /// </summary>
    public class CMEX : BaseModel
    {
        public long exno { get; set; }
        public long cmno { get; set; }
        public int extype { get; set; }
        public string exname { get; set; }
        public DateTime? sdate { get; set; }
        public DateTime? edate { get; set; }
    }

    /// <summary>
    /// fgno is nullable, and BaseController.GetFiles(long) needs its value, so a null fgno must be
    /// handled first.
    /// </summary>
    public class CMSD : BaseModel
    {
        public long sdno { get; set; }
        public long cmno { get; set; }
        public int sdtype { get; set; }
        public string sdname { get; set; }
        public DateTime? sdate { get; set; }
        public DateTime? edate { get; set; }
        public long? fgno { get; set; }
    }

    /// <summary>
    /// countok and countlect are separate int columns; no ratio is derived here.
    /// </summary>
    public class CMRS : BaseModel
    {
        public long rsno { get; set; }
        public long rscno { get; set; }
        public long cmno { get; set; }
        public string tmname { get; set; }
        public string cshapename { get; set; }
        public string cname { get; set; }
        public int classno { get; set; }
        public int rstype { get; set; }
        public string rstypename { get; set; }
        public string teachername { get; set; }
        public string rscname { get; set; }
        public int countok { get; set; }
        public int countlect { get; set; }
        public DateTime? sdate { get; set; }
        public DateTime? edate { get; set; }
    }

    public class RSCQ : BaseModel
    {
        public long rscqno { get; set; }
        /// <summary>
        /// rscno is a plain long, so rows from a statement that omits it read 0.
        /// </summary>
        public long rscno { get; set; }
        public string qtext { get; set; }
        public int atype { get; set; }
        public long qino { get; set; }
        public string qitext { get; set; }
    }

    /// <summary>
    /// Besides lectno, cmno, tyear, tseq, infee, outfee, payamt and attrate, every property here is
    /// a string that Table.Val prints as stored; a DateTime column read into cdtymd becomes
    /// yyyy-MM-dd HH:mm:ss through SqlMapper.To.
    /// </summary>
    public class CMLect : BaseModel
    {
        public long lectno { get; set; }
        public long cmno { get; set; }
        public int tyear { get; set; }
        public int tseq { get; set; }
        public string pcgname { get; set; }
        public string cgname { get; set; }
        public string pcname { get; set; }
        public string cnameclassno { get; set; }
        public string sssename { get; set; }
        public long infee { get; set; }
        public long outfee { get; set; }
        public string asname { get; set; }
        public string isjoinname { get; set; }
        public string asctgname { get; set; }
        public string isrebatename { get; set; }
        public string username { get; set; }
        public string userid { get; set; }
        public string usernameid { get; set; }
        public string cdtymd { get; set; }
        public string depart { get; set; }
        public string ccpositionname { get; set; }
        public string mobile { get; set; }
        public string email { get; set; }
        public long payamt { get; set; }
        public decimal attrate { get; set; }
        public string iscompletename { get; set; }
        public string iscompleteye { get; set; }
    }

    /// <summary>
    /// Totals and fee breakdowns are read from columns, not computed: infeetotal is not derived
    /// from infee and incount in this class.
    /// </summary>
    public class CMCalc : BaseModel
    {
        public long cmno { get; set; }
        public string pcgname { get; set; }
        public string cgname { get; set; }
        public string cnameclassno { get; set; }
        public string sssename { get; set; }
        public int itime { get; set; }
        public string studyplacename { get; set; }
        public string profnames { get; set; }
        public long infee { get; set; }
        public long outfee { get; set; }
        public long infeetotal { get; set; }
        public long outfeetotal { get; set; }
        public int incount { get; set; }
        public int outcount { get; set; }
        public long feeloc { get; set; }
        public long pfee { get; set; }
        public long feebkpr { get; set; }
        public long feebrt { get; set; }
        public long feemat { get; set; }
        public long feefoo { get; set; }
        public long feeetc { get; set; }
        public int prtcnt { get; set; }
        public int totcount { get; set; }
        public string managers { get; set; }
    }

    /// <summary>
    /// status and statusname are filled separately, so a statement that selects only status leaves
    /// statusname null.
    /// </summary>
    public class Exam : BaseModel
    {
        public long exno { get; set; }
        public string ename { get; set; }
        public int cert { get; set; }
        public int certgrade { get; set; }
        public int? cgno { get; set; }
        public DateTime? edate { get; set; }
        public DateTime? rsdate { get; set; }
        public DateTime? redate { get; set; }
        public string examplace { get; set; }
        public long fee { get; set; }
        public int status { get; set; }
        public string statusname { get; set; }
        public int isopen { get; set; }
        public long? fgno { get; set; }
        /// <summary>
        /// cdt is not nullable, so a NULL column leaves DateTime.MinValue, which ExportExcel prints
        /// as 0001-01-01 00:00.
        /// </summary>
        public DateTime cdt { get; set; }
    }

    /// <summary>
    /// point is decimal? and payno long?, so NULL columns stay null and print as empty cells in
    /// ExportExcel.
    /// </summary>
    public class ExamUser : BaseModel
    {
        public long euno { get; set; }
        public long exno { get; set; }
        public string ename { get; set; }
        public long userno { get; set; }
        public string userid { get; set; }
        public string username { get; set; }
        public string mobile { get; set; }
        public string asname { get; set; }
        public long? payno { get; set; }
        public int pstatus { get; set; }
        public string pstatusname { get; set; }
        public int ispass { get; set; }
        public decimal? point { get; set; }
        public int cert { get; set; }
        public int certgrade { get; set; }
        public string certno { get; set; }
        public DateTime? certdate { get; set; }
        public string certname { get; set; }
        public string certgradename { get; set; }
        public string ispassname { get; set; }
    }

    /// <summary>
    /// renewdate stays null for a NULL column and prints empty; a non-null value prints with its
    /// time as yyyy-MM-dd HH:mm.
    /// </summary>
    public class ExamUserRenew : BaseModel
    {
        public long eurno { get; set; }
        public long exno { get; set; }
        public long userno { get; set; }
        public string username { get; set; }
        public string certno { get; set; }
        public DateTime? renewdate { get; set; }
        public int isprint { get; set; }
    }
}
