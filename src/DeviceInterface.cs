using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Windows.Devices.Bluetooth;
using Windows.Devices.Radios;

namespace AtherisCustomerFWU
{
    /// <summary>
    /// What the wizard asks of the PC: the Windows version and bitness, the bootloader driver
    /// install and the Bluetooth adapter.
    /// </summary>
    public class DeviceInterface
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct OSVERSIONINFOEX
        {
            public int dwOSVersionInfoSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;
            public ushort wServicePackMajor;
            public ushort wServicePackMinor;
            public ushort wSuiteMask;
            public byte wProductType;
            public byte wReserved;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct SYSTEM_INFO
        {
            public ushort wProcessorArchitecture;
            public ushort wReserved;
            public uint dwPageSize;
            public IntPtr lpMinimumApplicationAddress;
            public IntPtr lpMaximumApplicationAddress;
            public IntPtr dwActiveProcessorMask;
            public uint dwNumberOfProcessors;
            public uint dwProcessorType;
            public uint dwAllocationGranularity;
            public ushort wProcessorLevel;
            public ushort wProcessorRevision;
        }

        private const ushort PROCESSOR_ARCHITECTURE_AMD64 = 9;
        private const ushort PROCESSOR_ARCHITECTURE_ARM64 = 12;

        [DllImport("kernel32.dll", EntryPoint = "GetVersionExW", CharSet = CharSet.Unicode)]
        private static extern bool GetVersionEx(ref OSVERSIONINFOEX info);

        [DllImport("kernel32.dll")]
        private static extern void GetNativeSystemInfo(out SYSTEM_INFO info);

        /// <summary>
        /// The real version needs the program's manifest (app.manifest) to declare Windows 8.1 and
        /// 10; without it Windows reports 6.2.
        /// </summary>
        private static OSVERSIONINFOEX GetVersion()
        {
            var info = new OSVERSIONINFOEX();
            info.dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFOEX));
            GetVersionEx(ref info);
            return info;
        }

        public bool Is64Bit()
        {
            SYSTEM_INFO info;
            GetNativeSystemInfo(out info);
            return info.wProcessorArchitecture == PROCESSOR_ARCHITECTURE_AMD64 || info.wProcessorArchitecture == PROCESSOR_ARCHITECTURE_ARM64;
        }

        public bool IsWin10orGreater()
        {
            return GetVersion().dwMajorVersion >= 10;
        }

        public bool IsWin8P1orGreater()
        {
            var version = GetVersion();
            return version.dwMajorVersion > 6 || (version.dwMajorVersion == 6 && version.dwMinorVersion >= 3);
        }

        /// <summary>
        /// Runs the driver installer at this path and waits until it has finished. A failure is
        /// only logged: the wizard goes on without the driver.
        /// </summary>
        public void InstallBLDrv(string path)
        {
            try
            {
                using (var installer = Process.Start(path))
                {
                    installer.WaitForExit();
                }
                Logger.getInstance().writeLog("Bootloader driver installed: " + path, LogType.Info);
            }
            catch (Exception ex)
            {
                Logger.getInstance().writeLog("Bootloader driver install failed: " + path + ": " + ex.Message, LogType.Info);
            }
        }

        /// <summary>
        /// Whether the PC has a Bluetooth adapter, whether it is on, and whether it supports
        /// Bluetooth Low Energy, without which FormWelcome answers with UsePCwithBTv4.
        /// </summary>
        public void haveBT(ref bool havebt, ref bool bton, ref bool supportble)
        {
            BluetoothAdapter adapter = BluetoothAdapter.GetDefaultAsync().GetAwaiter().GetResult();
            havebt = adapter != null;
            bton = havebt && adapter.GetRadioAsync().GetAwaiter().GetResult().State == RadioState.On;
            supportble = havebt && adapter.IsLowEnergySupported;
        }
    }
}
