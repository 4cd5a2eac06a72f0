/*
 * Holds the state and helpers shared across the program of a firmware-update wizard. This includes
 * sleep control through the Win32 thread execution state, flags such as the next page to show and
 * the update results, and the Bluetooth GATT service and characteristic GUIDs with slots for the
 * objects found for them. It also has helpers that apply control changes on the UI thread. Nearly
 * every member is static, so any part of the program reads and writes the same fields without
 * locking. Each Set, Enable and Close helper checks InvokeRequired and marshals through Invoke
 * from a worker thread, or changes the control directly when already on its thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using CustomProgressBar;

namespace AtherisCustomerFWU
{
    public class Common
    {
        /// <summary>
        /// Bit values for SetThreadExecutionState; the Flags attribute lets them be OR-ed, as
        /// PreventSleep and ResetSleepTimer do.
        /// </summary>
        [Flags]
        private enum ExecutionFlag : uint
        {
            System = 0x00000001,
            Display = 0x00000002,
            Continuous = 0x80000000,
        }
        [DllImport("kernel32.dll", EntryPoint = "SetThreadExecutionState")]
        private static extern uint SetThreadExecutionState(ExecutionFlag flags);

        /// <summary>
        /// With the continuous flag the request stays in force for this thread until it is changed,
        /// so every call should later be paired with RestoreSleep.
        /// </summary>
        public static void PreventSleep(bool includeDisplay = false)
        {
            if (includeDisplay)
                SetThreadExecutionState(ExecutionFlag.System | ExecutionFlag.Display | ExecutionFlag.Continuous);
            else SetThreadExecutionState(ExecutionFlag.System | ExecutionFlag.Continuous);
        }
        /// <summary>
        /// Passing Continuous alone clears the system and display requirements set earlier on this
        /// thread, so the normal idle timeouts apply again.
        /// </summary>
        public static void RestoreSleep()
        {
            SetThreadExecutionState(ExecutionFlag.Continuous);
        }
        /// <summary>
        /// Without Continuous the call only resets the idle timers once, so it has to be repeated
        /// during a long operation to keep the machine awake.
        /// </summary>
        public static void ResetSleepTimer(bool includeDisplay = false)
        {
            if (includeDisplay)
                SetThreadExecutionState(ExecutionFlag.System | ExecutionFlag.Display);
            else SetThreadExecutionState(ExecutionFlag.System);
        }
        public const int FIRMWARE_DELAY = 0;
        /// <summary>
        /// Read by appContextDevice.OnFormClosed as an index into its page list, so it decides
        /// which page follows the one that just closed.
        /// </summary>
        public static PageIndex NextPage = PageIndex.WelcomePage;

        /// <summary>
        /// Built from the executable's folder, not the working directory, so it does not depend on
        /// where the program was started from.
        /// </summary>
        public static string resfile = Path.GetDirectoryName(Application.ExecutablePath) + @"\DeviceUpdater.resources";

        public static bool fExiting = false;
        public static UpdateInfo updateInfo = null;
       

        public static long  filelen = 0;
        
        // apprimately 2 chars representing one byte
        // Hex file • IHEX 3.0 addtional chars per record; maximum 0x25 is new max for dox version of dock mcu fw. 
        public static ushort PACKLEN = 0x40;// The Max usable packet size is 0x40 for interface tunnel from initial lib. 
                                            // please see VendorTransfer.h for detail definition of length. 
        public static ushort PAGESIZE = 0x1000; //The erased size. UT 200 have FLASH_SPI_PAGE_SIZE = 0x1000;  // erased for 4k .  
        /// <summary>
        /// Color.FromArgb(int) reads the value as ARGB, so 0x73BB00 alone has alpha 0 and is fully
        /// transparent; the outer FromArgb(255, ...) keeps R=0x73, G=0xBB, B=0x00 and makes the
        /// color opaque.
        /// </summary>
        public static Color lightgreen = Color.FromArgb(255, Color.FromArgb(0x73BB00));
        public static Color lightgray = Color.FromArgb(255, Color.FromArgb(0x767676));
        /// <summary>
        /// Starts true; OnFormClosed ends the application while it is still true, so a page must
        /// clear it before closing to move on to the next page.
        /// </summary>
        public static bool IsExiting = true;
        public static uint StartAddr = 0;
        public static uint EndAddr = 0;
       
        public static bool LogEnabled = false;
        // Destiny part. Currently common to both version of device. 

        public static bool DevFWNeedUpdate = true;

        //Servide and characteristic of Ixtelin Madison Mouse

        public static Guid razerserviceguid = new Guid("52401523-F97C-7F90-0E7F-6C6F4E36DB1C");
        public static Guid razerwrCharacteristicguid = new Guid("52401524-F97C-7F90-0E7F-6C6F4E36DB1C");
        public static Guid razerrdCharacteristicguid = new Guid("52401525-F97C-7F90-0E7F-6C6F4E36DB1C");
        /// <summary>
        /// These start null and hold the objects for the GUIDs above once they are set, so code
        /// reading them must allow for null.
        /// </summary>
        public static GattCharacteristic wrCharacteristic = null;
        public static GattCharacteristic rdCharacteristic = null;
        public static GattDeviceService Service = null;
        // Service and characteristic of Madison DFU device
        public static Guid dfumadisonserviceguid = new Guid("0000FE59-0000-1000-8000-00805f9b34fb");
        public static Guid dfupktCharacteristicguid = new Guid("8EC90002-F315-4F60-9FB8-838830DAEA50");
        public static Guid dfuctlCharacteristicguid = new Guid("8EC90001-F315-4F60-9FB8-838830DAEA50");
        /// <summary>
        /// Same pattern as the slots above, for the DFU service and its packet and control
        /// characteristics; null until assigned.
        /// </summary>
        public static GattCharacteristic dfupktCharacteristic = null;
        public static GattCharacteristic dfuctlCharacteristic = null;
        public static GattDeviceService DfuService = null;

        public static bool mouseconn = false;
        /// <summary>
        /// Private, reached only through SetDFUMac and GetDFUMac.
        /// </summary>
        private static ulong MSDFUMacAddr = 0;
        public static bool dfuconn = false;
        //Firmware related parameter
        public static string strinitpktname = "Madison_Mouse.dat";
        public static string strfwname = "Madison_Mouse.bin";

        //Update status
        public static bool DonglePass = false;
        public static bool MousePass = false;
        public static int MAX_RETRY = 5;
        public static int MSUnReach = 2;

        /// <summary>
        /// Pairs a vendor ID string with a product ID string and a connection flag. Equality looks
        /// at the two IDs only, so the same IDs marked connected and disconnected compare equal.
        /// </summary>
        public struct VidPid
        {
            private string strVID;  
            private string  strPID;  
            private bool    bconnect; //bconnect is ture, means connected, otherwise,disconnected

            public VidPid(string strVID, string strPID ,bool bconnect)
            {
                this.strVID = strVID;
                this.strPID = strPID;
                this.bconnect = bconnect;
               
            }

            /// <summary>
            /// The two-argument form marks the pair as connected.
            /// </summary>
            public VidPid(string strVID, string strPID)
            {
                this.strVID = strVID;
                this.strPID = strPID;
                this.bconnect = true;
            }

            public string GetVID()
            {
                return strVID;
            }

            public string GetPID()
            {
                return strPID;
            }

            public bool GetConnected()
            {
                return bconnect;
            }

            public void SetConnected(bool bconnect)
            {
                this.bconnect = bconnect;
            }

            /// <summary>
            /// String == is ordinal and case-sensitive, so IDs differing only in letter case are
            /// unequal. Two default values, with both strings null, compare equal.
            /// </summary>
            public static bool operator ==(VidPid vidPid1, VidPid vidPid2)
            {
                return vidPid1.strVID == vidPid2.strVID && vidPid1.strPID == vidPid2.strPID;
            }

            public static bool operator !=(VidPid vidPid1, VidPid vidPid2)
            {
                return !(vidPid1 == vidPid2);
            }
            /// <summary>
            /// A boxed VidPid is compared through ==; any other type, and null, gives false.
            /// </summary>
            public override bool Equals(Object obj)
            {
                if (obj is VidPid)
                {
                    return (this == (VidPid)obj);
                }
                return false;
            }

            /// <summary>
            /// A constant hash stays consistent with ==, since equal values always hash alike, but
            /// every value then falls into the same bucket of a hash-based collection.
            /// </summary>
            public override int GetHashCode()
            {

                return 0;
            }
        }

        public static void SetDFUMac(ulong macaddr)
        {
            MSDFUMacAddr = macaddr;
        }

        public static ulong GetDFUMac()
        {
            return MSDFUMacAddr;
        }
        private delegate void UpdateLabelDelegate(Control ctrl, string s, Color forecolor);
        /// <summary>
        /// Target of the delegate above; SetCtrText calls it directly or through Invoke. Invalidate
        /// comes first so the control repaints with the new text and color.
        /// </summary>
        public static void UpdateLabel(Control ctrl, string s, Color forecolor)
        {
            ctrl.Invalidate();
            ctrl.Text = s;
            ctrl.ForeColor = forecolor;
        }
       

        /// <summary>
        /// Invalidate and the change run on the control's thread, as Windows Forms requires.
        /// Invoke blocks until the UI thread has applied the change.
        /// </summary>
        public static void SetCtrText(Control ctrl, string str, Color forecolor)
        {
            if (ctrl.InvokeRequired)
            {
                ctrl.Invoke(new UpdateLabelDelegate(UpdateLabel), ctrl, str, forecolor);
            }
            else
                UpdateLabel(ctrl, str, forecolor);
        }

        private delegate void EnableCtrldelegate(Control ctrl, bool enable);
        public static void EnableCtrl(Control ctrl, bool enable)
        {
            ctrl.Enabled = enable;
        }
        /// <summary>
        /// Invoke blocks the caller until the UI thread has applied the change. On the UI thread it
        /// sets Enabled directly, which has the same effect as EnableCtrl.
        /// </summary>
        public static void EnableControl(Control ctrl, bool enable)
        {
            if (ctrl.InvokeRequired)
            {
                ctrl.Invoke(new EnableCtrldelegate(EnableCtrl), ctrl, enable);
            }
            else
                ctrl.Enabled = enable;
        }

        private delegate void CtrlVisibledelegate(Control ctrl, bool visible);
        public static void CtrlVisible(Control ctrl, bool visible)
        {
            ctrl.Visible = visible;
        }
        /// <summary>
        /// Same marshalling pattern as EnableControl, for the Visible property.
        /// </summary>
        public static void SetControlVisible(Control ctrl, bool visible)
        {
            if (ctrl.InvokeRequired)
            {
                ctrl.Invoke(new CtrlVisibledelegate(CtrlVisible), ctrl, visible);
            }
            else
                ctrl.Visible = visible;
        }

        private delegate void UpdateProgressDelegate(CustomProgressBar.CustomProgressBar ctrl, int value);
        public static void UpdateProgress(CustomProgressBar.CustomProgressBar ctrl, int value)
        {
            ctrl.Value = value;
        }
        /// <summary>
        /// Same marshalling pattern for the progress bar; the value is passed through unchanged,
        /// with no range check here.
        /// </summary>
        public static void SetProgressValue(CustomProgressBar.CustomProgressBar ctrl, int value)
        {

            if (ctrl.InvokeRequired)
            {
                ctrl.Invoke(new UpdateProgressDelegate(UpdateProgress), ctrl, value);
            }
            else
                ctrl.Value = value;

        }

        private delegate void CloseFormDelegate(Form form);
        public static void CloseForm(Form form)
        {
            form.Close();
        }

        /// <summary>
        /// Closing through this helper raises the form's Closed event on the UI thread, which is
        /// what triggers the page switch in appContextDevice.OnFormClosed.
        /// </summary>
        public static void CloseWinForm(Form form)
        {
            if (form.InvokeRequired)
            {
                form.Invoke(new CloseFormDelegate(CloseForm), form);
            }
            else
                form.Close();
        }

        /// <summary>
        /// Unlike the rest of the class this is an instance field, so each Common instance gets its
        /// own list.
        /// </summary>
        List<Hashtable> allrazerprdev = new List<Hashtable>();
    }
}
