using System;

namespace GalmeDor.Helper
{
	public static class Base64Url 
	{
		public static string Encode(byte[] arg) {
			// Padding is cut off here and Decode restores it from the length: 5 bytes give 8 chars
			// with one '=', so 7 are kept.
			string s = Convert.ToBase64String(arg).Split('=')[0]; // Regular base64 encoder
			s = s.Replace('+', '-'); // Replace characters
			s = s.Replace('/', '_');
			return s;
		}

		public static byte[] Decode(string arg) {
			string s = arg;
			s = s.Replace('-', '+'); // Replace characters
			s = s.Replace('_', '/');
			switch (s.Length % 4) { // Pad with trailing '='s
				case 0:
					break; // No pad chars in this case
				case 2:
					s += "==";
					break; // Two pad chars
				case 3:
					s += "=";
					break; // One pad char
				// A length remainder of 1 can never come from encoding, so it is rejected.
				default:
					throw new Exception("Illegal base64url string!");
			}
			return Convert.FromBase64String(s); // Standard base64 decoder
		}
	}
}
