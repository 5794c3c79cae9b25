/*
 * Checks login credentials and loads the page rights for a role. Both run as parameterized queries
 * through the inherited GetDataTable helper.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using WebApp.Database;
using WebApp.Models;
using System.Data;


namespace WebApp.BAL
{
    public class Bll_Login: UserModels
    {

        /// <summary>
        /// The password goes through Config.Common.EncryptPassword before the comparison, so stored
        /// pwd values must be in that same form, as Bll_User writes them. No match, or a user or
        /// role marked deleted, yields an empty table. A match carries the company, user and role
        /// ids under the aliased column names.
        /// </summary>
        public DataTable PageGetDataTable(UserModels user)
        {

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Parameters.Clear();
               
                    cmd.CommandText = @"select  MC.sys_id COMPANY_SYSID,mu.name USR_NAME,MU.sys_id USR_SYS_ID,MS.name Role_Name,MS.sys_id RoleSysId,MC.type COMPANY_TYPE from MASTER_USER MU
                                      INNER JOIN MASTER_SETTINGS MS ON MS.sys_id=MU.usertype
                                      INNER JOIN MASTER_COMPANY MC ON MC.sys_id=MU.company_sysid WHERE logname=@NAME AND pwd=@pwd  And MU.isdeleted=0 And MS.isdeleted=0 ";



                cmd.Parameters.AddWithValue("@NAME", user.name);
                cmd.Parameters.AddWithValue("@pwd", Config.Common.EncryptPassword(user.pwd));




                return GetDataTable(cmd);
            }
            catch (Exception)
            {

                throw;
            }

        }
        /// <summary>
        /// Returns the page, controller and action rows granted to the given role id, such as the
        /// RoleSysId column read at login.
        /// </summary>
        public DataTable GetRolebasedMenu(string Id)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = @"  select PageName,Controler_Name,ActionName from Role_Rights where Role_SysId=@Role_SysId";
            cmd.Parameters.AddWithValue("@Role_SysId",Id);
            return GetDataTable(cmd);
        }
       


    }
}
