/*
 * Checks the payment, refund, tax and delivery screens under /croom as admin. Post wraps a form
 * post, fails on any error status and decodes HTML entities so texts compare as written. Follow
 * finds the link whose text is a payment number and opens it, so tests can go from a list to that
 * payment's screen. The theory sends the same checkbox key once per chosen value and checks which
 * payments stay in the list.
 */
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace GARVEDOR.BO.Tests
{
    public class PayTests
    {
        readonly Site s = new Site("admin");


        string Post(string path, params string[] kv)
        {
            var h = s.Post(path, kv);
            // The body is the failure message, so a server error page is shown in the test output.
            Assert.True(s.Last.IsSuccessStatusCode, h);
            return WebUtility.HtmlDecode(h);
        }

        string Follow(string html, string payno)
        {
            // Matches an anchor whose text is exactly payno, e.g.
            // href="/croom/payview?payno=307">307<, and opens its href.
            var m = Regex.Match(html, "href=\"([^\"]+)\">" + payno + "<");
            Assert.True(m.Success, html);
            return s.Open(m.Groups[1].Value);
        }

        [Fact]
        public void PayviewShowsPaymentLectureAndCourse()
        {
            Site.Has(s.Open("/croom/payview?payno=300"), "김결제", "건설기술인", "건축시공", "서울교육장", "결제시험과정(1반)");
            Site.Has(s.Open("/croom/payview?payno=307"), "오교재", "공정관리 교재");
            // With isexamready=1 and a userno the view shows the exam applicant instead of the
            // payer.
            Site.Has(s.Open("/croom/payview?isexamready=1&userno=305&payno=300"), "한시험", "건설공정관리사 1급 시험");
        }

        [Fact]
        public void RefundScreensShowRefundsAndFiles()
        {
            Site.Has(s.Open("/croom/payrefund?payno=303"), "교재 반품");
            Site.Has(s.Open("/croom/refundview?payno=305&rfdno=302"), "일정 변경", "환불신청서.pdf", "통장사본.jpg");
            Site.Has(s.Open("/croom/refundprint?payno=305&rfdno=302"), "일정 변경");
        }

        [Fact]
        public void TaxListsThisMonthAndExports()
        {
            Site.Has(s.Open("/croom/tax"), "발행완료");
            Site.Has(Post("/croom/tax", "isexceldown", "1", "excellog.reason", "t"), "tax300@ex.kr", "<td>영수</td>");
        }

        [Fact]
        public void PayShowsRefundRequestsByDefault()
        {
            var h = s.Open("/croom/pay");
            Assert.Contains("정요청", h);
            // With no filter the list shows refund requests only, so a plain payment is missing.
            Assert.DoesNotContain("김결제", h);
        }

        [Theory]
        [InlineData("stringval3", "1", "김결제", "박부분")]
        [InlineData("stringval4", "1", "정요청", "이입금")]
        [InlineData("stringval5", "1", "박부분", "최전액")]
        [InlineData("stringval5", "2", "최전액", "박부분")]
        [InlineData("stringval3", "1,21", "김결제,이입금", "최전액")]
        [InlineData("stringval5", "1,2", "박부분,최전액", "김결제")]
        public void PayStateCheckboxKeepsItsPayments(string key, string vals, string yes, string no)
        {
            // 한 묶음에서 여러 칸을 고르면 폼은 같은 이름으로 값을 하나씩 보낸다
            var h = Post("/croom/pay", vals.Split(',').SelectMany(v => new[] { key, v }).Concat(new[] { "stringval10", "3000000001" }).ToArray());
            // Every comma-separated name in yes must appear, e.g. stringval3 values 1 and 21 keep
            // 김결제 and 이입금 but not 최전액.
            Site.Has(h, yes.Split(','));
            Assert.DoesNotContain(no, h);
        }

        [Fact]
        public void PayExcelCarriesStudyPlaceNames()
        {
            Site.Has(Post("/croom/pay", "stringval3", "1", "isexceldown", "1", "excellog.reason", "t"), "<td>서울교육장</td><td>", "<td>부산교육장</td>");
        }

        [Fact]
        public void DeliveriesListsTodaysTextbooks()
        {
            Site.Has(s.Open("/croom/deliveries"), "오수령", "CJ대한통운");
        }

        [Fact]
        public void PayRowsOpenTheirPaymentScreens()
        {
            Site.Has(Follow(s.Open("/croom/deliveries"), "307"), "오교재", "공정관리 교재");
            // The row for payment 306 links to the exam applicant's payment screen.
            Site.Has(Follow(Post("/croom/pay", "stringval3", "1", "stringval11", "1"), "306"), "한시험", "건설공정관리사 1급 시험");
        }
    }
}
