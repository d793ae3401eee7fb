// Stand-in for the Owin package's IAppBuilder (not served by NuGet), which Startup names; no OWIN host runs.
namespace Owin
{
    /// <summary>
    /// Empty, unlike Owin's IAppBuilder with Use and Build.
    /// </summary>
    public interface IAppBuilder
    {
    }
}
