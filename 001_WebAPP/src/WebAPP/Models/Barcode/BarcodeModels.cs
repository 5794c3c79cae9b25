/*
 * Defines a barcode request: a model deriving from SqlBuilder that carries a Type string and a
 * sequence of BarcodeDetails rows, each holding part, category, bin, stock and delete-flag text.
 */
using System;
using DAL;
using System.Collections.Generic;
using System.Web;

namespace WebApp.Models.Barcode
{
    public class BarcodeModels:SqlBuilder
    {
        public string Type { get; set; }
        public virtual IEnumerable<BarcodeDetails> BarcodeDetails { get; set; }

    }

    public class BarcodeDetails
    {
        public string PartNumber { get; set; }
        public string Category { get; set; }
        public string Binlocation { get; set; }
        public string Stock { get; set; }
        public string IsDelete { get; set; }
       
    }
}
