/*
 * Masks data in place by XORing each byte with key[1], the previous unmasked byte plus 3 (seeded
 * from the length for the first byte) and a keystream byte, then returns the same array; key needs
 * at least three bytes.
 */
namespace TorvoTor.PerfectIt.Tests
{
    static class ByteMasker
    {
        public static byte[] Mask(byte[] key, byte[] data)
        {
            byte keyByte = key[1];
            int length = data.Length;
            byte previous = (byte)(length + 11 ^ keyByte + 7);
            uint random = ((uint)key[0] | (uint)key[2] << 8) + ((uint)previous << 3);
            ushort bits = 0;
            for (int i = 0; i < length; i++)
            {
                if ((i & 1) == 0)
                {
                    // Each generator step yields 16 bits, used low byte first at an even i and
                    // high byte at the following odd i.
                    random = random * 214013 + 2531011;
                    bits = (ushort)(random >> 16);
                }
                byte low = (byte)bits;
                bits = (ushort)(bits >> 8);
                byte current = data[i];
                data[i] = (byte)(current ^ keyByte ^ previous + 3 ^ low);
                previous = current;
            }
            return data;
        }
    }
}
