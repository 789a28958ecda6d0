/// <summary>
/// XORs data in place with a keystream built from key bytes 0 to 2, the length and each previous
/// plaintext byte. The key needs at least 3 bytes.
/// </summary>
internal static class ByteScrambler
{
  public static byte[] ApplyKeystream(byte[] key, byte[] data)
  {
    byte seed = key[1];
    int length = data.Length;
    byte num1 = (byte) ((uint) length + 11U ^ (uint) seed + 7U);
    uint num2 = (uint) ((int) key[0] | (int) key[2] << 8) + ((uint) num1 << 3);
    ushort num3 = 0;
    for (int index = 0; index < length; ++index)
    {
      if ((index & 1) == 0)
      {
        num2 = num2 * 214013U + 2531011U;
        num3 = (ushort) (num2 >> 16);
      }
      byte num4 = (byte) num3;
      num3 >>= 8;
      byte original = data[index];
      data[index] = (byte) ((int) original ^ (int) seed ^ (int) num1 + 3 ^ (int) num4);
      // Chains on the input byte, so each output byte depends on the one before it.
      num1 = original;
    }
    return data;
  }
}
