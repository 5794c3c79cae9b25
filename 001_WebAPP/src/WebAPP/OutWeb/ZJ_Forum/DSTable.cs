/*
 * Defines an in-memory DataSet with two tables for forum posts (留言) and their replies (回复). It
 * builds their columns as soon as the object is created, so callers can fill rows without defining
 * a schema.
 */
using System;
using System.Data;

namespace WebApp.OutWeb.ZJ_Forum
{
    /// <summary>
    /// No primary keys, constraints or relations are defined, so duplicate ids and orphan replies
    /// are accepted.
    /// </summary>
    public class DSTable:DataSet
    {
        /// <summary>
        /// Field initializers run before the constructor body, so both tables already exist when
        /// AddRow uses them.
        /// </summary>
        private DataTable t_luntan_leave_word = new DataTable("t_luntan_leave_word");
        private DataTable t_luntan_restore = new DataTable("t_luntan_restore");

        public DSTable()
        {
            // The schema is built once here. A second AddRow call would throw, because each table
            // already belongs to this DataSet.
            AddRow();
        }

        public void AddRow()
        { 
            //t_luntan_leave_word表（留言表）
            Tables.Add(t_luntan_leave_word);
            // lid is typed Int32, so a value that does not fit that type is rejected when a row is
            // set.
            t_luntan_leave_word.Columns.Add("lid",typeof(System.Int32));  //留言编号
            t_luntan_leave_word.Columns.Add("leave_word_name",typeof(System.String));//主题
            t_luntan_leave_word.Columns.Add("author", typeof(System.String));//发帖人名称
            t_luntan_leave_word.Columns.Add("leave_time",typeof(System.DateTime));  //发帖时间
            t_luntan_leave_word.Columns.Add("typeid", typeof(System.Int32));//模块编号
            t_luntan_leave_word.Columns.Add("hits", typeof(System.Int32));//点击率
            // top and jh are stored as strings, not booleans, so the text used for yes and no is
            // up to the code filling them.
            t_luntan_leave_word.Columns.Add("top", typeof(System.String));//是否置顶
            t_luntan_leave_word.Columns.Add("jh", typeof(System.String));//是否精华帖
            t_luntan_leave_word.Columns.Add("name", typeof(System.String));//发帖人名称
            t_luntan_leave_word.Columns.Add("unit", typeof(System.String));//发帖人单位
            t_luntan_leave_word.Columns.Add("post", typeof(System.String));//发帖人职务
            t_luntan_leave_word.Columns.Add("leave_word_content",typeof(System.String));//内容

            //t_luntan_restore表（回复表）
            Tables.Add(t_luntan_restore);
            t_luntan_restore.Columns.Add("rid",typeof(System.Int32));//回复编号
            // leave_word_id refers to a post's lid, but no DataRelation enforces the link, so
            // matching replies to posts is left to the code using the set.
            t_luntan_restore.Columns.Add("leave_word_id",typeof(System.Int32));//留言编号
            t_luntan_restore.Columns.Add("restore_user",typeof(System.String));//回复人ID
            t_luntan_restore.Columns.Add("restore_time",typeof(System.DateTime));//回复时间
            t_luntan_restore.Columns.Add("restore_name",typeof(System.String));//回复人
            t_luntan_restore.Columns.Add("unit",typeof(System.String));//回复人所在单位
            t_luntan_restore.Columns.Add("post",typeof(System.String));//回复人所在部门
            t_luntan_restore.Columns.Add("restore_content",typeof(System.String));//回复内容

        }
        
    }
}
