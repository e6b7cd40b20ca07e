/*
 * Carries a user's ids, type, organization and permission lists, plus two flags computed from
 * them.
 */
using System;
using System.Collections.Generic;

namespace Core.Model
{
    public class UserIdentity
    {
        public static readonly Guid OrganizationRootId = new Guid("3454DF31-D9D2-4558-81B2-95CA32C9D845");

        public Guid AppUserId { get; set; }
        public Guid UserId { get; set; }
        public string UserName { get; set; }
        public Guid OrganizationId { get; set; }
        public UserType Type { get; set; }
        /// <summary>
        /// Computed from Type on every read, so it follows any later change to Type.
        /// </summary>
        public bool IsManager => Type == UserType.Manager;

        /// <summary>
        /// True only when the user's organization is the fixed OrganizationRootId.
        /// </summary>
        public bool IsRoot => OrganizationId == OrganizationRootId;

        public List<Guid> ManageOrganizationIds { get; set; }

        //分配的领域
        public List<Guid> DomainTypeIds { get; set; }

        public List<UserDataPermissions> DataPermissions { get; set; }
    }

    /// <summary>
    /// Ties an organization, and optionally its parent, to a user through UserId or AppUserId,
    /// either of which may be null.
    /// </summary>
    public class UserDataPermissions
    {
        public Guid? UserId { get; set; }
        public Guid? AppUserId { get; set; }
        public Guid OrgId { get; set; }
        public Guid? OrgParentId { get; set; }
    }
}
