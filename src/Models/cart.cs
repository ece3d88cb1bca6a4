/*
 * One book in a user's cart: the owner's Id and name, plus a copy of the product's fields taken
 * when the book was added; viewCart sums bPrice.
 */
namespace BooksGallery.Models
{
    public partial class cart
    {
        public int Id { get; set; }
        public int userId { get; set; }
        public string uName { get; set; }
        public string bCode { get; set; }
        public string bName { get; set; }
        public string bAuthor { get; set; }
        public int bPrice { get; set; }
        public string bPhoto { get; set; }
        public string bCategory { get; set; }
    }
}
