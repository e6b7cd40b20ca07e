/*
 * Wraps the native ViKey library for a USB key. EncryptionData checks that a key is attached, logs
 * in with the user password, and then has the key 3DES-encrypt the UTF-8 token. Each of these
 * failures raises its own exception type. GetId reads the hardware ID. Every wrapper here targets
 * device index 0, and a native status of 0 is treated as success.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Core.ClientService.Client
{
    public class Dongle
    {
        #region 动态库列表

        /// <summary>
        /// 查找接入计算机的XMN USB智能卡数量
        /// </summary>
        /// <param name="pdwCount"></param>
        /// <returns></returns>
        [DllImport("ViKey", EntryPoint = "VikeyFind")]
        private static extern uint VikeyFind(ref uint pdwCount);

        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="index"></param>
        /// <param name="pUserPassword"></param>
        /// <returns></returns>
        [DllImport("ViKey", EntryPoint = "VikeyUserLogin")]
        private static extern uint VikeyUserLogin(ushort index, byte[] pUserPassword);

        /// <summary>
        /// 数据加密计算
        /// </summary>
        /// <param name="index"></param>
        /// <param name="length">需要加密的数据长度，不能超过128个字节</param>
        /// <param name="source">加密前的原文</param>
        /// <param name="result">加密后的密文</param>
        /// <returns></returns>
        [DllImport("ViKey", EntryPoint = "Vikey3DesEncrypt")]
        private static extern uint Vikey3DesEncrypt(ushort index, ushort length, byte[] source, byte[] result);

        /// <summary>
        /// 获取硬件哈希码
        /// </summary>
        /// <param name="index"></param>
        /// <param name="pdwHid"></param>
        /// <returns></returns>
        [DllImport("ViKey", EntryPoint = "VikeyGetHID")]
        public static extern uint VikeyGetHID(ushort index, ref uint pdwHid);

        #endregion 动态库列表

        /// <summary>
        /// 加密数据
        /// </summary>
        /// <param name="userPassword"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        /// <exception cref="DongleIsNotFoundException"></exception>
        /// <exception cref="DonglePasswordIsWrongException"></exception>
        /// <exception cref="DongleEncryptException"></exception>
        public static byte[] EncryptionData(string userPassword, string token)
        {
            // The private VikeyFind wrapper returns 0 both when the native search fails and when
            // no key is attached, so both cases throw not-found.
            if (VikeyFind() == 0)
            {
                throw new DongleIsNotFoundException();
            }

            // Login runs on index 0 before the encrypt call on the same index. Any nonzero native
            // status makes the wrapper return false.
            if (!VikeyUserLogin(0, userPassword))
            {
                throw new DonglePasswordIsWrongException();
            }

            // 输入的源数据
            var source = Encoding.UTF8.GetBytes(token);

            // 经过加密计算后的数据
            var dataResult = new byte[source.Length];

            // 执行加密计算
            if (Vikey3DesEncrypt(0, Convert.ToUInt16(source.Length), source, dataResult) != 0)
            {
                throw new DongleEncryptException();
            }

            // The result buffer has exactly source.Length bytes, so a 10-character ASCII token
            // yields 10 bytes. A token whose UTF-8 length exceeds 65535 fails earlier, in
            // Convert.ToUInt16, with OverflowException instead of a dongle exception.
            return dataResult;
        }

        /// <summary>
        /// Dongle Id
        /// </summary>
        /// <returns></returns>
        public static string GetId()
        {
            uint hash = 0;
            // Any nonzero status is reported as not-found, not only the absence of a key.
            if (VikeyGetHID(0, ref hash) != 0)
            {
                throw new DongleIsNotFoundException();
            }

            // The ID is returned in decimal, e.g. 305419896 rather than hex digits.
            return hash.ToString();
        }

        /// <summary>
        /// 查找接入计算机的XMN USB智能卡数量
        /// </summary>
        /// <returns></returns>
        private static int VikeyFind()
        {
            uint count = 0;
            if (VikeyFind(ref count) != 0)
            {
                // A failed native search is folded into a zero count, so callers cannot tell it
                // apart from no key being present.
                return 0;
            }

            return (int)count;
        }

        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="index"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public static bool VikeyUserLogin(int index, string pwd)
        {
            // The password goes to the device as raw UTF-8 bytes with no terminator. A null pwd
            // makes GetBytes throw ArgumentNullException.
            var password = Encoding.UTF8.GetBytes(pwd);
            // Convert.ToUInt16 throws OverflowException for a negative index or one above 65535.
            return VikeyUserLogin(Convert.ToUInt16(index), password) == 0;
        }
    }

    /// <summary>
    /// These exceptions carry no message, so callers identify the failure by type alone.
    /// </summary>
    public class DongleIsNotFoundException : Exception
    {
    }

    public class DonglePasswordIsWrongException : Exception
    {
    }

    public class DongleEncryptException : Exception
    {
    }
}
