/*
 * Builds the 256-entry lookup table on first use. It then folds each input byte through the table
 * from an all-ones start and returns the inverted result reinterpreted as a signed int.
 */
namespace com.norriria.gameworks
{
    /// <summary>
    /// CRC-32 (IEEE 802.3, reflected polynomial 0xEDB88320), as the save file's checksum.
    /// </summary>
    public static class CRC32
    {
        private static uint[] table;

        public static int GetCrc32(byte[] bytes)
        {
            if (table == null)
            {
                table = new uint[256];
                for (uint i = 0; i < 256; i++)
                {
                    uint c = i;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                    }
                    table[i] = c;
                }
            }

            uint crc = 0xFFFFFFFF;
            foreach (byte b in bytes)
            {
                // An empty array skips the loop, so ~0xFFFFFFFF gives 0.
                crc = table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return (int)~crc;
        }
    }
}
