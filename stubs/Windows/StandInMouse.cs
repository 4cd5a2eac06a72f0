// Stand-in for the mouse itself, behind the Bluetooth stand-in. In normal mode it answers the
// version request; in update (DFU) mode it takes an init packet and a firmware image in objects:
// select, create, data, CRC and execute. What it was sent lasts for the run, per address, so a
// retried update can resume.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth.GenericAttributeProfile;

namespace Windows.Devices.Bluetooth
{
    public sealed class StandInMouse
    {
        private const int InitPacketMax = 256, ImageMax = 4096;
        private static readonly Dictionary<ulong, StandInMouse> mice = new Dictionary<ulong, StandInMouse>();

        private readonly List<byte> initPacket = new List<byte>(), image = new List<byte>();
        private readonly List<byte[]> controlWrites = new List<byte[]>();
        private int executed;   // image bytes executed (committed); a new image object starts there
        private byte objectType;  // 1: init packet, 2: image, as the last create named it
        private bool updated;
        private int replies;    // replies not yet delivered
        [ThreadStatic] private static bool delivering;

        /// <summary>The mouse whose normal-mode address is this; update mode is at address + 1.</summary>
        public static StandInMouse At(ulong address)
        {
            lock (mice)
            {
                StandInMouse mouse;
                if (!mice.TryGetValue(address, out mouse))
                    mice[address] = mouse = new StandInMouse();
                return mouse;
            }
        }

        public byte[] InitPacket { get { lock (this) return initPacket.ToArray(); } }

        /// <summary>The executed part of the image: what the mouse will run.</summary>
        public byte[] Image { get { lock (this) return image.Take(executed).ToArray(); } }

        /// <summary>Every write on the DFU control characteristic, in order.</summary>
        public byte[][] ControlWrites { get { lock (this) return controlWrites.ToArray(); } }

        /// <summary>
        /// Takes a write and returns the reply and the characteristic it goes out on, or null.
        /// A link keeps its packets in order, so a write waits until the replies before it have
        /// been delivered.
        /// </summary>
        internal byte[] Receive(Guid characteristic, byte[] data, out Guid replyOn)
        {
            lock (this)
            {
                while (replies > 0 && !delivering)
                    Monitor.Wait(this);
                replyOn = characteristic == GattDeviceService.MouseWrite ? GattDeviceService.MouseRead : characteristic;
                if (characteristic == GattDeviceService.MouseWrite)
                    return data.Length == 8 && data[5] == 0x81 ? VersionReply() : null;
                if (characteristic == GattDeviceService.DfuPacket)
                {
                    (objectType == 2 ? image : initPacket).AddRange(data);
                    return null;
                }
                controlWrites.Add(data);
                return Command(data);
            }
        }

        private byte[] Command(byte[] data)
        {
            var current = objectType == 2 ? image : initPacket;
            switch (data[0])
            {
                case 0x06: // select: max object size, offset and CRC of all that is held
                    if (data[1] == 1)
                        return Reply(0x06, InitPacketMax, (uint)initPacket.Count, Crc(initPacket, initPacket.Count));
                    return Reply(0x06, ImageMax, (uint)image.Count, Crc(image, image.Count));
                case 0x01: // create: the init packet starts again, an image object follows the executed ones
                    objectType = data[1];
                    if (objectType == 1)
                        initPacket.Clear();
                    else
                        image.RemoveRange(executed, image.Count - executed);
                    return Reply(0x01);
                case 0x03: // CRC of what the current object type holds
                    return Reply(0x03, (uint)current.Count, Crc(current, current.Count));
                case 0x04: // execute
                    if (objectType == 2)
                    {
                        executed = image.Count;
                        updated = true;
                    }
                    return Reply(0x04);
                default:
                    return new byte[] { 0x60, data[0], 0x02 }; // op code not supported
            }
        }

        private byte[] VersionReply()
        {
            var settings = StandInSettings.Read();
            var version = (updated ? settings["update"] : settings["version"]).Split('.').Select(byte.Parse).ToArray();
            return new byte[] { version[0], version[1], version[2], 0, 0, 0, 0, 0x02 };
        }

        private static byte[] Reply(byte command, params uint[] values)
        {
            var reply = new List<byte> { 0x60, command, 0x01 };
            foreach (uint value in values)
                reply.AddRange(BitConverter.GetBytes(value));
            return reply.ToArray();
        }

        private static uint Crc(List<byte> data, int count)
        {
            uint crc = 0xFFFFFFFF;
            for (int i = 0; i < count; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }

        /// <summary>Raises the reply a moment later on another thread, as over a radio.</summary>
        internal void Send(GattCharacteristic characteristic, byte[] reply)
        {
            lock (this)
                replies++;
            Task.Delay(20).ContinueWith(_ =>
            {
                delivering = true;
                try
                {
                    characteristic.Notify(reply);
                }
                finally
                {
                    delivering = false;
                    lock (this)
                    {
                        replies--;
                        Monitor.PulseAll(this);
                    }
                }
            }, TaskScheduler.Default);
        }
    }
}
