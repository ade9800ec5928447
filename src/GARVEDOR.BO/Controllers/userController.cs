/*
 * Serves back-office list, detail and edit screens for user accounts, member companies (assigns)
 * and the signed-in user's own profile. List actions copy paging fields from the view model into a
 * Hashtable through SetHash, add filters taken from the generic stringvalN slots, run a named
 * query through Dao.Get, and read the total count from the first returned row. Sessions that are
 * not admin are scoped to their own ASNo, either by adding it to the query conditions or by
 * overwriting the requested id with it. Detail actions write an ActLog entry through LogSet before
 * rendering, and thin wrapper actions delegate to us or ur, which branch on vm.viewname.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using GARVEDOR.Dao;
using GARVEDOR.Frame;
using GARVEDOR.Model;
using System.Collections;
namespace GARVEDOR.BO.Controllers
{
    /// <summary>
    /// Uses Dao, SUserInfo, SetHash, GetCount, GetComCodes, GetFiles, LogSet and ExportExcel, all
    /// reached through BOBaseController.
    /// </summary>
    public class userController : BOBaseController
    {


        /// <summary>
        /// These three wrappers differ only in the viewname they set, and us uses that name to pick
        /// the usertype filter, the log target and the log text.
        /// </summary>
        public ActionResult users(VMUser vm)
        {
            vm.viewname = "user";
            return us(vm);
        }
        public ActionResult professors(VMUser vm)
        {
            vm.viewname = "professor";
            return us(vm);
        }
        public ActionResult admins(VMUser vm)
        {
            vm.viewname = "admin";
            return us(vm);
        }

        public ActionResult LeaveHistory(VMUsersLeave vm)
        {
            // LeaveStatus goes into the same condition table as the paging values from SetHash.
            Hashtable cond = SetHash(vm);
            cond.Add("LeaveStatus", vm.LeaveStatus);
            vm.UserLeaves = Dao.Get<UserLeave>("users.leavelist", cond);
            // A null result becomes an empty list so that FirstOrDefault below has a list to run
            // on.
            if (vm.UserLeaves == null) { vm.UserLeaves = new List<UserLeave>(); }
            vm.pagetotalcount = GetCount(vm.UserLeaves.FirstOrDefault());
            return View(vm);
        }
        public ActionResult us(VMUser vm)
        {
            // Log type 10 marks a list view; the target is 11 for user, 12 for professor and 13
            // for any other viewname, including admin or null.
            ActLog ac = new ActLog { logtype = 10};
            ac.logtarget = vm.viewname == "user" ? 11 : (vm.viewname == "professor" ? 12 : 13);
            ac.logdata = vm.viewname == "user" ? "사용자목록" : (vm.viewname == "professor" ? "교강사목록" : "운영자목록");
            ac.uno = SUserInfo.UserNo;
            ac.uip = GetUserIP();
            LogSet(ac);

            // This default is replaced by the query result further down; it only covers the steps
            // before that.
            vm.Users = InitM<Users>();
            Hashtable cond = SetHash(vm);


            // Non-admins see only accounts with their own asno.
            if (!SUserInfo.IsAdmin) { cond.Add("asno", SUserInfo.ASNo); }
            // A user list filters on usertype 1 and a professor list on 11; an admin list takes
            // types over 80 and includes system admins; an unknown viewname adds no type filter.
            if (vm.viewname == "user") { cond.Add("usertype", 1); }
            else if (vm.viewname == "professor") { cond.Add("usertype", 11); }
            else if (vm.viewname == "admin") { cond.Add("usertypeover", 80); cond.Add("includesysadmin", 1); }

            cond.Add("asname", vm.stringval);
            // A null business number becomes an empty string with hyphens removed, so the brno key
            // always has a non-null value.
            cond.Add("brno", (vm.stringval2 ?? "").Replace("-",""));
            cond.Add("status", vm.stringval3);
            // stringval4 names the column to search, defaulting to username, and stringval5 holds
            // the value; Hashtable.Add throws if that name matches a key already in cond.
            vm.stringval4 = vm.stringval4 ?? "username";
            cond.Add(vm.stringval4, vm.stringval5);
            // Mobile searches are reformatted to the stored hyphen pattern: "0101234567" becomes
            // "010-123-4567" and "01012345678" becomes "010-1234-5678"; other lengths keep the
            // value as typed.
            if (vm.stringval4 == "mobile" && !String.IsNullOrEmpty(vm.stringval5))
            {
                string t = vm.stringval5.Replace("-", "");
                if (t.Length == 10)
                {
                    vm.stringval5 = t.Substring(0, 3) + "-" + t.Substring(3, 3) + "-" + t.Substring(6);
                }
                else if (t.Length == 11)
                {
                    vm.stringval5 = t.Substring(0, 3) + "-" + t.Substring(3, 4) + "-" + t.Substring(7);
                }
                // The indexer overwrites the entry added above, and the reformatted value also
                // stays in vm so the view shows it.
                cond[vm.stringval4] = vm.stringval5;
            }
            vm.Users = Dao.Get<Users>("users.users", cond);
            ViewBag.IsSiteAdmin = SUserInfo.IsSiteAdmin;
            vm.pagetotalcount = GetCount(vm.Users.FirstOrDefault());
            // All three list actions render the shared "us" view.
            return View("us", vm);

        }


        /// <summary>
        /// Unlike the list wrappers, these three pass vm through unchanged, so viewname must arrive
        /// with the request.
        /// </summary>
        public ActionResult userreg(VMUser vm)
        {
            return ur(vm);
        }
        public ActionResult professorreg(VMUser vm)
        {
            return ur(vm);
        }
        public ActionResult adminreg(VMUser vm)
        {
            return ur(vm);
        }
        public ActionResult ur(VMUser vm)
        {
            Hashtable cond = new Hashtable();
            // A new account starts with status 1 and usertype 1 for user, 11 for professor, or 0
            // otherwise.
            vm.User = new Users { status = 1, usertype = (vm.viewname == "user" ? 1 : (vm.viewname == "professor" ? 11 : 0)) };
            // Empty lists let the view iterate them when no existing account is loaded.
            vm.Lects = new List<Lect>();
            vm.FileList = new List<File>();
            vm.CMPRs = new List<CMPR>();
            vm.Councels = new List<Councel>();

            vm.ComCodes2 = GetComCodes("bldgcat");
            // A positive intval selects an existing account to edit; otherwise the form is for a
            // new one.
            if (vm.intval > 0)
            {
                cond.Clear();
                cond.Add("userno", vm.intval);
                // includesysadmin lets admin accounts load here, while non-admins stay limited to
                // their own asno; First() throws if the query returns no row.
                cond.Add("includesysadmin", 1);
                if (!SUserInfo.IsAdmin) { cond.Add("asno", SUserInfo.ASNo); }
                vm.User = Dao.Get<Users>("users.users", cond).First();
                vm.Councel = new Councel();
                vm.Councels = Dao.Get<Councel>("users.councels", new Hashtable() { { "userno", vm.intval } });
                // Log type 20, target 21: userno is the viewed account, uno the viewer, and
                // logdata reads as "name(id)".
                ActLog ac = new ActLog { logtype = 20 };
                ac.logtarget = 21;
                ac.logdata = vm.User.username + "(" + vm.User.userid + ")";
                ac.userno = vm.User.userno;
                ac.uno = SUserInfo.UserNo;
                ac.uip = GetUserIP();
                LogSet(ac);
                // Users get their lecture list; professors get CMPR rows filtered with ismaster 0
                // and cmisdel 0, plus a count for paging.
                if (vm.viewname == "user")
                {
                    vm.Lects = Dao.Get<Lect>("lect.lects.my2", new Hashtable() { { "userno", vm.User.userno } });
                }
                else if(vm.viewname == "professor")
                {
                    vm.CMPRs = Dao.Get<CMPR>("cm.cmprs", new Hashtable() { { "userno", vm.User.userno },{ "ismaster", 0 }, { "cmisdel", 0 } });
                    vm.pagetotalcount = GetCount(vm.CMPRs.FirstOrDefault());
                }
                    // Profile files load only when a profile file group number is set.
                    if (vm.User.fgnoprofile > 0)
                {
                    vm.FileList = GetFiles(vm.User.fgnoprofile.Value);
                }
            }
            else
            {
                if (!SUserInfo.IsAdmin)
                {
                    // A new account created by a non-admin is preset to that admin's own asno.
                    vm.User.asno = SUserInfo.ASNo;
                }
            }
            if (vm.viewname != "admin")
            {
                // Codes that are not in use are removed, except jobposition codes whose refcode is
                // "9". The loop runs from the end so that RemoveAt never shifts an index still to
                // be visited.
                vm.ComCodes = GetComCodes("jobposition,job", true);
                for (int i = vm.ComCodes.Count() - 1; i > -1; i--)
                {
                    if (vm.ComCodes[i].isuse == 0 && ((vm.ComCodes[i].cgroup != "jobposition") || ((vm.ComCodes[i].cgroup == "jobposition") && (vm.ComCodes[i].refcode != "9"))))
                    {
                        vm.ComCodes.RemoveAt(i);
                    }
                }
            }
            else
            {
                // Admin accounts get the admin menu authorities and the job codes without the
                // in-use filtering.
                vm.userauths = Dao.Get<UserAuth>("sys.menu.auths", new Hashtable() { { "isadmin", 1 } });
                vm.ComCodes = GetComCodes("jobposition,job");
                
        }
            return View("ur", vm);
        }
        public ActionResult urprint(VMUser vm)
        {
            // Loads the same professor data as ur, but without includesysadmin and without writing
            // a log entry.
            Hashtable cond = new Hashtable() { { "userno", vm.intval } };
            if (!SUserInfo.IsAdmin) { cond.Add("asno", SUserInfo.ASNo); }
            vm.User = Dao.Get<Users>("users.users", cond).First();
            vm.CMPRs = Dao.Get<CMPR>("cm.cmprs", new Hashtable() { { "userno", vm.User.userno }, { "ismaster", 0 }, { "cmisdel", 0 } });
            vm.pagetotalcount = GetCount(vm.CMPRs.FirstOrDefault());
            return View(vm);
        }
        #region 업체(회원사)
        public ActionResult assigns(VMUser vm)
        {
            // The member company list shows 15 rows per page.
            vm.pagerowcount = 15;
            vm.Assigns = InitM<Assign>();
            Hashtable cond = SetHash(vm);
            if (!SUserInfo.IsAdmin) { cond.Add("asno", SUserInfo.ASNo); }
            else { vm.IsAdmin = true; }
            // On a first GET the fee status filter defaults to "1,0"; after a post the submitted
            // value, even if empty, is kept.
            if (!IsPost())
            {
                vm.stringval21 = "1,0";
            }
            // Defaults are the current year, then join date descending and name ascending, joined
            // into one orderby string below.
            vm.stringval12 = vm.stringval12 ?? DateTime.Now.Year.ToString();
            vm.stringval18 = vm.stringval18 ?? "a.joindate desc";
            vm.stringval19 = vm.stringval19 ?? "a.asname asc";
            cond.Add("isjoin", vm.stringval);
            cond.Add("asname", vm.stringval2);
            cond.Add("statuses", vm.stringval3);
            cond.Add("ceoname", vm.stringval4);
            cond.Add("mname", vm.stringval5);
            cond.Add("issite", vm.stringval20);
            cond.Add("statusfee", vm.stringval21);
            cond.Add("mphone", vm.stringval22);
            // If either bound is given, both keys are added, and a missing bound is passed as 0.
            if (!String.IsNullOrEmpty(vm.stringval6) || !String.IsNullOrEmpty(vm.stringval7))
            {
                cond.Add("salesamountf", GetInt64(vm.stringval6 ?? "0"));
                cond.Add("salesamountt", GetInt64(vm.stringval7 ?? "0"));
            }
            if (!String.IsNullOrEmpty(vm.stringval8) || !String.IsNullOrEmpty(vm.stringval9))
            {
                cond.Add("mcountf", GetInt64(vm.stringval8 ?? "0"));
                cond.Add("mcountt", GetInt64(vm.stringval9 ?? "0"));
            }
            // A missing start date becomes a fixed early date and a missing end becomes the end of
            // today; the end always gets " 23:59:59" so that whole day is included.
            if (!String.IsNullOrEmpty(vm.stringval10) || !String.IsNullOrEmpty(vm.stringval11))
            {
                cond.Add("cdtf", vm.stringval10 ?? "1980-11-28");
                cond.Add("cdtt", String.IsNullOrEmpty(vm.stringval11) ? DateTime.Now.ToString("yyyy-MM-dd 23:59:59") : vm.stringval11 + " 23:59:59");
            }
            cond.Add("fyear", vm.stringval12);
            cond.Add("astype", vm.stringval13);
            cond.Add("asctg", vm.stringval14);
            cond.Add("askey", vm.stringval15);
            // An empty business number becomes null instead of an empty string.
            cond.Add("brno", String.IsNullOrEmpty(vm.stringval16) ? null : vm.stringval16.Replace("-", ""));
            cond.Add("orderby", vm.stringval18 + "," + vm.stringval19);
            if (vm.isexceldown == 1)
            {
                // Removing pagenum makes the export cover every matching row rather than one page.
                cond.Remove("pagenum");
                // The part of excelname before the first '_' decides the export: "Assign" exports
                // company rows, anything else exports contact-person rows. Each header array is
                // paired by position with its field array.
                if (vm.excelname.Split('_')[0] == "Assign")
                {
                    // excel1 is an extra select fragment: the export wraps the postal code in
                    // brackets, while the screen list takes the plain column.
                    cond.Add("excel1", ",concat('[',a.post,']') post");
                    cond.Add("isexcel", "1");
                    return ExportExcel(new string[]{ "회원사코드", "법인명", "대표자", "회원구분", "업종", "주요키워드",
                        "우편번호", "사업장주소", "사업자등록번호", "법인등록번호", "가입년도", "가입상태",
                        "계열", "회비", "올해납부여부", "올해납부금액"},
                   new string[]{ "ascode", "asname", "ceoname", "astypename", "bkind", "askeyname",
                       "post", "adr1", "brnofmt", "grnofmt", "joindateyear", "isjoinname",
                       "asctgname", "joinprice", "fnstatusname", "fnprice"},
                   Dao.Get<Assign>("users.assigns2", cond), vm.excelname);
                }
                else
                {
                    cond.Add("excel1", ",a.post");
                    cond.Add("isexcel", "1");
                    return ExportExcel(new string[]{ "회원사코드", "법인명", "사업장우편번호", "사업장주소", "업무구분", "부서명", "성명", "직위",
                        "전화번호", "휴대전화", "이메일", "담당자우편번호", "담당자주소" },
                    new string[]{ "ascode", "asname", "post", "adr1", "mjtypename", "depart", "mname", "position",
                        "telno", "mobile", "email", "post2", "adr2" },
                    Dao.Get<AssignMan>("users.assignmans2", cond), vm.excelname);
                }
            }
            else
            {
                cond.Add("excel1", ",a.post");
                // The screen path loads the type, category and keyword codes used by the filters.
                vm.ComCodes = GetComCodes("astype,asctg,askey");
                vm.Assigns = Dao.Get<Assign>("users.assigns2", cond);
                vm.pagetotalcount = GetCount(vm.Assigns.FirstOrDefault());
                return View(vm);
            }
        }

        public ActionResult asr(VMUser vm)
        {
            vm.IsAdmin = SUserInfo.IsAdmin;
            vm.FileList = new List<File>();
            // Non-admins can open only their own company, whatever intval was requested.
            if (!vm.IsAdmin)
            {
                vm.intval = SUserInfo.ASNo;
            }
         
            // A new company defaults to isjoin 1 and status 1.
            vm.Assign = new Assign
            {
                isjoin = 1
                ,status = 1
            };
            if (vm.intval > 0)
            {
                
                vm.Assign = Dao.Get<Assign>("users.assigns2", new Hashtable() { { "asno", vm.intval }, { "excel1", ",a.post" }, { "orderby", "a.asname" } }).First();
                // Log type 50, target 31; the userno field here carries the company's asno.
                ActLog ac = new ActLog { logtype = 50 };
                ac.logtarget = 31;
                ac.logdata = vm.Assign.asname;
                ac.userno = vm.Assign.asno;
                ac.uno = SUserInfo.UserNo;
                ac.uip = GetUserIP();
                LogSet(ac);
                // Builds a comma list of file group numbers: both set gives "12,34", and only the
                // bank file gives ",34", which is trimmed to "34".
                string fgnoin = "";
                if (vm.Assign.fgnobno > 0) { fgnoin += vm.Assign.fgnobno.ToString(); }
                if (vm.Assign.fgnobank > 0) { fgnoin += "," + vm.Assign.fgnobank.ToString(); }
                if (fgnoin != "")
                {
                    vm.FileList = GetFiles(fgnoin.StartsWith(",") ? fgnoin.Substring(1) : fgnoin);
                }
            }
            else
            {
                // A new company is pre-filled with the next code from the newascode query.
                vm.Assign.ascode = Dao.Get<int>("users.assign.newascode", 1).First();
            }
            vm.ComCodes = GetComCodes("astype,asctg,askey");

            
            return View(vm);
        }
        public ActionResult asv(VMUser vm)
        {
            vm.IsAdmin = SUserInfo.IsAdmin;
            vm.IsSiteAdmin = SUserInfo.IsSiteAdmin;
            vm.FileList = new List<File>();
            if (!SUserInfo.IsAdmin)
            {
                vm.intval =  SUserInfo.ASNo;
            }
            // Unlike asr there is no create path; fyear limits the fee data joined in to the
            // current year.
            vm.Assign = Dao.Get<Assign>("users.assigns2", new Hashtable() { { "asno", vm.intval }, { "fyear", DateTime.Now.Year }, { "excel1", ",a.post" }, { "orderby", "a.asname" } }).First();
            ActLog ac = new ActLog { logtype = 50 };
            ac.logtarget = 31;
            ac.logdata = vm.Assign.asname;
            ac.userno = vm.Assign.asno;
            ac.uno = SUserInfo.UserNo;
            ac.uip = GetUserIP();
            LogSet(ac);
            string fgnoin = "";
            if (vm.Assign.fgnobno > 0) { fgnoin += vm.Assign.fgnobno.ToString(); }
            if (vm.Assign.fgnobank > 0) { fgnoin += "," + vm.Assign.fgnobank.ToString(); }
            if (fgnoin != "")
            {
                vm.FileList = GetFiles(fgnoin.StartsWith(",") ? fgnoin.Substring(1) : fgnoin);
            }
            // Also loads the company's contact persons for display.
            vm.AssignMans = Dao.Get<AssignMan>("users.assignmans", new Hashtable() { { "asno", vm.intval } });
            
            return View(vm);
        }
        public ActionResult asp(VMUser vm)
        {
            if (!SUserInfo.IsAdmin)
            {
                vm.intval = SUserInfo.ASNo;
            }
            // Loads the same company and contact data as asv, without logging or file lookup.
            vm.Assign = Dao.Get<Assign>("users.assigns2", new Hashtable() { { "asno", vm.intval }, { "fyear", DateTime.Now.Year }, { "excel1", ",a.post" }, { "orderby", "a.asname" } }).First();
            vm.AssignMans = Dao.Get<AssignMan>("users.assignmans", new Hashtable() { { "asno", vm.Assign.asno } });
            return View(vm);
        }

        public ActionResult asfee(VMUser vm)
        {
            vm.IsAdmin = SUserInfo.IsAdmin;
            vm.IsSiteAdmin = SUserInfo.IsSiteAdmin;
            vm.SCUserNo = SUserInfo.UserNo;
            // Sessions that are neither admin nor site admin are sent a redirect to the root.
            if (!SUserInfo.IsAdmin && !SUserInfo.IsSiteAdmin) { Response.Redirect("/"); }
            // Site admins see the fee records of their own company only.
            if (!SUserInfo.IsAdmin) { vm.intval = SUserInfo.ASNo; }
            vm.Assign = Dao.Get<Assign>("users.assigns2", new Hashtable() { { "asno", vm.intval }, { "fyear", DateTime.Now.Year }, { "excel1", ",a.post" }, { "orderby", "a.asname" } }).First();
            vm.AssignFees = Dao.Get<AssignFee>("users.assignfees", new Hashtable() { { "asno", vm.Assign.asno } });
            vm.SCUserName = SUserInfo.UserName;
            return View(vm);
        }
        public ActionResult assite(VMUser vm)
        {
            if (!SUserInfo.IsAdmin)
            {
                // Only admins may view site settings; others get a redirect to the root.
                Response.Redirect("/");
            }
            vm.Assign = Dao.Get<Assign>("users.assignsite", new Hashtable() { { "asno", vm.intval } }).First();
            vm.FileList = new List<File>();
            // The site logo is stored as a file group number and loads only when positive.
            if (vm.Assign.sitelogo > 0)
            {
                vm.FileList = GetFiles(vm.Assign.sitelogo.Value);
            }
            return View(vm);
        }
        #endregion
        public ActionResult pwchange(VMUser vm)
        {
            // Always loads the signed-in account, with includesysadmin so admin accounts are found
            // too.
            vm.User = Dao.Get<Users>("users.users", new Hashtable() { { "userno", SUserInfo.UserNo }, { "includesysadmin", 1 } }).First();
            return View(vm);
        }
        public ActionResult editinfo(VMUser vm)
        {
            ViewBag.isadmin = SUserInfo.IsAdmin;
            ViewBag.issiteadmin = SUserInfo.IsSiteAdmin;
            // These flags go to ViewBag rather than the view model.
            ViewBag.isprofessor = SUserInfo.IsTeacher;
            vm.FileList = new List<File>();
            vm.User = Dao.Get<Users>("users.users", new Hashtable() { { "userno", SUserInfo.UserNo }, { "includesysadmin", 1 } }).First();
            if (SUserInfo.IsTeacher)
            {

                // Teachers get the same in-use filtering of job codes as the ur account form;
                // everyone else gets the full list.
                vm.ComCodes = GetComCodes("jobposition,job", true);
                for (int i = vm.ComCodes.Count() - 1; i > -1; i--)
                {
                    if (vm.ComCodes[i].isuse == 0 && ((vm.ComCodes[i].cgroup != "jobposition") || ((vm.ComCodes[i].cgroup == "jobposition") && (vm.ComCodes[i].refcode != "9"))))
                    {
                        vm.ComCodes.RemoveAt(i);
                    }
                }
            }
            else
            {
                vm.ComCodes = GetComCodes("jobposition,job");
            }
            if (vm.User.fgnoprofile > 0)
            {
                vm.FileList = GetFiles(vm.User.fgnoprofile.Value);
            }
            return View(vm);
        }
    }
}
