/*
 * One model serves part details, an Excel upload, dashboard totals and report rows, so any single
 * use fills only a subset of its string fields. It derives from SqlBuilder, and a separate
 * ddlvalues pair with Pascal-case names sits beside it.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using DAL;

namespace WebApp.Models.Product
{
    public class ProductDetilsModels:SqlBuilder
    {
        public string SNo { get; set; }
        public string Sysid { get; set; }
        public string PartCategory { get; set; }
        public string PartNumber { get; set; }
        public string PinDesc { get; set; }
        public string Partdescription { get; set; }
        public string BinLocation { get; set; }
        public string CurrentStock { get; set; }
        public string excistingqty { get; set; }



        /// <summary>
        /// HttpPostedFileBase lets the uploaded Excel file bind from a multipart form post; it is
        /// null when no file is sent.
        /// </summary>
        public HttpPostedFileBase ExcelFile { get; set; }



        //Dashboard

        public string fdate { get; set; }
        /// <summary>
        /// fdate and tdate are text, so the date format is whatever the caller supplies.
        /// </summary>
        public string tdate { get; set; }

        public string totalsales { get; set; }
        public string totalpurchase { get; set; }
        public string totalexpense { get; set; }
        public string suppliercount { get; set; }
        public string dealercount { get; set; }
        /// <summary>
        /// Dashboard totals and profit are stored as given; profit is not computed from the sales,
        /// purchase and expense totals here.
        /// </summary>
        public string profit { get; set; }


        //Reports
        public string sparename { get; set; }
        public string availableqty { get; set; }
        public string description { get; set; }

    }
    /// <summary>
    /// Distinct from WebApp.Models.Master.ddlvalues, which uses lower-case sysid and name.
    /// </summary>
    public class ddlvalues
    {
        public string Sysid { get; set; }
        public string Name { get; set; }
    }
}
