/*
 * An Entity Framework context whose four sets are the tables the controllers read and write,
 * connected through the MyDatabaseEntities config entry.
 */
namespace BooksGallery.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class MyDatabaseEntities : DbContext
    {
        public MyDatabaseEntities()
            : base("name=MyDatabaseEntities")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing here marks the model as database-first, so Entity Framework refuses to
            // build it from these classes.
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<Transection> Transections { get; set; }
        public virtual DbSet<SignUp> SignUps { get; set; }
        public virtual DbSet<product> products { get; set; }
        public virtual DbSet<cart> carts { get; set; }
    }
}
