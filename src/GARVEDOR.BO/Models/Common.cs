/*
 * BaseModel and the shared row models that BaseController reads and writes: code lists from
 * GetComCodes, files from GetFiles, menus from GetMENUS, activity entries from SaveActLog and
 * download records from ExportExcel.
 */
using System;

namespace GARVEDOR.Model
{
    /// <summary>
    /// Every model inherits these, so any statement can return totalcount, rno and rnorvt columns;
    /// GetCount(BaseModel) reads totalcount from whichever row it is given, and 0 for null.
    /// </summary>
    public class BaseModel
    {
        public int totalcount { get; set; }
        public long rno { get; set; }
        public long rnorvt { get; set; }
    }

    public class ComCode : BaseModel
    {
        public string cgroup { get; set; }
        public int ccode { get; set; }
        public string cname { get; set; }
        public int isuse { get; set; }
        public string refcode { get; set; }
        public int corder { get; set; }
        /// <summary>
        /// value and text have no setter, so SqlMapper.Get skips them; ccode 21 with cname "A"
        /// gives value "21" and text "A".
        /// </summary>
        public string value { get { return ccode.ToString(); } }
        public string text { get { return cname; } }
    }

    public class File : BaseModel
    {
        public long fno { get; set; }
        /// <summary>
        /// fgno is not nullable here, so each row read carries a number, 0 when the column is NULL.
        /// </summary>
        public long fgno { get; set; }
        public string orgname { get; set; }
        public string savename { get; set; }
        public long fsize { get; set; }
        public DateTime cdt { get; set; }
    }

    public class Menu : BaseModel
    {
        public int mnno { get; set; }
        public int usertype { get; set; }
        public string mname { get; set; }
        public string murl { get; set; }
        public int morder { get; set; }
    }

    public class UserAuth : BaseModel
    {
        public int mnno { get; set; }
        public int usertype { get; set; }
        public string mname { get; set; }
        public string murl { get; set; }
    }

    public class ActLog : BaseModel
    {
        public long alno { get; set; }
        public int logtype { get; set; }
        public int logtarget { get; set; }
        public string logdata { get; set; }
        /// <summary>
        /// userno is long? while uno is long: SaveActLog sets uno from the session account, which
        /// is 0 when nobody is logged in.
        /// </summary>
        public long? userno { get; set; }
        public long uno { get; set; }
        public string uip { get; set; }
        public DateTime cdt { get; set; }
        public string userid { get; set; }
        public string username { get; set; }
    }

    public class AuthLog : BaseModel
    {
        public long alno { get; set; }
        public long userno { get; set; }
        public string userid { get; set; }
        public string username { get; set; }
        public string authdata { get; set; }
        public long uno { get; set; }
        public string uname { get; set; }
        public string uip { get; set; }
        public DateTime cdt { get; set; }
    }

    public class Excellog : BaseModel
    {
        public long elno { get; set; }
        public long userno { get; set; }
        public string userip { get; set; }
        /// <summary>
        /// ExportExcel overwrites exname with the file name, without the .xls extension, before
        /// saving.
        /// </summary>
        public string exname { get; set; }
        public string reason { get; set; }
        public DateTime cdt { get; set; }
        public string userid { get; set; }
        public string username { get; set; }
    }

    public class EmailSend : BaseModel
    {
        public long esno { get; set; }
        public string title { get; set; }
        public string content { get; set; }
        public string sendemail { get; set; }
        public string sendname { get; set; }
        public int rcvcount { get; set; }
        public long uno { get; set; }
        public DateTime cdt { get; set; }
    }
}
