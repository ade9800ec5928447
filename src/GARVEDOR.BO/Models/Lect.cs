/*
 * Row models keyed by lectno, filled by SqlMapper.Get from columns whose names match ignoring
 * case, and read back by exact property name when passed as statement parameters. Most display
 * fields are strings the query formats itself, which Table.Val prints unchanged in ExportExcel.
 * Plain int, long and DateTime fields read 0 or DateTime.MinValue for NULL columns, while nullable
 * ones stay null.
 */
using System;

namespace GARVEDOR.Model
{
    public class Lect : BaseModel
    {
        public long lectno { get; set; }
        public long cmno { get; set; }
        public long userno { get; set; }
        /// <summary>
        /// payno and asno are nullable, so NULL columns stay null, while cmno and userno read 0.
        /// </summary>
        public long? payno { get; set; }
        public int? asno { get; set; }
        /// <summary>
        /// Each code has its own name column, such as status and statusname; nothing here derives
        /// one from the other, so both must be selected.
        /// </summary>
        public int status { get; set; }
        public string statusname { get; set; }
        public int pstatus { get; set; }
        public string pstatusname { get; set; }
        public int tyear { get; set; }
        public string cname { get; set; }
        public int classno { get; set; }
        public int cshape { get; set; }
        public string cshapename { get; set; }
        public string cshapename2 { get; set; }
        public string edukind { get; set; }
        public string pcgname { get; set; }
        public string cgname { get; set; }
        public string userid { get; set; }
        public string username { get; set; }
        public string userpno { get; set; }
        public string mobile { get; set; }
        public string email { get; set; }
        public string telno { get; set; }
        public string uduty { get; set; }
        /// <summary>
        /// slevelName is filled from a slevelname column because Get ignores case, but a statement
        /// using #slevelname# with a Lect parameter binds DBNull, since Value looks up the exact
        /// name.
        /// </summary>
        public string slevelName { get; set; }
        public string asname { get; set; }
        public string addr { get; set; }
        public string brno { get; set; }
        public string eino { get; set; }
        public string btype { get; set; }
        public string bkind { get; set; }
        public string ceoname { get; set; }
        public string mname { get; set; }
        public string mphone { get; set; }
        public string association { get; set; }
        /// <summary>
        /// payamt and rbankamt are long; Convert.ChangeType rounds a DECIMAL column to even, so
        /// 100.5 reads 100.
        /// </summary>
        public long payamt { get; set; }
        public int isrebate { get; set; }
        public string isrebatename { get; set; }
        public long rbankamt { get; set; }
        public string rbank { get; set; }
        public string rbankaccnum { get; set; }
        public string rbankuser { get; set; }
        public string taxemail { get; set; }
        public int typeman { get; set; }
        public string typemanname { get; set; }
        public int typeedu { get; set; }
        public string typeeduname { get; set; }
        public int typegrade { get; set; }
        public string typegradename { get; set; }
        public int typejob { get; set; }
        public string typejobname { get; set; }
        public int typejobitem { get; set; }
        public string typejobitemname { get; set; }
        public string studyplace { get; set; }
        public string studyplacename { get; set; }
        /// <summary>
        /// zstring0 to zstring5 are plain string slots filled only by columns of those names.
        /// </summary>
        public string zstring0 { get; set; }
        public string zstring1 { get; set; }
        public string zstring2 { get; set; }
        public string zstring3 { get; set; }
        public string zstring4 { get; set; }
        public string zstring5 { get; set; }
        /// <summary>
        /// sdatestr and edatestr are strings, so Table.Val prints them as stored, whereas sstime
        /// and setime are DateTime? and print as yyyy-MM-dd HH:mm, or empty when null.
        /// </summary>
        public string sdatestr { get; set; }
        public string edatestr { get; set; }
        public string estartstring { get; set; }
        public DateTime? sstime { get; set; }
        public DateTime? setime { get; set; }
        public int iscomplete { get; set; }
        public string iscompletename { get; set; }
        public string completeno { get; set; }
        public int studytime { get; set; }
        /// <summary>
        /// attrate and the point fields are decimal and print through Convert.ToString in the
        /// current culture.
        /// </summary>
        public decimal attrate { get; set; }
        public decimal ex1point { get; set; }
        public decimal sd0point { get; set; }
        public decimal rs0point { get; set; }
        public string tpointstr { get; set; }
        public string isoffabsstr { get; set; }
        public string istatusname { get; set; }
        public string cdtymd { get; set; }
        /// <summary>
        /// cdt is not nullable: a NULL column leaves DateTime.MinValue.
        /// </summary>
        public DateTime cdt { get; set; }
    }

