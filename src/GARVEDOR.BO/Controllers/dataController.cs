/*
 * Backs the back-office statistics screens: access logs, sales, learning figures, enrolments and
 * class expenses. Each action reads its filters from one VMMM and fills any empty filter with a
 * default such as the current year or month. It then runs named queries through Dao.Get, often
 * adding computed summary rows. When isexceldown is 1 it returns ExportExcel with paired header
 * and field-name arrays; otherwise it renders the same model, so the defaults it wrote show up in
 * the form. Helpers such as SetHash, GetCount, GetComCodes, GetInt and SUserInfo supply paging
 * keys, row counts, code lists and the current user.
 */
using System.Collections;
using System.Linq;
using GARVEDOR.Frame;
using GARVEDOR.Model;
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace GARVEDOR.BO.Controllers
{
    /// <summary>
    /// Each action keeps all of its input and output on the single VMMM it receives, so the tab
    /// index, filter strings and result lists travel together between the form and the view.
    /// </summary>
    public class dataController : BOBaseController
    {
        /// <summary>
        /// Access-log statistics with five tabs selected by vm.tabidx. A tab index outside 0 to 4
        /// runs no query and shows the view with the model as posted. Tabs 1 to 4 start their
        /// parameters from SetHash before adding the date range.
        /// </summary>
        public ActionResult accesses(VMMM vm)
        {
            switch (vm.tabidx)
            {
                case 0:
                    // Tab 0 groups logins by month for one year. It defaults to the current year
                    // and logsite "0", and loginstatuslt is fixed at 2 rather than read from the
                    // form.
                    vm.stringval = vm.stringval ?? DateTime.Now.Year.ToString();
                    vm.stringval2 = vm.stringval2 ?? "0";
                    vm.Datas = Dao.Get<Data>("cm.loginlog.monthgroup", new Hashtable
                    {
                        {"year", vm.stringval},
                        {"logsite", vm.stringval2},
                        {"loginstatuslt", 2}
                    });
                    break;
                case 1:
                    var p1 = SetHash(vm);
                    // The range defaults to the first day of the current month through today. Both
                    // values stay in vm so the form shows the range actually used.
                    vm.stringval = vm.stringval ?? DateTime.Now.ToString("yyyy-MM-01");
                    vm.stringval2 = vm.stringval2 ?? DateTime.Now.ToString("yyyy-MM-dd");
                    p1.Add("start", vm.stringval);
                    // Appending 23:59:59 turns the date-only end into the last second of that day,
                    // so records on the end date are included; an end of yyyy-MM-dd is sent as
                    // yyyy-MM-dd 23:59:59.
                    p1.Add("end", vm.stringval2 + " 23:59:59");
                    p1.Add("userid", vm.stringval3);
                    vm.Datas = Dao.Get<Data>("cm.loginlogs", p1);
                    // The paging total is read from the first returned row; when the query returns
                    // no rows, FirstOrDefault hands GetCount a null.
                    vm.pagetotalcount = GetCount(vm.Datas.FirstOrDefault());
                    break;
                case 2:
                    var p2 = SetHash(vm);
                    // The page-log tab keeps its start date in stringval4, not stringval, and
                    // defaults it to five days before today instead of the start of the month.
                    vm.stringval4 = vm.stringval4 ?? DateTime.Now.AddDays(-5).ToString("yyyy-MM-dd");
                    vm.stringval2 = vm.stringval2 ?? DateTime.Now.ToString("yyyy-MM-dd");
                    p2.Add("start", vm.stringval4);
                    p2.Add("end", vm.stringval2 + " 23:59:59");
                    p2.Add("userid", vm.stringval3);
                    vm.Datas = Dao.Get<Data>("cm.pagelogs", p2);
                    vm.pagetotalcount = GetCount(vm.Datas.FirstOrDefault());
                    break;
                case 3:
                    var p3 = SetHash(vm);
                    vm.stringval = vm.stringval ?? DateTime.Now.ToString("yyyy-MM-01");
                    vm.stringval2 = vm.stringval2 ?? DateTime.Now.ToString("yyyy-MM-dd");
                    // In the activity-log tab, stringval3 names the parameter key, defaulting to
                    // cnoid, and stringval4 supplies its value. The form therefore chooses which
                    // field to filter on, and the key is added even when stringval4 is null.
                    vm.stringval3 = vm.stringval3 ?? "cnoid";
                    p3.Add("start", vm.stringval);
                    p3.Add("end", vm.stringval2 + " 23:59:59");
                    p3.Add(vm.stringval3, vm.stringval4);
                    vm.ActLogs = Dao.Get<ActLog>("cm.actlogs", p3);
                    vm.pagetotalcount = GetCount(vm.ActLogs.FirstOrDefault());
                    break;
                case 4:
                    var p4 = SetHash(vm);
                    vm.stringval = vm.stringval ?? DateTime.Now.ToString("yyyy-MM-01");
                    vm.stringval2 = vm.stringval2 ?? DateTime.Now.ToString("yyyy-MM-dd");
                    p4.Add("start", vm.stringval);
                    p4.Add("end", vm.stringval2 + " 23:59:59");
                    // The auth-log tab filters by date range only; no user id is added to its
                    // parameters.
                    vm.AuthLogs = Dao.Get<AuthLog>("cm.authlogs", p4);
                    vm.pagetotalcount = GetCount(vm.AuthLogs.FirstOrDefault());
                    break;
            }

            return View(vm);
        }

        /// <summary>
        /// Sales statistics. Tab 0 builds a month-by-month table of course sales, refunds and their
        /// total for one year; tab 1 lists sales per course with a grand total. Any other tab value
        /// renders the view without data, and an Excel request on tab 0 or 1 returns a spreadsheet
        /// instead of the page.
        /// </summary>
        public ActionResult sales(VMMM vm)
        {
            if (vm.tabidx == 0)
            {
                vm.stringval = vm.stringval ?? DateTime.Now.Year.ToString();
                // This query takes the year string directly rather than a Hashtable. Rows with
                // dtype 0 and intval 0 are sales and intval 1 are refunds, and longval through
                // longval12 line up with the twelve month headers of the export.
                vm.Datas = Dao.Get<Data>("cm.sales.bycm", vm.stringval);
                // A placeholder row is inserted when the sales or refund row is missing, with
                // every month left at zero, so both rows always exist. Inserting at 0 before 1
                // keeps index 1 valid even when the query returned nothing.
                if (vm.Datas.Where(w => w.dtype == 0 && w.intval == 0).Count() < 1)
                    vm.Datas.Insert(0, new Data {dtype = 0, intval = 0, strval = "강좌", strval2 = "매출"});
                if (vm.Datas.Where(w => w.dtype == 0 && w.intval == 1).Count() < 1)
                    vm.Datas.Insert(1, new Data {dtype = 0, intval = 1, strval2 = "환불"});
                // Datas2 is a separate three-row summary: sales, refunds, then total. Each month
                // is summed per row type, so several query rows of the same type collapse into one
                // line.
                vm.Datas2 = new List<Data>();
                vm.Datas2.Insert(0,
                    new Data
                    {
                        dtype = 0,
                        intval = 0,
                        strval = "강좌",
                        strval2 = "매출",
                        longval = vm.Datas.Where(w => w.dtype == 0 && w.intval == 0).Sum(s => s.longval),
                        longval2 = vm.Datas.Where(w => w.dtype == 0 && w.intval == 0).Sum(s => s.longval2),
                        longval3 = vm.Datas.Where(w => w.dtype == 0 && w.intval == 0).Sum(s => s.longval3),
                        longval4 = vm.Datas.Where(w => w.dtype == 0 && w.intval == 0).Sum(s => s.longval4),
                        longval5 = vm.Datas.Where(w => w.dtype == 0 && w.intval == 0).Sum(s => s.longval5),
                        longval6 = vm.Datas.Where(w => w.dtype == 0 && w.intval == 0).Sum(s => s.longval6),
                        longval7 = vm.Datas.Where(w => w.dtype == 0 && w.intval == 0).Sum(s => s.longval7),
                        longval8 = vm.Datas.Where(w => w.dtype == 0 && w.intval == 0).Sum(s => s.longval8),
                        longval9 = vm.Datas.Where(w => w.dtype == 0 && w.intval == 0).Sum(s => s.longval9),
                        longval10 = vm.Datas.Where(w => w.dtype == 0 && w.intval == 0).Sum(s => s.longval10),
                        longval11 = vm.Datas.Where(w => w.dtype == 0 && w.intval == 0).Sum(s => s.longval11),
                        longval12 = vm.Datas.Where(w => w.dtype == 0 && w.intval == 0).Sum(s => s.longval12)
                    });
                vm.Datas2.Insert(1,
                    new Data
                    {
                        dtype = 0,
                        intval = 1,
                        strval = "강좌",
                        strval2 = "환불",
                        longval = vm.Datas.Where(w => w.dtype == 0 && w.intval == 1).Sum(s => s.longval),
                        longval2 = vm.Datas.Where(w => w.dtype == 0 && w.intval == 1).Sum(s => s.longval2),
                        longval3 = vm.Datas.Where(w => w.dtype == 0 && w.intval == 1).Sum(s => s.longval3),
                        longval4 = vm.Datas.Where(w => w.dtype == 0 && w.intval == 1).Sum(s => s.longval4),
                        longval5 = vm.Datas.Where(w => w.dtype == 0 && w.intval == 1).Sum(s => s.longval5),
                        longval6 = vm.Datas.Where(w => w.dtype == 0 && w.intval == 1).Sum(s => s.longval6),
                        longval7 = vm.Datas.Where(w => w.dtype == 0 && w.intval == 1).Sum(s => s.longval7),
                        longval8 = vm.Datas.Where(w => w.dtype == 0 && w.intval == 1).Sum(s => s.longval8),
                        longval9 = vm.Datas.Where(w => w.dtype == 0 && w.intval == 1).Sum(s => s.longval9),
                        longval10 = vm.Datas.Where(w => w.dtype == 0 && w.intval == 1).Sum(s => s.longval10),
                        longval11 = vm.Datas.Where(w => w.dtype == 0 && w.intval == 1).Sum(s => s.longval11),
                        longval12 = vm.Datas.Where(w => w.dtype == 0 && w.intval == 1).Sum(s => s.longval12)
                    });
                // The total row sums every dtype 0 row, sales and refunds alike, adding the
                // amounts as stored. Inserting at Count appends it after the two rows above.
                vm.Datas2.Insert(vm.Datas2.Count,
                    new Data
                    {
                        dtype = 0,
                        intval = 2,
                        strval = "강좌",
                        strval2 = "합계",
                        longval = vm.Datas.Where(w => w.dtype == 0).Sum(s => s.longval),
                        longval2 = vm.Datas.Where(w => w.dtype == 0).Sum(s => s.longval2),
                        longval3 = vm.Datas.Where(w => w.dtype == 0).Sum(s => s.longval3),
                        longval4 = vm.Datas.Where(w => w.dtype == 0).Sum(s => s.longval4),
                        longval5 = vm.Datas.Where(w => w.dtype == 0).Sum(s => s.longval5),
                        longval6 = vm.Datas.Where(w => w.dtype == 0).Sum(s => s.longval6),
                        longval7 = vm.Datas.Where(w => w.dtype == 0).Sum(s => s.longval7),
                        longval8 = vm.Datas.Where(w => w.dtype == 0).Sum(s => s.longval8),
                        longval9 = vm.Datas.Where(w => w.dtype == 0).Sum(s => s.longval9),
                        longval10 = vm.Datas.Where(w => w.dtype == 0).Sum(s => s.longval10),
                        longval11 = vm.Datas.Where(w => w.dtype == 0).Sum(s => s.longval11),
                        longval12 = vm.Datas.Where(w => w.dtype == 0).Sum(s => s.longval12)
                    });
                // The spreadsheet is built from Datas2, so it holds only the three summary rows,
                // while the page receives the full query result in Datas.
                if (vm.isexceldown == 1)
                    return ExportExcel(
                        new[]
                        {
                            "상품구분", "매출구분", "1월", "2월", "3월", "4월", "5월", "6월", "7월", "8월", "9월", "10월", "11월", "12월"
                        },
                        new[]
                        {
                            "strval", "strval2", "longval", "longval2", "longval3", "longval4", "longval5", "longval6", "longval7",
                            "longval8", "longval9", "longval10", "longval11", "longval12"
                        }, vm.Datas2, vm.excelname);
            }

            if (vm.tabidx == 1)
            {
                // Tab 1 loads the term list for its dropdown. The chosen term in stringval2 is
                // sent as tmno next to the year and is null when no term is picked.
                vm.Terms = Dao.Get<Term>("cm.term.ys", new Hashtable());
                vm.stringval = vm.stringval ?? DateTime.Now.Year.ToString();
                vm.Datas = Dao.Get<Data>("cm.sales.bycmp",
                    new Hashtable
                    {
                        {"year", vm.stringval},
                        {"tmno", vm.stringval2}
                    });
                // The grand-total row is marked dtype 1 and appended after the query rows. It sums
                // the sales amount and count, the refund amount and count, and the combined
                // amount.
                vm.Datas.Add(new Data
                {
                    dtype = 1,
                    strval = "총계",
                    longval = vm.Datas.Sum(s => s.longval),
                    intval3 = vm.Datas.Sum(s => s.intval3),
                    longval2 = vm.Datas.Sum(s => s.longval2),
                    intval4 = vm.Datas.Sum(s => s.intval4),
                    longval3 = vm.Datas.Sum(s => s.longval3)
                });
                // Display strings are built for every row, including the total, and the export
                // reads these strings rather than the raw numbers. For example, longval 1234567
                // with intval3 3 becomes 1,234,567원(3건) through the #,0 thousands format.
                foreach (var d in vm.Datas)
                {
                    d.strval4 = string.Format("{0}원({1}건)", d.longval.ToString("#,0"), d.intval3);
                    d.strval5 = string.Format("{0}원({1}건)", d.longval2.ToString("#,0"), d.intval4);
                    d.strval6 = string.Format("{0}원", d.longval3.ToString("#,0"));
                }

                if (vm.isexceldown == 1)
                    return ExportExcel(new[] {"상위분류", "과정분류", "과정명", "매출", "환불", "합계"},
                        new[] {"strval", "strval2", "strval3", "strval4", "strval5", "strval6"}, vm.Datas, vm.excelname);
            }

            return View(vm);
        }

        /// <summary>
        /// Learning statistics by tab: per class (1), by customer category (2), by job position
        /// (3), raw enrolments (4), and class summaries split by course shape (6 and 7). Course
        /// categories, terms and the default year load before any branch, and every tab adds its
        /// filters to the same SetHash parameter table.
        /// </summary>
        public ActionResult learns(VMMM vm)
        {
            var p = SetHash(vm);
            vm.CGs = Dao.Get<CG>("cm.cgs", new Hashtable {{"isuse", 1}, {"isdel", 0}});
            vm.Terms = Dao.Get<Term>("cm.term.ys", new Hashtable());
            vm.stringval = vm.stringval ?? DateTime.Now.Year.ToString();

            //2021-06-07 통계>과정별 학습현황 탭 삭제
            if (vm.tabidx == 0) vm.tabidx = 6;

            if (vm.tabidx == 1)
            {
                // When a term is chosen in stringval2, the year is added under the key yearx
                // instead of year. The query therefore gets the year under a different name than
                // when no term is picked, and every tab below repeats this pattern.
                p.Add("year" + (vm.stringval2 == null ? "" : "x"), vm.stringval);
                p.Add("tmno", vm.stringval2);
                p.Add("cshape", vm.stringval3);
                p.Add("pcgno", vm.stringval4);
                p.Add("cgno", vm.stringval5);
                vm.Datas = Dao.Get<Data>("cm.data.lect.byc", p);
                // The totals row, marked dtype 1, sums intval through intval10, the ten applied
                // and completed counts named in the export headers.
                vm.Datas.Add(new Data
                {
                    dtype = 1,
                    strval = "총계",
                    intval = vm.Datas.Sum(s => s.intval),
                    intval2 = vm.Datas.Sum(s => s.intval2),
                    intval3 = vm.Datas.Sum(s => s.intval3),
                    intval4 = vm.Datas.Sum(s => s.intval4),
                    intval5 = vm.Datas.Sum(s => s.intval5),
                    intval6 = vm.Datas.Sum(s => s.intval6),
                    intval7 = vm.Datas.Sum(s => s.intval7),
                    intval8 = vm.Datas.Sum(s => s.intval8),
                    intval9 = vm.Datas.Sum(s => s.intval9),
                    intval10 = vm.Datas.Sum(s => s.intval10)
                });
                // The count is read after the totals row is appended, so when the query returns
                // nothing the first element is that totals row.
                vm.pagetotalcount = GetCount(vm.Datas.FirstOrDefault());
                if (vm.isexceldown == 1)
                    return ExportExcel(
                        new[]
                        {
                            "상위분류", "과정분류", "과정명", "강좌명(반)", "교육기간", "신청완료[총계]", "수료[총계]",
                            "신청완료[정회원]", "수료[정회원]", "신청완료[비회원]", "수료[비회원]", "신청완료[비환급]", "수료[비환급]",
                            "신청완료[환급]", "수료[환급]"
                        },
                        new[]
                        {
                            "strval", "strval2", "strval3", "strval4", "strval5", "intval", "intval2", "intval3", "intval4", "intval5",
                            "intval6", "intval7", "intval8", "intval9", "intval10"
                        }, vm.Datas, vm.excelname);
            }
            if (vm.tabidx == 2)
            {
                // Tab 2 builds extra select columns from the asctg code list. Each code adds two
                // sums, its enrolments and its completions, named in pairs from intval3 upward.
                vm.ComCodes = GetComCodes("asctg");
                var columns = "";
                var c = 3;
                foreach (var cg in vm.ComCodes)
                {
                    // For two codes with values 10 and 20, the first pass writes intval3 and
                    // intval4 for 10 and the second writes intval5 and intval6 for 20. The counter
                    // starts at 3 because intval and intval2 already hold the overall counts.
                    columns +=
                        string.Format(",sum(case when e.asctg = {0} then 1 else 0 end) intval{1},sum(case when e.asctg = {0} and c.iscomplete = 1 then 1 else 0 end) intval{2}",
                            GetInt(cg.value), c, c + 1);
                    c += 2;
                }

                p.Add("year" + (vm.stringval2 == null ? "" : "x"), vm.stringval);
                p.Add("tmno", vm.stringval2);
                // The generated column text goes into the parameters unchanged under the columns
                // key, for the query to splice in.
                p.Add("columns", columns);
                vm.Datas = Dao.Get<Data>("cm.data.lect.byasctg", p);
                // The totals row sums each numbered column up to intval30 plus the intvaletc pair,
                // whatever number of codes produced them.
                vm.Datas.Add(new Data
                {
                    dtype = 1,
                    strval = "총계",
                    intval = vm.Datas.Sum(s => s.intval),
                    intval2 = vm.Datas.Sum(s => s.intval2),
                    intval3 = vm.Datas.Sum(s => s.intval3),
                    intval4 = vm.Datas.Sum(s => s.intval4),
                    intval5 = vm.Datas.Sum(s => s.intval5),
                    intval6 = vm.Datas.Sum(s => s.intval6),
                    intval7 = vm.Datas.Sum(s => s.intval7),
                    intval8 = vm.Datas.Sum(s => s.intval8),
                    intval9 = vm.Datas.Sum(s => s.intval9),
                    intval10 = vm.Datas.Sum(s => s.intval10),
                    intval11 = vm.Datas.Sum(s => s.intval11),
                    intval12 = vm.Datas.Sum(s => s.intval12),
                    intval13 = vm.Datas.Sum(s => s.intval13),
                    intval14 = vm.Datas.Sum(s => s.intval14),
                    intval15 = vm.Datas.Sum(s => s.intval15),
                    intval16 = vm.Datas.Sum(s => s.intval16),
                    intval17 = vm.Datas.Sum(s => s.intval17),
                    intval18 = vm.Datas.Sum(s => s.intval18),
                    intval19 = vm.Datas.Sum(s => s.intval19),
                    intval20 = vm.Datas.Sum(s => s.intval20),
                    intvaletc = vm.Datas.Sum(s => s.intvaletc),
                    intvaletc2 = vm.Datas.Sum(s => s.intvaletc2),
                    intval21 = vm.Datas.Sum(s => s.intval21),
                    intval22 = vm.Datas.Sum(s => s.intval22),
                    intval23 = vm.Datas.Sum(s => s.intval23),
                    intval24 = vm.Datas.Sum(s => s.intval24),
                    intval25 = vm.Datas.Sum(s => s.intval25),
                    intval26 = vm.Datas.Sum(s => s.intval26),
                    intval27 = vm.Datas.Sum(s => s.intval27),
                    intval28 = vm.Datas.Sum(s => s.intval28),
                    intval29 = vm.Datas.Sum(s => s.intval29),
                    intval30 = vm.Datas.Sum(s => s.intval30)
                });

                vm.pagetotalcount = GetCount(vm.Datas.FirstOrDefault());
                if (vm.isexceldown == 1)
                {
                    // Header and field arrays are sized 7 plus 2 per code: five fixed columns, one
                    // pair per code, and the unclassified pair in the last two slots. With 2 codes
                    // the size is 11, the code pairs fill indices 5 to 8, and the unclassified
                    // pair takes 9 and 10.
                    var vc = new string[7 + vm.ComCodes.Count() * 2];
                    vc[0] = "상위분류";
                    vc[1] = "과정분류";
                    vc[2] = "과정명";
                    vc[3] = "신청[총계]";
                    vc[4] = "수료[총계]";
                    var i = 4;
                    foreach (var c1 in vm.ComCodes)
                    {
                        vc[++i] = "신청[" + c1.text + "]";
                        vc[++i] = "수료[" + c1.text + "]";
                    }

                    vc[7 + vm.ComCodes.Count() * 2 - 2] = "신청[분류없음]";
                    vc[7 + vm.ComCodes.Count() * 2 - 1] = "수료[분류없음]";
                    var c2 = new string[7 + vm.ComCodes.Count() * 2];
                    c2[0] = "strval";
                    c2[1] = "strval2";
                    c2[2] = "strval3";
                    c2[3] = "intval";
                    c2[4] = "intval2";
                    i = 4;
                    foreach (var aa in vm.ComCodes)
                    {
                        // The index is incremented before the right side is evaluated, so i = 5
                        // yields intval3 and i = 6 yields intval4. This lines each export field up
                        // with the names generated for the SQL columns.
                        c2[++i] = "intval" + (i - 2);
                        c2[++i] = "intval" + (i - 2);
                    }

                    // The last two fields read intvaletc and intvaletc2, the pair under the
                    // unclassified headers set just above.
                    c2[7 + vm.ComCodes.Count() * 2 - 2] = "intvaletc";
                    c2[7 + vm.ComCodes.Count() * 2 - 1] = "intvaletc2";
                    return ExportExcel(vc, c2, vm.Datas, vm.excelname);
                }
            }

            if (vm.tabidx == 3)
            {
                // Tab 3 repeats tab 2's column generation, totals and export layout for the
                // jobposition codes, matching on ccposition instead of asctg.
                vm.ComCodes = GetComCodes("jobposition");
                var columns = "";
                var c = 3;
                foreach (var cg in vm.ComCodes)
                {
                    columns +=
                        string.Format(",sum(case when d.ccposition = {0} then 1 else 0 end) intval{1},sum(case when d.ccposition = {0} and c.iscomplete = 1 then 1 else 0 end) intval{2}",
                            GetInt(cg.value), c, c + 1);
                    c += 2;
                }

                p.Add("year" + (vm.stringval2 == null ? "" : "x"), vm.stringval);
                p.Add("tmno", vm.stringval2);
                p.Add("columns", columns);
                vm.Datas = Dao.Get<Data>("cm.data.lect.byjobposition", p);
                vm.Datas.Add(new Data
                {
                    dtype = 1,
                    strval = "총계",
                    intval = vm.Datas.Sum(s => s.intval),
                    intval2 = vm.Datas.Sum(s => s.intval2),
                    intval3 = vm.Datas.Sum(s => s.intval3),
                    intval4 = vm.Datas.Sum(s => s.intval4),
                    intval5 = vm.Datas.Sum(s => s.intval5),
                    intval6 = vm.Datas.Sum(s => s.intval6),
                    intval7 = vm.Datas.Sum(s => s.intval7),
                    intval8 = vm.Datas.Sum(s => s.intval8),
                    intval9 = vm.Datas.Sum(s => s.intval9),
                    intval10 = vm.Datas.Sum(s => s.intval10),
                    intval11 = vm.Datas.Sum(s => s.intval11),
                    intval12 = vm.Datas.Sum(s => s.intval12),
                    intval13 = vm.Datas.Sum(s => s.intval13),
                    intval14 = vm.Datas.Sum(s => s.intval14),
                    intval15 = vm.Datas.Sum(s => s.intval15),
                    intval16 = vm.Datas.Sum(s => s.intval16),
                    intval17 = vm.Datas.Sum(s => s.intval17),
                    intval18 = vm.Datas.Sum(s => s.intval18),
                    intval19 = vm.Datas.Sum(s => s.intval19),
                    intval20 = vm.Datas.Sum(s => s.intval20),
                    intvaletc = vm.Datas.Sum(s => s.intvaletc),
                    intvaletc2 = vm.Datas.Sum(s => s.intvaletc2),
                    intval21 = vm.Datas.Sum(s => s.intval21),
                    intval22 = vm.Datas.Sum(s => s.intval22),
                    intval23 = vm.Datas.Sum(s => s.intval23),
                    intval24 = vm.Datas.Sum(s => s.intval24),
                    intval25 = vm.Datas.Sum(s => s.intval25),
                    intval26 = vm.Datas.Sum(s => s.intval26),
                    intval27 = vm.Datas.Sum(s => s.intval27),
                    intval28 = vm.Datas.Sum(s => s.intval28),
                    intval29 = vm.Datas.Sum(s => s.intval29),
                    intval30 = vm.Datas.Sum(s => s.intval30)
                });
                vm.pagetotalcount = GetCount(vm.Datas.FirstOrDefault());
                if (vm.isexceldown == 1)
                {
                    var vc = new string[7 + vm.ComCodes.Count() * 2];
                    vc[0] = "상위분류";
                    vc[1] = "과정분류";
                    vc[2] = "과정명";
                    vc[3] = "신청[총계]";
                    vc[4] = "수료[총계]";
                    var i = 4;
                    foreach (var c1 in vm.ComCodes)
                    {
                        vc[++i] = "신청[" + c1.text + "]";
                        vc[++i] = "수료[" + c1.text + "]";
                    }

                    vc[7 + vm.ComCodes.Count() * 2 - 2] = "신청[분류없음]";
                    vc[7 + vm.ComCodes.Count() * 2 - 1] = "수료[분류없음]";
                    var c2 = new string[7 + vm.ComCodes.Count() * 2];
                    c2[0] = "strval";
                    c2[1] = "strval2";
                    c2[2] = "strval3";
                    c2[3] = "intval";
                    c2[4] = "intval2";
                    i = 4;
                    foreach (var aa in vm.ComCodes)
                    {
                        c2[++i] = "intval" + (i - 2);
                        c2[++i] = "intval" + (i - 2);
                    }

                    c2[7 + vm.ComCodes.Count() * 2 - 2] = "intvaletc";
                    c2[7 + vm.ComCodes.Count() * 2 - 1] = "intvaletc2";
                    return ExportExcel(vc, c2, vm.Datas, vm.excelname);
                }
            }

            if (vm.tabidx == 4)
            {
                p.Add("year" + (vm.stringval2 == null ? "" : "x"), vm.stringval);
                p.Add("tmno", vm.stringval2);
                // Tab 4 returns one raw row per enrolment, with no totals row; its export names
                // each field directly.
                vm.CMLects = Dao.Get<CMLect>("cm.data.lect.raw", p);
                vm.pagetotalcount = GetCount(vm.CMLects.FirstOrDefault());
                if (vm.isexceldown == 1)
                    return ExportExcel(
                        new[]
                        {
                            "년도", "기수", "상위분류", "과정분류", "과정명", "강좌명(반)", "교육기간", "회원가", "비회원가", "고객사",
                            "고객사구분", "고객사업종", "환급구분", "교육생이름", "교육생ID", "신청일시", "직급", "수료여부"
                        },
                        new[]
                        {
                            "tyear", "tseq", "pcgname", "cgname", "pcname", "cnameclassno", "sssename", "infee", "outfee", "asname",
                            "isjoinname", "asctgname", "isrebatename", "username", "userid", "cdtymd", "ccpositionname", "iscompletename"
                        }, vm.CMLects, vm.excelname);
            }
            // Tabs 6 and 7 share one query and differ only in cshape, 2 for tab 6 and 1 for tab 7.
            // Unlike tab 1, the course shape is fixed by the tab rather than read from stringval3.
            if (vm.tabidx == 6 || vm.tabidx == 7)
            {
                p.Add("year" + (vm.stringval2 == null ? "" : "x"), vm.stringval);
                p.Add("tmno", vm.stringval2);
                p.Add("cshape", vm.tabidx == 6 ? 2 : 1);
                p.Add("pcgno", vm.stringval4);
                p.Add("cgno", vm.stringval5);
                vm.Datas = Dao.Get<Data>("cm.data.lect.byc", p);
                // This totals row sums a different column set from tab 1, covering intval, intval2
                // and intval7 to intval21 because its export reads those fields. intval3 to
                // intval6 are left at zero.
                vm.Datas.Add(new Data
                {
                    dtype = 1,
                    strval = "총계",
                    intval = vm.Datas.Sum(s => s.intval),
                    intval2 = vm.Datas.Sum(s => s.intval2),
                    intval11 = vm.Datas.Sum(s => s.intval11),
                    intval12 = vm.Datas.Sum(s => s.intval12),
                    intval7 = vm.Datas.Sum(s => s.intval7),
                    intval8 = vm.Datas.Sum(s => s.intval8),
                    intval9 = vm.Datas.Sum(s => s.intval9),
                    intval10 = vm.Datas.Sum(s => s.intval10),
                    intval13 = vm.Datas.Sum(s => s.intval13),
                    intval14 = vm.Datas.Sum(s => s.intval14),
                    intval15 = vm.Datas.Sum(s => s.intval15),
                    intval16 = vm.Datas.Sum(s => s.intval16),
                    intval17 = vm.Datas.Sum(s => s.intval17),
                    intval18 = vm.Datas.Sum(s => s.intval18),
                    intval19 = vm.Datas.Sum(s => s.intval19),
                    intval20 = vm.Datas.Sum(s => s.intval20),
                    intval21 = vm.Datas.Sum(s => s.intval21)
                });
                vm.pagetotalcount = GetCount(vm.Datas.FirstOrDefault());
                // Export fields are not in numeric order; each header position picks a specific
                // column, for example the third count header reads intval15.
                if (vm.isexceldown == 1)
                    return ExportExcel(
                        new[]
                        {
                            "상위분류", "과정분류", "과정명", "강좌명(반)", "교육기간", "신청완료[총계]", "수료[총계]", "미수료[총계]",
                            "신청완료[비환급]", "수료[비환급]", "미수료[비환급]", "신청완료[환급]", "수료[환급]", "미수료[환급]", "신청완료[합숙]",
                            "수료[합숙]", "미수료[합숙]", "신청완료[비합숙]", "수료[비합숙]", "미수료[비합숙]"
                        },
                        new[]
                        {
                            "strval", "strval2", "strval3", "strval4", "strval5", "intval", "intval2", "intval15", "intval7",
                            "intval8", "intval13", "intval9", "intval10", "intval14", "intval16", "intval17", "intval18", "intval19",
                            "intval20", "intval21"
                        }, vm.Datas, vm.excelname);
            }

            return View(vm);
        }

        /// <summary>
        /// Paged list of enrolments, filtered by customer name, learner name, year or term, and
        /// parent and child course. It returns either the page or a spreadsheet, and it loads the
        /// course dropdown lists only for the page.
        /// </summary>
        public ActionResult learnassigns(VMMM vm)
        {
            vm.pagenum = vm.pagenum ?? 1;
            // A page size below 1 becomes 100 on screen or 100000 for a spreadsheet, so an export
            // normally fetches all rows as one page. A positive size is kept as given, even for an
            // export.
            vm.pagerowcount = vm.pagerowcount < 1 ? vm.isexceldown == 1 ? 100000 : 100 : vm.pagerowcount;
            vm.Terms = Dao.Get<Term>("cm.term.ys", new Hashtable());
            // Site admins send their ASNo under asno and everyone else under asnox. The year goes
            // under yearx when a term is chosen in stringval4, and isexcel passes the export flag
            // to the query.
            vm.CMLects = Dao.Get<CMLect>("cm.data.lect.byassign",
                new Hashtable
                {
                    {"asname", vm.stringval},
                    {"asno" + (SUserInfo.IsSiteAdmin ? "" : "x"), SUserInfo.ASNo},
                    {"username", vm.stringval2},
                    {"year" + (vm.stringval4 == null ? "" : "x"), vm.stringval3},
                    {"tmno", vm.stringval4},
                    {"pcmno", vm.stringval5},
                    {"cmno", vm.stringval6},
                    {"pagenum", vm.pagenum.Value},
                    {"pagerowsize", vm.pagerowcount},
                    {"isexcel", vm.isexceldown}
                });
            // CMs starts as an empty list so the child-course dropdown has something to bind even
            // when no parent course is chosen.
            vm.CMs = new List<CM>();

            if (vm.isexceldown == 1)
            {
                // An excel log sent with the request is stamped with the current user number and
                // client IP, then handed to ExportExcel; without one the export still runs.
                if (vm.excellog != null)
                {
                    vm.excellog.userno = SUserInfo.UserNo;
                    vm.excellog.userip = GetUserIP();
                }

                return ExportExcel(
                    new[]
                    {
                        "No", "상위분류", "과정분류", "과정", "강좌(반)", "교육기간", "고객사", "교육생(ID)",
                        "부서", "직급", "핸드폰", "이메일", "교육비", "학습진도율", "수료"
                    },
                    new[]
                    {
                        "rnorvt", "pcgname", "cgname", "pcname", "cnameclassno", "sssename", "asname", "usernameid",
                        "depart", "ccpositionname", "mobile", "email", "payamt", "attrate", "iscompleteye"
                    }, vm.CMLects, vm.excelname, null, null, vm.excellog);
            }

            // The dropdown lists load only on the page path, after the export return. Site admins
            // get parent and child courses limited to their ASNo through the foras queries, and
            // others use the forall queries.
            if (SUserInfo.IsSiteAdmin)
            {
                vm.IsSiteAdmin = SUserInfo.IsSiteAdmin;
                vm.PCMs = Dao.Get<CM>("cm.pcm.foras", new Hashtable {{"asno", SUserInfo.ASNo}});
                if (!string.IsNullOrEmpty(vm.stringval5))
                    vm.CMs = Dao.Get<CM>("cm.cm.foras", new Hashtable {{"pcmno", vm.stringval5}, {"asno", SUserInfo.ASNo}});
            }
            else
            {
                vm.PCMs = Dao.Get<CM>("cm.pcm.forall", new Hashtable());
                if (!string.IsNullOrEmpty(vm.stringval5))
                    vm.CMs = Dao.Get<CM>("cm.cm.forall", new Hashtable {{"pcmno", vm.stringval5}});
            }

            // The paging total again comes from the first enrolment row, or from null when the
            // list is empty.
            vm.pagetotalcount = GetCount(vm.CMLects.FirstOrDefault());
            return View(vm);
        }

        /// <summary>
        /// Class expense sheet for one year. The year defaults to the current year and is converted
        /// with GetInt before querying.
        /// </summary>
        public ActionResult fees(VMMM vm)
        {
            vm.stringval = vm.stringval ?? DateTime.Now.Year.ToString();
            // profsep is a quoted separator literal passed to the query: backslash-n for the
            // spreadsheet and a break tag for the HTML page. The same query serves both outputs,
            // differing only in that separator text.
            vm.CMCalcs = Dao.Get<CMCalc>("cm.data.cmcalc",
                new Hashtable
                {
                    {"year", GetInt(vm.stringval)},
                    {"profsep", vm.isexceldown == 1 ? "'\\n'" : "'</br>'"}
                });
            // The export lists the header captions and the CMCalc field names in matching order,
            // so adding a column means extending both arrays at the same position.
            if (vm.isexceldown == 1)
                return ExportExcel(
                    new[]
                    {
                        "순번", "상위분류", "과정분류", "교육명", "교육일", "교육시간", "교육장명", "강사명", "회원가", "비회원가",
                        "회원사", "비회원사", "회원", "비회원", "교육장사용료", "강사료", "교재인쇄비", "음료및다과", "소모품비", "식대", "기타",
                        "인쇄부수", "전체인원", "담당"
                    },
                    new[]
                    {
                        "rno", "pcgname", "cgname", "cnameclassno", "sssename", "itime", "studyplacename", "profnames", "infee",
                        "outfee", "infeetotal", "outfeetotal", "incount", "outcount", "feeloc", "pfee", "feebkpr", "feebrt", "feemat",
                        "feefoo", "feeetc", "prtcnt", "totcount", "managers"
                    }, vm.CMCalcs, vm.excelname);
            return View(vm);
        }

        /// <summary>
        /// Printable expense-statement popup for one record. It sets the popup title in ViewBag and
        /// passes vm.intval to the print query as its only argument.
        /// </summary>
        public ActionResult feep(VMMM vm)
        {
            ViewBag.PopupMenuName = "지출내역서";
            vm.CMCalcs = Dao.Get<CMCalc>("cm.cmcalc.print", vm.intval);
            return View(vm);
        }
    }
}
