/*
 * Serves the public site: browsing books by category, a book page, author and price search,
 * registration, login and logout, password recovery by secret question, profile editing and a
 * per-user cart. Login stores Username, UserId and type in the session; the cart and profile
 * actions read UserId and Username, and AdminController reads type. Each action queries the one
 * MyDatabaseEntities context the controller holds, and PhotoName names the uploads from
 * registration and profile editing before they are saved under Files/.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BooksGallery.Models;

namespace BooksGallery.Controllers
{

    public class HomeController : Controller
    {
        MyDatabaseEntities db = new MyDatabaseEntities();
        public ActionResult Index()
        {
            return View();
        }
        public ActionResult contact()
        {
            return View();
        }
        public ActionResult checkout()
        {
            return View();
        }

        public ActionResult login()
        {
            return View();
        }
      
        /// <summary>
        /// Turns the cat query value into the category string stored on products and lists those
        /// products; for example, cat "Ebooks" lists products whose category is "etext". A cat that
        /// matches no branch leaves p null, so the view gets a null model.
        /// </summary>
        public ActionResult products(String cat)
        {
            Session["prod"] = "on";
            String cate;//variable to hold  cate value to U(utext) etc
            List<product> p = null;

            if (cat == "Ebooks")
            {
                Session["category"] = "English Text books Collection";
                cate = "etext";
                 p = (from x in db.products
                        where x.category == cate
                        select x).ToList();
            }
            else if (cat == "Enovel")
            {
                Session["category"] = "English Novel books Collection";
                cate = "enovel";
                 p = (from x in db.products
                        where x.category == cate
                        select x).ToList();
            }
            else if (cat == "Estory")
            {
                Session["category"] = "English Stories books Collection";
                cate = "story";
                 p = (from x in db.products
                        where x.category == cate
                        select x).ToList();
            }
            else if (cat == "Ehistory")
            {
                cate = "ehistory";
                 p = (from x in db.products
                        where x.category == cate
                        select x).ToList();
            }
            else if (cat == "uBooks")
            {
                cate = "utext";
                 p = (from x in db.products
                        where x.category == cate
                        select x).ToList();
            }
            else if (cat == "Unovel")
            {
                cate = "unovel";
                 p = (from x in db.products
                        where x.category == cate
                        select x).ToList();
            }
            else if (cat == "Upoetry")
            {
                cate = "upoetry";
                 p = (from x in db.products
                        where x.category == cate
                        select x).ToList();
            }
            else if (cat == "Ugk")
            {
                cate = "ugk";
                 p = (from x in db.products
                        where x.category == cate
                        select x).ToList();
            }

            else if (cat == "Ihistory")
            {
                cate = "ihistory";
                 p = (from x in db.products
                        where x.category == cate
                        select x).ToList();
            }
            else if (cat == "Ihadith")
            {
                 cate = "ihadith";
                 p = (from x in db.products
                        where x.category == cate
                        select x).ToList();
            }
            else if (cat == "Ipolitics")
            {
                 cate = "ipolitics";
                 p = (from x in db.products
                        where x.category == cate
                        select x).ToList();
            }
            else if (cat == "Iethics")
            {
                cate = "iethics";
                 p = (from x in db.products
                        where x.category == cate
                        select x).ToList();
            }
            else if (cat == "jocks")
            {
                cate = "safar nama";
                 p = (from x in db.products
                        where x.category == cate
                        select x).ToList();
            }
            else if (cat == "riddles")
            {
                cate = "riddle";
                 p = (from x in db.products
                        where x.category == cate
                        select x).ToList();
            }

            else if (cat == "motiv")
            {
               cate = "ipolitics";
                 p = (from x in db.products
                        where x.category == cate
                        select x).ToList();
            }
            else if (cat == "safar")
            {
                cate = "safar nama";
                 p = (from x in db.products
                        where x.category == cate
                        select x).ToList();
            }

                return View(p);
            
        }


        public ActionResult register()
        {
            return View();
        }
        public ActionResult single(String code)
        {
            var book = db.products.Find(code);
            if (book == null)
            {
                return HttpNotFound();
            }
            return View(book);
        }
        /// <summary>
        /// Answers true when a user already has this username and false otherwise.
        /// </summary>
        public JsonResult checkUser()
        {
            String uname = Request["uname"];

            SignUp user = db.SignUps.FirstOrDefault(x => x.uname == uname);
          if (user != null)
            {
                return Json(true, JsonRequestBehavior.AllowGet);
                
            }
            return Json(false, JsonRequestBehavior.AllowGet);
        }
        [HttpPost]
        [ActionName("register")]
        public ActionResult registerUser(SignUp s)
        {
            // This is set before the validity check, so whatever the form posted for type is
            // replaced and every registered account starts as an ordinary user.
            s.type = "user";
            if (ModelState.IsValid)
            {

                try
                {

                    // Each uploaded file is checked and saved. Any file that is not a jpg, png or
                    // gif stops the registration with a form error, and with several files s.photo
                    // ends as the last one's name.
                    for (int i = 0; i < Request.Files.Count; i++)
                    {
                        HttpPostedFileBase file = Request.Files[i]; //Uploaded file
                        string fileName = PhotoName(file);
                        if (fileName == null)
                        {
                            ModelState.AddModelError("photo", "Choose a jpg, png or gif image");
                            return View(s);
                        }
                        file.SaveAs(Server.MapPath("~/Files/" + fileName));

                        s.photo = fileName;

                    }

                    db.SignUps.Add(s);
                    db.SaveChanges();
                    return RedirectToAction("Index");
                }
                catch
                {
                    // Any exception from saving a file or adding the account lands here, and the
                    // form is shown again with this message.
                    ViewBag.Message = "Upload failed";

                    return View(s);
                }
            }
            return View(s);
        }
        [HttpPost]
        public ActionResult checkLogin()
        {
            string uname = Request["uname"];
            string password = Request["password"];
            SignUp user= db.SignUps.FirstOrDefault(x => x.uname == uname && x.password == password);
            
            if (user != null)
            {
                // These three keys are what the rest of the site treats as the login: the cart and
                // profile actions need UserId and Username, and AdminController lets only type
                // "admin" through.
                Session["Username"] = user.uname;
                Session["UserId"] = user.Id;
                Session["type"] = user.type;

                ModelState.AddModelError("Code", "Code Already Exist");

              
                ViewBag.Message = "Successfully logged in";

                return RedirectToAction("Index");

            }
            ViewBag.Message = "Error !invalid userName or password";
            return RedirectToAction("login");
        }
        public ActionResult logout()
        {
            // Clearing the three keys logs the user out; a visitor who was not logged in is also
            // just sent to the index page.
            if (Session["Username"] != null && Session["UserId"] != null)
            {
                Session["Username"] = null;
                Session["UserId"] = null;
                Session["type"] = null;
                return RedirectToAction("index");
            }



            return RedirectToAction("index");


        }
        public ActionResult forget()
        {
            return View();
        }
        public JsonResult forgetpass()
        {
            string uname = Request["uname"];
            SignUp u = db.SignUps.FirstOrDefault(x=> x.uname== uname);
            if(u!= null)
            {
                // Sends only the stored secret question, as an object with a secretQuiz property;
                // an unknown username gets an empty string instead.
                return Json(new { u.secretQuiz }, JsonRequestBehavior.AllowGet);
            }
            
            return Json("", JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult resetPass(SignUp user)
        {
            // The posted account must match a stored row on Id, username, secret question, secret
            // answer and type. Only then is the posted object written over that row, every column
            // included, and either way the user ends at the login page.
            if (!db.SignUps.Any(x => x.Id == user.Id && x.uname == user.uname && x.secretQuiz == user.secretQuiz && x.secretAns == user.secretAns && x.type == user.type))
            {
                return RedirectToAction("login");
            }
            db.Entry(user).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return RedirectToAction("login");
        }

        [HttpPost]

        public ActionResult showPass()
        {
            string sec = Request["secretQuiz"];
            string ans = Request["secretAns"];
            string uname = Request["uname"];

            // The user is found by username, secret question and answer together; a mismatch in
            // any of them sends the visitor back to login.
            SignUp user= db.SignUps.FirstOrDefault(x => x.uname == uname && x.secretQuiz == sec && x.secretAns == ans);
           
            if (user!=null)
            {
                return View(user);

            }

            ViewBag.Message = "Error! Please Enter correct Email";
            return RedirectToAction("login");
        }




        //CART STUFF
        [HttpPost]
        public ActionResult saveCart(product book)
        {
            // Only book.code is used from the post. The product is looked up again, so the name,
            // author, price, photo and category come from the stored row and are copied into a new
            // cart row owned by the logged-in user. A visitor who is not logged in is sent back to
            // that book's page, and nothing is saved.
            cart c = new cart();
            if (Session["UserId"] != null && Session["Username"] != null)
            {
                book = db.products.Find(book.code);
                if (book == null)
                {
                    return HttpNotFound();
                }
                c.userId = (int)Session["UserId"];
                c.uName = (String)Session["Username"];
                c.bCode = book.code;
                c.bName = book.name;
                c.bAuthor = book.author;
                c.bPrice = book.price;
                c.bPhoto = book.photo;
                c.bCategory = book.category;
                // Each call adds a new row, so adding the same book twice leaves two cart rows,
                // and both count in viewCart.
                db.carts.Add(c);
                db.SaveChanges();
                return RedirectToAction("viewCart");
            }
            else
            {
                return RedirectToAction("single", new { code = book.code });
            }

        }

        public ActionResult viewCart()
        {
            // Lists the logged-in user's cart rows and keeps two session totals for the views:
            // items is the row count and price is the sum of bPrice. For example, rows priced 300
            // and 450 give items 2 and price 750.
            if (Session["UserId"] != null && Session["Username"] != null)
            {
                int userId = (int)Session["UserId"];
                List<cart> items = (from x in db.carts where x.userId == userId   select x).ToList();
                int sum = 0;
                Session["items"] = items.Count();
                foreach (cart x in items)
                {
                    sum = sum + x.bPrice;
                }
                Session["price"] = sum;



                return View(items);
            }
          

            // A visitor who is not logged in has no cart and goes to the index page.
            return RedirectToAction("index");
        }

        public JsonResult getItem()
        {
            // Gives the values a search can use for the chosen searchtype: a fixed list of author
            // names for "Author" and three price ranges for "Price". Any other searchtype gives an
            // empty list, and a missing one gives false.
            String val = Request["searchtype"];

            List<String> allValues = new List<string>();

            if (val != null)
            {
                if (val.Equals("Author"))
                {
                    allValues.Add("charless");
                    allValues.Add("Umera_Ahmad");
                    allValues.Add("nimra_ahmad");
                    allValues.Add("Ahmad_Nadeem_Qasmi");
                    allValues.Add("Allama_Iqbal");
                    allValues.Add("Wasi_shah");
                    allValues.Add("Nasir_kazmi");
                    allValues.Add("Dr_Tahirul_Qadri");
                    allValues.Add("William_Shakspear");
                    allValues.Add("Agatha_christie");
                    allValues.Add("Allan_Moore");
                }
                if (val.Equals("Price"))
                {
                    // Each range is written "low-high" for search to split. The upper bound is
                    // excluded there, so a book priced 1000 shows under "1000-5000" and not under
                    // "100-1000".
                    allValues.Add("100-1000");
                    allValues.Add("1000-5000");
                    allValues.Add("5000-10000");
                   
                }
                return Json(allValues, JsonRequestBehavior.AllowGet);
            }
            return Json(false, JsonRequestBehavior.AllowGet);
        }

        public ActionResult search()
        {
            int start = 0;
            int end = 0;
            String type = Request.Form["type"];
            String value = Request.Form["value"];

            if (type == "Author")
            {
               
                List<product> books = (from x in db.products   where x.author == value select x).ToList();
                
                return View(books);
            }
            else if (type == "Price")
            {
                // The value is split at '-' and both parts are parsed, so "100-1000" gives start
                // 100 and end 1000 and lists books with 100 <= price < 1000. A value without '-'
                // or with a part that is not a number throws here.
                String[] items=value.Split('-');
                start = Int32.Parse(items[0]);
                end = Int32.Parse(items[1]);
                List<product> books = (from d in db.products where d.price>=start && d.price<end select d).ToList();
               
                return View(books);
            }
            // Any other type, including none, returns to the index page.
            return RedirectToAction("index");

        }


        public ActionResult editProfile()
        {
            if (Session["UserId"] == null)
            {
                return RedirectToAction("login");
            }
            int id = (int)Session["UserId"];
            var user = db.SignUps.Find(id);
            return View(user);
        }
        [HttpPost]
        [ActionName("edit")]
        public ActionResult Edit(SignUp s)
        {
            // The posted Id must be the logged-in user's own, so a user can change only their own
            // row.
            if (Session["UserId"] == null || (int)Session["UserId"] != s.Id)
            {
                return RedirectToAction("login");
            }
            // The role comes from the session, so the posted form cannot change the account's
            // type.
            s.type = (String)Session["type"];
            for (int i = 0; i < Request.Files.Count; i++)
            {
                var file = Request.Files[i];
                // An empty file name means no new photo was chosen, and s.photo keeps its posted
                // value; a chosen file must be a jpg, png or gif.
                if (file.FileName.Equals(""))
                {
                    //Do nothing . photo will same as it saved earlier
                }
                else
                {
                    string fileName = PhotoName(file);
                    if (fileName == null)
                    {
                        ModelState.AddModelError("photo", "Choose a jpg, png or gif image");
                        // The view is named here because this action is routed as edit, while the
                        // form's view is editProfile.
                        return View("editProfile", s);
                    }
                    file.SaveAs(Server.MapPath("~/Files/" + fileName));
                    s.photo = fileName;

                }



            }

            // Once marked Modified, the posted account replaces every column of the row with its
            // Id.
            db.Entry(s).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return RedirectToAction("index");
        }

        // The name an uploaded photo gets in Files/: a new one, so that no other file is overwritten,
        // or null when the file is not a jpg, png or gif image.
        public static string PhotoName(HttpPostedFileBase file)
        {
            // Lower-casing makes ".JPG" match as well, and a name with no extension matches
            // nothing in the list, so that file is rejected. An accepted file is named by a new
            // Guid plus its original extension, as in "<guid>.png".
            string ext = System.IO.Path.GetExtension(file.FileName).ToLower();
            return new[] { ".jpg", ".jpeg", ".png", ".gif" }.Contains(ext) ? Guid.NewGuid() + ext : null;
        }
    }

}
