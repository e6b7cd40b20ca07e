/*
 * Holds role names and ids as string constants and builds lookup tables from them when the type is
 * initialized. The static constructor passes a predicate to F.GetConsts and stores the result in
 * ConstValues, and Roles holds the string form of that dictionary's values. GetUserRoles maps a
 * user type to the role names that type starts with.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Model
{
    public static class RoleConst
    {
        public const string AdminRoleId = "615AB8ED-25F4-4072-AA58-0C148C0082A6";
        public const string AdminRoleName = "Administrators";

        public const string CustomerApproveRoleId = "E78CA87C-3102-49A1-AF43-206FAA057D31";
        public const string CustomerApproveRoleName = "CustomerApprove";
        
        public const string GuestRoleId = "DC6F99A1-BBFF-4D32-BE46-9E4294FA66C9";
        public const string GuestRoleName = "Guestes";

        public const string EnterpriseRoleName = "Enterprise";
        public const string EnterpriseRoleId = "F4110BD4-357B-40A6-AD2B-EBD297256E91";

        public const string CompanyAdminRoleName = "CompanyAdmin";
        public const string CompanyAdminRoleId = "6A21F54F-37C3-488A-9573-86FD055E58AF";

        public const string CompanyEmployeeRoleName = "CompanyEmployee";
        public const string CompanyEmployeeRoleId = "FFD80DF7-B428-4085-A0B7-8CD0AB365000";

        public const string PersonalUserRoleName = "PersonalUser";
        public const string PersonalUserRoleId = "22A138E1-5AD5-4CD5-A0A6-72C4F8230B7C";

        #region 权限角色

        public const string PDFConvertRoleName = "DrariniaConvert";
        public const string PDFConvertRoleId = "6ECAFAB8-C477-4601-A210-14426A4B95C0";

        public const string PdfConvertAccuracyRoleName = "DrariniaConvertAccuracy";
        public const string PdfConvertAccuracyRoleId = "6D4D67EC-AE49-4B24-9723-CD8779DEABC9";

        public const string DeveloperRoleName = "Developer";
        public const string DeveloperRoleId = "EB02436F-0A67-493E-B6F1-4C679F15235F";

        #endregion

        static RoleConst()
        {
            // Only fields whose names end in "RoleName" pass the predicate, so the Id constants
            // are left out; a new role name constant must keep that suffix to appear in
            // ConstValues and Roles.
            ConstValues = F.GetConsts(typeof(RoleConst),
                fi => { return fi.Name.EndsWith("RoleName"); });
            Roles = ConstValues.Select(x => x.Value.ToString()).ToArray();
        }

        public static Dictionary<string, object> ConstValues { get; }
        public static string[] Roles { get; }

        /// <summary>
        /// Returns a new list on each call, holding one role name for Manager, User or
        /// PersonalUser; any other UserType leaves the list empty.
        /// </summary>
        public static List<string> GetUserRoles(UserType userType)
        {
            var roleNames = new List<string>();
            switch (userType)
            {
                case UserType.Manager:
                    roleNames.Add(CompanyAdminRoleName);
                    break;
                case UserType.User:
                    roleNames.Add(CompanyEmployeeRoleName);
                    break;
                case UserType.PersonalUser:
                    roleNames.Add(PersonalUserRoleName);
                    break;
            }

            return roleNames;
        }
    }
}
