/*
 * Configures the MVC application at startup: on first start it registers areas, the global error
 * filter and the URL routes. A request's URL is then matched against these routes to pick a
 * controller and action.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.Configuration;
using System.Web.Mvc;
using System.Web.Routing;

namespace InterfaceManager
{
    public class MvcApplication : System.Web.HttpApplication
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            // Renders the shared Error view for unhandled action exceptions, but only when custom
            // errors are switched on in configuration.
            filters.Add(new HandleErrorAttribute());
        }

        public static void RegisterRoutes(RouteCollection routes)
        {
            // Keeps requests for .axd handler resources out of MVC so the handlers serve them
            // directly.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            // MapRoute takes the following parameters, in order:
            // (1) Route name
            // (2) URL with parameters
            // (3) Parameter defaults
            routes.MapRoute(
                "Default", // Route name
                "{controller}/{action}/{id}", // URL with parameters
                new { controller = "Home", action = "Index", id = UrlParameter.Optional } // Parameter defaults
            );

        }

        protected void Session_OnEnd(Object sender, EventArgs e)
        {

        }

        protected void Application_Start()
        {
            // Runs before RegisterRoutes so that area routes enter the table ahead of Default and
            // are matched first.
            AreaRegistration.RegisterAllAreas();

            RegisterGlobalFilters(GlobalFilters.Filters);
            RegisterRoutes(RouteTable.Routes);
        }
    }
}
