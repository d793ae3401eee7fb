/*
 * Adds HandleErrorAttribute as a global filter, so unhandled exceptions from every action go
 * through MVC's error handling.
 */
using System.Web;
using System.Web.Mvc;

namespace WatchStoreMvcProject
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
