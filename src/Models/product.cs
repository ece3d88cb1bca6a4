/*
 * A book for sale, looked up by code throughout the controllers, so code acts as its key. The
 * Required attributes drive validation when an admin adds a product.
 */
namespace BooksGallery.Models
{
    using System.ComponentModel.DataAnnotations;

    public partial class product
    {
        [Required(ErrorMessage = "This field is required")]
        public string code { get; set; }
        [Required(ErrorMessage = "This field is required")]
        public string name { get; set; }
        [Required(ErrorMessage = "This field is required")]
        public string author { get; set; }
        [Required(ErrorMessage = "This field is required")]
        public int price { get; set; }
        [Required(ErrorMessage = "This field is required")]
        public string photo { get; set; }
        [Required(ErrorMessage = "This field is required")]
        public string category { get; set; }
    }
}
