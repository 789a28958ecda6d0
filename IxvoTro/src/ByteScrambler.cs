/// <summary>
/// XORs each byte of data in place with key[1], the previous input byte plus 3, and a byte from a
/// linear congruential generator seeded from key[0], key[2] and the length, then returns that same
/// array.
/// </summary>
internal static class ByteScrambler
{
  public static byte[] ApplyKeystream(byte[] key, byte[] data)
  {
    byte seed = key[1];
    int length = data.Length;
    byte previous = (byte) ((uint) length + 11U ^ (uint) seed + 7U);
    uint state = (uint) ((int) key[0] | (int) key[2] << 8) + ((uint) previous << 3);
    ushort keyBits = 0;
    for (int index = 0; index < length; ++index)
    {
      if ((index & 1) == 0)
      {
        state = state * 214013U + 2531011U;
        keyBits = (ushort) (state >> 16);
      }
      byte keyByte = (byte) keyBits;
      keyBits >>= 8;
      byte original = data[index];
      data[index] = (byte) ((int) original ^ (int) seed ^ (int) previous + 3 ^ (int) keyByte);
      previous = original;
    }
    return data;
  }
}
