/*
 * Defines a purchase transaction record and a separate EF context, named by the
 * watchshopDBEntities6 connection string, that exposes it. OnModelCreating throws
 * UnintentionalCodeFirstException, so the context depends on a database-first mapping and does not
 * build a model from these classes.
 */
namespace WatchStoreMvcProject.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;

    public class transection
    {
        public int Id { get; set; }

        public string username { get; set; }

        public string product_model { get; set; }

        public int product_price { get; set; }

        public string dateTime { get; set; }

        public int product_quantity { get; set; }
    }

    public class watchshopDBEntities6 : DbContext
    {
        public watchshopDBEntities6()
            : base("name=watchshopDBEntities6")
        {
        }

        public virtual DbSet<transection> transections { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    }
}
