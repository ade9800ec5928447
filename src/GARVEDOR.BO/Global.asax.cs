using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace GARVEDOR.BO
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "account", action = "index", id = UrlParameter.Optional });
        }

        protected void Application_BeginRequest()
        {
            Response.Charset = "utf-8";
        }
    }
}
