using Xunit;

namespace WatchStore.Tests
{
    [Collection("site")]
    public class LoginTests
    {
        readonly Site site;

        public LoginTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public async Task AboutShowsItsMessageInTheLayout()
        {
            string page = await site.Browser().GetStringAsync("Home/About");
            Assert.Contains("Your application description page.", page);
            Assert.Contains("name=\"searchquery\"", page);
        }

        [Fact]
        public async Task AdminLogsInToThePanelAndOut()
        {
            HttpClient browser = site.Browser();
            var login = await Site.Post(browser, "Home/login", "uname=admin&password=admin123");
            Assert.Equal("/Admin/AdminPanel", login.RequestMessage.RequestUri.AbsolutePath);
            var logout = await browser.GetAsync("Home/logout");
            Assert.Equal("/Home/login", logout.RequestMessage.RequestUri.AbsolutePath);
            Assert.Contains("type=\"password\"", await logout.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task WrongPasswordOrEmptyFormIsRefused()
        {
            var wrong = await Site.Post(site.Browser(), "Home/login", "uname=admin&password=nope");
            var empty = await Site.Post(site.Browser(), "Home/login", "");
            Assert.Contains("Invalid Username Or Password", await wrong.Content.ReadAsStringAsync());
            Assert.Contains("Invalid Username Or Password", await empty.Content.ReadAsStringAsync());
        }
    }
}
