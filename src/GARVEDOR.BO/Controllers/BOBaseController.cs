/*
 * Fills shared view data for back-office controllers before each action: role flags from
 * SUserInfo, the left-menu toggle cookie (default "0") and the menus matching the user's type.
 * Plain-HTTP requests are redirected to HTTPS when the "usessl" setting is "Y", except paths under
 * /ACCOUNT/.
 */
using GARVEDOR.Base;
using System.Data;
using System.Linq;
using System.Web.Mvc;
using System.Net.Http;

namespace GARVEDOR.BO.Controllers
{
    [GARVEDOR.Base.Auth.AFilter]
    public class BOBaseController : BaseController
    {
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            base.OnActionExecuting(filterContext);
            ViewBag.isadmin = SUserInfo.IsAdmin;
            ViewBag.issysadmin = SUserInfo.IsSysAdmin;
            ViewBag.issubadmin = SUserInfo.IsSubAdmin;
            ViewBag.issiteadmin = SUserInfo.IsSiteAdmin;
            ViewBag.ckmainlmenu = CookieGet("leftmenutoggle", "0");
            ViewBag.Menus = this.GetMENUS.Where(w => w.usertype == SUserInfo.UserType).ToList();

            ViewBag.IsSubAdmin96 = SUserInfo.IsSubAdmin96;
            ViewBag.IsSubAdmin97 = SUserInfo.IsSubAdmin97;

            if (Request.IsSecureConnection == false && GetConfig("usessl") == "Y")
            {
                // Uppercasing makes the check case-insensitive, so /account/login also stays on
                // HTTP.
                if (Request.Url.AbsolutePath.ToUpper().StartsWith("/ACCOUNT/") == false)
                {
                    // Setting Result stops the action from running, and the host, path and query
                    // are kept.
                    filterContext.Result = new RedirectResult("https://" + Request.Url.Host + Request.Url.PathAndQuery);
                }
            }
        }
    }
}
