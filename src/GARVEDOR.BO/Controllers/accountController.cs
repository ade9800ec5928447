/*
 * Handles sign-in, sign-out and the landing redirect on top of BaseController. login checks the
 * posted password against each row that sys.login returns for the user id and writes one login-log
 * row per attempt. On success it stores an SUser in Session["SUser"], which is the key AFilter
 * checks before filtered actions run. logout abandons the session, so the next filtered request is
 * sent back to the login page.
 */
using System;
using System.Collections;
using System.Linq;
using System.Security.Cryptography;
using System.Web.Mvc;
using GARVEDOR.Base;
using GARVEDOR.Model;

namespace GARVEDOR.BO.Controllers
{
    /// <summary>
    /// 로그인 대체 구현(stand-in): 제품의 로그인은 첫 커밋에 없다. users 의 아이디와 비밀번호(사용자별 솔트의 PBKDF2, "솔트$해시")를 확인하고 세션에 SUser 를 둔다.
    /// </summary>
    public class accountController : BaseController
    {
        public ActionResult index()
        {
            // The first menu whose usertype equals the signed-in user's type is the landing page;
            // a UserNo that is not positive, or a type with no menu, leads to the login page
            // instead.
            var menu = SUserInfo.UserNo > 0 ? GetMENUS.FirstOrDefault(w => w.usertype == SUserInfo.UserType) : null;
            return Redirect(menu == null ? "/account/login" : menu.murl);
        }

        public ActionResult login(string userid, string pwd, string returnurl)
        {
            ViewBag.returnurl = returnurl;
            // Unless IsPost() is true, only the form is shown, with returnurl kept in ViewBag so
            // the form can send it back.
            if (!IsPost()) return View();
            // The salt is the text before the first '$' of the stored value; Hash rebuilds
            // "salt$hash" from the typed password and that salt, and the whole string must equal
            // the stored one. A stored salt that is not Base64 makes Convert.FromBase64String
            // throw.
            var user = Dao.Get<Users>("sys.login", new Hashtable { { "userid", userid } }).FirstOrDefault(u => u.pwd != null && u.pwd == Hash(pwd ?? "", u.pwd.Split('$')[0]));
            // Every attempt is logged before the failure branch, so failed ones are kept too:
            // loginstatus 1 with the userno on success, 2 with a null userno on failure.
            Dao.Save("sys.loginlog.in", new Hashtable { { "userno", user == null ? (long?)null : user.userno }, { "userid", userid }, { "loginstatus", user == null ? 2 : 1 }, { "uip", GetUserIP() } });
            if (user == null)
            {
                ViewBag.msg = "아이디 또는 비밀번호가 맞지 않습니다.";
                return View();
            }
            // A null asno is stored as ASNo 0.
            Session["SUser"] = new SUser { UserNo = user.userno, UserId = user.userid, UserName = user.username, UserType = user.usertype, ASNo = (int)(user.asno ?? 0) };
            // Url.IsLocalUrl is false for null, empty or absolute URLs to another host, and those
            // cases go to "/".
            return Redirect(Url.IsLocalUrl(returnurl) ? returnurl : "/");
        }

        static string Hash(string pwd, string salt)
        {
            // Derives 32 bytes with 100000 iterations of SHA-256 and returns them in the same
            // "salt$base64" form as the stored value.
            return salt + "$" + Convert.ToBase64String(new Rfc2898DeriveBytes(pwd, Convert.FromBase64String(salt), 100000, HashAlgorithmName.SHA256).GetBytes(32));
        }

        public ActionResult logout()
        {
            // Dropping the session removes SUser, so AFilter redirects the next filtered request
            // to login.
            Session.Abandon();
            return Redirect("/account/login");
        }
    }
}
