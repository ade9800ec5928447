/*
 * Exposes one batch action that ignores both arguments and answers with the text "ok".
 */
using GARVEDOR.Base;
using System.Web;
using System.Web.Mvc;

namespace GARVEDOR.BO.Controllers
{
    public class BatchController : BaseController
    {
        public ActionResult lectinninmove(string batchKey, bool isTest = true) {
            return Content("ok");
        }
    }
}
