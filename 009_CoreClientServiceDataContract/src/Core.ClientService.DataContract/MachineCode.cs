/*
 * Serializable machine identity of code, MAC addresses and computer name; ToString joins all
 * three, e.g. Code:x, Mac:y, ComputerName:z.
 */
using System;

namespace Core.ClientService.DataContract
{
    [Serializable]
    public class MachineCode
    {
        /// <summary>
        /// mac地址hashcode
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 所有非虚拟网卡的mac地址
        /// </summary>
        public string Mac { get; set; }
        /// <summary>
        /// 计算机名
        /// </summary>
        public string ComputerName { get; set; }

        public override string ToString()
        {
            return $"Code:{Code}, Mac:{Mac}, ComputerName:{ComputerName}";
        }
    }
}
