/*
 * Checks the account and company screens under /user for admin, a site admin, a professor and a
 * learner. Lists are filtered by kind, mobile number and leave status, and the company screens are
 * opened by intval. Pages that another company's user must not see are fetched with Get, not Open,
 * and checked for missing data.
 */
using System.Net;
using Xunit;

namespace GARVEDOR.BO.Tests
{
    public class UserTests
    {

        [Fact]
        public void AccountListsByKindAndMobile()
        {
            var s = new Site("admin");
            // pagerowcount=100 puts every seeded account on one page.
            Site.Has(s.Open("/user/users?pagerowcount=100"), "u4learn2", "010-1234-5678");
            // The mobile is searched without hyphens but listed with them, and only u4learn
            // matches.
            var h = s.Open("/user/users?stringval4=mobile&stringval5=01012345678");
            Site.Has(h, "u4learn");
            Assert.DoesNotContain("u4learn2", h);
            Site.Has(s.Open("/user/professors"), "u4prof");
            h = s.Open("/user/admins");
            Site.Has(h, "u4admin", "u4site");
            Assert.DoesNotContain("u4learn", h);
            // LeaveStatus=2 lists the withdrawal with its reason, and LeaveStatus=1 does not.
            Site.Has(s.Open("/user/LeaveHistory?LeaveStatus=2"), "이직으로 탈퇴");
            Assert.DoesNotContain("이직으로 탈퇴", s.Open("/user/LeaveHistory?LeaveStatus=1"));
        }

        [Fact]
        public void SiteAdminSeesOwnCompany()
        {
            var s = new Site("u4site");
            // The site admin sees the learners of its own company only.
            var h = s.Open("/user/users");
            Site.Has(h, "u4learn");
            Assert.DoesNotContain("u4learn2", h);
            Site.Has(s.Open("/user/userreg?viewname=user&intval=100"), "한학습");
            // Get is used because the page may not open normally for another company's record;
            // only the missing name is checked.
            Assert.DoesNotContain("오학습", s.Get("/user/userreg?viewname=user&intval=101"));
            Assert.DoesNotContain("오학습", s.Get("/user/urprint?intval=101"));
            Assert.DoesNotContain("누리", s.Get("/user/asfee?intval=101"));
            h = s.Open("/user/asv");
            Site.Has(h, "가온건설");
            Assert.DoesNotContain("누리", h);
        }

        [Fact]
        public void AccountForms()
        {
            var s = new Site("admin");
            Site.Has(s.Open("/user/userreg?viewname=user&intval=100"), "건설공정관리 실무", "승급교육 일정 상담");
            var h = s.Open("/user/professorreg?viewname=professor&intval=102");
            Site.Has(h, "건설공정관리 실무", "교수사진.jpg", "대표이사");
            Assert.DoesNotContain("계약직", h);
            // The admin form of user 104 links to the company list.
            Site.Has(s.Open("/user/adminreg?viewname=admin&intval=104"), "문관리", "/user/assigns");
            Site.Has(s.Open("/user/urprint?intval=102"), "정교수", "건설공정관리 실무");
            // Without intval the form opens empty for a new user.
            s.Open("/user/userreg?viewname=user");
            Site.Has(s.Open("/user/editinfo"), "시스템관리자");
            Site.Has(s.Open("/user/pwchange"), "admin");
            Site.Has(new Site("u4prof").Open("/user/editinfo"), "대표이사");
        }

        [Fact]
        public void CompaniesAndBothExcels()
        {
            var s = new Site("admin");
            Site.Has(s.Open("/user/assigns"), "가온건설", "누리엔지니어링");
            // Posting stringval21=0 keeps 누리엔지니어링 and drops 가온건설.
            var h = s.Post("/user/assigns", "stringval21", "0");
            Site.Has(h, "누리엔지니어링");
            Assert.DoesNotContain("가온건설", h);
            // The excelname picks the export: Assign_x gives company rows with codes and
            // registration numbers, and contacts gives contact rows.
            Site.Has(WebUtility.HtmlDecode(s.Get("/user/assigns?isexceldown=1&excelname=Assign_x")),
                "회원사코드", "올해납부금액", "가온건설", "누리엔지니어링", "<td>101</td>", "<td>102</td>", "123-45-67890", "234-56-78901");
            Site.Has(WebUtility.HtmlDecode(s.Get("/user/assigns?isexceldown=1&excelname=contacts")), "담당자주소", "박담당", "최담당", "교육담당");
        }

        [Fact]
        public void CompanyScreens()
        {
            var s = new Site("admin");
            Site.Has(s.Open("/user/asr?intval=100"), "value=\"가온건설\"", "사업자등록증.pdf");
            // Without intval the company form opens empty, with an ascode field.
            Site.Has(s.Open("/user/asr"), "name=\"ascode\"");
            Site.Has(s.Open("/user/asv?intval=100"), "박담당", "통장사본.pdf");
            Site.Has(s.Open("/user/asp?intval=100"), "110111-1234567");
            Site.Has(s.Open("/user/asfee?intval=100"), "작년 회비");
            Site.Has(s.Open("/user/assite?intval=100"), "가온로고.png");
        }

        [Fact]
        public void LearnerAsfeeGoesHome()
        {
            var s = new Site("u4learn");
            Assert.DoesNotContain("작년 회비", s.Get("/user/asfee?intval=100"));
            // A learner asking for a company's fee page ends on another URL and does not see the
            // fee note.
            Assert.DoesNotContain("/user/asfee", s.Last.RequestMessage.RequestUri.ToString());
        }
    }
}
