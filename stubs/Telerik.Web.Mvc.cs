// Stand-in for the Telerik.Web.Mvc grid library, which no registry serves: only what this site calls.
using System.Collections.Generic;
using System.Web.Mvc;

namespace Telerik.Web.Mvc
{
    // The rows a grid shows.
    public class GridModel<T>
    {
        public IEnumerable<T> Data { get; set; }
    }

    // Answers a grid action's view result with its model as JSON.
    public class GridActionAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuted(ActionExecutedContext filterContext)
        {
            var view = filterContext.Result as ViewResult;
            if (view != null)
                filterContext.Result = new JsonResult { Data = view.ViewData.Model };
        }
    }
}
