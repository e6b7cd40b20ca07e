/*
 * Gathers facts about the machine, user, screens, taskbar and culture, then writes them all as one
 * info log entry. LogOSSystemInfos is the entry point. It calls the private helpers for the OS
 * name, memory and CPU, plus GetLocalIP. The OS name, IP and CPU helpers log their own errors and
 * return a fallback value instead of throwing. The memory helper only guards the parsing of each
 * value.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.Windows;
using Lib.Log;
using Microsoft.Win32;

namespace Client.Common.Base
{
    public class SysLogHelper
    {
        public SysLogHelper()
        {
            
        }

        public static void LogOSSystemInfos()
        {
            var OSName=SysLogHelper.OSName();
            // Working area of the screen that contains point (0,0), which excludes the taskbar;
            // Bounds below is the full size of the primary screen.
            var workingRectangle = System.Windows.Forms.Screen.GetWorkingArea(new System.Drawing.Point(0));
            var workingWidth = workingRectangle.Width;
            var workingHeight = workingRectangle.Height;
            var primaryWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            var primaryHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
            var taskbarLocation=TaskBarHelper.GetTaskBarLocation();
            var taskbarSize = TaskBarHelper.getCurTaskbarSize();
            // Anonymous type, so its ToString prints every property as { Name = value, ... } in
            // the log line.
            var model = new
            {
                ApplocationPath = Environment.CurrentDirectory,
                MachineName = Environment.MachineName,
                LoginName = Environment.UserName,
                DomianName = Environment.UserDomainName,
                IPAdderss = GetLocalIP(),
                OSBitInformation = Environment.Is64BitOperatingSystem ? "64位操作系统" : "32位操作系统",
                ProcessBitInformations = Environment.Is64BitProcess ? "64位进程" : "32位进程",
                CPUInformation = GetCpuName(),
                CPUCores = string.Format("Cpu核心数: {0}", Environment.ProcessorCount),
                PhysicalMemory = GetPhisicalMemory().ToString()+" (MB)",
                Drives = string.Join(",", Environment.GetLogicalDrives()),
                OSName = OSName,
                ScreenWorkingArea=string.Format("{0} X {1}",workingWidth,workingHeight),
                ScreenArea=string.Format("{0} X {1}",primaryWidth,primaryHeight),
                TaskBarScreenLocation=taskbarLocation,
                TaskBarSize=string.Format("{0} X {1}",taskbarSize.Width,taskbarSize.Height),
                CultureName=System.Threading.Thread.CurrentThread.CurrentCulture.Name,
            };
            Log.Info("System Infos ->"+model.ToString());
        }

        /// <summary>
        /// Reads ProductName from the HKLM Windows NT CurrentVersion key. Returns an empty string
        /// when the key or value is missing, and logs the exception and returns an empty string if
        /// reading throws.
        /// </summary>
        private static string OSName()
        {
            string OSName = string.Empty;
            try
            {
              
                RegistryKey rk = Registry.LocalMachine;
                RegistryKey rsubKey = rk.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion");
                if (rsubKey != null)
                {
                    object productName = rsubKey.GetValue("ProductName");
                    if (productName != null)
                    {
                        OSName = rsubKey.GetValue("ProductName").ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
            }
            return OSName;

        }
       
        /// <summary>
        /// Sums Capacity in bytes over every Win32_PhysicalMemory module, then converts the total
        /// to MB. Example: two 8 GiB modules give 17179869184 bytes, which is 16384 MB. If any
        /// Capacity fails to parse, the whole result is 0.
        /// </summary>
        private static int GetPhisicalMemory()
        {
            ManagementObjectSearcher managementObj = new ManagementObjectSearcher();
            managementObj.Query = new SelectQuery("Win32_PhysicalMemory ", "", new string[] { "Capacity" });
            ManagementObjectCollection coll = managementObj.Get();
            ManagementObjectCollection.ManagementObjectEnumerator em = coll.GetEnumerator();
            long lCapacity = 0;

            while (em.MoveNext())
            {

                ManagementBaseObject baseObj = em.Current;

                if (baseObj.Properties["Capacity"].Value != null)
                {
                    try
                    {
                        lCapacity += long.Parse(baseObj.Properties["Capacity"].Value.ToString());
                    }
                    catch
                    {
                        return 0;
                    }
                }
            }
            return (Int32)(lCapacity / 1024 / 1024);
        }

        /// <summary>
        /// Returns the first IPv4 address in the host's DNS entry. If there is none, First throws,
        /// and the catch logs the error and returns "Error".
        /// </summary>
        public static string GetLocalIP()
        {
            try
            {
                string HostName = Dns.GetHostName();
                IPHostEntry IpEntry = Dns.GetHostEntry(HostName);
                return IpEntry.AddressList.First(ip => ip.AddressFamily == AddressFamily.InterNetwork).ToString();
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                return "Error"; ;
            }
        }

        /// <summary>
        /// Returns the Name of the first Win32_Processor instance that has one, or an empty string
        /// if none does. If the query throws, or a null Name makes ToString throw, the error is
        /// logged and "Error" is returned.
        /// </summary>
        private static string GetCpuName()
        {
            ManagementClass cimobject = new ManagementClass("Win32_Processor");
            string name = string.Empty;
            try
            {
                foreach (var managementObj in cimobject.GetInstances())
                {
                    var pdcCollection = managementObj.Properties;

                    if (pdcCollection.Cast<PropertyData>().ToList().Any(pd => pd.Name == "Name"))
                    {
                        name = pdcCollection.Cast<PropertyData>().ToList().First(pd => pd.Name == "Name").Value.ToString();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                return "Error"; ;
            }
            return name;
        }
    }
}
