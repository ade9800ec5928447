/*
 * Serves three admin screens. One lists attendance and can export it to Excel. One shows a paged
 * list of course offerings for grading. One shows a tabbed detail view of a single offering. Each
 * action copies the view model's generic string fields into a Hashtable of filter values and
 * passes it to Dao.Get with a query key. The results go back onto the view model, along with a
 * paging total from GetCount. In grade, every tab's queries depend on the cmno of the offering
 * loaded first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using GARVEDOR.Base;
using GARVEDOR.Frame;
using GARVEDOR.Model;
using System.Web.UI;
using System.Net.Http;
using System.Runtime.CompilerServices;

namespace GARVEDOR.BO.Controllers
{
    public partial class croomController : BOBaseController
    {
        /// <summary>
        /// Both branches use the same filter values. An isexceldown of 1 runs the "2" variant of
        /// the query and returns a file instead of the paged view.
        /// </summary>
        public ActionResult attscds(VMLect vm)
        {
            vm.ComCodes = GetComCodes("studyplace");
            ViewBag.reporturl = GetConfig("reporturl");
            Hashtable param = SetHash(vm);
            // Hashtable.Add throws on a key already present, so SetHash must not have already set
            // any of these keys.
            param.Add("edate", vm.stringval);
            param.Add("cname", vm.stringval2);
            param.Add("studyplace", vm.stringval3);
            param.Add("stringval17", vm.stringval17);
            param.Add("stringval4", vm.stringval4);
            param.Add("stringval5", vm.stringval5);
            param.Add("stringval6", vm.stringval6);
            if (vm.isexceldown == 1)
            {
                vm.Lects = Dao.Get<Lect>("lect.lectinnings.forattscd2", param);

                if (vm.Lects.Any())
                {
                    // Fills cshapename2, the exported column, with at most three characters of
                    // cshapename, so "ABCDE" becomes "ABC". Null, empty or short values pass
                    // through unchanged.
                    vm.Lects.ToList().ForEach(i => i.cshapename2 = string.IsNullOrEmpty(i.cshapename) || i.cshapename.Length <= 3 ? i.cshapename : i.cshapename.Substring(0, 3));
                }
                // The export is logged with the current user number and IP only when the request
                // carried an excellog.
                if (vm.excellog != null)
                {
                    vm.excellog.userno = SUserInfo.UserNo;
                    vm.excellog.userip = GetUserIP();
                    Dao.Save<Excellog>("excellog.in", vm.excellog);
                }
                // Headers and columns are matched by position, 18 each, so adding or moving a
                // column means editing both arrays at the same index.
                var headers = new string[] { "No", "교육장", "아이디", "교육생이름", "교육생 전화번호", "이메일", "교육유형", "과정명", "기술인분류", "교육목적", "등급", "직무분야", "전문분야", "교육시작일", "교육종료일", "출석일", "집합교육출석여부", "수료여부" };
                var columns = new string[] { "rnorvt", "studyplacename", "userid", "username", "mobile", "email", "cshapename2", "cname", "zstring0", "zstring1", "zstring2", "zstring4", "zstring5", "sdatestr", "edatestr", "zstring3", "istatusname", "iscompletename" };
                // Month and day are not zero-padded, so the file name length varies with the date.
                var filename = string.Format("attscds_{0}{1}{2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                return ExportExcel(headers, columns, vm.Lects, filename);
            }
            else
            {
                vm.Lects = Dao.Get<Lect>("lect.lectinnings.forattscd", param);

                // The total is read from the first row; with no rows GetCount receives null.
                vm.pagetotalcount = GetCount(vm.Lects.FirstOrDefault());
                return View(vm);
            }
        }

        public ActionResult grades(VMCM vm)
        {
            vm.IsAdmin = SUserInfo.IsAdmin;
            // Passes false to SetHash, unlike attscds.
            Hashtable param = SetHash(vm, false);
            // The year filter is sent only when no term number (stringval2) is given, so a chosen
            // term overrides the year.
            param.Add("tyear", string.IsNullOrEmpty(vm.stringval2) ? vm.stringval : null);
            param.Add("tmno", vm.stringval2);
            param.Add("cshape", vm.stringval3);
            // Values "0", "1", "3" and "4" each add one completion or result flag. Any other
            // value, including "2" or empty, adds no flag and lists all.
            if (vm.stringval4 == "0")
            {
                param.Add("nocomplete", 1);
            }
            else if (vm.stringval4 == "1")
            {
                param.Add("hascomplete", 1);
            }
            else if (vm.stringval4 == "3")
            {
                param.Add("result", 1);
            }
            else if (vm.stringval4 == "4")
            {
                param.Add("noresult", 1);
            }
            param.Add("cnamelike", vm.stringval5);
            // For a teacher, the list is narrowed with profno set to the current user number.
            if (SUserInfo.IsTeacher)
            {
                param.Add("profno", SUserInfo.UserNo);
            }
            param.Add("status", 1);
            vm.CMs = Dao.Get<CM>("lect.cms", param);
            vm.pagetotalcount = GetCount(vm.CMs.FirstOrDefault());

            // Terms are loaded unfiltered, with an empty Hashtable, for the view.
            vm.Terms = Dao.Get<Term>("cm.term.ys", new Hashtable());
            vm.IsProf = SUserInfo.IsTeacher;
            return View(vm);
        }

        public ActionResult grade(VMLect vm)
        {
            // First() throws when no offering matches vm.intval, so the action fails before any
            // tab is built.
            vm.CM = Dao.Get<CM>("cm.cms", new Hashtable() { { "cmno", vm.intval } }).First();
            vm.IsAdmin = SUserInfo.IsAdmin;

            // When the ViewBag flag is true, the requested tab is replaced with tab 4.
            if (ViewBag.IsSubAdmin97)
            {
                vm.tabidx = 4;
            }

            ViewBag.userno = SUserInfo.UserNo;
            switch (vm.tabidx)
            {
                #region 기본
                case 0:
                    ViewBag.fronturl = GetConfig("fronturl");
                    ViewBag.reporturl = GetConfig("reporturl");

                    // When a row exists, the same cm.cmev query runs twice, once to count and once
                    // to take it.
                    if (Dao.Get<CMEV>("cm.cmev", new Hashtable() { { "cmno", vm.CM.cmno } }).Count > 0)
                    {
                        vm.CMEV = Dao.Get<CMEV>("cm.cmev", new Hashtable() { { "cmno", vm.CM.cmno } }).First();
                    }
                    else
                    {
                        vm.CMEV = new CMEV();
                    }
                    bool isgrade = false;
                    // Falls back to an empty string when there is no request or no referrer, which
                    // leaves isgrade false.
                    string referrer = Request == null ? "" : Request.UrlReferrer == null ? "" : Request.UrlReferrer.ToString();
                    string[] tmp = new string[] { "" };

                    try
                    {
                        // The grade list loads only when the previous page was this grade page.
                        // The referrer is split on '.', then the last piece is split on '/'. For
                        // example, a last piece "com/croom/grade" ends in "grade" and sets
                        // isgrade, while "com/croom/grade?x=1" does not.
                        if (referrer.IndexOf("/croom/") > -1)
                        {
                            tmp = referrer.Split('.');
                            tmp = tmp[tmp.Length - 1].Split('/');
                            if (tmp[tmp.Length - 1] == "grade")
                            {
                                isgrade = true;
                            }
                        }
                    }
                    catch
                    {
                        isgrade = false;
                    }

                    if (isgrade)
                    {
                        // The filters come from addstringval to addstringval7, and rows are sorted
                        // by asname, asno, then username.
                        vm.Lects = Dao.Get<Lect>("grade.lectgradesToAll", new Hashtable() { { "cmno", vm.CM.cmno }, { "ustatus", 1 }, { "isrebate", vm.addstringval }, { "iscomplete", vm.addstringval2 }, { "cmisno", vm.addstringval3 }, { "ispasss", vm.addstringval4 }, { "ispassa", vm.addstringval5 }, { "ispassex", vm.addstringval6 }, { "usernameid", vm.addstringval7 }, { "LeaveUserView", "Y" }, { "orderby", "ua.asname,ua.asno,u.username" } });
                    }
                    else
                    {
                        vm.Lects = new List<Lect>();
                    }

                    //강의시간때문에 처리
                    vm.CMInnings = new List<CMInning>();

                    vm.CMinningscds = new List<CMinningscd>();

                    // Offline scheduled innings and their schedules are loaded only for cshape 2.
                    // Other shapes keep the empty lists set above so the view can iterate safely.
                    if (vm.CMEV.cshape == 2)
                    {
                        vm.CMInnings = Dao.Get<CMInning>("cm.cminnings", new Hashtable() { { "cmno", vm.CM.cmno }, { "isonline", 0 }, { "isscd", 1 } });
                        vm.CMinningscds = Dao.Get<CMinningscd>("cm.cminningscds", new Hashtable() { { "cmno", vm.CM.cmno } });
                    }
                    break;
                #endregion
                #region 출석
                case 1:
                    // Attendance uses ustatus 9 here, while the other tabs use 1 or 99, and loads
                    // the offline innings with isscd 0 rather than 1.
                    vm.Lects = Dao.Get<Lect>("lect.atts", new Hashtable() { { "cmno", vm.CM.cmno }, { "status", 1 }, { "ustatus", 9 }, { "isrebate", vm.addstringval } });
                    vm.pagetotalcount = GetCount(vm.Lects.FirstOrDefault());

                    vm.CMInnings = Dao.Get<CMInning>("cm.cminnings", new Hashtable() { { "cmno", vm.CM.cmno }, { "isonline", 0 }, { "isscd", 0 } });
                    break;
                #endregion
                #region 강의평가
                case 2:
                case 3:
                    // Tabs 2 and 3 share this code and differ only by extype: 0 for tab 2, 1 for
                    // tab 3.
                    vm.CMEXes = Dao.Get<CMEX>("cm.cmexes", new Hashtable() { { "cmno", vm.CM.cmno }, { "extype", vm.tabidx == 2 ? 0 : 1 } });
                    vm.LectEXes = new List<LectEX>();
                    if (vm.CMEXes.Count() > 0)
                    {
                        vm.LectEXes = Dao.Get<LectEX>("lect.lectexes", new Hashtable()
                        {
                            {"cmno", vm.CM.cmno },
                            {"exno",  !string.IsNullOrEmpty(vm.addstringval) ? GetInt(vm.addstringval) : vm.CMEXes.First().exno } ,
                            {"isrebate", vm.addstringval2},
                            {"estate", vm.addstringval3 },
                            {"ustatus", 99},
                        });
                    }
                    // Here the whole list is passed to GetCount, unlike the first-row calls above.
                    vm.pagetotalcount = GetCount(vm.LectEXes);
                    break;
                #endregion
                #region 과정평가
                case 4:
                    vm.CMSDs = Dao.Get<CMSD>("cm.cmsds", new Hashtable() { { "cmno", vm.CM.cmno }, { "sdtype", 0 } });
                    vm.LectSDs = new List<LectSD>();
                    vm.FileList = new List<GARVEDOR.Model.File>();

                    // File group numbers are joined into a comma list; for example, 12 and 40 give
                    // "12,40". Files are fetched only when at least one survey has a group.
                    string fgno = string.Join(",", vm.CMSDs.Where(w => w.fgno.HasValue).Select(s => s.fgno.Value));
                    if (!string.IsNullOrEmpty(fgno))
                    {
                        vm.FileList = GetFiles(fgno);
                    }


                    if (vm.CMSDs.Count() > 0)
                    {
                        vm.LectSDs = Dao.Get<LectSD>("lect.lectsds", new Hashtable()
                        {
                            {"cmno", vm.CM.cmno },
                            {"sdno",  !string.IsNullOrEmpty(vm.addstringval) ? GetInt(vm.addstringval) : vm.CMSDs.First().sdno  } ,
                            {"isrebate",vm.addstringval2 },
                            {"sdstate",vm.addstringval3 },
                            {"isproduct"+(GetConfig("isstaging") == "1" ? "x" : "" ),1 },//운영에서는 isproduct, 개발에서는 isproductx 필드를 잡아서 노출함..개발에서 보여주시면 안되어서 이렇게 처리함
                            {"ustatus",1 },
                        });
                    }
                    vm.pagetotalcount = GetCount(vm.LectSDs);
                    break;
                #endregion
                #region 토론과제등록현황
                case 5:
                    // Mirrors tab 4 with sdtype 1 and the discussion query, and sends no isproduct
                    // key.
                    vm.CMSDs = Dao.Get<CMSD>("cm.cmsds", new Hashtable() { { "cmno", vm.CM.cmno }, { "sdtype", 1 } });
                    vm.LectSDs = new List<LectSD>();
                    vm.FileList = new List<GARVEDOR.Model.File>();
                    string disfgno = string.Join(",", vm.CMSDs.Where(w => w.fgno.HasValue).Select(s => s.fgno.Value));
                    if (!string.IsNullOrEmpty(disfgno))
                    {
                        vm.FileList = GetFiles(disfgno);
                    }


                    if (vm.CMSDs.Count() > 0)
                    {
                        Hashtable param1 = new Hashtable()
                        {
                            {"cmno", vm.CM.cmno },
                            {"sdno",  !string.IsNullOrEmpty(vm.addstringval) ? GetInt(vm.addstringval) : vm.CMSDs.First().sdno  } ,
                            {"isrebate",vm.addstringval2 },
                            {"ustatus",1 },
                        };

                        int dcount;
                        // A numeric addstringval3 becomes an operator string. "1" gives "=1",
                        // while "3" is rewritten to ">2", meaning three or more. Non-numeric text
                        // adds no filter.
                        if (!string.IsNullOrEmpty(vm.addstringval3) && int.TryParse(vm.addstringval3, out dcount))
                        {
                            param1.Add("dcount", "=" + dcount);
                            if (vm.addstringval3 == "3")
                            {
                                param1["dcount"] = ">2";
                            }
                        }

                        // sdno follows the same rule as tab 4: addstringval if given, otherwise
                        // the first item's sdno.
                        vm.LectSDs = Dao.Get<LectSD>("lect.lectdiscusses", param1);
                    }
                    vm.pagetotalcount = GetCount(vm.LectSDs);
                    break;
                    #endregion
            }

            // A tabidx outside 0 to 5 matches no case, so the view receives only the offering,
            // IsAdmin and the user number.
            return View(vm);
        }
    }
}
