/*
 * Plain data carriers for account balances, purchases and audit logging: package quotas and
 * expiry, per-service recharges and remainders, an organization's remaining words split among its
 * users, and the fields recorded for one user operation. The classes hold no logic and validate
 * nothing, so negative counts or a null list pass through unchanged. Four are marked Serializable;
 * the assignment query, its user detail and the log parameter are not.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Core.Model.Bll
{
    [Serializable]
    public class PackageInfo
    {
        /// <summary>
        /// 个人用户套餐到期时间
        /// </summary>
        [DisplayName("套餐到期时间")]
        public DateTimeOffset PackageDateDue { get; set; }

        /// <summary>
        /// 个人用户套餐总字数
        /// </summary>
        [DisplayName("套餐总字数")]
        public int PackageTotalWords { get; set; }
        /// <summary>
        /// 个人用户套餐剩余字数
        /// </summary>
        [DisplayName("套餐剩余字数")]
        public int PackageRemainWords { get; set; }

        /// <summary>
        /// 个人用户购买套餐Id
        /// </summary>
        [DisplayName("购买套餐Id")]
        public Guid PackageGoodsId { get; set; }

        /// <summary>
        /// 个人用户套餐支付方式
        /// </summary>
        [DisplayName("套餐支付方式")]
        public PricingWay PackagePricing { get; set; }
    }

    [Serializable]
    public class ProductServiceInfo
    {
        public ProductServiceType ProductService { get; set; }

        public int RechargeQuantity { get; set; }

        /// <summary>
        /// Money is kept as decimal while quantities are int, so amounts avoid binary
        /// floating-point rounding.
        /// </summary>
        public decimal RechargeAmount { get; set; }

        public DateTimeOffset DateDue { get; set; }

        public string Remarks { get; set; }
    }

    [Serializable]
    public class ProductServiceRemainInfo
    {
        public ProductServiceType ProductService { get; set; }

        public int RemainQuantity { get; set; }

        public DateTimeOffset DateDue { get; set; }
    }

    /// <summary>
    /// Words and PDF pages are tracked separately, and DateDue is nullable here, unlike the
    /// non-nullable PackageDateDue, so "no due date" is null.
    /// </summary>
    [Serializable]
    public class UserRemainWords
    {
        /// <summary>
        /// PDF剩余页数
        /// </summary>
        public int RemainPdfPages { get; set; }

        /// <summary>
        /// 剩余字数
        /// </summary>
        public int RemainWords { get; set; }

        /// <summary>
        /// 该字数限制
        /// </summary>
        public DateTimeOffset? DateDue { get; set; }
    }

    public class RemainWordsAssignQuery
    {
        public Guid OrganizationId { get; set; }

        public string OrganizationName { get; set; }

        public int OrganizationRemainWords { get; set; }

        /// <summary>
        /// Not initialized, so a new query holds null here until a list is assigned.
        /// </summary>
        public List<RemainWordsAssignUserDetail> AssignUserDetail { get; set; }
    }

    public class RemainWordsAssignUserDetail
    {
        public string UserName { get; set; }

        public Guid AppUserId { get; set; }

        public int RemainWords { get; set; }

        /// <summary>
        /// A default-constructed detail has Auto (0); the other models are Assign (1) and Recharge
        /// (2).
        /// </summary>
        public RemainInfoAssignModel AssignModel { get; set; }
    }

    public class UserOperationLogParameter
    {
        public Guid AppUserId { get; set; }

        public Guid OrganizationId { get; set; }

        public string Remark { get; set; }

        /// <summary>
        /// The value packs a category in the thousands and an action in the low digits, e.g.
        /// EditUser = 400*1000+201 = 400201.
        /// </summary>
        public UserOperationLogType UserOperationLogType { get; set; }

        /// <summary>
        /// AccessPlatformType has only PC = 1 and Web = 2, so an unset field (0) matches neither
        /// member.
        /// </summary>
        public AccessPlatformType AccessPlatformType { get; set; }

        public string RequestIp { get; set; }

        public string RequestUrn { get; set; }
    }
}
