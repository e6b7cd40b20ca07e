/*
 * Regular-expression patterns for checking account fields, with ConstValues filled once from
 * F.GetConsts on this type.
 */
using System.Collections.Generic;

namespace Core.Model;

public sealed class RegConst
{
    /// <summary>
    /// A letter, then 3 to 100 word characters, so 4 to 101 characters in all and no spaces.
    /// </summary>
    public const string UserName = "^[A-Za-z]\\w{3,100}$";

    /// <summary>
    /// 密码验证规则，密码长度为6-16位，由字母、数字或常用符号组成，并且至少包含一个数字和一个小写字母，字母区分大小写
    /// </summary>
    public const string Password = @"^(?=.*[a-z])(?=.*[0-9])[!-~]{6,16}$";

    /// <summary>
    /// 字母数字下划线
    /// </summary>
    public const string Code = @"^\w{3,16}$";

    public static Dictionary<string, object> ConstValues { get; }

    static RegConst()
    {
        ConstValues = F.GetConsts(typeof(RegConst));
    }
}
