/*
 * Marks Startup as the OWIN startup class; Configuration adds no middleware.
 */
using Microsoft.Owin;
using Owin;

[assembly: OwinStartupAttribute(typeof(WatchStoreMvcProject.Startup))]
namespace WatchStoreMvcProject
{
    public class Startup
    {
        public void Configuration(IAppBuilder app)
        {
        }
    }
}
