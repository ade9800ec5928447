/*
 * Serves three admin screens in one partial controller: course grade listings with optional Excel
 * export, a lecture attachment form, and a payment search with optional Excel export. gradeall and
 * pay follow the same path. SetHash turns the view model into a Hashtable of query parameters,
 * extra filter keys are added, Dao.Get runs a named query, and GetCount is given the first row (or
 * null when nothing came back) to set the page total. Each action then returns either the view or
 * an ExportExcel result. atts only loads a lecture and its pages and sets default times for the
 * form.
 */
using GARVEDOR.Frame;
using GARVEDOR.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;


namespace GARVEDOR.BO.Controllers
{
    public partial class croomController : BOBaseController
    {
        //수료 점수처리
        public ActionResult gradeall(VMLect vm, string searchGo)
        {
            // Normalises the search flag: null or blank becomes "", "1" becomes "T", and any other
            // value becomes "F". Only "T" forces the query further down.
            searchGo = string.IsNullOrWhiteSpace(searchGo) ? "" : searchGo == "1" ? "T" : "F";

            vm.IsAdmin = SUserInfo.IsAdmin;
            vm.ComCodes = this.GetComCodes("studyplace");
            ViewBag.fronturl = GetConfig("fronturl");
            ViewBag.reporturl = GetConfig("reporturl");
            // When the dynamic ViewBag flag is true, the tab is forced to 4, so these users always
            // get the assignment listing.
            if(ViewBag.IsSubAdmin97)
            {
                vm.tabidx = 4;
            }
            // Hashtable.Add throws on a duplicate key, so none of the keys added below may already
            // be put in by SetHash.
            Hashtable param = this.SetHash(vm, true);

            param.Add("edate1", vm.stringval);
            // The end date gets 23:59:59 appended so the whole last day is included; "edate1" is
            // added even when empty, but "edate2" only when a value exists.
            if (!string.IsNullOrWhiteSpace(vm.stringval12))
            {
                param.Add("edate2", vm.stringval12 + " 23:59:59");
            }
            param.Add("cshape", vm.stringval2);
            param.Add("cname", vm.stringval3);
            param.Add("cnamestr", vm.stringval3);
            param.Add("iscomplete", vm.stringval4);
            param.Add("studyplace", vm.stringval5);
            param.Add("sdateall", vm.stringval8);
            param.Add("edateall", vm.stringval9);
            param.Add("asname", vm.stringval10);
            param.Add("mobile", vm.stringval11);
            param.Add("attendance", vm.stringval13);
            param.Add("LeaveUserView", "Y");
            // Strips hyphens and regroups 10 digits as 3-3-4 and 11 digits as 3-4-4, e.g.
            // "01012345678" becomes "010-1234-5678". Other lengths keep the input as typed. Both
            // the view model and the parameter get the formatted value.
            if (!string.IsNullOrEmpty(vm.stringval11))
            {
                var mobiletemp = vm.stringval11.Replace("-", "");
                if (mobiletemp.Length == 10)
                {
                    vm.stringval11 = mobiletemp.Substring(0, 3) + "-" + mobiletemp.Substring(3, 3) + "-" + mobiletemp.Substring(6);
                }
                else if (mobiletemp.Length == 11)
                {
                    vm.stringval11 = mobiletemp.Substring(0, 3) + "-" + mobiletemp.Substring(3, 4) + "-" + mobiletemp.Substring(7);
                }
                param["mobile"] = vm.stringval11;
            }

            // True only when stringval through stringval11 are all empty; stringval12 and
            // stringval13 do not count as filters here.
            var nosearch = string.IsNullOrEmpty(vm.stringval) && string.IsNullOrEmpty(vm.stringval2) && string.IsNullOrEmpty(vm.stringval3) && string.IsNullOrEmpty(vm.stringval4) && string.IsNullOrEmpty(vm.stringval5) 
                && string.IsNullOrEmpty(vm.stringval6) && string.IsNullOrEmpty(vm.stringval7) && string.IsNullOrEmpty(vm.stringval8) && string.IsNullOrEmpty(vm.stringval9) && string.IsNullOrEmpty(vm.stringval10) && string.IsNullOrEmpty(vm.stringval11);

            if (nosearch)
            {
                param.Add("ustatus", 0);
            }
            else
            {
                param.Add("ustatus", 99);
            }

            if (!string.IsNullOrEmpty(vm.stringval6))
            {
                // The parameter key comes from the request itself. stringval6 names the key and
                // stringval7 gives its value, so a name that matches a key already added makes Add
                // throw.
                param.Add(vm.stringval6, vm.stringval7);
            }
            // The export log is stamped with the current user and IP before any export below uses
            // it.
            if (vm.excellog != null)
            {
                vm.excellog.userno = SUserInfo.UserNo;
                vm.excellog.userip = GetUserIP();
            }
            ViewBag.userno = SUserInfo.UserNo;
            // Type 97 users always run the query. Other users run it only on an explicit search or
            // an Excel export, and otherwise get an empty list.
            if (searchGo == "T" || (vm.isexceldown == 1 && SUserInfo.UserType != 97) || SUserInfo.UserType == 97)
            {
                // Only tabs 0, 2, 3 and 4 run a query. Any other index skips the query and leaves
                // pagetotalcount as it was.
                switch (vm.tabidx)
                {
                    case 0:
                        //순서대로 정렬
                        param.Add("orderby", "ua.asname,ua.asno,u.username");
                        vm.Lects = this.Dao.Get<Lect>("grade.lectgradesToAll", param);
                        if (vm.Lects.Any())
                        {
                            vm.Lects = vm.Lects.Select(x =>
                            {
                                // Removes every "제" and "호" character from the completion number,
                                // e.g. "제123호" becomes "123". A null number becomes "".
                                x.completeno = x.completeno != null ? x.completeno.Replace("제", "").Replace("호", "") : "";
                                return x;
                            }).ToList();
                        }

                        if (vm.isexceldown == 1)
                        {
                            // colName and colStr are parallel arrays. Header i is filled from the
                            // property named at colStr[i], so any edit must keep both arrays the
                            // same length and order.
                            string[] colName = { "순번", "결제번호", "사용자ID", "이름", "주민번호", "교육생연락처", "교육유형", "교육구분", "기술인분류", "직무분야", "전문분야", "교육목적", "등급", "교육시작일", "교육종료일"
                                                , "집체교육 출석일", "과정명", "수료번호", "교육이수시간", "진도율", "평가점수", "과제점수", "총점", "온라인집체교육출석여부", "강의평가", "업체명", "업체주소",  "사업자등록번호", "고용보험관리번호", "업태", "종목", "대표자", "학력", "직위",
                                                "업체담당자", "업체담당자 연락처", "교육비", "환급여부", "환급액", "환급은행명", "환급계좌", "환급계좌예금주", "계산서이메일", "소속협회", "교육상위분류", "교육하위분류", "교육장소", "교육연도","수료여부" };

                            string[] colStr = { "rno", "payno", "userid", "username", "userpno", "mobile", "cshapename", "edukind", "typemanname", "typejobname", "zstring0", "typeeduname", "typegradename", "sdatestr", "edatestr"
                                                , "zstring3", "cname", "completeno", "studytime", "attrate", "ex1point", "sd0point", "tpointstr", "isoffabsstr", "rs0point", "asname", "addr",  "brno", "eino", "btype","bkind", "ceoname", "slevelName", "uduty", "mname","mphone"
                                                , "payamt", "isrebatename", "rbankamt", "rbank", "rbankaccnum", "rbankuser", "taxemail", "association", "pcgname", "cgname", "studyplacename", "tyear","iscompletename"};

                            // The file name appends year, month and day without zero padding, so
                            // month 3 day 5 gives "35". The null and ",2,4" arguments are passed
                            // through to ExportExcel unchanged.
                            return this.ExportExcel(colName, colStr, vm.Lects, string.Format("성적처리전체{0}{1}{2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day), null, ",2,4", excellog: vm.excellog);
                        }

                        // Runs only when no export happened, because the export branch returns
                        // early.
                        vm.pagetotalcount = this.GetCount(vm.Lects.FirstOrDefault());

                        break;

                    case 2:
                    case 3:

                        // Tabs 2 and 3 share one query and differ only in extype: 0 for tab 2, 1
                        // for tab 3.
                        param.Add("extype", vm.tabidx == 2 ? 0 : 1);
                        param.Add("estate", vm.addstringval2);
                        param.Add("isbyadmin", vm.addstringval3);
                        vm.LectEXes = this.Dao.Get<LectEX>("lect.lectexes.all", param);

                        if (vm.isexceldown == 1)
                        {

                            string[] colName = { "No", "운영기수", "구분", "고객사", "교육장", "과정명", "시험명", "교육생", "ID", "핸드폰", "교육시작일", "교육종료일", "응시일자(제출일자)", "경과시간", "IP", "응시상태", "총점", "수료여부", "점수종류" };
                            string[] colStr = { "rno", "sseq", "isrebatename", "asname", "studyplacename", "cname", "exname", "username", "userid", "mobile", "leststr", "leestrExcel", "estarteend", "eseterm", "eip", "estatename", "tpoint", "iscompletename", "isbyadminname" };

                            return this.ExportExcel(colName, colStr, vm.LectEXes, "성적처리평가" + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day, excellog: vm.excellog);
                        }

                        vm.pagetotalcount = this.GetCount(vm.LectEXes.FirstOrDefault());
                        break;
                    case 4:
                        //과제 성적처리
                        param.Add("sdtype", 0);
                        vm.LectSDs = new List<LectSD>();
                        param.Add("sdstate", vm.addstringval2);
                        param.Add("cpointchk", vm.addstringval3);
                        param.Add("mosarate", vm.addstringval4);
                        // The key name depends on config. With isstaging "1" the query receives
                        // "isproductx" instead of "isproduct", with the value 1 either way.
                        param.Add("isproduct" + (GetConfig("isstaging") == "1" ? "x" : ""), 1);
                        vm.LectSDs = this.Dao.Get<LectSD>("lect.lectsds.all", param);

                        if (vm.isexceldown == 1)
                        {

                            string[] colName = { "No", "운영기수", "교육장", "과정명", "교육생", "ID", "핸드폰", "교육시작일", "교육종료일", "상태", "점수", "첨삭", "모사", "최근제출일(IP)", "최근평가일(IP)", "수료여부" };
                            string[] colStr = { "rno", "sseq", "studyplacename", "cname", "username", "userid", "mobile", "leststr", "leestrExcel", "sdstatename", "cpoint2", "feedbox", "copyratename","submittimeip_format", "checktimeip_format", "iscompletename" };

                            return this.ExportExcel(colName, colStr, vm.LectSDs, "성적처리과제" + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day, excellog: vm.excellog);
                        }

                        vm.pagetotalcount = this.GetCount(vm.LectSDs.FirstOrDefault());
                        break;
                }
            }
            else
            {
                // No query ran, so the view gets an empty Lects list; LectEXes and LectSDs stay as
                // the model binder left them.
                vm.Lects = new List<Lect>();
            }

            return View(vm);
        }

        //공지 첨부파일 추가
        public ActionResult atts(VMLect vm)
        {
            // First() throws InvalidOperationException when no lecture matches longval, so this
            // action requires an existing lecture number.
            vm.Lect = this.Dao.Get<Lect>("lect.lects", new Hashtable { { "lectno", vm.longval } }).First();
            // Only pages with isscd 0 are loaded for the lecture found above.
            vm.LectInningPages = this.Dao.Get<LectInningPage>("lect.lectinningpages", new Hashtable { { "lectno", vm.Lect.lectno }, { "isscd", 0 } });
            // 날짜 null 에러 때문에 추가함.
            vm.Lect.sstime = DateTime.Now;
            // The default time range runs one hour from now.
            vm.Lect.setime = DateTime.Now.AddHours(1);
            return View(vm);
        }

        public ActionResult pay(VMCRoom vm)
        {
            // On the first GET the page size is 50, and stringval4 is set so the refund clause
            // below is included by default.
            if (!IsPost())
            {
                vm.pagerowcount = 50;
                vm.stringval4 = "1";
            }

            if (vm.isexceldown == 1)
            {
                // An export asks for a page of one million rows so that one query returns every
                // matching row.
                vm.pagerowcount = 1000000;
            }

            Hashtable param = this.SetHash(vm);
            param.Add("cdts", vm.stringval);
            // Same end-of-day padding as the search end date, or null when no end date is given.
            param.Add("cdte", string.IsNullOrEmpty(vm.stringval2) ? null : vm.stringval2 + " 23:59:59");
            string pstatusall = null;
            if (vm.stringval3 != null)
            {
                // Keeps only digits and commas before the list is put into the status clause, e.g.
                // "1, 3x" becomes "1,3".
                var pstatuses = new string(vm.stringval3.Where(ch => char.IsDigit(ch) || ch == ',').ToArray());
                // The first clause opens " and ((", each later clause adds " or (...)", and the
                // closing ")" is appended only once at the end. For statuses "2" plus the refund
                // flag this gives " and ((p.pstatus in (2) and (...)) or (pr.rfdno is not null and
                // pr.rstatus = 0))".
                pstatusall = " and ((p.pstatus in (" + pstatuses + ") and (pr.rstatus is null or p.rstatus = 0))";
            }
            if (vm.stringval4 != null)
            {
                pstatusall = pstatusall == null ? "and ((pr.rfdno is not null and pr.rstatus = 0)"
                                : pstatusall + " or (pr.rfdno is not null and pr.rstatus = 0)";
            }
            // Uses a substring test, so "1,2" or "12" adds both this clause and the next one.
            if ((vm.stringval5 ?? "").Contains("1"))
            {
                //부분환불을 하였지만, 결제금액이 환불금액보다 높은 결제건 추가 15.06.25
                pstatusall = pstatusall == null ? "and ((pi.rstatus=1 and p.payamt>p.refundamt)"
                                : pstatusall + " or (pi.rstatus=1 and p.payamt>p.refundamt)";
            }
            if ((vm.stringval5 ?? "").Contains("2"))
            {
                //결제금액과 환불금액이 같은 건 추가 15.06.25
                pstatusall = pstatusall == null ? "and ((p.rstatus > 0 and p.payamt=p.refundamt)"
                                : pstatusall + " or (p.rstatus > 0 and p.payamt=p.refundamt)";
            }
            // Closes the outer parenthesis only when at least one clause was built; otherwise
            // pstatusall stays null.
            pstatusall = pstatusall == null ? pstatusall : pstatusall + ")";


            param.Add("isunpay", vm.stringval18);
            param.Add("pstatusall", pstatusall);
            param.Add("ptypein", vm.stringval7);
            param.Add("isjoin", vm.stringval8);
            // The business number is sent without hyphens.
            param.Add("brno", string.IsNullOrEmpty(vm.stringval10) ? null : vm.stringval10.Replace("-", ""));
            param.Add("piptype", vm.stringval11);
            param.Add("cshape", vm.stringval12);
            param.Add("pcgno", vm.stringval13);
            param.Add("isrebates", vm.stringval14);
            param.Add("certcode", TestCode1);
            if (!string.IsNullOrEmpty(vm.stringval16))
            {
                // The search text goes under the key named by stringval15, or "usernameiditemname"
                // when none is given, and only when text was entered.
                param.Add(vm.stringval15 ?? "usernameiditemname", vm.stringval16);
            }
            param.Add("isgroup", vm.stringval17);
            param.Add("estart", vm.stringval20);
            param.Add("eend", string.IsNullOrEmpty(vm.stringval21) ? null : vm.stringval21 + " 23:59:59");
            param.Add("studyplace", vm.stringval22);
            param.Add("mobile", vm.stringval23);

            // Same 3-3-4 or 3-4-4 regrouping as in gradeall. It overwrites the raw "mobile" value
            // added just above.
            if (!string.IsNullOrEmpty(vm.stringval23))
            {
                var mobiletemp = vm.stringval23.Replace("-", "");
                if (mobiletemp.Length == 10)
                {
                    vm.stringval23 = mobiletemp.Substring(0, 3) + "-" + mobiletemp.Substring(3, 3) + "-" + mobiletemp.Substring(6);
                }
                else if (mobiletemp.Length == 11)
                {
                    vm.stringval23 = mobiletemp.Substring(0, 3) + "-" + mobiletemp.Substring(3, 4) + "-" + mobiletemp.Substring(7);
                }
                param["mobile"] = vm.stringval23;
            }

            vm.PayItems = this.Dao.Get<PayItem>("cr.payitems", param);
            vm.pagetotalcount = this.GetCount(vm.PayItems.FirstOrDefault());


            vm.CGs = this.Dao.Get<CG>("cm.cgs", new Hashtable { { "istop", 1 }, { "isdel", 0 }, { "isuse", 1 } });
            vm.ComCodes = this.GetComCodes("typeman,typeedu,typegrade,typejob,studyplace");

            // Four preset start dates for the view, joined by semicolons in yyyy-MM-dd format: 6
            // days ago, 14 days ago, one month ago and two months ago.
            vm.stringval19 = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd") + ";" + DateTime.Now.AddDays(-14).ToString("yyyy-MM-dd") + ";" + DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd") + ";" + DateTime.Now.AddMonths(-2).ToString("yyyy-MM-dd");

            if (vm.isexceldown == 1)
            {
                //교육장소명 추가, 모교육장명 추가
                foreach (var payItem in vm.PayItems)
                {
                    // Place names are matched against the "studyplace" common codes by ccode. When
                    // no code matches, the name stays null and the Excel cell is left empty.
                    payItem.studyplacename =
                        vm.ComCodes.Where(w=> w.cgroup.ToString() == "studyplace" && w.ccode == payItem.studyplace).FirstOrDefault()?.cname;
                    payItem.cmistudyplacename =
                        vm.ComCodes.Where(w => w.cgroup.ToString() == "studyplace" && w.ccode == payItem.cmistudyplace).FirstOrDefault()?.cname;
                }
                if (vm.excellog != null)
                {
                    vm.excellog.userno = SUserInfo.UserNo;
                    vm.excellog.userip = GetUserIP();
                }
                string[] colName = { "결제번호", "신청자이름", "ID", "주민번호", "핸드폰", "회사명", "상품유형", "환급여부", "상품명", "결제금액", "결제방법", "입금금액", "환불금액", "신청일", "신청일시", "입금일", "결제상태", "환급은행명", "환급계좌번호", "환급예금주", "교육장소", "강좌교육시작일", "강좌교육종료일", "신청교육장소", "교육종료일", "기술인분류", "교육구분", "직무분야", "등급", "목적", "수료여부" };

                string[] colStr = { "payno", "username", "userid", "userpno", "mobile", "asname", "cshapename", "isrebatename", "itemname", "payamt", "pptypename", "payamt", "refundamt", "cdtymd", "cdtymdhms", "payymd", "pstatusname2", "rbank", "rbankaccnum", "tbankuser", "studyplacename", "sdateymd", "edateymd", "cmistudyplacename", "cmiestartymd", "tmname", "edukind", "tjname", "tgname", "tename","completename" };

                // The file name uses the same unpadded year, month and day pattern as the grade
                // export.
                return this.ExportExcel(colName, colStr, vm.PayItems, "ProductSales_" + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day, excellog: vm.excellog);
            }

            // Without an export the view receives the page of pay items along with the category
            // and code lists loaded above.
            return View(vm);
        }


    }
}
