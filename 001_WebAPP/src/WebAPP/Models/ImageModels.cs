/*
 * Carries product image form data: text fields, a nullable Price and ImageId that may be absent,
 * and the posted file as an HttpPostedFileWrapper.
 */
using System;
using System.Web;

namespace WebApp.Models
{
    public class ImageModels
    {
        public string ProductName { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public Nullable<int> Price { get; set; }
        public Nullable<int> ImageId { get; set; }
        public HttpPostedFileWrapper ImageFile { get; set; }
    }
}
