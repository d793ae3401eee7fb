/*
 * Defines the user account entity with its validation rules, plus the watchshopDBEntities7 context
 * that exposes both users and watches for AdminController. As in the other context,
 * OnModelCreating throws, so the mapping must come from the database-first model named in the
 * connection string.
 */
namespace WatchStoreMvcProject.Models
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.ComponentModel.DataAnnotations;

    public class userData
    {
        public int Id { get; set; }

        [Required(ErrorMessage="Please enter your username!")]
        public string uname { get; set; }
        [Required(ErrorMessage="Please enter your first name!")]
        public string fname { get; set; }
        [Required(ErrorMessage="Please enter your Last name!")]
        public string lname { get; set; }
        [Required(ErrorMessage="Please enter your password!")]
        public string password { get; set; }
        public string s_question { get; set; }

        [Required(ErrorMessage="Please enter your answer!")]
        public string s_answer { get; set; }
        [Required(ErrorMessage = "Please upload your picture!")]
        public string pic { get; set; }
        /// <summary>
        /// Controls admin access, because AdminController allows a user only when this value is
        /// "admin".
        /// </summary>
        public string category { get; set; }

        /// <summary>
        /// Range is inclusive, so 1 and 110 pass, while 0 or 111 give the "Please enter valid age!"
        /// message.
        /// </summary>
        [Required(ErrorMessage = "Pleas Enter your age!")]
        [Range(1, 110, ErrorMessage = "Please enter valid age!")]
        public int age { get; set; }

        /// <summary>
        /// DataType marks the value as an email address for display and editor templates; unlike
        /// EmailAddressAttribute, it does not check the format.
        /// </summary>
        [Required(ErrorMessage="Please enter your e-mail ID!")]
        [DataType(DataType.EmailAddress, ErrorMessage="This must be a valid email address")]
        public string email { get; set; }
    }

    public class watchshopDBEntities7 : DbContext
    {
        public watchshopDBEntities7()
            : base("name=watchshopDBEntities7")
        {
        }

        public virtual DbSet<userData> userDatas { get; set; }

        public virtual DbSet<watch_data> watch_data { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    }
}
