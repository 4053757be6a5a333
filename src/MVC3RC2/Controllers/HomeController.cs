/*
 * Renders the home page through MVC's default view for Index.
 */
using System.Web.Mvc;

namespace MVC3RC2.Controllers
{
    public class HomeController : Controller
    {
        public virtual ActionResult Index()
        {
            return View();
        }
    }
}
