/*
 * Generates random strings of printable ASCII, codes 32 to 126, from a cryptographic random number
 * generator; the length defaults to 14.
 */
namespace PelvaVio.Core.Utils {
  public class RandomPassword {
    const int DefaultLength = 14;
    const int DefaultMinimumCharacter = 32;
    const int DefaultMaximumCharacter = 126;
    System.Security.Cryptography.RandomNumberGenerator _random = System.Security.Cryptography.RandomNumberGenerator.Create();
    int _length = DefaultLength;
    public RandomPassword()
    {
    }
    public RandomPassword(int length)
    {
      _length = length;
    }
    public string Generate()
    {
      string pw;
      int limitMin = DefaultMinimumCharacter;
      int limitMax = DefaultMaximumCharacter;
      int range = (limitMax - limitMin) + 1;
      // Rejection sampling keeps characters uniform: with a range of 95, limit is 95 * 2 = 190, so
      // bytes 190 to 255 are redrawn and the rest map through c % 95 + 32.
      int limit = range * (256 / range);
      byte[] buffer = new byte[1];
      System.Text.StringBuilder builder = new System.Text.StringBuilder(_length);
      for (int i = 0; i < _length; i++) {
        int c;
        do {
          _random.GetBytes(buffer);
          c = buffer[0];
        } while (c >= limit);
        c = c % range;
        c += limitMin;
        builder.Append((char)c);
      }
      pw = builder.ToString();
      return pw;
    }
  }
}
