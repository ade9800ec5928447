/*
 * Back-office actions that list and inspect lecture enrolments, attendance, survey responses,
 * deposits and B2B education records. Each action fills the incoming view model from named Dao
 * queries, passing filters in a Hashtable whose keys are query parameter names, and then renders
 * the view with that model. Paged lists set pagetotalcount by handing the first returned row to
 * GetCount. cmstandbylects first saves through lect.drop2day before it reads. rsv is the only
 * action that can skip the view: with isexceldown set it builds an HTML table, logs the export and
 * writes the table to the response as an .xls attachment.
 */
using GARVEDOR.Frame;
using GARVEDOR.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace GARVEDOR.BO.Controllers
{
    public partial class croomController : BOBaseController
    {
        /// <summary>
        /// 과정 스텐바이
        /// 강의등록완료/입금요청/입금대기/입금완료/입금취소
        /// </summary>
        /// <param name="vm"></param>
        /// <returns></returns>
        public ActionResult cmstandbylects(VMCM vm)
        {
            // 강의별 총수강생 업데이트
            Dao.Save("lect.drop2day", new Hashtable() {
                { "cmno", vm.intval },
                { "uno", SUserInfo.UserNo },
                { "uip", GetUserIP() }
            });

            // First() throws when no row matches vm.intval, so an existing cmno is required. The
            // loaded record's cmno, not the raw input, is what the later filters use.
            vm.CM = Dao.Get<CM>("cm.cm", new Hashtable
            {
                {"cmno", vm.intval}
            }).First();

            // Page size is fixed at 100 rows here, overriding the request, and is assigned before
            // vm is handed to SetHash.
            vm.pagerowcount = 100;

            // Hashtable.Add throws on a key that is already present, so every key added below must
            // be new to what SetHash returns.
            var param = SetHash(vm, true);
            param.Add("cmno", vm.CM.cmno);
            param.Add("isready", 1);


            // 강의신청현황 타이틀 검색
            if (vm.addstringval == "4")
            {
                // Tab values 4, 5 and 3 each stand for a group of statuses, passed as one
                // comma-separated string under statusin. Any other value, null included, is passed
                // through as a single status.
                param.Add("statusin", "0,2,4");
            }
            else if (vm.addstringval == "5")
            {
                param.Add("statusin", "5,8,9");
            }
            else if (vm.addstringval == "3")
            {
                param.Add("statusin", "6");
            }
            else
            {
                param.Add("status", vm.addstringval);
            }


            //강의신청관리에 보여지는 상태를 제외한 나머지는 보여주면 안됩니다.
            param.Add("paystatusnotin", "0,42,66");
            // This payment filter is added on top of the paystatusnotin exclusion. A value with no
            // matching case, such as null, adds no further filter. Case 2 combines paystatus 1
            // with rstatus 0.
            switch (vm.addstringval2)
            {
                case "0":
                    param.Add("paystatus", 21);
                    break;
                case "1":
                    param.Add("paystatus", 22);
                    break;
                case "2":
                    param.Add("paystatus", 1);
                    param.Add("rstatus", 0);
                    break;
                case "3":
                    param.Add("paystatus", 41);
                    break;
                case "4":
                    param.Add("refundcall", 1);
                    break;
                case "5":
                    param.Add("rstatus", 1);
                    break;
                case "6":
                    param.Add("rstatus", 2);
                    break;
                case "7":
                    param.Add("paystatus", 53);
                    break;
            }

            // Remove is a no-op when the key is absent, and it keeps the following Add from
            // throwing. The free-text search therefore always comes from addstringval5 here.
            param.Remove("searchtext");
            param.Add("searchtext", vm.addstringval5);
            vm.Lects = Dao.Get<Lect>("lect.lects", param);
            
            // When the query returns no rows, FirstOrDefault passes null to GetCount.
            vm.pagetotalcount = GetCount(vm.Lects.FirstOrDefault());

            // The code groups go to GetComCodes as one comma-separated string.
            vm.ComCodes = GetComCodes("typeman,typeedu,typegrade,typejob");

            return View(vm);
        }

        /// <summary>
        /// 출석부출력
        /// </summary>
        /// <returns></returns>
        public ActionResult cmlectattprint(VMCM vm)
        {
            // This is the title shown by the popup layout.
            ViewBag.PopupMenuName = "출석부출력";
            vm.CM = Dao.Get<CM>("cm.cm", new Hashtable
            {
                {"cmno", vm.intval}
            }).First();

            // Only enrolments with status 1 for the loaded course are included in the attendance
            // sheet.
            vm.Lects = Dao.Get<Lect>("lect.lects.att", new Hashtable { 
                {"status", 1},
                {"cmno", vm.CM.cmno}
            });

            return View(vm);
        }

        /// <summary>
        /// 인원신청(격려금)
        /// </summary>
        /// <param name="vm"></param>
        /// <returns></returns>
        public ActionResult encourages(VMLect vm)
        {
            // The year filter defaults to the current year as a string. stringval13 defaults to
            // username because it is used as a query key further down.
            vm.stringval = vm.stringval ?? DateTime.Now.Year.ToString();
            vm.stringval13 = vm.stringval13 ?? "username";
            // These empty lists let a GET render the form without running the search.
            vm.Lects = new List<Lect>();
            vm.CMs = new List<CM>();

            if (IsPost())
            {
                // isrebate is resolved from two flags. stringval11 set to "1" with stringval12
                // null gives 1. stringval11 null with stringval12 set to "p1" gives 0. Both set or
                // both null gives null. The last entry uses stringval13 as the key and stringval14
                // as the value, and it must not repeat another key, because the initializer calls
                // Add.
                vm.Lects = Dao.Get<Lect>("grade.lectgrades", new Hashtable
                {
                    {"tmno", vm.stringval2},
                    {"cgno", vm.stringval3},
                    {"cmno", vm.stringval4},
                    {"attrateunder", vm.stringval5},
                    {"est1not", vm.stringval6},
                    {"est2not", vm.stringval7},
                    {"est11not", vm.stringval8},
                    {"est12not", vm.stringval9},
                    {"est21not", vm.stringval10},
                    {"isrebate", (vm.stringval11 == "1" && vm.stringval12 == null) ? 1 : (vm.stringval11 == null && vm.stringval12 == "p1") ? (int?)0 : (int?)null},
                    {"cshapes", "0,2"},
                    {"cname", vm.stringval15},
                    {vm.stringval13, vm.stringval14}
                });
                // The total comes from the first grade row, and it is null when nothing matched.
                vm.pagetotalcount = GetCount(vm.Lects.FirstOrDefault());

                // The course dropdown uses the same tmno and cgno filters as the search, limited
                // to ismaster 0.
                vm.CMs = Dao.Get<CM>("cm.cms", new Hashtable
                {
                    {"tmno", vm.stringval2},
                    {"cgno", vm.stringval3},
                    {"cshapes", "0,2"},
                    {"ismaster", 0}
                });

                foreach(CM item in vm.CMs)
                {
                    // The class number is appended to each label. For example, text "Excel" with
                    // classno 3 becomes "Excel(3)".
                    item.text = string.Format("{0}({1})", item.text, item.classno);
                }
            }

            // Terms and groups are loaded on every request, POST or not, so the filter dropdowns
            // are always filled.
            vm.Terms = Dao.Get<Term>("cm.term.ys", new Hashtable { });
            vm.CGs = Dao.Get<CG>("cm.cgs", new Hashtable
            {
                {"isdel", (int)YN.N},
                {"issecond", 1}
            });

            // A blank EmailSend is supplied for the view's mail form.
            vm.EmailSend = new EmailSend();

            return View(vm);
        }

        public ActionResult encourageset(VMLect vm)
        {
            // The list is loaded with no filter parameters.
            vm.SCDLects = Dao.Get<SCDLect>("lect.scdlects", new Hashtable { });
            return View(vm);
        }
        /// <summary>
        /// 설문응답현황
        /// </summary>
        /// <returns></returns>
        public ActionResult rss(VMLect vm)
        {
            var param = SetHash(vm, false);
            // The year applies only when no tmno is chosen. Picking a tmno sends tyear as null, so
            // the term alone filters.
            param.Add("tyear", !string.IsNullOrEmpty(vm.stringval2) ? null : vm.stringval);
            param.Add("tmno", vm.stringval2);
            param.Add("cshape", vm.stringval3);
            param.Add("rstype", vm.stringval4);
            // A single text box serves two searches: searchtype teachername sends it as
            // teachername, and any other searchtype sends it as cnamelike.
            if (vm.searchtype == "teachername") {
                param.Add("teachername", vm.stringval5);
            } else {
                param.Add("cnamelike", vm.stringval5);
            }

            vm.CMRSs = Dao.Get<CMRS>("lect.cmrss", param);
            vm.pagetotalcount = GetCount(vm.CMRSs.FirstOrDefault());
            vm.Terms = Dao.Get<Term>("cm.term.ys", new Hashtable());
            return View(vm);
        }
        /// <summary>
        /// 설문현황 > 설문현황상세
        /// </summary>
        /// <returns></returns>
        public ActionResult rsv(VMLect vm)
        {
            // 설문정보 
            vm.CMRS = Dao.Get<CMRS>("lect.cmrs",vm.intval).First();
            // The export runs only when isexceldown equals YN.Y. Otherwise only the question list
            // is loaded for the page.
            if (vm.isexceldown == (int)YN.Y)
            {
                // 질문목록 조회
                vm.RSCQs = Dao.Get<RSCQ>("lect.rscq",vm.CMRS.rscno);
                // 수강생 질문 응답
                vm.LectRSs = Dao.Get<LectRS>("lect.lectrss",vm.CMRS.rsno);

                // 질문 갯수
                var rscqcount = vm.RSCQs.Select(s => s.rscqno).Distinct().Count();
                // The HTML table is rendered into this StringWriter and later sent with an Excel
                // content type and an .xls file name.
                using (System.IO.StringWriter sw = new System.IO.StringWriter())
                {
                    using (HtmlTextWriter hw = new HtmlTextWriter(sw))
                    {
                        HtmlTable table = new HtmlTable();
                        HtmlTableRow row = new HtmlTableRow();
                        HtmlTableCell cell = new HtmlTableCell();
                        // Six fixed columns (customer, name, ID, position, application type,
                        // response time) come before one column per distinct question. For
                        // example, 10 questions give a span of 16.
                        cell.ColSpan = rscqcount + 6;
                        cell.InnerText = "● 과정정보 : " + string.Format("{0} | {1} | {2} | {3}반", vm.CMRS.tmname, vm.CMRS.cshapename, vm.CMRS.cname, vm.CMRS.classno);
                        row.Cells.Add(cell);
                        table.Rows.Add(row);


                        row = new HtmlTableRow();
                        cell = new HtmlTableCell();
                        cell.ColSpan = rscqcount + 6;
                        // The teacher name is added only for rstype 1 when a name is present.
                        if (vm.CMRS.rstype == 1 && !string.IsNullOrEmpty(vm.CMRS.teachername))
                        {
                            cell.InnerText = "● 설문종류/설문지 : " + string.Format("{0} ({1}) / {2}", vm.CMRS.rstypename, vm.CMRS.teachername, vm.CMRS.rscname);
                        }
                        else
                        {
                            cell.InnerText = "● 설문종류/설문지 : " + string.Format("{0} / {1}", vm.CMRS.rstypename, vm.CMRS.rscname);
                        }
                        row.Cells.Add(cell);
                        table.Rows.Add(row);

                        row = new HtmlTableRow();
                        cell = new HtmlTableCell();
                        cell.ColSpan = rscqcount + 6;
                        // Multiplying by 1.0 forces floating-point division. For example, 7 of 20
                        // gives 35, and with "#,0.#" 2 of 3 shows as 66.7.
                        cell.InnerText = "● 설문참여/대상 : " + string.Format("{0} / {1} ({2}%)", vm.CMRS.countok, vm.CMRS.countlect, ((vm.CMRS.countok / (vm.CMRS.countlect * 1.0) * 100).ToString("#,0.#")));
                        row.Cells.Add(cell);
                        table.Rows.Add(row);

                        row = new HtmlTableRow();
                        cell = new HtmlTableCell();
                        cell.InnerText = "고객사";
                        cell.BgColor = "gray";
                        cell.Align = "center";
                        row.Cells.Add(cell);

                        cell = new HtmlTableCell();
                        cell.InnerText = "이름";
                        cell.BgColor = "gray";
                        cell.Align = "center";
                        row.Cells.Add(cell);

                        cell = new HtmlTableCell();
                        cell.InnerText = "ID";
                        cell.BgColor = "gray";
                        cell.Align = "center";
                        row.Cells.Add(cell);

                        cell = new HtmlTableCell();
                        cell.InnerText = "직급";
                        cell.BgColor = "gray";
                        cell.Align = "center";
                        row.Cells.Add(cell);

                        cell = new HtmlTableCell();
                        cell.InnerText = "신청구분";
                        cell.BgColor = "gray";
                        cell.Align = "center";
                        row.Cells.Add(cell);

                        cell = new HtmlTableCell();
                        cell.InnerText = "설문참여일시";
                        cell.BgColor = "gray";
                        cell.Align = "center";
                        row.Cells.Add(cell);
                        // The header numbers 1..rscqcount line up with the answer cells below.
                        // Both count the distinct rscqno values in RSCQs.
                        for (int i = 0; i < rscqcount; i++)
                        {
                            cell = new HtmlTableCell();
                            cell.InnerText = (i + 1).ToString();
                            cell.BgColor = "gray";
                            cell.Align = "center";
                            row.Cells.Add(cell);
                        }


                        table.Rows.Add(row);

                        // Each learner gets one row, taken from the first of their answer rows,
                        // which supplies the profile columns.
                        foreach (var lectno in vm.LectRSs.Select(s => s.lectno).Distinct())
                        {
                            var lectrs = vm.LectRSs.Where(w => w.lectno == lectno).First();
                            row = new HtmlTableRow();
                            cell = new HtmlTableCell();
                            cell.InnerText = lectrs.asname;
                            row.Cells.Add(cell);

                            cell = new HtmlTableCell();
                            cell.InnerText = lectrs.username;
                            row.Cells.Add(cell);

                            cell = new HtmlTableCell();
                            cell.InnerText = lectrs.userid;
                            row.Cells.Add(cell);

                            cell = new HtmlTableCell();
                            cell.InnerText = lectrs.ccpositionname;
                            row.Cells.Add(cell);

                            cell = new HtmlTableCell();
                            cell.InnerText = lectrs.isrebatename;
                            row.Cells.Add(cell);

                            cell = new HtmlTableCell();
                            cell.InnerText = lectrs.cdtymdhm;
                            row.Cells.Add(cell);

                            // Columns follow the order in which each rscqno first appears in
                            // RSCQs, which matches the header numbering.
                            foreach (var rscqno in vm.RSCQs.Select(s => s.rscqno).Distinct())
                            {
                                var rscq = vm.RSCQs.Where(w => w.rscqno == rscqno).First();
                                cell = new HtmlTableCell();
                                // For atype 2, the stored answer text is shown as is, and a null
                                // text becomes empty.
                                if( rscq.atype == 2 && vm.LectRSs.Where(w => w.lectno == lectno && w.rscqno == rscqno).Count() > 0 ) {
                                    cell.InnerText = vm.LectRSs.Where(w => w.lectno == lectno && w.rscqno == rscqno).First().atext ?? "";
                                } else {
                                    // Otherwise atext is read as a comma-separated list of chosen
                                    // qino values. Both sides are wrapped in commas so that 1
                                    // cannot match 11. For example, atext "2,5" becomes ",2,5,",
                                    // which contains ",5," but not ",1,". The rno of each matching
                                    // option is joined with commas, and the cell stays empty when
                                    // the learner gave no answer.
                                    if (vm.RSCQs.Where(w => w.rscqno == rscqno).Count() > 0 && vm.LectRSs.Where(w => w.lectno == lectno && w.rscqno == rscqno).Count() > 0)
                                    {
                                        cell.InnerHtml = string.Join(",", vm.RSCQs.Where(w => w.rscqno == rscqno && string.Format(",{0},", vm.LectRSs.Where(w2 => w2.lectno == lectno && w2.rscqno == rscqno).First().atext ?? "").Contains(string.Format(",{0},", w.qino))).Select(s => s.rno));
                                    }
                                }

                                cell.Align = "left";
                                row.Cells.Add(cell);
                            }
                            table.Rows.Add(row);
                        }
                        // The table is rendered only after all rows are added, so the writer holds
                        // the complete document.
                        table.RenderControl(hw);
                        // The export is logged only when the request bound an excellog, stamped
                        // with the current user number and IP.
                        if (vm.excellog != null)
                        {
                            vm.excellog.userno = SUserInfo.UserNo;
                            vm.excellog.userip = GetUserIP();
                            Dao.Save<Excellog>("excellog.in", vm.excellog);
                        }
                        // ClearContent discards any buffered output before the file is written.
                        // Response.End stops the request, so the null return never reaches a view.
                        Response.ClearContent();
                        Response.AddHeader("content-disposition", "attachment;filename=" + "Research.xls");
                        Response.AddHeader("Content-Type", "application/vnd.ms-excel");
                        Response.Output.Write(sw.ToString());
                        Response.End();


                        return null;
                    }
                }


            } else {

                // 질문목록 조회
                vm.RSCQs = Dao.Get<RSCQ>("lect.cmrscqs",vm.CMRS.rsno);
            }

            // This is reached only on the non-export path, where RSCQs came from lect.cmrscqs
            // keyed by rsno instead of rscno.
            return View(vm);
                    
        }
        /// <summary>
        /// 입금현황
        /// </summary>
        /// <param name="vm"></param>
        /// <returns></returns>
        public ActionResult deliveries(VMLect vm)
        {
            var param = SetHash(vm, false);
            // On a GET, both the start and end dates default to today.
            if( !IsPost() ) vm.stringval = vm.stringval2 = DateTime.Now.ToString("yyyy-MM-dd");
            // With only an end date, the start becomes 1900-01-01. With only a start date, the end
            // becomes the current time. With an end date, 23:59:59 is appended so the whole end
            // day is included.
            param.Add("payokstime", (!string.IsNullOrEmpty(vm.stringval2) && string.IsNullOrEmpty(vm.stringval)) ? "1900-01-01" : vm.stringval); // 기본 값 
            param.Add("payoketime", (!string.IsNullOrEmpty(vm.stringval) && string.IsNullOrEmpty(vm.stringval2) ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") : (string.IsNullOrEmpty(vm.stringval2) ? null : string.Format("{0} 23:59:59", vm.stringval2))));
            param.Add("isdvr", vm.stringval3);
            // The key is built from stringval4. For example, "3" sets isdvrcode3 to 1.
            param.Add("isdvrcode" + vm.stringval4, 1);
            // stringval5 names the search key, defaulting to the name of YNS.all, and stringval6
            // is its value.
            vm.stringval5 = vm.stringval5 ?? YNS.all.ToString();
            param.Add(vm.stringval5, vm.stringval6);
            vm.PayDVRs = Dao.Get<PayDVR>("pay.paydvrs", param);
            vm.pagetotalcount = GetCount(vm.PayDVRs.FirstOrDefault());
            // This packs four preset start dates separated by semicolons: 6 days, 14 days, one
            // month and two months before today.
            vm.stringval20 = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd") +
                            ";" + DateTime.Now.AddDays(-14).ToString("yyyy-MM-dd") +
                            ";" + DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd") +
                            ";" + DateTime.Now.AddMonths(-2).ToString("yyyy-MM-dd");
            return View(vm);
        }

        public ActionResult edub2bs(VMLect vm)
        {
            // This is a plain paged list using only the filters that SetHash builds.
            var param = SetHash(vm, false);
            vm.EduB2Bs = Dao.Get<EduB2B>("lect.edub2bs", param);
            vm.pagetotalcount = GetCount(vm.EduB2Bs.FirstOrDefault());

            return View(vm);

        }

        /// <summary>
        /// B2B 수강 상세
        /// </summary>
        /// <param name="vm"></param>
        /// <returns></returns>
        public ActionResult edub2b(VMLect vm)
        {
            // The list query is reused with a single eduno, and First throws when no record
            // exists.
            vm.EduB2B = Dao.Get<EduB2B>("lect.edub2bs", new Hashtable() { { "eduno", vm.intval } }).First();

            // The list starts empty so the view gets a list even when the record has no file
            // group.
            vm.FileList = new List<File>();
            if( vm.EduB2B.fgno.HasValue ) {
                vm.FileList = GetFiles( vm.EduB2B.fgno.Value );
            }
            return View(vm);
        }

        /// <summary>
        /// 집합교육결석관리
        /// </summary>
        /// <param name="vm"></param>
        /// <returns></returns>
        public ActionResult attoffs(VMLect vm)
        {
            // The date defaults to today and is passed to the query as its only argument.
            vm.stringval = vm.stringval ?? DateTime.Now.ToString("yyyy-MM-dd");
            vm.CMInnings = Dao.Get<CMInning>("lect.attoffs", vm.stringval);
            vm.pagetotalcount = GetCount(vm.CMInnings.FirstOrDefault());
            
            return View(vm);
        }

        public ActionResult attoff( VMLect vm )
        {
            // First throws when longval matches no session.
            vm.CMInning = Dao.Get<CMInning>("lect.cminning", vm.longval).First();
            // Learners are loaded by the cmino of the session that was found, not by the raw
            // input.
            vm.LectInnings = Dao.Get<LectInning>("lect.lectinnings.foratt", vm.CMInning.cmino);
            vm.pagetotalcount = GetCount(vm.LectInnings.FirstOrDefault());
            
            return View(vm);
        }
    }
}
