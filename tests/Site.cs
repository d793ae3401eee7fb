using System.Diagnostics;
using System.Net;
using System.Text;
using Xunit;

namespace WatchStore.Tests
{
    // Starts the site with start.sh, as the README does, on a copy of src/ with a fresh database; stops it after.
    public class Site : IDisposable
    {
        readonly Process server;
        readonly string site = Directory.CreateTempSubdirectory("watchstore").FullName;

        public Site()
        {
            string root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
            Process.Start("cp", new[] { "-r", root + "/src/.", site }).WaitForExit();
            File.Delete(site + "/App_Data/watchshop.db");
            var start = new ProcessStartInfo(root + "/start.sh");
            start.Environment["SITE"] = site;
            start.Environment["PORT"] = "8090";
            server = Process.Start(start);
            for (int i = 0; i < 120 && !Browser().GetAsync("Home/About").ContinueWith(t => t.IsCompletedSuccessfully && t.Result.IsSuccessStatusCode).Result; i++)
            {
                Thread.Sleep(1000);
            }
        }

        public HttpClient Browser()
        {
            return new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri("http://127.0.0.1:8090/") };
        }

        public static Task<HttpResponseMessage> Post(HttpClient browser, string url, string form)
        {
            return browser.PostAsync(url, new StringContent(form, Encoding.UTF8, "application/x-www-form-urlencoded"));
        }

        public void Dispose()
        {
            server.Kill(true);
            Directory.Delete(site, true);
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site>
    {
    }
}
