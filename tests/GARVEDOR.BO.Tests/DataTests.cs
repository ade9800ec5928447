/*
 * Checks the statistics screens under /data (access logs, sales, learning counts, company learners
 * and fees) with the admin account. Row cuts the cells of one table row out of a page so that a
 * test can compare whole rows, or their tails, with expected figures. tabidx chooses the tab and
 * the other keys filter it, and isexceldown asks for the export.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace GARVEDOR.BO.Tests
{
    public class DataTests
    {
        readonly Site s = new Site("admin");

        /// <summary>
        /// Splits the page on "&lt;tr&gt;", takes the first piece with a cell exactly equal to k,
        /// and joins every cell text in it with '|', e.g.
        /// "&lt;tr&gt;&lt;td&gt;매출&lt;/td&gt;&lt;td&gt;5&lt;/td&gt;" gives "매출|5". No such row
        /// makes First throw.
        /// </summary>
        static string Row(string h, string k) => string.Join("|", Regex.Matches(h.Split("<tr>").First(r => r.Contains("<td>" + k + "</td>")), "<td>(.*?)</td>").Select(m => m.Groups[1].Value));

        [Fact]
        public void Accesses()
        {
            // Opening the user list first makes sure an action log entry exists for the later
            // tabs.
            s.Get("/user/users");
            const string q = "/data/accesses?tabidx=";
            Assert.Matches(@"<td>\d+월</td>", s.Open(q + 0));
            Assert.Contains("admin|시스템관리자|성공", Row(s.Open(q + "1&stringval3=admin"), "admin"));
            Assert.Contains("/cc/homer?longval=508", s.Open(q + 2));
            Assert.Contains("사용자목록", s.Open(q + 3));
            var a = s.Open(q + "3&stringval4=h8site");
            Assert.True(a.Contains("회사정보조회") && !a.Contains("시스템관리자"));
            var p1 = s.Open(q + 4);
            // The first page has the page-number field but not "권한부여"; that entry only shows on
            // page 2.
            Assert.True(p1.Contains("name=\"pagenum\"") && !p1.Contains("권한부여"));
            Assert.Contains("권한부여", s.Open(q + "4&pagenum=2"));
        }

        [Fact]
        public void SalesTotals()
        {
            var h = s.Open("/data/sales");
            // Drops the first two cells of the row and parses the rest as long, so those cells
            // must be plain digits.
            long[] n(string k) => Row(h, k).Split('|').Skip(2).Select(long.Parse).ToArray();
            var c = n("매출"); var r = n("환불"); var t = n("합계");
            // For each of the 12 columns the sales figure plus the refund figure must equal the
            // total, e.g. 500 + (-100) = 400.
            Assert.All(Enumerable.Range(0, 12), i => Assert.Equal(c[i] + r[i], t[i]));
            h = s.Open("/data/sales?tabidx=1&stringval2=500");
            // The row of class 2 ends with the sale, the refund and the remaining amount in that
            // order.
            Assert.EndsWith("|600,000원(2건)|300,000원(1건)|300,000원", Row(h, "원가관리실무(2반)"));
            Assert.Contains("300000", s.Get("/data/sales?isexceldown=1&excelname=x"));
        }

        [Fact]
        public void Learns()
        {
            const string q = "/data/learns?stringval2=500&tabidx=";
            // Each tabidx gives a different set of count columns; only the tail of the row is
            // compared, so the leading name cells may change.
            Assert.EndsWith("|2|1|1|1|0|1|1|1|0|1|0|1|1|1|0", Row(s.Open(q + 7), "원가관리실무(1반)"));
            Assert.EndsWith("|1|1|0|1|1|0|0|0|0|1|1|0|0|0|0", Row(s.Open(q + 6), "원가관리실무(2반)"));
            Assert.EndsWith("|2|1|1|1|1|0|1|0|1|1", Row(s.Open(q + 1), "원가관리실무(1반)"));
            Assert.EndsWith("|3|2|1|1|0|0|1|0|0|0|1|1", Row(s.Open(q + 2), "건설경영"));
            Assert.EndsWith("|3|2|1|1|0|0|1|0|0|0|0|0|0|0|1|1", Row(s.Open(q + 3), "건설경영"));
            Assert.Contains("솔빛산업|정회원|분류없음|비환급|남솔빛", Row(s.Open(q + 4), "솔빛산업"));
            Assert.Contains("h8narae", s.Get(q + "4&isexceldown=1&excelname=x"));
        }

        [Fact]
        public void LearnassignsOfSiteAdmin()
        {
            var h = s.Open("/data/learnassigns?stringval4=500&stringval5=500");
            Assert.True(h.Contains("바다엔지니어링") && h.Contains("(2반)</option>"));
            h = new Site("h8site").Open("/data/learnassigns");
            // The h8site account sees only its own company's learners, not other companies'.
            Assert.True(h.Contains("오하늘(h8gaon)") && !h.Contains("바다엔지니어링") && !h.Contains("솔빛산업"));
            Assert.Contains("h8dasom", s.Get("/data/learnassigns?isexceldown=1&excelname=x&excellog.reason=t"));
        }

        [Fact]
        public void Fees()
        {
            // Several teachers of one course are joined by <br> in the list and by ", " on the
            // detail page.
            Assert.Contains("최강사<br>한교수", s.Open("/data/fees"));
            Assert.Contains("최강사, 한교수", s.Open("/data/feep?intval=501"));
            Assert.Contains("200000", s.Get("/data/fees?isexceldown=1&excelname=x"));
        }
    }
}
