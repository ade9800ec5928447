using System.Web;
using System.Web.Mvc;

namespace GARVEDOR.Base.Auth
{
    /// <summary>로그인하지 않은 요청은 로그인 화면으로 보내고, 로그인 후 요청한 화면으로 돌아오게 한다.</summary>
    public class AFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (filterContext.HttpContext.Session["SUser"] == null)
            {
                filterContext.Result = new RedirectResult("/account/login?returnurl=" + HttpUtility.UrlEncode(filterContext.HttpContext.Request.Url.PathAndQuery));
            }
        }
    }
}
