/*
 * Checks the board screens under /cc against the running site's seeded data. Each test opens or
 * posts pages and asserts which post titles, names or form values appear or are missing. The same
 * filter keys (stringval, stringval2, stringval6 and others) narrow the lists, and posting
 * Board.pbno opens a reply form for that post. A second Site signed in as another account checks
 * that each account sees only its own posts.
 */
using Xunit;

namespace GARVEDOR.BO.Tests
{
    public class BoardTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test signs in as admin with a fresh
        /// cookie session.
        /// </summary>
        Site s = new Site("admin");
        /// <summary>
        /// The opposite of Site.Has: the text t must not occur anywhere in the page.
        /// </summary>
        static void No(string h, string t) { Assert.DoesNotContain(t, h); }

        [Fact]
        public void BoardsByPositionAndOpenings()
        {
            Site.Has(s.Open("/cc/bms"), "공지사항H", "강의실질문");
            // stringval=3 narrows the board list, so a board from the unfiltered list drops out.
            var h = s.Open("/cc/bms?stringval=3");
            Site.Has(h, "한빛게시판");
            No(h, "공지사항H");
            Site.Has(s.Open("/cc/bmr?intval=600"), "일반공지", "긴급공지");
        }

        [Fact]
        public void ExcelLogByUserAndDates()
        {
            Site.Has(s.Open("/cc/exelboard"), "신청자명단H9", "h9admin", "조운영");
            // Posting a user id with the same start and end date keeps the download entry of that
            // day.
            Site.Has(s.Post("/cc/exelboard", "stringval4", "h9admin", "stringval5", "2029-05-01", "stringval6", "2029-05-01"), "신청자명단H9");
            // With a start date one day later, the same entry is filtered out.
            No(s.Post("/cc/exelboard", "stringval5", "2029-05-02"), "신청자명단H9");
            // An Excel download that carries excellog.reason writes a log row, which then shows on
            // the exelboard list under its excelname.
            s.Get("/data/learnassigns?isexceldown=1&excelname=LogH9&excellog.reason=t");
            Site.Has(s.Open("/cc/exelboard"), "LogH9");
        }

        [Fact]
        public void HomepagePostsCommentCountsNoReplyAndForms()
        {
            var h = s.Open("/cc/homes");
            // Each pattern ties a title to its writer and to the number in the next cell, e.g.
            // "교육일정문의" by "나학습" followed by 2.
            foreach (var r in new[] { "교육일정문의.*\\s*<td>나학습</td>\\s*<td>2<", "수료증재발급.*\\s*<td>나학습</td>\\s*<td>1<", "RE: 교육일정문의.*\\s*<td>시스템관리자</td>\\s*<td>0<" })
                Assert.Matches(r, h);
            // stringval6=Y keeps only some posts, so the post with comments disappears.
            h = s.Open("/cc/homes?stringval6=Y");
            Site.Has(h, "수료증재발급");
            No(h, "교육일정문의");
            // The h9site account sees its company's notice but not the job post that admin sees.
            h = new Site("h9site").Open("/cc/homes");
            Site.Has(h, "한빛사내공지");
            No(h, "구직합니다");
            Site.Has(s.Open("/cc/homer?longval=600"), "교육일정.pdf", "확인했습니다", "긴급공지");
            // Posting Board.pbno=600 opens a reply form that quotes the original title and carries
            // 600 in a hidden value.
            Site.Has(s.Post("/cc/homer", "Board.pbno", "600"), "원글: 교육일정문의", "value=\"600\"", "비밀글 1");
        }

        [Fact]
        public void JobBoardPostsOpeningsAndForm()
        {
            Site.Has(s.Open("/cc/homesemployess"), "현장기사모집", "구직합니다", "분류: 구인, 구직");
            Site.Has(s.Open("/cc/homer2?longval=604"), "현장기사모집");
            Site.Has(s.Post("/cc/homer2", "Board.pbno", "604"), "원글: 현장기사모집");
        }

        [Fact]
        public void ClassroomPostsByCourseAndTeacher()
        {
            Site.Has(s.Open("/cc/rooms"), "과제제출질문", "출석문의");
            var h = s.Open("/cc/rooms?stringval6=Y");
            Site.Has(h, "강의자료요청");
            No(h, "과제제출질문");
            // A teacher sees only the posts of their own course, here the course 600 chosen with
            // stringval2.
            h = new Site("h9teacher").Open("/cc/rooms?stringval2=600");
            Site.Has(h, "과제제출질문", "건축시공실무");
            No(h, "출석문의");
            Site.Has(s.Open("/cc/roomr?longval=606"), "과제제출질문", "답변완료");
            Site.Has(s.Post("/cc/roomr", "Board.pbno", "606"), "원글: 과제제출질문");
        }

        [Fact]
        public void EmailsAndComposeForm()
        {
            Site.Has(s.Open("/cc/emails"), "6월 교육안내메일");
            Site.Has(s.Open("/cc/emailr"), "2030년 1기");
        }

        [Fact]
        public void MemosReceivedSentReplyAndView()
        {
            var h = s.Open("/cc/memos");
            Site.Has(h, "수강확인요청");
            No(h, "교재수령안내");
            Site.Has(s.Open("/cc/memosends"), "교재수령안내", "나학습", "한사이트");
            // The reply form for memo 601 prefixes the title with "RE: " and carries 601 as
            // Memo.pmno.
            Site.Has(s.Open("/cc/memosend?mno=601"), "RE: 수강확인요청", "name=\"Memo.pmno\" value=\"601\"");
            Site.Has(s.Open("/cc/memoview?mno=600&sendorrcv=S"), "교재를 받으세요", "나학습", "한사이트");
            // The receiver's view of memo 600 shows the date but not the sender's site name that
            // admin's sent view shows.
            h = new Site("h9learn").Open("/cc/memoview?mno=600");
            Site.Has(h, "2030-01-02");
            No(h, "한사이트");
        }

        [Fact]
        public void TalksSentAndComposeForm()
        {
            var h = s.Open("/cc/talks");
            Site.Has(h, "교육일문자");
            No(h, "교재수령안내");
            Site.Has(s.Open("/cc/talkr"), "한빛건설");
        }
    }
}
