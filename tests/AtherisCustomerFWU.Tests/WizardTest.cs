/*
 * Prepares every test: a new temporary working folder, the settings file and environment variables
 * the Bluetooth layer reads, firmware files and a package, a mouse address for this instance
 * alone, and reset Common statics. Common, the environment and the current directory are
 * process-wide, so the constructor has to put them back each time. The helpers reach private
 * fields, show pages and click their buttons, and pump the WinForms message loop until a condition
 * holds. They also write raw bytes to GATT characteristics and chain the pairing, DFU and update
 * pages. Dispose closes every form that is still open.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Storage.Streams;
using Xunit;

namespace AtherisCustomerFWU.Tests
{
    /// <summary>
    /// Each test runs in a working folder of its own, with an update package, firmware files and
    /// the Bluetooth stand-in's settings, a mouse at an address of its own and a fresh Common.
    /// </summary>
    public abstract class WizardTest : IDisposable
    {
        /// <summary>
        /// Shared by all instances. Interlocked keeps the addresses distinct when tests are built
        /// concurrently.
        /// </summary>
        private static int mice;
        protected readonly string folder = Path.Combine(Path.GetTempPath(), "fwu-test-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Steps by 0x10 from the base: the first instance gets base + 0x10 and the second base +
        /// 0x20. This way the DFU address at address + 1 never meets another test's mouse.
        /// </summary>
        protected readonly ulong address = 0xd1a2b3c40000 + (ulong)Interlocked.Increment(ref mice) * 0x10;
        protected readonly DeviceInterface device = new DeviceInterface();
        protected byte[] initPacket, image;

        protected WizardTest()
        {
            // Work posted through the current synchronization context returns to this thread and
            // runs when WaitFor calls DoEvents.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Directory.CreateDirectory(folder);
            // Relative file names written by the tests resolve inside the folder.
            Environment.CurrentDirectory = folder;
            Environment.SetEnvironmentVariable("STANDIN_BLUETOOTH", Path.Combine(folder, "bluetooth.ini"));
            // Clears any Windows version and bitness overrides that an earlier test left behind.
            Environment.SetEnvironmentVariable("STANDIN_WINVER", null);
            Environment.SetEnvironmentVariable("STANDIN_WIN64", null);
            Settings("on", "5678");
            // The init packet is one whole object of the mouse's 256 bytes.
            Firmware(256, 10000);
            Package(2.0F);
            // Common's fields are static and outlive each test, so every field a page may set is
            // reset here, including the DFU address to 0.
            Common.NextPage = PageIndex.WelcomePage;
            Common.IsExiting = true;
            Common.MousePass = false;
            Common.mouseconn = Common.dfuconn = false;
            Common.Service = Common.DfuService = null;
            Common.wrCharacteristic = Common.rdCharacteristic = Common.dfuctlCharacteristic = Common.dfupktCharacteristic = null;
            Common.SetDFUMac(0);
        }

        public void Dispose()
        {
            // Takes a copy of OpenForms first, because disposing a form removes it from that
            // collection.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Dispose();
        }

        /// <summary>The stand-in's adapter (none, off or on) and the mouse's PID.</summary>
        protected void Settings(string adapter, string pid)
        {
            string settings = Path.Combine(folder, "bluetooth.ini");
            // Writes a temporary file and then swaps it in, so a reader never sees half-written
            // contents. The address is written as twelve hex digits.
            File.WriteAllText(settings + ".new", string.Format(
                "adapter={0}\nle=true\naddress={1:x12}\nvid=1234\npid={2}\nversion=1.01.00\nupdate=1.02.03\n", adapter, address, pid));
            if (File.Exists(settings))
                File.Replace(settings + ".new", settings, null);
            else
                File.Move(settings + ".new", settings);
        }

        protected void Package(float dockblver)
        {
            string package = Path.Combine(folder, "DeviceUpdater.resources");
            using (var writer = new ResourceWriter(package))
            {
                writer.AddResource("ProductName", "Test Mouse");
                writer.AddResource("DockPID", "1000");
                // Stored as a float, which is the type GetDockBLVer returns in the tests.
                writer.AddResource("DockBLVer", dockblver);
                writer.AddResource("MouseVID", "1234");
                writer.AddResource("MousePID", "5678");
                writer.AddResource("MouseFWVer", "1.02.03");
            }
            Common.updateInfo = new UpdateInfo(package);
        }

        /// <summary>Writes the firmware files; the package read after them gets their lengths.</summary>
        protected void Firmware(int initLength, int imageLength)
        {
            // Seeded with the image length, so the same sizes give the same bytes in every run.
            var random = new Random(imageLength);
            initPacket = new byte[initLength];
            image = new byte[imageLength];
            random.NextBytes(initPacket);
            random.NextBytes(image);
            File.WriteAllBytes(Common.strinitpktname, initPacket);
            File.WriteAllBytes(Common.strfwname, image);
        }

        /// <summary>Runs the message loop until the condition holds.</summary>
        protected static void WaitFor(Func<bool> condition, int seconds = 10)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                // Fails the test after the timeout instead of hanging. DoEvents lets page handlers
                // and posted work run between checks.
                Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        protected static T Field<T>(object owner, string name)
        {
            // Looks only at private instance fields of the runtime type. With a wrong name,
            // GetField returns null and the GetValue call throws.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        protected static T Shown<T>(T page) where T : Form
        {
            page.Show();
            WaitFor(() => page.Visible);
            return page;
        }

        /// <summary>Waits until the page's button is enabled, then clicks it.</summary>
        protected static void Click(Form page, string button)
        {
            // PerformClick has no effect on a button that cannot be selected, so the wait makes
            // sure the click lands. The click handler runs before Click returns.
            WaitFor(() => Field<Button>(page, button).Enabled);
            Field<Button>(page, button).PerformClick();
        }

        protected static void Write(GattCharacteristic characteristic, params byte[] data)
        {
            var writer = new DataWriter();
            writer.WriteBytes(data);
            // Wait blocks until the mouse acknowledges the write.
            characteristic.WriteValueAsync(writer.DetachBuffer(), GattWriteOption.WriteWithResponse).Wait();
        }

        /// <summary>Pairs the mouse and connects it in DFU mode, as the wizard's pages do.</summary>
        protected void Connect()
        {
            // Each page is disposed once its button is enabled, by which time it has stored the
            // pairing or the DFU connection in Common.
            var pairing = Shown(new ConectAtherisMS(device));
            WaitFor(() => Field<Button>(pairing, "buttonUpdate").Enabled);
            pairing.Dispose();
            var dfu = Shown(new AddDfuMS(device));
            WaitFor(() => Field<Button>(dfu, "buttonUpdate").Enabled);
            dfu.Dispose();
        }

        /// <summary>Runs the update page until it closes itself with the mouse updated.</summary>
        protected void RunUpdate()
        {
            var update = Shown(new MouseUpdate(device));
            Click(update, "buttonUpdate");
            // The update page disposes itself when it finishes. A successful run leaves MousePass
            // set and NextPage on the summary.
            WaitFor(() => update.IsDisposed, 60);
            Assert.True(Common.MousePass);
            Assert.Equal(PageIndex.FormSummary, Common.NextPage);
        }
    }
}
