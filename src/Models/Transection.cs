/*
 * A stored record pairing a username with a text count of products and a date.
 */
namespace BooksGallery.Models
{
    using System;
    
    public partial class Transection
    {
        public int Id { get; set; }
        public string uname { get; set; }
        public string totalProducts { get; set; }
        public System.DateTime date { get; set; }
    }
}
