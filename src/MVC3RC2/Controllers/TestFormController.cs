/*
 * Shows one employee in a form on GET and returns the posted, model-bound employee to the same
 * view on POST.
 */
using System.Web.Mvc;

namespace MVC3RC2.Controllers
{
    public class TestFormController : Controller
    {
        public virtual ActionResult Index()
        {
            // The seeded 22 vacation days lie outside the property's 0-20 range.
            return View(new Employee{Id = 1, Name = "Ronnie O'Sullivan", VacationsAllowed = 22});
        }

        [HttpPost]
        public virtual ActionResult Index(Employee obj)
        {
            return View(obj);
        }
    }
}
