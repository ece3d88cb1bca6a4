/*
 * One user account, as stored and as posted by the registration and profile forms. The Required
 * and DataType attributes produce the validation errors that ModelState.IsValid checks.
 */
namespace BooksGallery.Models
{
    using System.ComponentModel.DataAnnotations;

    public partial class SignUp
    {
        public int Id { get; set; }
        [Required(ErrorMessage = "This field is required")]
        public string fname { get; set; }
        [Required(ErrorMessage = "This field is required")]
        public string lname { get; set; }
        [Required(ErrorMessage = "This field is required")]
        public string password { get; set; }
        [Required(ErrorMessage = "This field is required")]
        public string uname { get; set; }
        [Required(ErrorMessage = "This field is required")]
        public int age { get; set; }
        [Required(ErrorMessage = "This field is required")]
        public string secretQuiz { get; set; }
        [Required(ErrorMessage = "This field is required")]
        public string secretAns { get; set; }
        [Required(ErrorMessage = "This field is required")]
        public string photo { get; set; }
        [Required(ErrorMessage = "This field is required")]
        [DataType(DataType.EmailAddress, ErrorMessage = "Enter valid Email")]
        public string email { get; set; }
        /// <summary>
        /// Not required on the form, because the controllers set it: "user" at registration, and
        /// AdminController admits only "admin".
        /// </summary>
        public string type { get; set; }
    }
}
