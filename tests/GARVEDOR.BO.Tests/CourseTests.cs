/*
 * Checks the course, exam, enrolment and B2B screens under /croom as admin against seeded data.
 * Most checks open one page and require a set of names or labels, sometimes with one text that
 * must be absent. Query keys such as intval pick the course or exam and the other keys filter the
 * rows.
 */
using Xunit;

namespace GARVEDOR.BO.Tests
{
    public class CourseTests
    {
        readonly Site s = new Site("admin");

        /// <summary>
        /// yes is split on '|' and every part must appear; the optional no is a single text that
        /// must be missing, e.g. ("A|B", "C") needs A and B and no C.
        /// </summary>
        static void Has(string html, string yes, string no = null) { foreach (var x in yes.Split('|')) Assert.Contains(x, html); if (no != null) Assert.DoesNotContain(no, html); }

        [Fact]
        public void LectregAndLectcms()
        {
            Has(s.Open("/croom/lectreg"), "건설기술인|계속교육|토목구조|서울교육장");
            Has(s.Open("/croom/lectcms"), "공정관리실무|품질관리온라인|공정혼합과정|올해 2기");
            // Posting stringval3=2 keeps the mixed course and drops 공정관리실무.
            Has(s.Post("/croom/lectcms", "stringval3", "2"), "공정혼합과정", "공정관리실무");
        }

        [Fact]
        public void ExamScreens()
        {
            Has(s.Open("/croom/certs?stringval2=공정관리사"), "공정관리사 1급 정기시험|결과발표");
            Has(s.Open("/croom/certr?intval=200"), "시험안내.pdf|BIM운용전문가|공정관리");
            // addstringval=4 and addstringval=8 pick two different sets of applicants for exam
            // 200, so each name shows in one list only.
            Has(s.Open("/croom/certreception?intval=200&addstringval=4"), "윤가상|장무통|한빛교육원", "강합격");
            Has(s.Open("/croom/certreception?intval=200&addstringval=8"), "임취소", "윤가상");
            Has(s.Open("/croom/certresult?intval=200"), "강합격|85.0|합격");
            Has(s.Open("/croom/examdatareg?intval=200"), "공정관리사 1급 정기시험");
            Has(s.Open("/croom/certprint?intval=200&addstringval3=205"), "C-2001|C-2001-R|강합격");
            Has(s.Open("/croom/cddlist?intval2=1"), "C-2001|강합격", "윤가상");
        }

        [Fact]
        public void CmlectsWithoutIntvalGoesToLectcms()
        {
            s.Open("/croom/cmlects");
            // The client follows redirects, so the last response's request URI is where the
            // browser ended up; without intval, cmlects ends on lectcms.
            Assert.EndsWith("/croom/lectcms", s.Last.RequestMessage.RequestUri.AbsolutePath);
        }

        [Fact]
        public void CmlectsFiltersPaymentStateAndExports()
        {
            Has(s.Open("/croom/cmlects?intval=200"), "김수강|이입금|박완료");
            // addstringval2=0 keeps the learner who is asked to pay and hides 박완료.
            Has(s.Open("/croom/cmlects?intval=200&addstringval2=0"), "김수강|입금요청", "박완료");
            // An Excel export with excellog.reason also lists login ids, e-mails and phone
            // numbers.
            Has(s.Open("/croom/cmlects?intval=200&isexceldown=1&excelname=x&excellog.reason=t"), "h5kim|kim@hb.kr|02-103");
        }

        [Fact]
        public void CmstandbylectsDropsUnpaidAndShowsCount()
        {
            // The standby list shows the applicant count and the waiting learners but not 김수강.
            Has(s.Open("/croom/cmstandbylects?intval=200"), "신청인원 5 명|정대기|대기자입금요청|최대기|미입금자동취소", "김수강");
            Has(s.Open("/croom/cmlectattprint?intval=200"), "출석부출력|박완료|강합격|고급", "김수강");
        }

        [Fact] // needs users.assigns2, users.assign.newascode (branch h4)
        public void AsrpopShowsCompany() => Has(s.Open("/croom/asrpop?intval=200"), "한빛건설|사업자등록증.pdf");

        [Fact]
        public void EncouragesOnPostOnly()
        {
            Has(s.Open("/croom/encourages"), "출석률", "강합격");
            // Only a post with stringval5=80 lists learners under the rate; 박완료 is not among them.
            Has(s.Post("/croom/encourages", "stringval5", "80"), "강합격|공정관리실무(1)<", "박완료");
            Has(s.Open("/croom/encourageset"), "강합격|공정관리실무");
        }

        [Fact]
        public void Edub2bListAndDetail()
        {
            Has(s.Open("/croom/edub2bs?searchtext=위탁"), "현장 공정관리 위탁교육 요청|오담당");
            Has(s.Open("/croom/edub2b?intval=200"), "30명 규모|교육요청서.hwp");
        }
    }
}
