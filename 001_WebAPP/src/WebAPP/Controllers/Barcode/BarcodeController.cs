/*
 * Serves the barcode page and its data calls. GenarateBarcode returns the view, and
 * Getbarcodevalues looks up one part's category, stock, bin location and description and returns
 * them as a serialized string. save turns the posted model into a product table, either the full
 * list from Bll_Category.GetDatatableList or one row per posted detail, and hands it to
 * DownloadBarcode. Any exception is caught, and its message is returned in the same JsonMessage
 * object.
 */
using BAL;
using System;
using System.Data;
using System.Web;
using System.Web.Mvc;
using Microsoft.Reporting.WebForms;
using System.Net.Http;
using Config;
using WebApp.BAL.Master;
using WebApp.Models.Barcode;

namespace WebApp.Controllers.Barcode
{
    public class BarcodeController : Controller
    {

        Bll_Category objmodal = new Bll_Category();
        private CRUDOperations objCRUD = new CRUDOperations();
        /// <summary>
        /// Returned by save on success and failure alike; only Message is set, and only when an
        /// exception is caught.
        /// </summary>
        JsonMessage result = new JsonMessage();
        public ActionResult GenarateBarcode()
        {
           
            return View();
        }

        public string Getbarcodevalues(string Data)
        {
            // The filter compares @sys_id with MP.partnumber, so Data is expected to hold a part
            // number, not a sys_id.
            string val = @" SELECT mp.sys_id,MC.category,MP.stock,SUB.binlocation,mp.partdescription FROM MASTER_PRODUCT MP 
                                INNER JOIN MASTER_CATEGORY MC ON MC.SYS_ID=MP.part_category and mc.isdeleted=0 
                                INNER JOIN  SUB_BRANCH_BINLOCATION SUB ON SUB.partnumber=MP.partnumber AND SUB.branch_sysid=MP.company_sysid AND SUB.isdeleted<>1  
                                WHERE mp.isdeleted=0 and MP.partnumber=@sys_id";
            return Serializer.SearilizetoString(objCRUD.GetEditDetails(val,Data
                ));
        }

        #region SAVE
        public JsonResult save(BarcodeModels Objdata)
        {
            try
            {
               
                // With "All" the posted BarcodeDetails are ignored and every product from
                // GetDatatableList is used.
                if (Objdata.Type == "All")
                {
                    DataTable data = objmodal.GetDatatableList();
                    objmodal.DownloadBarcode(data);
                }
                else
                {
                    DataTable dt = new DataTable();
                    dt.Columns.Add("PartNumber");
                    dt.Columns.Add("Category");
                    dt.Columns.Add("Binlocation");
                    dt.Columns.Add("Stock");
                    dt.Columns.Add("IsDelete");
                    // Each detail becomes exactly one row, and Stock is copied as a value. A null
                    // BarcodeDetails list throws here, and the catch below returns that message.
                    foreach (BarcodeDetails obj in Objdata.BarcodeDetails)
                    {
                        DataRow dr = dt.NewRow();
                        dr["PartNumber"] = obj.PartNumber;
                        dr["Category"] = obj.Category;
                        dr["Binlocation"] = obj.Binlocation;
                        dr["Stock"] = obj.Stock;
                        dr["IsDelete"] = obj.IsDelete;
                        dt.Rows.Add(dr);
                    }
                    objmodal.DownloadBarcode(dt);
                  
                }
                // AllowGet lets the JSON also be returned for GET requests.
                return Json(result, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                // The exception text is sent to the client as the message instead of rethrowing.
                result.Message = ex.Message;
                return Json(result, JsonRequestBehavior.AllowGet);
            }

           
        }
        #endregion

    }
}
