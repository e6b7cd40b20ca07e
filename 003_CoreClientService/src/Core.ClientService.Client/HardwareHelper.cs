/*
 * Builds a machine fingerprint by querying WMI for a processor ID and a network adapter MAC
 * address, and adds Environment.MachineName. The result is returned as a tuple ordered cpu, mac,
 * name.
 */
using NetRpc;
using System;
using System.Management;

namespace Core.ClientService.Client
{
    public static class HardwareHelper
    {
        public static (string, string, string) GetHardwareInformation()
        {
            var netCardMacAddress = GetNetCardMacAddress();
            var cpuSerialNumber = GetCpuSerialNumber();
            var machineName = Environment.MachineName;
            // The tuple order differs from the order the values are fetched in.
            return (cpuSerialNumber ?? "", netCardMacAddress, machineName);
        }

        private static string GetNetCardMacAddress()
        {
            // Adapters without a MAC address, or whose Manufacturer is 'Microsoft', are filtered
            // out by the query.
            var mc = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapter WHERE ((MACAddress Is Not NULL) AND (Manufacturer <> 'Microsoft'))");
            var macAddress = string.Empty;
            foreach (ManagementObject mo in mc.Get())
            {
                // Each match overwrites the last, so the final adapter enumerated wins. If none
                // match, the result is an empty string.
                macAddress = mo["MACAddress"].ToString().Trim();
            }
            return macAddress;
        }

        private static string GetCpuSerialNumber()
        {
            var mc = new ManagementObjectSearcher("Select * From Win32_Processor");
            var cpuSerialNumber = string.Empty;
            foreach (ManagementObject mo in mc.Get())
            {
                // With several processors, the last ID enumerated is kept.
                cpuSerialNumber = mo["ProcessorId"].ToString().Trim();
            }
            return cpuSerialNumber;
        }
    }
}
