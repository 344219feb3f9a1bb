/*
 * Produces random identifiers by drawing cryptographic random bytes and writing each byte as two
 * lowercase hex digits, so the string is twice as long as the byte count.
 */
using PCLCrypto;
using System.Text;

namespace GalmeDor.Helper
{
	static class RandomNumberGenerator
	{
		/// <summary>
		/// The default of 64 bytes gives a 128-character id.
		/// </summary>
		public static string CreateUniqueId(int length = 64)
		{
		    return ByteArrayToString(WinRTCrypto.CryptographicBuffer.GenerateRandom(length));
		}

	    static string ByteArrayToString(byte[] array)
	    {
	        var hex = new StringBuilder(array.Length * 2);
	        foreach (var b in array)
	            hex.AppendFormat("{0:x2}", b);
	        return hex.ToString();
	    }
	}
}
