using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Support.Functions;

#region UserRole

public static partial class Functions
{
    /// <summary>
    /// Contains methods for working with user roles.
    /// </summary>
    public static class UserRole
    {
        #region Methods

        /// <summary>
        /// Joins the names of the given roles into a comma separated list.
        /// </summary>
        public static string ToList(params Enums.UserRole[] roles) => ToList(false, roles);
        /// <summary>
        /// Joins the names of the given roles, or of all other roles when inverse is set, into a comma separated list.
        /// </summary>
        public static string ToList(bool inverse, params Enums.UserRole[] roles)
        {
            #region Inverse

            // Without inverse the given roles are listed in the order passed; an empty array gives
            // an empty string.
            if (!inverse) return string.Join(", ", roles.Select(i => i.GetName()).ToList());
            // Only these five roles are considered, so a role added to the enum later is never
            // listed in the inverse form until it is added here. Duplicates in the input are
            // harmless, because ExceptBy removes every matching key.
            roles = new List<Enums.UserRole> { Enums.UserRole.Administration, Enums.UserRole.Sales, Enums.UserRole.Accounting, Enums.UserRole.Warehouse, Enums.UserRole.Operation }.ExceptBy(roles.Select(i => i), i => i).ToArray();

            #endregion

            #region Result

            // Inverse output follows the fixed order of the list above, not the order of the
            // arguments.
            return string.Join(", ", roles.Select(role => role.GetName()).ToList());

            #endregion
        }
        #endregion
    }
}
#endregion
