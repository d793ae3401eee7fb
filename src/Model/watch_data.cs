/*
 * Describes a watch product with validation messages that AdminController's insert and update
 * posts check through ModelState. pic stores only the file name, and the controller saves the
 * image itself under ~/img.
 */
namespace WatchStoreMvcProject.Models
{
    using System.ComponentModel.DataAnnotations;

    public class watch_data
    {
        public int Id { get; set; }

        [Required(ErrorMessage="Please enter product name!")]
        public string name { get; set; }

        [Required(ErrorMessage="Please enter brand name!")]
        public string brand { get; set; }

        [Required(ErrorMessage="Please enter price!")]
        public int price { get; set; }

        [Required(ErrorMessage="Please enter size!")]
        public string size { get; set; }

        [Required(ErrorMessage="Please enter color!")]
        public string color { get; set; }

        [Required(ErrorMessage="Please enter decription!")]
        public string description { get; set; }
        /// <summary>
        /// AdminController checks ModelState before it sets pic from an upload, so the form must
        /// post a pic value or the insert fails validation.
        /// </summary>
        [Required(ErrorMessage = "Please upload picture!")]
        public string pic { get; set; }

        [Required(ErrorMessage="Please enter model number!")]
        public string model_number { get; set; }

        [Required(ErrorMessage="Please enter quantity!")]
        public int quantity { get; set; }
    }
}
