/*
 * Plain row models whose properties SqlMapper.Get fills from columns of the same name and that
 * Save or ExportExcel read back by property name. Nullable fields stay null for NULL columns,
 * while plain int, long and DateTime fields keep 0 or DateTime.MinValue.
 */
using System;

namespace GARVEDOR.Model
{
    public class BoardMaster : BaseModel
    {
        public long bmno { get; set; }
        public string bmname { get; set; }
        public int bmposition { get; set; }
        public int bmtype { get; set; }
        public int disptype { get; set; }
        public int isdefault { get; set; }
        public int? asno { get; set; }
        public string asname { get; set; }
        public string posname { get; set; }
        public int isuse { get; set; }
        public int isuseopening { get; set; }
        public DateTime cdt { get; set; }
    }

    public class BoardMasterOpening : BaseModel
    {
        public long opno { get; set; }
        public long bmno { get; set; }
        public string opname { get; set; }
        public int oporder { get; set; }
    }

    public class Board : BaseModel
    {
        public long bno { get; set; }
        /// <summary>
        /// pbno, like asno, stays null for a NULL column, while bmno would read 0.
        /// </summary>
        public long? pbno { get; set; }
        public long bmno { get; set; }
        public string bmname { get; set; }
        /// <summary>
        /// isuseopening, opno and opname share names with BoardMaster and BoardMasterOpening
        /// fields, but nothing here copies between them; each is read from its own column.
        /// </summary>
        public int isuseopening { get; set; }
        public long? opno { get; set; }
        public string opname { get; set; }
        public int? asno { get; set; }
        public string asname { get; set; }
        public long? cmno { get; set; }
        public string cname { get; set; }
        public string title { get; set; }
        public string content { get; set; }
        public int isopen { get; set; }
        public int issecr { get; set; }
        public int viewcount { get; set; }
        public int ccount { get; set; }
        /// <summary>
        /// fgnothumb and fgno need a value before reaching BaseController.GetFiles(long), which
        /// takes a plain long.
        /// </summary>
        public long? fgnothumb { get; set; }
        public long? fgno { get; set; }
        public long uno { get; set; }
        public string username { get; set; }
        public DateTime cdt { get; set; }
    }

    public class BoardCMT : BaseModel
    {
        public long bcno { get; set; }
        public long bno { get; set; }
        public string content { get; set; }
        public long uno { get; set; }
        public string username { get; set; }
        public DateTime cdt { get; set; }
    }

    public class Memo : BaseModel
    {
        public long mno { get; set; }
        /// <summary>
        /// pmno is a plain long, so a NULL column reads as 0.
        /// </summary>
        public long pmno { get; set; }
        public long sno { get; set; }
        public string sname { get; set; }
        public long userno { get; set; }
        public string username { get; set; }
        public string title { get; set; }
        public string content { get; set; }
        public int isread { get; set; }
        /// <summary>
        /// readdt is nullable and prints as an empty cell in ExportExcel when null, while cdt
        /// prints as yyyy-MM-dd HH:mm.
        /// </summary>
        public DateTime? readdt { get; set; }
        public int rcvcount { get; set; }
        public long? fgno { get; set; }
        public DateTime cdt { get; set; }
    }
}
