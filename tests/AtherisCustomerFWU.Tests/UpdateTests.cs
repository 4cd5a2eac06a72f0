/*
 * Drives the pairing, DFU connection and update pages against the StandInMouse at the test's
 * address, then checks what the mouse received. Pages are created directly with the shared
 * DeviceInterface. Connect and RunUpdate chain them as the wizard does, and Common's static
 * characteristics and flags carry results from one page to the next. Held rebuilds a partial
 * earlier transfer by writing control and packet bytes to the characteristics itself. This lets
 * the resume tests check which control writes the update page sends afterwards.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Foundation;
using Windows.Security.Cryptography;
using Xunit;

namespace AtherisCustomerFWU.Tests
{
    public class UpdateTests : WizardTest
    {
        [Fact]
        public void Pairing_FindsOnlyTheMouseWithThePackagesVidAndPid_AndStoresTheDfuAddress()
        {
            // PID 9999 does not match the package's 5678, so the pairing page must keep its button
            // disabled for a full second.
            Settings("on", "9999");
            var pairing = Shown(new ConectAtherisMS(device));
            var next = Field<Button>(pairing, "buttonUpdate");
            var clock = Stopwatch.StartNew();
            WaitFor(() => next.Enabled || clock.ElapsedMilliseconds > 1000);
            Assert.False(next.Enabled);

            // SKIP ends the search: the mouse that turns up afterwards is left alone.
            Click(pairing, "buttonCancel");
            // The matching mouse appears only after the search was cancelled, and a second later
            // still no DFU address has been stored.
            Settings("on", "5678");
            clock.Restart();
            WaitFor(() => clock.ElapsedMilliseconds > 1000);
            Assert.Equal(0UL, Common.GetDFUMac());

            pairing = Shown(new ConectAtherisMS(device));
            next = Field<Button>(pairing, "buttonUpdate");
            WaitFor(() => next.Enabled);
            // Once the mouse is found, the stored DFU address is one above the mouse's own
            // address.
            Assert.Equal(address + 1, Common.GetDFUMac());
            Assert.Equal(Common.razerwrCharacteristicguid, Common.wrCharacteristic.Uuid);
            Assert.Equal(Common.razerrdCharacteristicguid, Common.rdCharacteristic.Uuid);
        }

        [Fact]
        public void DfuPage_ConnectsTheDfuServiceOfTheMouse_AndRetryPageEnablesUpdate()
        {
            Connect();

            Assert.Equal(Common.dfumadisonserviceguid, Common.DfuService.Uuid);
            Assert.Equal(Common.dfuctlCharacteristicguid, Common.dfuctlCharacteristic.Uuid);
            Assert.Equal(Common.dfupktCharacteristicguid, Common.dfupktCharacteristic.Uuid);
            Assert.True(Common.dfuconn);

            // Clearing the flag shows that the retry page's button reconnects by itself and points
            // NextPage at the update page. PerformClick runs the handler before the asserts below.
            Common.dfuconn = false;
            var retry = Shown(new ConectDFUMS(device));
            Click(retry, "buttonUpdate");
            Assert.True(Common.dfuconn);
            Assert.Equal(PageIndex.MouseUpdate, Common.NextPage);
        }

        [Fact]
        public void Update_SendsTheFirmwareByteForByte_AndEndsOnTheSummary()
        {
            var context = new appContextDevice();
            Func<Form> current = () => Field<Form>(context, "currForm");
            // Clicks once per page in wizard order: Start, Next, then the update buttons of the
            // pairing, DFU and update pages. Each button is read from the page shown at that
            // moment.
            foreach (string button in new[] { "buttonStart", "buttonNext", "buttonUpdate", "buttonUpdate", "buttonUpdate" })
            {
                var page = current();
                WaitFor(() => page.Visible);
                Click(page, button);
            }
            // The whole transfer must finish within 60 seconds.
            WaitFor(() => current() is FormSummary, 60);

            var mouse = StandInMouse.At(address);
            Assert.Equal(initPacket, mouse.InitPacket);
            Assert.Equal(image, mouse.Image);
            Assert.True(Common.MousePass);
            Assert.Equal("1.02.03", Common.updateInfo.GetCurMouseFWVer());
            WaitFor(() => current().Visible);
            Assert.Equal(ResourceStr.mouseupdated, Field<Label>(current(), "labelResult").Text);
        }

        /// <summary>
        /// Leaves the mouse as an earlier try may have: it holds the init packet, the first chunk
        /// of an image of two whole chunks, executed, and this many bytes of the second.
        /// </summary>
        private StandInMouse Held(int initLength, int second)
        {
            // An 8192-byte image is exactly two 4096-byte chunks. Package is read after Firmware
            // so that it picks up the new lengths.
            Firmware(initLength, 8192);
            Package(2.0F);
            Connect();
            // Counts the notifications on the control characteristic, one for each of the five
            // control writes. Waiting for five below ensures the mouse has handled every write
            // before its state is read.
            int replies = 0;
            TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> count = (sender, args) => replies++;
            Common.dfuctlCharacteristic.ValueChanged += count;
            // The length goes in little-endian order: 137 gives 0x89 0x00 and 256 gives 0x00 0x01.
            Write(Common.dfuctlCharacteristic, 0x01, 0x01, (byte)initLength, (byte)(initLength >> 8), 0, 0);
            Write(Common.dfupktCharacteristic, initPacket);
            Write(Common.dfuctlCharacteristic, 0x04);
            // 0x00 0x10 is 4096 in little-endian order, which is one whole chunk.
            Write(Common.dfuctlCharacteristic, 0x01, 0x02, 0x00, 0x10, 0, 0);
            Write(Common.dfupktCharacteristic, image.Take(4096).ToArray());
            Write(Common.dfuctlCharacteristic, 0x04);
            Write(Common.dfuctlCharacteristic, 0x01, 0x02, 0x00, 0x10, 0, 0);
            // The second chunk is created but never executed, and only its first second bytes are
            // sent. When second is 4096 the chunk is complete but still unexecuted.
            Write(Common.dfupktCharacteristic, image.Skip(4096).Take(second).ToArray());
            WaitFor(() => replies == 5);
            Common.dfuctlCharacteristic.ValueChanged -= count;
            return StandInMouse.At(address);
        }

        [Fact]
        public void Update_SkipsAHeldInitPacket_AndResumesInTheHeldChunk_OfAnImageOfWholeChunks()
        {
            var mouse = Held(137, 1000);
            int before = mouse.ControlWrites.Length;

            RunUpdate();

            // Only writes made by the update page are kept. It must select the init object once
            // and create exactly one object, the 4096-byte second chunk, so the init packet is not
            // sent again.
            var writes = mouse.ControlWrites.Skip(before).ToList();
            Assert.Single(writes, write => write.SequenceEqual(new byte[] { 0x06, 0x01 }));
            Assert.Equal(new byte[] { 0x01, 0x02, 0x00, 0x10, 0x00, 0x00 }, Assert.Single(writes, write => write[0] == 0x01));
            Assert.Equal(image, mouse.Image);
        }

        [Fact]
        public void Update_OnlyExecutesAHeldImage_AndChecksTheVersion()
        {
            // The earlier try stopped before executing the image's last chunk.
            var mouse = Held(256, 4096);
            int before = mouse.ControlWrites.Length;

            RunUpdate();

            // The update page creates no object at all, yet the image must end up complete and the
            // version must read back as 1.02.03.
            Assert.DoesNotContain(mouse.ControlWrites.Skip(before), write => write[0] == 0x01);
            Assert.Equal(image, mouse.Image);
            Assert.Equal("1.02.03", Common.updateInfo.GetCurMouseFWVer());
        }

        [Fact]
        public void Update_StartsAgain_WhenTheMouseComesBackAfterATimeout()
        {
            Connect();
            // The mouse stops answering and goes out of reach, so the first timeout cannot turn
            // its notifications on again.
            Common.dfuctlCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.None).Wait();
            // With the adapter off, the mouse stays out of reach for six seconds of message
            // pumping before it is switched on again.
            Settings("off", "5678");
            var mouse = StandInMouse.At(address);
            int before = mouse.ControlWrites.Length;
            var update = Shown(new MouseUpdate(device));
            Click(update, "buttonUpdate");
            var clock = Stopwatch.StartNew();
            WaitFor(() => clock.ElapsedMilliseconds > 6000);
            Settings("on", "5678");

            WaitFor(() => update.IsDisposed, 60);
            Assert.True(Common.MousePass);
            // Two writes of 0x06 0x01 show that the update started over from the beginning once
            // the mouse came back.
            Assert.Equal(2, mouse.ControlWrites.Skip(before).Count(write => write.SequenceEqual(new byte[] { 0x06, 0x01 })));
            Assert.Equal(image, mouse.Image);
        }

        [Fact]
        public void VersionCheck_ShowsTheFailure_WhenTheMouseIsStillOlder_OrOutOfReach()
        {
            Connect();
            foreach (string adapter in new[] { "on", "off" })
            {
                // The mouse, not updated, reports 1.01.00; with the adapter off no request goes out.
                Settings(adapter, "5678");
                var update = Shown(new MouseUpdate(device));
                var cancel = Field<Button>(update, "buttonCancel");
                // Disabled here so that its being enabled again marks the end of the version-check
                // worker.
                cancel.Enabled = false;
                // Runs only the check worker, with no transfer before it.
                Field<BackgroundWorker>(update, "backgroundWorkerCheckVer").RunWorkerAsync();
                WaitFor(() => cancel.Enabled);
                Assert.Equal(ResourceStr.updatefail, Field<Label>(update, "labelUpdateSucess").Text);
                Assert.False(Common.MousePass);
                // Disposed before the next pass, so the next page starts with its own label and
                // button.
                update.Dispose();
            }
        }

        [Fact]
        public void Update_StartsAgainFromTheInitPacketSelect_WhenTheCrcDoesNotMatch()
        {
            Connect();
            // A stray packet reaches the mouse right after the first image object is created.
            int creates = 0;
            Common.dfuctlCharacteristic.ValueChanged += (sender, args) =>
            {
                byte[] reply;
                CryptographicBuffer.CopyToByteArray(args.CharacteristicValue, out reply);
                // Counts replies that carry 0x01 in their second byte and fires on the second one.
                // The stray write runs through Task.Run, so the handler returns without waiting on
                // a write with response.
                if (reply[1] == 0x01 && ++creates == 2)
                    System.Threading.Tasks.Task.Run(() => Write(Common.dfupktCharacteristic, 0xEE));
            };

            RunUpdate();

            var writes = StandInMouse.At(address).ControlWrites.ToList();
            int imageSelect = writes.FindIndex(write => write.SequenceEqual(new byte[] { 0x06, 0x02 }));
            // Searches from the 0x06 0x02 write for the first write starting with 0x03. The
            // control write right after it must be 0x06 0x01, and the image must still arrive
            // intact.
            int crc = writes.FindIndex(imageSelect, write => write[0] == 0x03);
            Assert.Equal(new byte[] { 0x06, 0x01 }, writes[crc + 1]);
            Assert.Equal(image, StandInMouse.At(address).Image);
        }
    }
}
