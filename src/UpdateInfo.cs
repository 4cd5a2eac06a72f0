using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Resources;

namespace AtherisCustomerFWU
{
    /// <summary>
    /// The update package. DeviceUpdater.resources names the product, the dock's PID and
    /// bootloader version, the mouse's VID and PID and the firmware version the package brings;
    /// the init packet and the image are the files Common.strinitpktname and Common.strfwname in
    /// the working folder, whose lengths and init packet CRC are read with the package. It also
    /// keeps the mouse's version once it has been read.
    /// </summary>
    public class UpdateInfo
    {
        private string productname;
        private string dockpid;
        private float dockblver;
        private string mousevid;
        private string mousepid;
        private string mousefwver;
        private long initpktdatalen;
        private uint initpktdatacrc;
        private long fwddatalen;
        private string curmousefwver = "";
        private int mousesamever = 0;

        public UpdateInfo(string resfile)
        {
            var values = new Hashtable();
            using (var reader = new ResourceReader(resfile))
            {
                foreach (DictionaryEntry entry in reader)
                    values[entry.Key] = entry.Value;
            }
            productname = (string)values["ProductName"];
            dockpid = (string)values["DockPID"];
            dockblver = Convert.ToSingle(values["DockBLVer"], CultureInfo.InvariantCulture);
            mousevid = (string)values["MouseVID"];
            mousepid = (string)values["MousePID"];
            mousefwver = (string)values["MouseFWVer"];

            byte[] initpkt = File.ReadAllBytes(Common.strinitpktname);
            var crc = new Crc32();
            crc.AddData(initpkt);
            initpktdatalen = initpkt.Length;
            initpktdatacrc = crc.Crc32Value;
            fwddatalen = new FileInfo(Common.strfwname).Length;
        }

        public string GetProductName() { return productname; }
        public string GetDockPID() { return dockpid; }
        public float GetDockBLVer() { return dockblver; }
        public string GetMouseVID() { return mousevid; }
        public string GetMousePID() { return mousepid; }

        /// <summary>The version the package brings, in the mouse's "1.02.03" form.</summary>
        public string GetMouseFWVer() { return mousefwver; }

        public long GetInitPKTDataLen() { return initpktdatalen; }
        public long GetFWDDataLen() { return fwddatalen; }
        public uint GetInitPKTDataCRC() { return initpktdatacrc; }

        /// <summary>Empty until the mouse has reported its version.</summary>
        public string GetCurMouseFWVer() { return curmousefwver; }
        public void SetCurMouseFWVer(string ver) { curmousefwver = ver; }

        /// <summary>The mouse's version compared with the package's: below 0 when older.</summary>
        public int GetMouseSameVer() { return mousesamever; }
        public void SetMouseSameVer(int same) { mousesamever = same; }
    }
}
