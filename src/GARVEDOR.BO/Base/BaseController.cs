/*
 * Base for back-office controllers: it reads the logged-in account from Session["SUser"], the key
 * AFilter checks, and holds a SqlMapper for named statements. SetHash turns a view model into the
 * Hashtable whose pagenum and pagerowsize keys make SqlMapper append a limit clause. Lookups and
 * activity or download logging use the same Dao, and ExportExcel renders model rows as an HTML
 * table served as .xls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Security;
using System.Text;
using System.Web.Mvc;
using GARVEDOR.Dao;
using GARVEDOR.Model;

namespace GARVEDOR.Base
{
    public class BaseController : Controller
    {
        protected SqlMapper Dao = new SqlMapper();

        /// <summary>
        /// Never null: without a session account it returns a fresh SUser, so UserNo is 0 and every
        /// role flag is false.
        /// </summary>
        public SUser SUserInfo { get { return Session["SUser"] as SUser ?? new SUser(); } }

        /// <summary>
        /// Runs the sys.menus query on every access; with a null parameter every #name# binds
        /// DBNull and isNotEmpty blocks drop out.
        /// </summary>
        public List<Menu> GetMENUS { get { return Dao.Get<Menu>("sys.menus", null); } }

        public string TestCode { get { return GetConfig("testcode"); } }
        public string TestCode1 { get { return GetConfig("testcode1"); } }
        public string TestCode2 { get { return GetConfig("testcode2"); } }

        /// <summary>
        /// Writes the defaults back into vm (page 1, 20 rows) before reading them. Example: pagenum
        /// 3 and pagerowcount 20 become pagenum 3 and pagerowsize 20, which SqlMapper turns into
        /// limit 40,20. An Excel download (isexceldown 1) omits both keys, so all rows come back.
        /// searchtext is added even when null.
        /// </summary>
        public Hashtable SetHash(VMBase vm, bool ispaging = true)
        {
            var ht = new Hashtable();
            vm.pagenum = vm.pagenum ?? 1;
            vm.pagerowcount = vm.pagerowcount == 0 ? 20 : vm.pagerowcount;
            if (ispaging && vm.isexceldown != 1)
            {
                ht.Add("pagenum", vm.pagenum);
                ht.Add("pagerowsize", vm.pagerowcount);
            }
            ht.Add("searchtext", vm.searchtext);
            return ht;
        }

        public int GetCount(BaseModel row) { return row == null ? 0 : row.totalcount; }
        public int GetCount<T>(IEnumerable<T> list) { return list == null ? 0 : list.Count(); }

        public List<T> InitM<T>() { return new List<T>(); }

        public List<ComCode> GetComCodes(string cgroups, bool withunused = false)
        {
            // withunused sends isuse as null, which Has treats as absent, so an isNotEmpty block
            // on isuse is dropped; otherwise isuse is "1".
            return Dao.Get<ComCode>("sys.comcodes", new Hashtable { { "cgroups", cgroups }, { "isuse", withunused ? null : "1" } });
        }

        public List<File> GetFiles(string fgnos) { return Dao.Get<File>("sys.files", new Hashtable { { "fgnos", fgnos } }); }
        public List<File> GetFiles(long fgno) { return GetFiles(fgno.ToString()); }

        public void LogSet(ActLog log) { Dao.Save("sys.actlog.in", log); }

        public void SaveActLog(int logtype, int logtarget, string logdata, long userno)
        {
            LogSet(new ActLog { logtype = logtype, logtarget = logtarget, logdata = logdata, userno = userno, uno = SUserInfo.UserNo, uip = GetUserIP() });
        }

        public string GetUserIP() { return Request.UserHostAddress; }
        public bool IsPost() { return Request.HttpMethod == "POST"; }

        public string CookieGet(string name, string def)
        {
            var c = Request.Cookies[name];
            return c == null || string.IsNullOrEmpty(c.Value) ? def : c.Value;
        }

        public string GetConfig(string key) { return ConfigurationManager.AppSettings[key]; }

        /// <summary>
        /// Parse failures give 0: "12a" and "3000000000" (beyond int) both return 0.
        /// </summary>
        public int GetInt(string s) { int i; int.TryParse(s, out i); return i; }
        public long GetInt64(string s) { long i; long.TryParse(s, out i); return i; }

        /// <summary>엑셀(.xls, HTML 표) 다운로드. textcolumns(",2,4")의 열은 문자로 둔다. excellog 가 있으면 다운로드 기록을 남긴다.</summary>
        public ActionResult ExportExcel<T>(string[] headers, string[] columns, IEnumerable<T> rows, string filename, string caption = null, string textcolumns = null, Excellog excellog = null)
        {
            var text = (textcolumns ?? "").Split(',');
            var sb = new StringBuilder("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"></head><body><table border=\"1\">");
            if (caption != null) sb.Append("<caption>" + SecurityElement.Escape(caption) + "</caption>");
            sb.Append("<tr>" + string.Concat(headers.Select(h => "<th>" + SecurityElement.Escape(h) + "</th>")) + "</tr>");
            foreach (var row in rows ?? new List<T>())
            {
                sb.Append("<tr>");
                // Column indexes are zero-based and matched as strings, so ",2,4" marks the third
                // and fifth columns as text; the empty entry before the first comma matches
                // nothing.
                for (int i = 0; i < columns.Length; i++)
                    sb.Append((text.Contains(i.ToString()) ? "<td style=\"mso-number-format:'\\@'\">" : "<td>") + SecurityElement.Escape(Table.Val(row, columns[i])) + "</td>");
                sb.Append("</tr>");
            }
            sb.Append("</table></body></html>");
            if (excellog != null)
            {
                excellog.exname = filename;
                Dao.Save("excellog.in", excellog);
            }
            Response.AddHeader("Content-Disposition", "attachment; filename*=UTF-8''" + Uri.EscapeDataString(filename + ".xls"));
            return File(Encoding.UTF8.GetBytes(sb.ToString()), "application/vnd.ms-excel; charset=utf-8");
        }
    }
}
