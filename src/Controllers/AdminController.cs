/*
 * Serves the admin pages for adding, listing, editing and deleting watch records, and reads and
 * writes them through one watchshopDBEntities7 context that each controller instance creates.
 * Before every action, OnActionExecuting checks the session user's category and sends anyone who
 * is not an admin to the Home login page. The insert and update posts save uploaded files under
 * ~/img and put the file name into pic before saving the record. A static store flag carries the
 * insert success message from the POST to the next GET of InsertProduct, which clears the flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using WatchStoreMvcProject.Models;

namespace WatchStoreMvcProject.Controllers
{
    public class AdminController : Controller
    {
        /// <summary>
        /// Every action reads and saves through this one context, so changes from Add, Remove or
        /// Entry take effect only when that action calls SaveChanges.
        /// </summary>
        watchshopDBEntities7 db = new watchshopDBEntities7();
        /// <summary>
        /// The field is static, so its value holds across requests and is not tied to one session;
        /// a successful insert sets it to "true", and it goes back to "false" once the message is
        /// shown.
        /// </summary>
        static String store = "false";
         protected override void OnActionExecuting(ActionExecutingContext filterContext)
         {
             // A missing session user becomes the empty string, so Find still gets a key. If no
             // user matches, the null-conditional gives null, which does not equal "admin", so the
             // request redirects.
             if (!"admin".Equals(db.userDatas.Find(Session["loginUser"] ?? "")?.category))
                 filterContext.Result = RedirectToAction("login", "Home");
         }

        public ActionResult AdminPanel()
        {
                return View();
        }

         public ActionResult InsertProduct()
        {
            ViewBag.stored = "";
            // The message shows only once, because the flag is reset at once; a refresh after that
            // shows an empty message.
            if(store.Equals("true"))
            {
                ViewBag.stored = "Prodcur has been successfully stored!";
                store = "false"; 
            }
           
            return View();
        }

         public ActionResult UpdateProduct()
         {
             return View(db.watch_data.ToList());
         }
         public ActionResult DeleteProduct()
         {
             return View(db.watch_data.ToList());
         }

         /// <summary>
         /// Returns JSON true when Find returns null for the posted model_number and false
         /// otherwise; AllowGet lets a GET request receive the result.
         /// </summary>
         public JsonResult CheckModelName()
         {
             String model = Request["model_number"];
             if (db.watch_data.Find(model) == null)
             {
                 return Json(true, JsonRequestBehavior.AllowGet);
             }
            return Json(false, JsonRequestBehavior.AllowGet);
         }

         [HttpPost]
        public ActionResult InsertProduct(watch_data w)
        {
            if (ModelState.IsValid)
            {
                // Each uploaded file is saved under its own file name, and pic is overwritten each
                // time, so with two files pic holds the second file's name.
                for (int i = 0; i < Request.Files.Count; i++)
                {
                    var file = Request.Files[i];
                    w.pic = Path.GetFileName(file.FileName);
                    file.SaveAs(Server.MapPath("~/img/" + w.pic));
                }
                db.watch_data.Add(w);
                db.SaveChanges();
           
                // The redirect after the post, together with the flag, makes the following GET
                // show the success message.
                store = "true";
                return RedirectToAction("InsertProduct");
            }

            // If validation fails, the form shows again with the posted values and their error
            // messages.
            return View(w);
        }

         /// <summary>
         /// TempData carries the found watch or an error message across exactly one redirect to the
         /// next page.
         /// </summary>
         public ActionResult CheckProductId()
         {
             string model = Request["model"];
             watch_data w = db.watch_data.Find(model);
             if (w == null)
             {
                 TempData["modelError"] = "Invalid Model number";
                 return new RedirectResult("~\\Admin\\UpdateProductId");
             }
             else
             {
                 TempData["watchData"] = w;
                 return new RedirectResult("~\\Admin\\UpdateProduct");
             }
         }
        [HttpPost]
         public ActionResult RemoveProduct()
         {
             String model = Request["model"];
             watch_data w = db.watch_data.Find(model);
             // The watch is removed only if it is found; in both cases the user goes back to the
             // delete list.
             if(w!=null){
             db.watch_data.Remove(w);
             db.SaveChanges();
             
             return RedirectToAction("DeleteProduct");
             }
             return RedirectToAction("DeleteProduct");
         }

         /// <summary>
         /// Shows the confirmation page for the id in the query; an unknown id goes back to the
         /// admin panel.
         /// </summary>
         public ActionResult Delete()
         {
             String model = Request["id"];
             watch_data w = db.watch_data.Find(model);
             if (w == null)
             {
                 return RedirectToAction("AdminPanel");
             }
             return View(w);
         }

         public ActionResult UpdateProductId()
         {
             String model = Request["id"];
             watch_data w = db.watch_data.Find(model);
             if (w == null)
             {
                 return RedirectToAction("AdminPanel");
             }
             return View(w);
         }

         [HttpPost]
         public ActionResult UpdateProductId(watch_data w)
         {
             if (ModelState.IsValid)
             {
                 for (int i = 0; i < Request.Files.Count; i++)
                 {
                     var file = Request.Files[i];
                     // Empty file inputs are skipped, so an edit without a new picture keeps the
                     // pic value posted by the form.
                     if (file.ContentLength > 0)
                     {
                         w.pic = Path.GetFileName(file.FileName);
                         file.SaveAs(Server.MapPath("~/img/" + w.pic));
                     }
                 }
                 // Marking the posted, untracked entity as Modified makes SaveChanges write every
                 // column as an update rather than an insert.
                 db.Entry(w).State = System.Data.Entity.EntityState.Modified;
                 db.SaveChanges();
                 return RedirectToAction("UpdateProduct");
             }
             return View(w);
         }

         /// <summary>
         /// Removes the watch for id when one is found; an unknown id simply goes back to the
         /// delete list.
         /// </summary>
         public ActionResult DeleteConfirmed()
         {
             String model = Request["id"];
             watch_data w = db.watch_data.Find(model);
             if (w != null)
             {
                 db.watch_data.Remove(w);
                 db.SaveChanges();
             }
             return RedirectToAction("DeleteProduct");
         }
    }
}
