/*
 * Checks the frame around every screen: the batch entry point, the sign-in round trip and the
 * action log. A Site without a user id starts with no session, so filtered pages lead to the login
 * form first.
 */
using Xunit;

namespace GARVEDOR.BO.Tests
{
    public class FrameTests
    {
        [Fact]
        public void BatchAnswersOkWithoutSignIn()
        {
            // The batch URL answers "ok" even with no session.
            Assert.Equal("ok", new Site().Get("/batch/lectinninmove?batchKey=x"));
        }

        [Fact]
        public void SignInLeadsBackToTheAskedPageWithTheMenuOfItsType()
        {
            var site = new Site();
            // Without a session the password page is redirected to the login form.
            Assert.Contains("name=\"pwd\"", site.Get("/user/pwchange"));
            Assert.Contains("맞지 않습니다", site.Post("/account/login", "userid", "admin", "pwd", "x", "returnurl", "/user/pwchange"));
            // With the right password the site redirects back to the returnurl, and the page
            // carries the admin menu.
            var page = site.Post("/account/login", "userid", "admin", "pwd", "admin1234", "returnurl", "/user/pwchange");
            Assert.Equal("/user/pwchange", site.Last.RequestMessage.RequestUri.AbsolutePath);
            Assert.Contains("href=\"/data/sales\"", page);
            // An account of another type does not get the sales menu link.
            Assert.DoesNotContain("href=\"/data/sales\"", new Site("u4prof").Open("/user/pwchange"));
        }

        [Fact]
        public void ListWritesTheActionLogOfTheOperator()
        {
            var site = new Site("admin");
            site.Open("/user/users");
            // The user list just opened is logged with the name of the action and the client IP.
            var log = site.Open("/data/accesses?tabidx=3&stringval3=cnoid&stringval4=admin");
            Assert.Contains("사용자목록", log);
            Assert.Contains("127.0.0.1", log);
        }
    }
}
