/*
 * Back-office actions that load a payment, its items and its refund records into a VMPay for
 * display or print, and list tax-invoice requests with filters and an Excel export. Each payment
 * and refund action reads by vm.payno through Dao named queries. The refund detail and print
 * actions also read refund rows by vm.rfdno. The tax action builds a Hashtable of filters on top
 * of SetHash(vm) and either renders a page or returns a spreadsheet from the same query result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using GARVEDOR.Model;

namespace GARVEDOR.BO.Controllers
{
    public partial class croomController : BOBaseController
    {
        public ActionResult payview(VMPay vm)
        {
            // Only non-POST requests are logged, together with the current user number and IP.
            if (!IsPost())
            {
                ActLog log = new ActLog
                {
                    logtype = 60,
                    logtarget = 41,
                    logdata = "결제번호: " + vm.payno
                };
                log.uno = SUserInfo.UserNo;
                log.uip = GetUserIP();
                LogSet(log);
            }

            // Exam payments are looked up by user and exam number and load no lecture, course-code
            // names or CM. First() requires at least one matching row.
            if (vm.isexamready == 1)
            {
                vm.Pay = Dao.Get<Pay>("cr.payforexam1", new Hashtable { { "userno", vm.userno }, { "exno", vm.payno } }).First();
                vm.PayItems = Dao.Get<PayItem>("cr.payforexam2", new Hashtable { { "userno", vm.userno }, { "exno", vm.payno } });
            }
            else
            {
                //결제
                vm.Pay = Dao.Get<Pay>("cr.pay1", vm.payno).First();
                vm.PayItems = Dao.Get<PayItem>("cr.pay2", vm.payno);
                // FirstOrDefault leaves Lect null when no lecture is tied to the payment, and the
                // lookups below are skipped.
                vm.Lect = Dao.Get<Lect>("lect.lects", new Hashtable { { "payno", vm.payno } }).FirstOrDefault();

                //강사교육신청서
                ViewBag.JobTypeItems = "typejob40,typejob41,typejob42,typejob43,typejob44,typejob45,typejob46,typejob47,typejob48,typejob49,typejob57";

                // The job-item group names are appended to the fixed group list, so their codes
                // are fetched in the same call.
                vm.ComCodes = GetComCodes("typeman,typeedu,typegrade,typejob,studyplace,"+ ViewBag.JobTypeItems);
                if (vm.Lect != null)
                {
                    vm.Lect.typemanname = vm.ComCodes.Where(w => w.cgroup.ToString() == "typeman" && w.ccode == vm.Lect.typeman).FirstOrDefault()?.cname;
                    vm.Lect.typeeduname = vm.ComCodes.Where(w => w.cgroup.ToString() == "typeedu" && w.ccode == vm.Lect.typeedu).FirstOrDefault()?.cname;
                    vm.Lect.typegradename = vm.ComCodes.Where(w => w.cgroup.ToString() == "typegrade" && w.ccode == vm.Lect.typegrade).FirstOrDefault()?.cname;
                    // Unlike the other lookups, this one matches on ccode alone across every
                    // fetched group and takes the first hit.
                    vm.Lect.typejobitemname = vm.ComCodes.Where(w => w.ccode == vm.Lect.typejobitem).FirstOrDefault()?.cname;
                    vm.Lect.typejobname = vm.ComCodes.Where(w => w.cgroup.ToString() == "typejob" && w.ccode == vm.Lect.typejob).FirstOrDefault()?.cname;                
                    // studyplace is stored as text and must parse as an integer when it is
                    // non-empty.
                    if (!string.IsNullOrEmpty(vm.Lect.studyplace)) vm.Lect.studyplacename = vm.ComCodes.Where(w => w.cgroup.ToString() == "studyplace" && w.ccode == int.Parse(vm.Lect.studyplace)).FirstOrDefault()?.cname;

                    ViewBag.TestCode = TestCode;
                    // The CM record is fetched only when a lecture exists, because cmno comes from
                    // it.
                    vm.CM = Dao.Get<CM>("cm.cm", new Hashtable { { "cmno", vm.Lect.cmno } }).First();
                }
            }

            return View(vm);

        }


        public ActionResult payrefund(VMPay vm)
        {

            // Refund rows here are keyed by payment number, so every refund of the payment is
            // listed.
            vm.Pay = Dao.Get<Pay>("cr.pay.forrfd", vm.payno).First();
            vm.PayItems = Dao.Get<PayItem>("cr.payitem.forrfd", vm.payno);
            vm.PayRfds = Dao.Get<PayRfd>("cr.payrfditems", vm.payno);

            return View(vm);

        }

        public ActionResult refundview(VMPay vm)
        {

            vm.Pay = Dao.Get<Pay>("cr.pay.forrfd", vm.payno).First();
            vm.PayItems = Dao.Get<PayItem>("cr.payitem.forrfd", vm.payno);
            // This action reads a single refund by rfdno, unlike payrefund.
            vm.PayRfds = Dao.Get<PayRfd>("cr.payrfditems2", vm.rfdno);
            // Both file lists start empty, so the view gets an empty list, never null, when no
            // file group is set.
            vm.FileList = new List<File>();
            vm.FileList2 = new List<File>();


            //파일==========>

            if (vm.PayRfds != null && vm.PayRfds.First().fgnor>0)
            {
                // Attachments are loaded only when the first refund row has a positive file-group
                // number. The same check applies to fgnob below.
                vm.FileList = GetFiles((long)vm.PayRfds.First().fgnor);
            }
            if (vm.PayRfds != null && vm.PayRfds.First().fgnob>0)
            {
                vm.FileList2 = GetFiles((long)vm.PayRfds.First().fgnob);
            }
            return View(vm);

        }

        public ActionResult refundprint(VMPay vm)
        {

            // Loads the same data as refundview, without the attachments.
            vm.Pay = Dao.Get<Pay>("cr.pay.forrfd", vm.payno).First();
            vm.PayItems = Dao.Get<PayItem>("cr.payitem.forrfd", vm.payno);
            vm.PayRfds = Dao.Get<PayRfd>("cr.payrfditems2", vm.rfdno);
            return View(vm);

        }

        public ActionResult tax(VMCRoom vm)
        {

            Hashtable hash = SetHash(vm);//조건으로 사용할 변수설정

            // The taxnos selection applies only to Excel export. A normal listing ignores any
            // previously selected rows.
            if (vm.isexceldown != 1)
            {
                vm.stringval11 = null;
            }

            if (!IsPost())
            {
                // The default range is the current month. Adding one month to the 1st and
                // subtracting one second lands on the previous day, which is the month's last
                // date.
                vm.stringval6 = DateTime.Now.ToString("yyyy-MM-01");
                vm.stringval7 = Convert.ToDateTime(vm.stringval6).AddMonths(1).AddSeconds(-1).ToString("yyyy-MM-dd");
            }

            hash.Add("staxdatereq", vm.stringval6);
            // Each end date gets " 23:59:59" appended so that rows from the whole final day fall
            // inside the range.
            hash.Add("etaxdatereq", string.IsNullOrEmpty(vm.stringval7) ? null : vm.stringval7 + " 23:59:59");

            hash.Add("cdts", vm.stringval);
            hash.Add("cdte", string.IsNullOrEmpty(vm.stringval2) ? null : vm.stringval2 + " 23:59:59");

            hash.Add("staxdate", vm.stringval8);
            hash.Add("etaxdate", string.IsNullOrEmpty(vm.stringval9) ? null : vm.stringval9 + " 23:59:59");

            hash.Add("pstatus", vm.stringval10);
            hash.Add("ischeck", vm.stringval12);

            hash.Add("csdate", vm.stringval13);
            hash.Add("cedate", string.IsNullOrEmpty(vm.stringval14) ? null : vm.stringval14 + " 23:59:59");
            hash.Add("isreceipt", vm.stringval15);

            hash.Add("taxnos", vm.stringval11);

            if(!string.IsNullOrEmpty(vm.stringval3)) {
                // A value of "2" filters on cancelled rows. Any other value filters on
                // non-cancelled rows and adds a flag key built from the value, e.g. "1" gives
                // tstatus1 = 1.
                if (vm.stringval3 == "2")
                {
                    hash.Add("iscancel", 1);
                }
                else
                {
                    hash.Add("iscancel", 0);
                    hash.Add("tstatus" + vm.stringval3, 1);
                }
            }

            if (!string.IsNullOrEmpty(vm.stringval5)) {
                if (!string.IsNullOrEmpty(vm.stringval4))
                {
                    // stringval4 names the filter key itself. It must not repeat a key already
                    // added, because Hashtable.Add rejects duplicates. With no key given, the term
                    // goes under "nimp".
                    hash.Add(vm.stringval4, vm.stringval5);
                }
                else
                {
                    hash.Add("nimp", vm.stringval5);
                }
            }
            

            vm.PayTaxes = Dao.Get<PayTax>("cr.paytaxes", hash);

            if (vm.isexceldown == 1)
            {
                if (vm.excellog != null)
                {
                    vm.excellog.userno = SUserInfo.UserNo;
                    vm.excellog.userip = GetUserIP();
                }

                // Headers pair by position with the property names in bodys (24 each), so both
                // arrays must keep the same length and order.
                var titles = new string[] { "결제번호", "신청일", "입금일", "결제상태", "이름", "아이디", "전화번호", "강좌명", "교육종료일", "회사명", "대표명", "주소", "사업자번호", "업태", "종목", "담당자명", "담당자연락처", "계산서수신이메일", "청구영수", "발행요청금액", "발행요청일", "실제날짜", "발행한날", "발행상태" };
                var bodys = new string[] { "payno", "cdtymd", "payoktimeymd", "pstatusname2", "username", "userid", "mobile", "itemname", "eendymd", "asname", "ceoname", "asaddr", "brno" , "btype" , "bkind" , "manname" , "telno" , "email" , "isreceiptname" , "taxamt", "taxdatereqymd", "taxdateymd", "realtaxdateymd", "status"};

                return ExportExcel(titles, bodys, vm.PayTaxes, "계산서요청" + DateTime.Now.ToString("yy.MM.dd"),null,null, vm.excellog);
            }
            else
            {
                // The total for paging comes from the first row, which is null when nothing
                // matched.
                vm.pagetotalcount = GetCount(vm.PayTaxes.FirstOrDefault());
                return View(vm);
            }
        }
    }

}
