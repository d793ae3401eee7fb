/*
 * xUnit tests that drive the running site over HTTP through one Site fixture, which every test in
 * the class shares along with its database. Each test therefore uses its own model numbers and
 * user names. Go gives the final path, a space, and then the page. StartsWith checks where a
 * redirect ended, and EndsWith checks a bare response body. With no browser given, Admin URLs use
 * the logged-in admin client and other URLs use a fresh one.
 */
using Xunit;

namespace WatchStore.Tests
{
    public class SiteTests(Site site) : IClassFixture<Site>
    {
        [Fact]
        public async Task AboutAndContactShowTheirMessagesInTheLayout()
        {
            string about = await site.Go("Home/About");
            Assert.Contains("Your application description page.", about);
            // searchquery is the search form's field, so the shared layout is rendered too.
            Assert.Contains("searchquery", about);
            Assert.Contains("Your contact page.", await site.Go("Home/contact"));
        }

        [Fact]
        public async Task AdminLogsInToThePanelAndOutAndAWrongOrEmptyLoginIsRefused()
        {
            // A separate client, so logging out here leaves site.Admin logged in for the other
            // tests.
            HttpClient admin = site.Browser();
            string panel = await site.Go("Home/login", "uname=admin&password=admin123", browser: admin);
            Assert.StartsWith("/Admin/AdminPanel ", panel);
            Assert.Matches("InsertProduct.*UpdateProduct.*DeleteProduct.*logout", panel);
            Assert.Contains(">Login</a>", await site.Go("Home/logout", browser: admin));
            // Once logged out, the admin panel sends the browser back to the login page.
            Assert.StartsWith("/Home/login ", await site.Go("Admin/AdminPanel", browser: admin));
            Assert.Contains("Invalid Username Or Password", await site.Go("Home/login", "uname=admin&password=nope"));
            Assert.Contains("Invalid Username Or Password", await site.Go("Home/login", "uname=&password="));
        }

        [Fact]
        public async Task HomeProductsAndDetailsShowTheWatch()
        {
            await site.Insert("LIST1");
            // The empty URL is the site root, which the default route maps to Home/Index.
            foreach (string url in new[] { "", "Home/products", "Home/single?id=LIST1" })
            {
                Assert.Contains("/img/LIST1.png\" width=\"100\" /> Watch LIST1", await site.Go(url));
            }
        }

        [Fact]
        public async Task RegisteredUserLogsInToProductsAndMissingFieldsGiveTheMessages()
        {
            Assert.StartsWith("/Home/login ", await site.Register("reg1"));
            // Site posts the picture's file name as its content, so the stored image serves back
            // "reg1.png".
            Assert.EndsWith(" reg1.png", await site.Go("img/reg1.png"));
            // CheckUserName gives false for a name that is taken. reg2 below was refused, so it
            // stays free and gives true.
            Assert.EndsWith(" false", await site.Go("Home/CheckUserName?uname=reg1"));
            Assert.StartsWith("/Home/products ", await site.Go("Home/login", "uname=reg1&password=pw"));
            // The empty string sends an empty file input with no file name.
            Assert.Contains("Please upload your picture!", await site.Go("Home/register", "uname=reg2&fname=F&age=20", ""));
            Assert.EndsWith(" true", await site.Go("Home/CheckUserName?uname=reg2"));
        }

        [Fact]
        public async Task ForgottenPasswordIsChangedOnlyWithTheRightAnswer()
        {
            await site.Register("fp1");
            // The secret question comes back as a JSON string.
            Assert.EndsWith(" \"Pet?\"", await site.Go("Home/getSecrectQesction?uname=fp1"));
            Assert.EndsWith(" false", await site.Go("Home/getSecrectQesction?uname=nobody"));
            // The wrong answer keeps the page on forgetPassword and leaves the old password
            // working.
            Assert.StartsWith("/Home/forgetPassword ", await site.Go("Home/forgetPassword", "uname=fp1&s_answer=Max&password=new"));
            Assert.StartsWith("/Home/products ", await site.Go("Home/login", "uname=fp1&password=pw"));
            Assert.StartsWith("/Home/login ", await site.Go("Home/forgetPassword", "uname=fp1&s_answer=Rex&password=new"));
            Assert.StartsWith("/Home/products ", await site.Go("Home/login", "uname=fp1&password=new"));
        }

