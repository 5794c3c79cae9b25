/*
 * Loads rows of t_cases filtered by a tree node's identifiers and returns them as JSON from a
 * table named tab_typelist. A leaf node filters on both case type and type item, and any other
 * node filters on case type alone.
 */
using System.Data;
using System.Globalization;
using Supervision.Biz.Security;
using Supervision.Common.GarveVikSecurity;
using Supervision.Common.Web.JSON;
using Supervision.DataAccess;

/// <summary>
/// DBCommon 的摘要说明
/// </summary>
public class DBCommon : PageBase
{

    /// <summary>
    /// 获取树数据
    /// </summary>
    /// <param name="isLeaf"></param>
    /// <param name="pID"></param>
    /// <param name="type_id"></param>
    /// <param name="whereClause"></param>
    /// <returns></returns>
    public string GetTypeList(bool isLeaf, string pID, string type_id, string whereClause)
    {
        DBFactory db = DBFactory.Local;
        string sql = "select * from t_cases where 1=1 ";

        // Identifiers are parsed as integers, so non-numeric input throws. A leaf with type_id 3
        // and pID 12 adds "cases_type = 3 and cases_typeitem = 12".
        if (isLeaf == true)
        {
            sql += " and cases_type = " + long.Parse(type_id, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) + " and cases_typeitem = " + long.Parse(pID, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
        else
        {
            sql += " and cases_type = " + long.Parse(pID, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
        // whereClause is appended verbatim, so it must supply its own leading space and connector.
        sql += whereClause;
        DataSet ds = new DataSet();
        db.LoadDataSet(sql, ds, "tab_typelist");

        return JSONHelper.DataSetToJSON(ds, "tab_typelist");
    }
 
  
}
