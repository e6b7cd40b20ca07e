/*
 * Integer codes for payment ways. On first use of the type, the static constructor fills
 * ConstValues once from F.GetConsts on this type.
 */
using System.Collections.Generic;

namespace Core.Model;

public class PayWayConst
{
    public const int AlipayCN = 10;
    public const int AlipayGlobal = 15;
    public const int WeChatPayCN = 20;
    public const int PayPal = 30;

    public static Dictionary<string, object> ConstValues { get; }

    static PayWayConst()
    {
        ConstValues = F.GetConsts(typeof(PayWayConst));
    }
}