        [Fact]
        public async Task SearchFindsByBrandAndEmptyGoesHome()
        {
            await site.Insert("SRCH1", "Zenith");
            await site.Insert("SRCH2", "Seiko");
            // "eni" occurs in Zenith but not in Seiko, so only SRCH1 is listed.
            string found = await site.Go("Home/search", "searchquery=eni");
            Assert.Contains("model=SRCH1", found);
            Assert.DoesNotContain("model=SRCH2", found);
            // An empty query redirects to the root path "/".
            Assert.StartsWith("/ ", await site.Go("Home/search", "searchquery="));
        }

        [Fact]
        public async Task CartNeedsLoginThenChecksOutToAReceipt()
        {
            await site.Insert("CART1");
            Assert.Contains("Please login first to buy a product!", await site.Go("Home/addItemToList?model=CART1"));
            HttpClient user = site.Browser();
            // Logs in as admin in its own client. The add through site.Admin below is a different
            // session and must not appear in this checkout.
            await site.Go("Home/login", "uname=admin&password=admin123", browser: user);
            Assert.Contains("Watch CART1, Omega, 100", await site.Go("Home/addItemToList?model=CART1", browser: user));
            await site.Go("Home/addItemToList?model=CART1", browser: site.Admin);
            // ", <" proves CART1 is listed once with nothing after it.
            Assert.Contains("Models: CART1 , <", await site.Go("Home/addToCart", browser: user));
            await site.Go("Home/addItemToList?model=CART1", browser: user);
            // After a checkout the list starts empty again, so adding once more still gives a
            // single CART1.
            Assert.Contains("Models: CART1 , <", await site.Go("Home/addToCart", browser: user));
        }

        [Fact]
        public async Task InsertStoresTheWatchAndItsPictureButNotWithFieldsMissing()
        {
            // The message is matched as the site spells it.
            Assert.Contains("Prodcur has been successfully stored!", await site.Insert("INS1"));
            Assert.EndsWith(" INS1.png", await site.Go("img/INS1.png"));
            Assert.EndsWith(" false", await site.Go("Admin/CheckModelName?model_number=INS1"));
            // A form missing fields with an empty picture is refused, and INS2 stays unused.
            Assert.Contains("Please upload picture!", await site.Go("Admin/InsertProduct", "name=Half&model_number=INS2", ""));
            Assert.EndsWith(" true", await site.Go("Admin/CheckModelName?model_number=INS2"));
        }

        [Fact]
        public async Task UpdateSavesAndKeepsTheOldPictureWithoutANewOne()
        {
            await site.Insert("UPD1");
            Assert.Contains("/Admin/UpdateProductId?id=UPD1", await site.Go("Admin/UpdateProduct"));
            Assert.Contains("name=\"pic\" type=\"hidden\" value=\"UPD1.png\"", await site.Go("Admin/UpdateProductId?id=UPD1"));
            // Posting an empty file with the hidden pic value keeps UPD1.png, while the brand
            // changes to Rado.
            Assert.StartsWith("/Admin/UpdateProduct ", await site.Go("Admin/UpdateProductId", "pic=UPD1.png&" + Site.Watch("UPD1", "Rado"), ""));
            Assert.Contains("/img/UPD1.png\" width=\"100\" /> Watch UPD1, Rado", await site.Go("Home/products"));
            Assert.Contains("Invalid Model number", await site.Go("Admin/CheckProductId?model=NONE"));
        }

        [Fact]
        public async Task DeleteConfirmedAndRemoveProductEachRemoveAWatch()
        {
            await site.Insert("DEL1");
            await site.Insert("DEL2");
            Assert.Contains("value=\"DEL1\"", await site.Go("Admin/Delete?id=DEL1"));
            // DeleteConfirmed shows the remaining watches, each with its Delete link.
            string left = await site.Go("Admin/DeleteConfirmed?id=DEL1");
            Assert.Contains("/Admin/Delete?id=DEL2", left);
            Assert.DoesNotContain("id=DEL2", await site.Go("Admin/RemoveProduct", "model=DEL2"));
            Assert.DoesNotContain("id=DEL1", left);
            // An unknown model sends the browser back to the admin panel.
            Assert.StartsWith("/Admin/AdminPanel ", await site.Go("Admin/Delete?id=NONE"));
        }
    }
}
