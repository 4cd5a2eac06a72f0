// Stand-in for the plumbing of the Windows Runtime that the updater uses: event handlers,
// buffers and byte copies. Only the members the updater calls are here.
using System;
using System.Collections.Generic;

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}

namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
        uint Length { get; }
    }

    internal sealed class Buffer : IBuffer
    {
        internal readonly byte[] Bytes;
        internal Buffer(byte[] bytes) { Bytes = bytes; }
        public uint Length => (uint)Bytes.Length;
    }

    public sealed class DataWriter
    {
        private readonly List<byte> bytes = new List<byte>();

        public void WriteByte(byte value) => bytes.Add(value);

        public void WriteBytes(byte[] value) => bytes.AddRange(value);

        /// <summary>Hands over what was written and leaves the writer empty.</summary>
        public IBuffer DetachBuffer()
        {
            var buffer = new Buffer(bytes.ToArray());
            bytes.Clear();
            return buffer;
        }
    }
}

namespace Windows.Security.Cryptography
{
    public static class CryptographicBuffer
    {
        public static void CopyToByteArray(Windows.Storage.Streams.IBuffer buffer, out byte[] value)
        {
            value = (byte[])((Windows.Storage.Streams.Buffer)buffer).Bytes.Clone();
        }
    }
}
