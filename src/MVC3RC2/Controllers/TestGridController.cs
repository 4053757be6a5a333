/*
 * Serves a grid of employees kept per user session. Index renders the page, while Select and
 * Insert are posts that return the current list wrapped in a grid model. GetGridModel is the
 * single route to the data: it seeds three employees into Session the first time, then reads the
 * stored list on later calls, so added rows last only as long as the session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Telerik.Web.Mvc;

namespace MVC3RC2.Controllers
{
    public class TestGridController : Controller
    {
        public virtual ActionResult Index()
        {
            return View();
        }

        [HttpPost, GridAction]
        public virtual ActionResult Select()
        {
            return View(GetGridModel());
        }

        [HttpPost, GridAction]
        public virtual ActionResult Insert()
        {
            var emp = new Employee();
            // TryUpdateModel fills emp from the posted values and returns false if validation
            // fails, for example when a value is outside the 0-20 range.
            if (TryUpdateModel(emp))
            {
                // GetGridModel seeds the session's list when this session has none yet.
                var emps = (List<Employee>)GetGridModel().Data;
                // The new Id is one past the largest existing Id, so with seeded Ids 1 to 3 the
                // first insert gets 4.
                emp.Id = emps.Max(emp1 => emp1.Id) + 1;
                emps.Add(emp);
            }
            else
            {
                // Well. This OUGHT to not be possible because the client-side validation should catch it
                throw new ApplicationException("Client validation wasn't doing its job?");
            }

            // The session list is read again to build the response.
            return View(GetGridModel());
        }

        protected GridModel<Employee> GetGridModel()
        {
            // A missing key means this session has not used the grid yet.
            if (Session["Employees"] == null)
            {
                var emps = new List<Employee>();
                emps.Add(new Employee{Id=1, Name="Jimmy White", VacationsAllowed=7});
                emps.Add(new Employee{Id=2, Name="Stephen Hendry", VacationsAllowed=8});
                emps.Add(new Employee{Id=3, Name="John Higgins", VacationsAllowed=9});
                Session["Employees"] = emps;
            }

            return new GridModel<Employee>
            {
                Data = (List<Employee>)Session["Employees"]
            };
        }
    }
}
