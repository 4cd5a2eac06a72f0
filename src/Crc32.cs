namespace AtherisCustomerFWU
{
    /// <summary>
    /// Standard CRC-32 (the one of zip and of the DFU protocol), kept as a running value: AddData
    /// extends it, so after SetCRC with the CRC of earlier data it goes on from there.
    /// </summary>
    public class Crc32
    {
        private static readonly uint[] table = MakeTable();
        private uint crc = 0;

        private static uint[] MakeTable()
        {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int bit = 0; bit < 8; bit++)
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                table[n] = c;
            }
            return table;
        }

        public uint Crc32Value
        {
            get { return crc; }
        }

        public void ResetCRC()
        {
            crc = 0;
        }

        public void SetCRC(uint value)
        {
            crc = value;
        }

        public void AddData(byte[] data)
        {
            uint c = ~crc;
            foreach (byte b in data)
                c = table[(c ^ b) & 0xFF] ^ (c >> 8);
            crc = ~c;
        }
    }
}
