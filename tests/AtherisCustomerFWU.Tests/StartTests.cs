/*
 * Checks how the device wizard starts up and the helpers it reads its data from: the order of
 * pages built by appContextDevice, how the welcome page reacts to the Windows version and the
 * Bluetooth state, which driver installer runs for each Windows version and bitness, what
 * UpdateInfo reads from the package and firmware files, Crc32, and VidPid equality. Each test
 * builds its own appContextDevice inside the folder and settings that the WizardTest constructor
 * prepares. It then drives the pages by reading their private fields and clicking their buttons
 * while WaitFor pumps the message loop.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace AtherisCustomerFWU.Tests
{
    public class StartTests : WizardTest
    {
        /// <summary>
        /// Reads the page the context is showing from its private currForm field. The page changes
        /// as buttons are clicked, so callers read it again inside each WaitFor instead of keeping
        /// one reference.
        /// </summary>
        private static Form Current(appContextDevice context)
        {
            return Field<Form>(context, "currForm");
        }

        [Fact]
        public void Start_BuildsThePagesInPageIndexOrder_AndStartLeadsThroughTheDockStep()
        {
            var context = new appContextDevice();

            // The types are compared element by element, so adding or moving a page means changing
            // this array.
            Assert.Equal(new[] { typeof(FormWelcome), typeof(FormFWUStep1), typeof(ConectAtherisMS), typeof(AddDfuMS), typeof(MouseUpdate), typeof(FormSummary), typeof(ConectDFUMS) },
                Field<List<Form>>(context, "deviceForms").Select(page => page.GetType()));
            var welcome = Current(context);
            Assert.IsType<FormWelcome>(welcome);
            WaitFor(() => welcome.Visible);
            Assert.Equal("TEST MOUSE FIRMWARE UPDATER", welcome.Text);

            // Start leads to FormFWUStep1 and Next leads to ConectAtherisMS. With the default
            // settings (adapter on, PID 5678 matching the package), the pairing page finds the
            // mouse and enables its button.
            Click(welcome, "buttonStart");
            WaitFor(() => Current(context) is FormFWUStep1 && Current(context).Visible);
            Click(Current(context), "buttonNext");
            WaitFor(() => Current(context) is ConectAtherisMS && Current(context).Visible);
            WaitFor(() => Field<Button>(Current(context), "buttonUpdate").Enabled);
        }

        [Fact]
        public void Start_BelowWindows81_ShowsOnlyTheWelcomePage_WithStartDisabled()
        {
            // Environment variables are process-wide, so the WizardTest constructor clears this
            // one again for the next test.
            Environment.SetEnvironmentVariable("STANDIN_WINVER", "6.1.7601");

            var context = new appContextDevice();

            // On this version only the welcome page is built.
            Assert.Single(Field<List<Form>>(context, "deviceForms"));
            var welcome = Current(context);
            WaitFor(() => welcome.Visible);
            Assert.Equal(ResourceStr.win8later, Field<Label>(welcome, "labelPleaseNote").Text);
            Assert.Equal(Color.Red, Field<Label>(welcome, "labelPleaseNote").ForeColor);
            Assert.False(Field<Button>(welcome, "buttonStart").Enabled);
        }

        [Fact]
        public void Welcome_ShowsTheBluetoothState_AndChecksAgainAfterTheSettings()
        {
            // The first welcome page is disposed before a second context is built, so the next
            // Current call reads a fresh page that has checked the adapter again.
            Settings("none", "5678");
            var welcome = Current(new appContextDevice());
            WaitFor(() => welcome.Visible);
            var note = Field<LinkLabel>(welcome, "linkLabelNote1");
            Assert.Equal(ResourceStr.noBT, note.Text);
            Assert.Equal(Color.Red, note.ForeColor);
            Assert.False(Field<Button>(welcome, "buttonStart").Enabled);
            welcome.Dispose();

            Settings("off", "5678");
            welcome = Current(new appContextDevice());
            WaitFor(() => welcome.Visible);
            note = Field<LinkLabel>(welcome, "linkLabelNote1");
            Assert.Equal(ResourceStr.enableBT, note.Text);
            // The link area must cover exactly the word here inside the enableBT text.
            Assert.Equal("here", note.Text.Substring(note.LinkArea.Start, note.LinkArea.Length));
            Assert.False(Field<Button>(welcome, "buttonStart").Enabled);

            // The link opens the settings stand-in, which switches the adapter on.
            welcome.GetType().GetMethod("linkLabelNote1_LinkClicked", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(welcome, new object[] { note, null });
            // The handler is private, so it is invoked through reflection with null event
            // arguments. The adapter is checked again only after the settings step, which is why
            // this wait allows 20 seconds.
            WaitFor(() => Field<Button>(welcome, "buttonStart").Enabled, 20);
            Assert.Equal(ResourceStr.ConnectAnotherMouse, note.Text);
        }

        [Fact]
        public void InstallBL_RunsTheDriverInstallerForThisWindowsAndBitness()
        {
            // Copies the BootLoader tree into the working folder and keeps its relative layout.
            // For example, with base /app/ the file /app/BootLoader/Win10/amd64/DPInst_amd64.exe
            // is copied to folder + /BootLoader/Win10/amd64/DPInst_amd64.exe.
            foreach (string installer in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BootLoader"), "*", SearchOption.AllDirectories))
            {
                string copy = folder + installer.Substring(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/').Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(installer, copy);
            }
            // Every installer run adds to DPInst.log in the working folder, so its last line names
            // the installer started most recently.
            Func<string> ran = () => File.ReadAllLines(Path.Combine(folder, "DPInst.log")).Last();

            // A dock bootloader other than 2.0 installs the driver at the start; the stand-in
            // kernel32 reports a 64-bit Windows 10 unless told otherwise.
            Package(1.0F);
            var context = new appContextDevice();
            Assert.EndsWith("BootLoader/Win10/amd64/DPInst_amd64.exe", ran());

            // InstallBL is then called directly for the remaining combinations, and each one picks
            // the Win10 or Win81below folder and the i386 or amd64 installer.
            Environment.SetEnvironmentVariable("STANDIN_WIN64", "0");
            context.InstallBL();
            Assert.EndsWith("BootLoader/Win10/i386/DPInst_x86.exe", ran());
            Environment.SetEnvironmentVariable("STANDIN_WINVER", "6.3.9600");
            context.InstallBL();
            Assert.EndsWith("BootLoader/Win81below/i386/DPInst_x86.exe", ran());
            Environment.SetEnvironmentVariable("STANDIN_WIN64", "1");
            context.InstallBL();
            Assert.EndsWith("BootLoader/Win81below/amd64/DPInst_amd64.exe", ran());
        }

        [Fact]
        public void UpdateInfo_ReadsThePackage_AndTheFirmwareFiles()
        {
            // Replaces the init packet from the constructor with the nine ASCII bytes 123456789
            // and leaves the 10000-byte image. Package then rebuilds updateInfo, which takes both
            // file lengths and the CRC of the init packet.
            File.WriteAllText(Common.strinitpktname, "123456789");
            Package(1.5F);

            var info = Common.updateInfo;
            Assert.Equal("Test Mouse", info.GetProductName());
            Assert.Equal("1000", info.GetDockPID());
            Assert.Equal(1.5F, info.GetDockBLVer());
            Assert.Equal("1234", info.GetMouseVID());
            Assert.Equal("5678", info.GetMousePID());
            Assert.Equal("1.02.03", info.GetMouseFWVer());
            // No version has been read from a mouse yet, so the current firmware version is empty.
            Assert.Equal("", info.GetCurMouseFWVer());
            Assert.Equal(9, info.GetInitPKTDataLen());
            // This is the same value Crc32 gives for 123456789 in the next test.
            Assert.Equal(0xCBF43926, info.GetInitPKTDataCRC());
            Assert.Equal(10000, info.GetFWDDataLen());
        }

        [Fact]
        public void Crc32_GivesTheCheckValue_AndGoesOnFromSetCRC()
        {
            var crc = new Crc32();
            crc.AddData(Encoding.ASCII.GetBytes("123456789"));
            Assert.Equal(0xCBF43926, crc.Crc32Value);

            // The Crc32Value after the first five bytes, passed to a new instance through SetCRC,
            // must continue to the same result as hashing all nine bytes at once.
            crc.ResetCRC();
            crc.AddData(Encoding.ASCII.GetBytes("12345"));
            var resumed = new Crc32();
            resumed.SetCRC(crc.Crc32Value);
            resumed.AddData(Encoding.ASCII.GetBytes("6789"));
            Assert.Equal(0xCBF43926, resumed.Crc32Value);
        }

        [Fact]
        public void VidPid_EqualityIgnoresTheConnectedFlag()
        {
            // The third argument is the connected flag. The ==, Equals and != checks compare only
            // the VID and PID, so true against false still counts as equal, while PID 0401 makes
            // the values differ.
            var connected = new Common.VidPid("1234", "5678", true);
            Assert.True(connected == new Common.VidPid("1234", "5678", false));
            Assert.True(connected.Equals(new Common.VidPid("1234", "5678", false)));
            Assert.True(connected != new Common.VidPid("1234", "0401", true));
        }
    }
}
