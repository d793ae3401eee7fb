using System.Diagnostics;

namespace WatchStore.Tests
{
    // Starts the site with start.sh, as the README does, on a copy of src/ with a fresh database; stops it after.
    public class Site : IDisposable
    {
        readonly string site = Directory.CreateTempSubdirectory("watchstore").FullName;
        readonly Process server;
        public readonly HttpClient Admin;

        public Site()
        {
            string root = Path.GetFullPath(AppContext.BaseDirectory + "../../../..");
            server = Process.Start("bash", new[] { "-c", $"cp -r {root}/src/. {site} && rm -f {site}/App_Data/*.db && SITE={site} PORT=8090 exec {root}/start.sh" });
            // Polls About once a second for up to 120 tries; ContinueWith turns a failed request
            // into false.
            for (int i = 0; i < 120 && !Go("Home/About").ContinueWith(t => t.IsCompletedSuccessfully).Result; i++)
            {
                Thread.Sleep(1000);
            }
            // Admin keeps the login cookie, so admin pages reuse one session.
            Go("Home/login", "uname=admin&password=admin123", browser: Admin = Browser()).Wait();
        }

        public HttpClient Browser()
        {
            return new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8090/") };
        }

        public Task<string> Insert(string model, string brand = "Omega")
        {
            return Go("Admin/InsertProduct", Watch(model, brand), model + ".png");
        }

        public static string Watch(string model, string brand)
        {
            return "name=Watch " + model + "&brand=" + brand + "&price=100&size=40&color=Black&description=About&model_number=" + model + "&quantity=1";
        }

        public Task<string> Register(string uname)
        {
            return Go("Home/register", "uname=" + uname + "&fname=F&lname=L&password=pw&s_question=Pet?&s_answer=Rex&email=e@x.y&age=20", uname + ".png");
        }

        // A GET, or the fields as a multipart POST with the file input pic ("" for none), in the browser given, else the admin's or a new one.
        // Gives the path it ends on, a space, and the page.
        public async Task<string> Go(string url, string fields = null, string picture = null, HttpClient browser = null)
        {
            // Admin URLs default to the admin's client; others get a fresh one with no session.
            browser ??= url.StartsWith("Admin") ? Admin : Browser();
            var form = new MultipartFormDataContent();
            foreach (string field in fields?.Split('&') ?? [])
            {
                form.Add(new StringContent(field.Split('=').Last()), field.Split('=')[0]);
            }
            if (picture != null)
            {
                // The file part holds its own name as content.
                form.Add(new StringContent(picture), "pic");
                form.Last().Headers.ContentDisposition.FileName = "\"" + picture + "\"";
            }
            var page = fields == null ? await browser.GetAsync(url) : await browser.PostAsync(url, form);
            page.EnsureSuccessStatusCode();
            // RequestUri is the one after redirects, so callers see where a form ended.
            return page.RequestMessage.RequestUri.PathAndQuery + " " + await page.Content.ReadAsStringAsync();
        }

        public void Dispose()
        {
            // Kills the whole process tree, server included.
            server.Kill(true);
            Directory.Delete(site, true);
        }
    }
}
