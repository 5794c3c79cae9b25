/*
 * Builds MySQL statements as text to list, insert, update and delete rows of the PRODUCT table in
 * the schema named by the "schemaName" app setting, and runs each through a new Commont.MySqlDB
 * instance. Text values pass through Escape before they are placed inside quoted literals, dates
 * are written as yyyy-MM-dd, and the price goes in through string.Format. Get maps the returned
 * DataTable into Product objects, while the write methods return whatever UpdData reports.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Data;
using MySql.Data.MySqlClient;
namespace WebApp.Biz
{
    public class ProductBiz
    {
        /// <summary>
        /// Read when each instance is constructed; ToString throws NullReferenceException if the
        /// setting is missing, so the key must exist in configuration.
        /// </summary>
        public string strSchemaName = System.Configuration.ConfigurationManager.AppSettings["schemaName"].ToString();

        /// <summary>
        /// Null stays null; any other text is returned in the form MySqlHelper.EscapeString
        /// produces, ready to sit between single quotes.
        /// </summary>
        private static string Escape(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }

        /// <summary>
        /// 获取商品
        /// </summary>
        public List<WebApp.Models.Product> Get(Models.Product product)
        {
            WebApp.Commont.MySqlDB _mySqlDB = new Commont.MySqlDB();
            // WHERE 1=1 lets each optional filter below start with AND, whether or not an earlier
            // filter was added.
            string strSql =
                @"SELECT p.ITEM_NO, p.ITEM_NAME, p.PRICE, p.EFF_DATE_FROM, p.EFF_DATE_TO, p.TAX, b.CONTENT TAX_NAME, b.LANGUAGE TAX_LANGUAGE, 
       p.CREATOR, p.CREATE_TIME, p.UPDATER, p.UPDATE_TIME 
  FROM "+strSchemaName+@".PRODUCT p 
  LEFT JOIN "+strSchemaName+@".BASE_PARAM b ON b.TITLE='TAX' AND b.TAG=p.TAX 
 WHERE 1=1 ";

            // Each filter is added only when its field is set, so a product with every field empty
            // or null returns all rows.
            if (!string.IsNullOrWhiteSpace(product.ITEM_NO))
            {
                strSql +=
                     " AND ITEM_NO='" + Escape(product.ITEM_NO) + @"'";
            }
            if (!string.IsNullOrWhiteSpace(product.ITEM_NAME))
            {
                // Substring match: "pen" matches "Open box".
                strSql +=
                    " AND ITEM_NAME LIKE '%" + Escape(product.ITEM_NAME) + @"%'";
            }
            if (product.EFF_DATE_FROM.HasValue)
            {
                // Compares against one exact day, not a range.
                strSql +=
                    " AND EFF_DATE_FROM='" + product.EFF_DATE_FROM.Value.ToString("yyyy-MM-dd") + @"'";
            }
            if (product.EFF_DATE_TO.HasValue)
            {
                strSql +=
                    " AND EFF_DATE_TO='" + product.EFF_DATE_TO.Value.ToString("yyyy-MM-dd") + @"'";
            }
            if (!string.IsNullOrWhiteSpace(product.TAX))
            {
                strSql +=
                    " AND TAX='" + Escape(product.TAX) + @"'";
            }
            DataTable tb = _mySqlDB.GetData(strSql);
            List<Models.Product> lisProduct = new List<Models.Product>();
            //判断如果查询出来的对象不为空、且行数大于0
            if (tb != null && tb.Rows.Count > 0)
            {
                // Nullable Field<T> types turn DBNull into null; for example, TAX_NAME and
                // TAX_LANGUAGE are null when the LEFT JOIN finds no BASE_PARAM row with TITLE
                // 'TAX' and a matching TAG.
                lisProduct = tb.AsEnumerable().Select(row => new Models.Product
                {
                    ITEM_NO = row.Field<string>("ITEM_NO"),
                    ITEM_NAME = row.Field<string>("ITEM_NAME"),
                    PRICE = row.Field<decimal?>("PRICE"),
                    EFF_DATE_FROM = row.Field<DateTime?>("EFF_DATE_FROM"),
                    EFF_DATE_TO = row.Field<DateTime?>("EFF_DATE_TO"),
                    TAX = row.Field<string>("TAX"),
                    TAX_NAME = row.Field<string>("TAX_NAME"),
                    TAX_LANGUAGE = row.Field<string>("TAX_LANGUAGE"),
                    CREATOR = row.Field<string>("CREATOR"),
                    CREATE_TIME = row.Field<DateTime?>("CREATE_TIME"),
                    UPDATER = row.Field<string>("UPDATER"),
                    UPDATE_TIME = row.Field<DateTime?>("UPDATE_TIME")
                }).ToList();
            }
            // Returns an empty list, never null, when the table is null or has no rows.
            return lisProduct;
        }

        /// <summary>
        /// 创建
        /// </summary>
        public bool Create(Models.Product product)
        {
            WebApp.Commont.MySqlDB _mySqlDB = new Commont.MySqlDB();
            string strSql =
               @"INSERT INTO "+strSchemaName+@".PRODUCT(ITEM_NO, ITEM_NAME, PRICE, EFF_DATE_FROM, EFF_DATE_TO, TAX, CREATOR, CREATE_TIME) 
VALUES ('{0}','{1}',{2},'{3}','{4}','{5}','{6}',NOW()) ";
            // Both effective dates must have values, or .Value throws InvalidOperationException.
            // PRICE is inserted unquoted as its default string form. CREATE_TIME comes from the
            // database server's NOW().
            strSql = string.Format(strSql, Escape(product.ITEM_NO), Escape(product.ITEM_NAME), product.PRICE, product.EFF_DATE_FROM.Value.ToString("yyyy-MM-dd"), product.EFF_DATE_TO.Value.ToString("yyyy-MM-dd"), Escape(product.TAX), Escape(product.CREATOR));
            return _mySqlDB.UpdData(strSql);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public bool Update(Models.Product product)
        {
            WebApp.Commont.MySqlDB _mySqlDB = new Commont.MySqlDB();
            string strSql =
@"UPDATE "+strSchemaName+@".PRODUCT 
   SET ITEM_NAME='{1}', PRICE={2}, EFF_DATE_FROM='{3}', EFF_DATE_TO='{4}', TAX='{5}', UPDATER='{6}', UPDATE_TIME=NOW()  WHERE ITEM_NO='{0}' ";
            // {0} (ITEM_NO) appears only in WHERE, so the key itself is never changed. CREATOR and
            // CREATE_TIME are left as they were.
            strSql = string.Format(strSql, Escape(product.ITEM_NO), Escape(product.ITEM_NAME), product.PRICE, product.EFF_DATE_FROM.Value.ToString("yyyy-MM-dd"), product.EFF_DATE_TO.Value.ToString("yyyy-MM-dd"), Escape(product.TAX), Escape(product.UPDATER));
            return _mySqlDB.UpdData(strSql);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public bool Delete(Models.Product product)
        {
            WebApp.Commont.MySqlDB _mySqlDB = new Commont.MySqlDB();
            string strSql =
     @"DELETE FROM "+strSchemaName+@".PRODUCT 
 WHERE ITEM_NO='{0}' ";
            // Only ITEM_NO is read from the product; all other fields are ignored.
            strSql = string.Format(strSql, Escape(product.ITEM_NO));
            return _mySqlDB.UpdData(strSql);
        }
    }
}
