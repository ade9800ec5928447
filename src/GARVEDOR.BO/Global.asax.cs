/*
 * Starts the MVC application: it registers the default route, which lands on account/index, and
 * puts JoinedFormFactory first so form values are read through it.
 */
using System.Collections.Specialized;
using System.Globalization;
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
            // Index 0 places it before the default providers, so its value wins for any form key.
            ValueProviderFactories.Factories.Insert(0, new JoinedFormFactory());
        }

        protected void Application_BeginRequest()
        {
            Response.Charset = "utf-8";
        }
    }

    /// <summary>같은 이름으로 여러 번 온 폼 값(체크박스 묶음)은 classic ASP.NET처럼 "1,21" 한 값으로 묶는다</summary>
    public class JoinedFormFactory : ValueProviderFactory
    {
        public override IValueProvider GetValueProvider(ControllerContext c)
        {
            var form = c.HttpContext.Request.Unvalidated.Form;
            var joined = new NameValueCollection();
            // The collection indexer joins repeated values with commas; Unvalidated skips request
            // validation on this read, and null keys are left out.
            foreach (string k in form) if (k != null) joined[k] = form[k];
            return new NameValueCollectionValueProvider(joined, CultureInfo.CurrentCulture);
        }
    }
}
