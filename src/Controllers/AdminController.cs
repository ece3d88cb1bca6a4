/*
 * Gives an admin pages to list and delete user accounts and to list, add, edit and delete
 * products, with any uploaded photo stored under Files/. Every action first passes through
 * OnActionExecuting, which sends anyone whose session type is not "admin" to the Home login page;
 * HomeController.checkLogin sets that value. HomeController.PhotoName names the uploaded photos,
 * and every change goes through the one MyDatabaseEntities context the controller holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;
using System.Web;
using System.Web.Mvc;
using BooksGallery.Models;

namespace BooksGallery.Controllers
{
    public class AdminController : Controller
    {
        //USERS AND ADMIN
        MyDatabaseEntities db = new MyDatabaseEntities();
        /// <summary>
        /// Runs before each action here; setting filterContext.Result replaces the action's result,
        /// so the requested action never runs. A missing session value casts to null, which is not
        /// "admin", so a visitor with no session is redirected too.
        /// </summary>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if ((String)Session["type"] != "admin")
            {
                filterContext.Result = RedirectToAction("login", "Home");
            }
        }
        public ActionResult viewAll()
        {
            return View(db.SignUps.ToList());
        }
        //USERS AND ADMIN
        //PRODUCTS
        public ActionResult viewProducts()
        {
            return View(db.products.ToList());
        }
        //PRODUCTS
       
       
        public ActionResult edit(String code)
        {
            return View(db.products.Find(code));
        }
     
        public ActionResult DeleteProduct(String code)
        {
            product p = db.products.Find(code);
            if (p == null)
            {
                return HttpNotFound();
            }
            db.products.Remove(p);
            db.SaveChanges();
            return RedirectToAction("viewProducts");
        }
        [HttpPost]
        [ActionName("edit")]
        public ActionResult Edit(product p)
        {

            // A file input left empty posts a file with an empty name, and p.photo keeps the value
            // bound from the form. A chosen file is checked, saved under a new name and put in
            // p.photo; with several chosen files, the last one wins.
            for (int i = 0; i < Request.Files.Count; i++)
            {
                var file = Request.Files[i];
                if (file.FileName.Equals(""))
                {
                    //Do nothing . photo will same as it saved earlier
                }
                else
                {
                    string fileName = HomeController.PhotoName(file);
                    if (fileName == null)
                    {
                        ModelState.AddModelError("photo", "Choose a jpg, png or gif image");
                        return View(p);
                    }
                    file.SaveAs(Server.MapPath("~/Files/" + fileName));
                    p.photo = fileName;

                }



            }
            // Marking the posted product Modified makes SaveChanges update every column of the
            // stored row with the same code, rather than add a new row.
            db.Entry(p).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return RedirectToAction("viewProducts");
        }
        public ActionResult Delete(int id)
        {
            SignUp user = db.SignUps.Find(id);
            if (user == null)
            {
                return HttpNotFound();
            }
            db.SignUps.Remove(user);
            db.SaveChanges();
            return RedirectToAction("viewAll");
        }
        public JsonResult checkUser()
        {
            string code = Request["code"];
            // Answers true when a product already uses the code. AllowGet lets the check answer a
            // GET request.
            return db.products.Find(code) != null ? Json(true, JsonRequestBehavior.AllowGet) : Json(false, JsonRequestBehavior.AllowGet);
        }

        public ActionResult products()
        {
            return View();
        }
        [HttpPost]
        [ActionName("products")]
        public ActionResult Products(product p)
        {

            if (ModelState.IsValid)
            {
                // Every uploaded file must be a jpg, png or gif; one that is not stops the whole
                // add with a form error, and with several files p.photo ends as the last one's
                // name.
                for (int i = 0; i < Request.Files.Count; i++)
                {
                    var file = Request.Files[i];

                    string fileName = HomeController.PhotoName(file);
                    if (fileName == null)
                    {
                        ModelState.AddModelError("photo", "Choose a jpg, png or gif image");
                        return View(p);
                    }
                    file.SaveAs(Server.MapPath("~/Files/" + fileName));
                    p.photo = fileName;


                }

                db.products.Add(p);
                db.SaveChanges();
                return RedirectToAction("Index", "Home");
            }

            return View(p);

        }

    }
}
