/*
 * Serves a watch store over MVC: listing and showing watches, registration, login and password
 * reset against stored user rows, and a cart kept in session state. Purchase flows through three
 * actions in order. addItemToList requires the "loginUser" session key set by login and appends a
 * watch to the cart. addToCart writes the cart's models, count and total as one transaction row
 * through the second context. showRecepit then summarises the cart and empties it, so it must run
 * after addToCart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using WatchStoreMvcProject.Models;

namespace WatchStoreMvcProject.Controllers
{
    public class HomeController : Controller
    {
        /// <summary>
        /// Holds watches and user rows; tranDb is a separate context used only to save transaction
        /// rows.
        /// </summary>
        private watchshopDBEntities7 db = new watchshopDBEntities7();
        private watchshopDBEntities6 tranDb = new watchshopDBEntities6();

        public ActionResult Index()
        {
            return View(db.watch_data.ToList());
        }

        public ActionResult products()
        {
            return View(db.watch_data.ToList());
        }

        public ActionResult single()
        {
            // The "id" request value is used as the primary key for Find; when nothing matches,
            // the view receives a null model while ViewBag still carries the full list.
            string model = Request["id"];
            ViewBag.watchlist = db.watch_data.ToList();
            watch_data w = db.watch_data.Find(model);
            return View(w);
        }

        public ActionResult About()
        {
            ViewBag.Message = "Your application description page.";

            return View();
        }

        public ActionResult contact()
        {
            ViewBag.Message = "Your contact page.";

            return View();
        }

        public ActionResult register()
        {
            ViewBag.Message = "Your contact page.";

            return View();
        }

        public ActionResult forgetPassword()
        {
            ViewBag.Message = "Your contact page.";

            return View();
        }

        public ActionResult login()
        {
            ViewBag.loginError = "";
            // addItemToList sets loginMsg to "true" when an anonymous user tries to buy, so the
            // prompt is shown once and the flag is reset here.
            if (loginMsg.Equals("true"))
            {
                ViewBag.cartloginError = "Please login first to buy a product!";
                loginMsg = "false";
            }
                ViewBag.Message = "Your contact page.";

            return View();
        }

        [HttpPost]
        public ActionResult login(userData u1)
        {
            userData u = db.userDatas.Find(u1.uname);
            // A missing posted password becomes an empty string, so VerifyHashedPassword receives
            // a non-null value; login succeeds only when the user exists and the hash matches.
            if (u !=null && Crypto.VerifyHashedPassword(u.password, u1.password ?? ""))
            {
                Session["loginUser"] = u.uname;
                ViewBag.loginError = "";
                // Only category "admin" goes to the Admin controller's AdminPanel; every other
                // account lands on products.
                if (u.category.Equals("admin"))
                {
                    return RedirectToAction("AdminPanel","Admin");
                }
                return RedirectToAction("products");
            }
            else
            {
                ViewBag.loginError = "Invalid Username Or Password";
                return View(u1);
            }
         }

        public ActionResult logout()
        {
            Session["loginUser"] = null;
            return RedirectToAction("login");
        }

        /// <summary>
        /// Returns true when the name is free and false when it is taken, which fits remote
        /// validation of the registration field.
        /// </summary>
        public JsonResult CheckUserName()
        {
            string uname = Request["uname"];
            if (db.userDatas.Find(uname) != null)
                return Json(false, JsonRequestBehavior.AllowGet);
            else
                return Json(true, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult register(userData u)
        {
            if (ModelState.IsValid)
            {
                // code is for file upload and db save
                for (int i = 0; i < Request.Files.Count; i++)
                {
                    HttpPostedFileBase file = Request.Files[i];
                    // Each upload is saved under ~/img by its bare file name; when several files
                    // are posted, u.pic ends up holding the last one's name.
                    string fileName = Path.GetFileName(file.FileName);
                    file.SaveAs(Server.MapPath("~/img/" + fileName));
                    // for saving filename
                    u.pic = fileName;
                }
                // The plain password is replaced by its hash before saving, and category is fixed
                // to "user", so this form never creates admin accounts.
                u.password = Crypto.HashPassword(u.password);
                u.category = "user";
                u.age = 20; // there is no age field in registeation form
                // save in db
                db.userDatas.Add(u);
                db.SaveChanges();

                return RedirectToAction("login");
            }
            return View(u);
        }

        [HttpGet]
        public JsonResult getSecrectQesction(userData u)
        {
            // Returns the stored security question for the posted name, or false when no such user
            // exists.
            u = db.userDatas.Find(u.uname);
            if (u == null)
                return Json(false, JsonRequestBehavior.AllowGet);
            return Json(u.s_question, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult forgetPassword(userData u1)
        {
            userData u = db.userDatas.Find(u1.uname);
            // A reset needs an exact, case-sensitive match of the stored answer and a non-empty
            // new password; otherwise the form is shown again.
            if (u != null && u.s_answer.Equals(u1.s_answer) && !string.IsNullOrEmpty(u1.password))
            {
                u.password = Crypto.HashPassword(u1.password);
                db.Entry(u).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return RedirectToAction("login");
            }
            return View(u1);
        }

        [HttpPost]
        public ActionResult search()
        {
            string query = Request["searchquery"];
            if (query.Equals("") || query.Equals(null))
            {
                return RedirectToAction("Index");
            }
            // The brand is matched by substring, for example the query "Cas" matches the brand
            // "Casio".
            var found = db.watch_data.Where(u => u.brand.Contains(query));
            List<watch_data> watch = new List<watch_data>();
            foreach (watch_data s in found)
            {
                watch.Add(s);
            }
            return View(watch);
        }

        //cart

        public ActionResult showRecepit()
        {
            // watch_data is reused as a receipt: quantity holds the item count, price the sum and
            // model_number the joined models. For example, models A at 100 and B at 250 give
            // quantity 2, price 350 and "A , B , ".
            watch_data w = new watch_data();
            int total = 0;
            string models = "";
            w.quantity = cart.Count();
            foreach (watch_data wa in cart)
            {
                models = models + wa.model_number + " , ";
                total = total + wa.price;
            }
            w.price = total;
            w.model_number = models;
            // Emptying the cart here ends the purchase, so a second visit shows an empty receipt
            // with a total of 0.
            cart.Clear();
               
            return View(w);
        }
        

        public ActionResult addItemToList()
        {

            string model = Request["model"];
            if (Session["loginUser"] == null)
            {
                loginMsg = "true";
                return RedirectToAction("login");
            }
            if (model != null)
            {
                watch_data w = db.watch_data.Find(model);
                if (w != null)
                {
                    cart.Add(w);
                    // The found watch is passed as route values and bound back into a watch_data
                    // for the addCart view.
                    return RedirectToAction("addCart", w);
                }
                else
                    return RedirectToAction("products");
            }
            return RedirectToAction("products");
        }

        public ActionResult addCart(watch_data w)
        {
            return View(w);
        }

        public ActionResult addToCart()
        {
            // These totals match showRecepit, but the models are joined with "," and no spaces,
            // for example "A,B,".
            int count = cart.Count();
            // get all models
            string models = "";
            int price_total = 0;
            foreach (watch_data wa in cart)
            {
                models = models + wa.model_number + ",";
                price_total = price_total + wa.price;
            }
            
            // save model and username
            transection tran = new transection();
            // Requires a logged-in session, because the name stored on the transaction comes from
            // "loginUser".
            tran.username = Session["loginUser"].ToString();
            tran.product_model = models;
            tran.product_quantity = count;
            tran.product_price = price_total;
            // save date and time
            tran.dateTime = DateTime.Now.ToString();
            tranDb.transections.Add(tran);
            tranDb.SaveChanges();
            return RedirectToAction("showRecepit");
            
        }

        // list to store m,no of users selected products
        List<watch_data> cart => (List<watch_data>)(Session["cart"] ?? (Session["cart"] = new List<watch_data>()));
        /// <summary>
        /// Static, so the flag is held once for the whole application rather than once for each
        /// session.
        /// </summary>
        static String loginMsg = "false";

    }
}