    public class LectInning : BaseModel
    {
        public long lino { get; set; }
        public long lectno { get; set; }
        public long cmino { get; set; }
        public long userno { get; set; }
        public string userid { get; set; }
        public string username { get; set; }
        public string asname { get; set; }
        public string mobile { get; set; }
        /// <summary>
        /// attdt stays null for a NULL column; istatus is an int, so Has sees 0 as present when
        /// this row is a statement parameter.
        /// </summary>
        public int istatus { get; set; }
        public string istatusname { get; set; }
        public DateTime? attdt { get; set; }
    }

    public class LectInningPage : BaseModel
    {
        public long lipno { get; set; }
        public long lectno { get; set; }
        public long cmino { get; set; }
        public int inning { get; set; }
        public string title { get; set; }
        /// <summary>
        /// orgnames is a single string column; fgno is nullable and needs a value before
        /// GetFiles(long).
        /// </summary>
        public long? fgno { get; set; }
        public string orgnames { get; set; }
    }

    public class LectEX : BaseModel
    {
        public long lectno { get; set; }
        public long exno { get; set; }
        public long userno { get; set; }
        public string sseq { get; set; }
        public string isrebatename { get; set; }
        public string asname { get; set; }
        public string studyplacename { get; set; }
        public string cname { get; set; }
        public string exname { get; set; }
        public string username { get; set; }
        public string userid { get; set; }
        public string mobile { get; set; }
        public string leststr { get; set; }
        public string leestrExcel { get; set; }
        public string estarteend { get; set; }
        public string eseterm { get; set; }
        public string eip { get; set; }
        public int estate { get; set; }
        public string estatename { get; set; }
        public decimal tpoint { get; set; }
        public string iscompletename { get; set; }
        /// <summary>
        /// isbyadmin and isbyadminname, like estate and estatename, are separate columns; tpoint is
        /// a plain decimal, so a NULL column reads 0.
        /// </summary>
        public int isbyadmin { get; set; }
        public string isbyadminname { get; set; }
    }

    public class LectSD : BaseModel
    {
        public long lectno { get; set; }
        public long sdno { get; set; }
        public long userno { get; set; }
        public string sseq { get; set; }
        public string studyplacename { get; set; }
        public string cname { get; set; }
        public string username { get; set; }
        public string userid { get; set; }
        public string mobile { get; set; }
        public string leststr { get; set; }
        public string leestrExcel { get; set; }
        public int sdstate { get; set; }
        public string sdstatename { get; set; }
        /// <summary>
        /// cpoint and copyrate are decimal? and stay null for NULL columns, while cpoint2 and
        /// copyratename are strings read from their own columns.
        /// </summary>
        public decimal? cpoint { get; set; }
        public string cpoint2 { get; set; }
        public string feedbox { get; set; }
        public decimal? copyrate { get; set; }
        public string copyratename { get; set; }
        public string submittimeip_format { get; set; }
        public string checktimeip_format { get; set; }
        public string iscompletename { get; set; }
        public int dcount { get; set; }
    }

    public class LectRS : BaseModel
    {
        public long lectno { get; set; }
        public long rscqno { get; set; }
        public string asname { get; set; }
        public string username { get; set; }
        public string userid { get; set; }
        public string ccpositionname { get; set; }
        public string isrebatename { get; set; }
        /// <summary>
        /// cdtymdhm is a string, so ExportExcel prints it as stored instead of applying Table.Val's
        /// DateTime format.
        /// </summary>
        public string cdtymdhm { get; set; }
        public string atext { get; set; }
    }

    public class SCDLect : BaseModel
    {
        public long slno { get; set; }
        public long lectno { get; set; }
        public long userno { get; set; }
        public string userid { get; set; }
        public string username { get; set; }
        public string asname { get; set; }
        public string cname { get; set; }
        public int classno { get; set; }
        /// <summary>
        /// cdt is not nullable, so a NULL column reads DateTime.MinValue and prints as 0001-01-01
        /// 00:00 in ExportExcel.
        /// </summary>
        public DateTime cdt { get; set; }
    }

    public class EduB2B : BaseModel
    {
        public long eduno { get; set; }
        public string asname { get; set; }
        public string mname { get; set; }
        public string mobile { get; set; }
        public string email { get; set; }
        public string title { get; set; }
        public string content { get; set; }
        /// <summary>
        /// status and statusname are separate columns; fgno stays null for a NULL column.
        /// </summary>
        public int status { get; set; }
        public string statusname { get; set; }
        public long? fgno { get; set; }
        public DateTime cdt { get; set; }
    }
}
