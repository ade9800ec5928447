/*
 * Back-office MVC actions for courses, course applicants, certification exams and partner
 * organisations. Each action fills the incoming VMCM view model, builds a Hashtable of parameters
 * for a named Dao query, and returns the view. Paged lists call SetHash for the paging parameters
 * and read the total from the first returned row with GetCount. Actions that load an exam by exno
 * call First(), so vm.intval must name an existing exam. cmlects can return an Excel export
 * instead of a page.
 */
using Microsoft.CSharp.RuntimeBinder;
using GARVEDOR.Frame;
using GARVEDOR.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace GARVEDOR.BO.Controllers
{
	public partial class croomController : BOBaseController
	{
		public ActionResult lectreg(VMCM vm)
		{
			// Job-type code groups kept in ViewBag so the view sees the same list that is appended
			// to the base groups passed to GetComCodes.
			ViewBag.JobTypeItems = "typejob40,typejob41,typejob42,typejob43,typejob44,typejob45,typejob46,typejob47,typejob48,typejob49,typejob57";

			vm.ComCodes = GetComCodes("typeman,typeedu,typegrade,typejob,studyplace," + ViewBag.JobTypeItems);

			vm.IsAdmin = SUserInfo.IsAdmin;
			vm.IsSiteAdmin = SUserInfo.IsSiteAdmin;
			return View(vm);
		}

		public ActionResult lectcms(VMCM vm)
		{
			// On a non-post request the start and end time filters are cleared, so they apply only
			// when the form is submitted.
			if (!IsPost()) {
				vm.stringval5 = null;
				vm.stringval6 = null;
			}

			Hashtable ht = SetHash(vm, false);

			if (string.IsNullOrEmpty(vm.stringval)) {
				vm.stringval = DateTime.Now.Year.ToString();
			}

			// When a number is given in stringval2, tyear is sent as null, so the year default
			// does not narrow that lookup.
			ht.Add("tyear", !string.IsNullOrEmpty(vm.stringval2) ? null : vm.stringval);
			ht.Add("tmno", vm.stringval2);
			ht.Add("cshape", vm.stringval3);
			ht.Add("cnamelike", vm.stringval4);
			ht.Add("islect", "1");
			ht.Add("sstime", vm.stringval5);
			ht.Add("setime", vm.stringval6);
			ht.Add("isallday", "1");

			vm.CMs = Dao.Get<CM>("lect.cms", ht);
			// With no rows, FirstOrDefault yields null and GetCount receives null.
			vm.pagetotalcount = GetCount(vm.CMs?.FirstOrDefault());

			vm.Terms = Dao.Get<Term>("cm.term.ys", new Hashtable());

			return View(vm);
		}


		public ActionResult certs(VMCM vm)
		{
			// Exams is given a value first because only tab 0 runs a query.
			vm.Exams = InitM<Exam>();

			switch (vm.tabidx)
			{
				case 0:
					var ht = SetHash(vm, true);
					ht.Add("status", vm.stringval);
					ht.Add("ename", vm.stringval2);

					vm.Exams = Dao.Get<Exam>("exam.exams", ht);
					vm.pagetotalcount = GetCount(vm.Exams?.FirstOrDefault());
					break;
				case 1:

					break;
				default:
					break;
			}

			return View(vm);
		}

		public ActionResult certr(VMCM vm)
		{
			vm.FileList = new List<GARVEDOR.Model.File>();
			// A positive intval edits an existing exam; otherwise a new exam is prepared with
			// isopen set to 1.
			if (vm.intval > 0)
			{
				vm.Exam = Dao.Get<Exam>("exam.exams", new Hashtable { { "exno", vm.intval } })
					.First();

				// Ids are joined with a leading comma that Substring(1) removes, so fgno 12
				// becomes ",12" and then "12".
				string fgnoin = "";
				if (vm.Exam.fgno != null)
					fgnoin += "," + vm.Exam.fgno;
				if (fgnoin != "")
					vm.FileList = GetFiles(fgnoin.Substring(1));
			}
			else
			{
				vm.Exam = new Exam { isopen = 1 };
			}

			vm.CGs = Dao.Get<CG>("cm.cgs", new Hashtable { { "isdel", 0 }, { "isuse", 1 } });

			ViewBag.TestCode = TestCode;
			ViewBag.TestCode2 = TestCode2;
			vm.ComCodes = GetComCodes("cert,certgrade");

			return View(vm);
		}

		public ActionResult certreception(VMCM vm)
		{
			vm.Exam = Dao.Get<Exam>("exam.exams", new Hashtable { { "exno", vm.intval } })
				.First();

			// The parameter key itself changes: addstringval "4" gives key "pstatus24", "8" gives
			// "pstatus89", and anything else gives "pstatus"; the value is always addstringval.
			vm.ExamUsers = Dao.Get<ExamUser>("exam.examusers",
				new Hashtable {
					{ "exno", vm.intval },
					{ "pstatus" + (vm.addstringval == "4" ? "24" : vm.addstringval == "8" ? "89" : ""), vm.addstringval }
				});

			vm.ComCodes = GetComCodes("cert,certgrade");

			//접수기관정보
			vm.Assigns = Dao.Get<Assign>("users.assigns", new Hashtable { { "issite", 1 } });

			return View(vm);
		}

		public ActionResult certresult(VMCM vm)
		{
			vm.Exam = Dao.Get<Exam>("exam.exams", new Hashtable { { "exno", vm.intval } })
				.First();

			vm.ExamUsers = Dao.Get<ExamUser>("exam.examusers",
				new Hashtable {
					{ "exno", vm.intval },
					{"ispass",  vm.addstringval2 },
					{ "resultview", 1 },
					{ "pstatus", 1 },
				});

			vm.ComCodes = GetComCodes("cert,certgrade");

			return View(vm);
		}

		public ActionResult examdatareg(VMCM vm)
		{
			vm.Exam = Dao.Get<Exam>("exam.exams", new Hashtable { { "exno", vm.intval } })
				.First();

			return View(vm);
		}

		public ActionResult certprint(VMCM vm)
		{
			vm.Exam = Dao.Get<Exam>("exam.exams", new Hashtable { { "exno", vm.intval } })
				.First();

			// usernos limits both lists to the chosen users: passed users for certificates and
			// renewals flagged for printing.
			vm.ExamUsers = Dao.Get<ExamUser>("exam.examusers", new Hashtable { { "exno", vm.intval }, { "usernos", vm.addstringval3 }, { "ispass", 1 } });

			vm.ExamUserRenews = Dao.Get<ExamUserRenew>("exam.examuserrenews", new Hashtable { { "exno", vm.intval }, { "usernos", vm.addstringval3 }, { "isprint", 1 } });

			vm.ComCodes = GetComCodes("cert,certgrade");

			return View(vm);
		}

		public ActionResult cddlist(VMCM vm)
		{
			vm.Exams = Dao.Get<Exam>("exam.exams", new Hashtable { { "status", 4 } });

			// Page size is fixed at 100 and set before SetHash is given the view model.
			vm.pagerowcount = 100;
			Hashtable ht = SetHash(vm, true);
			ht.Add("certcc", vm.intval2);
			ht.Add("certgradecc", vm.intval3);
			ht.Add("searchcon", vm.stringval5);
			ht.Add("cnamelike", vm.stringval6);
			ht.Add("ispass", 1);
			ht.Add("pstatus", 1);
			ht.Add("certdate", vm.stringval7);
			ht.Add("certindate", vm.stringval4);

			vm.ExamUsers = Dao.Get<ExamUser>("exam.examusers", ht);
			vm.pagetotalcount = GetCount(vm.ExamUsers?.FirstOrDefault());

			vm.ComCodes = GetComCodes("cert,certgrade");

			return View(vm);
		}


		public ActionResult cmlects(VMCM vm)
		{
			if (vm.addstringval4 == null)
			{
				// The sentinel date 2099-12-31 means no start-date filter; the check before
				// scdestart skips it.
				vm.addstringval4 = "2099-12-31";
			}

			Hashtable ht = new Hashtable { { "cmno", vm.intval } };

			ht.Add("isready", 0);
			// Status "8" expands to 5,8,9 and "3" to 1,2,3,4; any other value is passed as a
			// single status.
			if (vm.addstringval == "8")
			{
				ht.Add("statusin", "5,8,9");
			}
			else if (vm.addstringval == "3")
			{
				ht.Add("statusin", "1,2,3,4");
			}
			else
			{
				ht.Add("status", vm.addstringval);
			}

			// Payment statuses 0, 42, 52 and 66 are always excluded; addstringval2 then adds one
			// filter, e.g. "2" requires paystatus 1 and rstatus 0.
			ht.Add("paystatusnotin", "0,42,52,66");
			switch (vm.addstringval2)
			{
				case "0":
					ht.Add("paystatus", 21);
					break;
				case "1":
					ht.Add("paystatus", 22);
					break;
				case "2":
					ht.Add("paystatus", 1);
					ht.Add("rstatus", 0);
					break;
				case "3":
					ht.Add("paystatus", 41);
					break;
				case "4":
					ht.Add("refundcall", 1);
					break;
				case "5":
					ht.Add("rstatus", 1);
					break;
				case "6":
					ht.Add("rstatus", 2);
					break;
				default:
					break;
			}

			// The export runs before the intval check and before the date and search-text filters
			// are added, so it uses only the status filters.
			if (vm.isexceldown == 1)
			{
				vm.Lects = Dao.Get<Lect>("lect.lects.att", ht);
				if(vm.excellog != null)
				{
                    vm.excellog.userno = SUserInfo.UserNo;
                    vm.excellog.userip = GetUserIP();
                }

				// Headers and field names are matched by position, 15 each.
				return ExportExcel(new[] { "고객사", "이름", "직위", "교육생ID", "이메일", "전화번호", "휴대폰번호", "신청일", "수강상태", "결제상태", "교육일", "기술인구분", "직무분야", "교육목적", "등급" },
					new[] { "asname", "username", "uduty", "userid", "email", "telno", "mobile", "cdtymd", "statusname", "pstatusname", "estartstring", "typemanname", "typejobname", "typeeduname", "typegradename" },
					vm.Lects, "신청자명단", null, null, vm.excellog);
			}

			// Without a course number the page redirects to the course list.
			if (vm.intval < 1)
			{
				return Redirect("/croom/lectcms");
			}

			ViewBag.TestCode = TestCode;
			vm.CM = Dao.Get<CM>("cm.cm", new Hashtable { { "cmno", vm.intval } }).First();

			// cmno is replaced with the number from the loaded course record.
			ht.Remove("cmno");
			ht.Add("cmno", vm.CM.cmno);

			if (vm.addstringval4 != "2099-12-31")
			{
				ht.Add("scdestart", vm.addstringval4);
			}

			ht.Add("searchtext", vm.addstringval5);

			vm.Lects = Dao.Get<Lect>("lect.lects", ht);

			ViewBag.JobTypeItems = "typejob40,typejob41,typejob42,typejob43,typejob44,typejob45,typejob46,typejob47,typejob48,typejob49,typejob57";

			vm.ComCodes = GetComCodes("typeman,typeedu,typegrade,typejob," + ViewBag.JobTypeItems);

			return View(vm);
		}


		public ActionResult asrpop(VMCM vm)
		{
			vm.FileList = new List<GARVEDOR.Model.File>();
			// Defaults for a new organisation: isjoin 1 and status 1.
			vm.Assign = new Assign { isjoin = 1, status = 1 };
			if (vm.intval > 0)
			{
				vm.Assign = Dao.Get<Assign>("users.assigns2", new Hashtable { { "asno", vm.intval }, { "excel1", ",a.post" }, { "orderby", "a.asname" } })
					.First();

				// Opening an existing organisation is recorded with SaveActLog codes 50 and 31.
				SaveActLog(50, 31, vm.Assign.asname, vm.Assign.asno);

				string fgnoin = "";
				// When only fgnobank is set, the string starts with a comma that is stripped, so
				// bank 7 gives ",7" and then "7".
				if (vm.Assign.fgnobno > 0)
					fgnoin += vm.Assign.fgnobno;
				if (vm.Assign.fgnobank > 0)
					fgnoin += "," + vm.Assign.fgnobank;
				if (fgnoin != "")
					vm.FileList = GetFiles(fgnoin.StartsWith(",") ? fgnoin.Substring(1) : fgnoin);
			}
			else
			{
				// A new organisation takes the next code returned by the newascode query.
				vm.Assign.ascode = Dao.Get<int>("users.assign.newascode", 1).First();
			}

			return View(vm);
		}
	}
}
