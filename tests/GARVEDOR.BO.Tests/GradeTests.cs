/*
 * Checks the grade, attendance and survey screens under /croom as admin, with one other account
 * for a limited view. Lists stay empty until searchGo is given, tabidx picks the tab and
 * isexceldown asks for the export. The grade page is posted with the course in intval and the tab
 * in tabidx.
 */
using System;
using Xunit;

namespace GARVEDOR.BO.Tests
{
    public class GradeTests
    {

        [Fact]
        public void GradeAll()
        {
            var s = new Site("admin");
            // Without searchGo=1 the grade list shows no learner.
            Assert.DoesNotContain("h7park", s.Open("/croom/gradeall"));
            Site.Has(s.Open("/croom/gradeall?searchGo=1"), ">2026-001<");
            Site.Has(s.Open("/croom/gradeall?searchGo=1&tabidx=2"), "진행평가<");
            Site.Has(s.Open("/croom/gradeall?searchGo=1&stringval3=" + Uri.EscapeDataString("혼합품질실무1반")), "h7park");
            // The Excel export writes login ids with a '\@' number format, so Excel keeps them as
            // text.
            Site.Has(s.Open("/croom/gradeall?isexceldown=1&excellog.reason=t"), "'\\@'\">h7park", ">2026-001<", "tax@t.kr");
            Site.Has(s.Open("/croom/gradeall?isexceldown=1&tabidx=3"), "50분", "관리자입력");
            Site.Has(s.Open("/croom/gradeall?isexceldown=1&tabidx=4"), "10.0.0.1", "12.0%");
            // h7sub sees its own learner and its company name but not the 진행평가 tab.
            var h = new Site("h7sub").Open("/croom/gradeall");
            Site.Has(h, "h7lee", "모사");
            Assert.DoesNotContain("진행평가", h);
        }

        [Fact]
        public void GradeTabs()
        {
            var s = new Site("admin");
            // Posts the grade page for course 400 with tab t and the optional addstringval3
            // filter.
            string P(string t, string d = "") => s.Post("/croom/grade", "intval", "400", "tabidx", t, "addstringval3", d);
            Site.Has(s.Open("/croom/grades?stringval4=1"), "혼합품질실무");
            Assert.DoesNotContain("혼합품질실무", s.Open("/croom/grades?stringval4=0"));
            var prof = new Site("u4prof").Open("/croom/grades");
            Site.Has(prof, "건설공정관리 실무");
            Assert.DoesNotContain("혼합품질실무", prof);
            // Before the Referrer header is set, the posted page shows no learner.
            Assert.DoesNotContain("h7park", P("0"));
            // With the grade page as Referrer, the same post lists the course data.
            s.Client.DefaultRequestHeaders.Referrer = new Uri(Site.Url + "/croom/grade");
            Site.Has(P("0"), "제2026-002호", "실습 1차");
            Site.Has(P("1"), "3회 결석");
            Site.Has(P("3"), "50분");
            Site.Has(P("4"), "양식.hwp", "12.0%");
            // addstringval3=3 on tab 5 keeps h7park and drops h7lee.
            var h = P("5", "3");
            Site.Has(h, "h7park");
            Assert.DoesNotContain("h7lee", h);
        }

        [Fact]
        public void AttsAndSurveys()
        {
            var s = new Site("admin");
            var h = s.Open("/croom/atts?longval=400");
            Site.Has(h, "교육장 안내", "교육장약도.pdf");
            Assert.DoesNotContain("일정표", h);
            Site.Has(s.Open("/croom/attscds?stringval=2026-03-16"), "09:05");
            Site.Has(s.Open("/croom/attscds?isexceldown=1"), ">혼합교<", "시험·검사");
            Site.Has(s.Open("/croom/attoffs"), "집합 평가");
            Site.Has(s.Open("/croom/attoff?longval=402"), "지각");
            Site.Has(s.Open("/croom/rss?searchtype=teachername&stringval5=" + Uri.EscapeDataString("정강")), "정강사");
            Site.Has(s.Open("/croom/rsv?intval=400"), "도움이 된");
            Site.Has(s.Open("/croom/rsv?intval=400&isexceldown=1"), "<td>h7park</td>", "left\">1,3<", "실습 확대");
        }
    }
}
