// Stand-in for PCLCrypto, which NuGet does not serve here: random bytes from System.Security.Cryptography.
namespace PCLCrypto
{
    public interface ICryptographicBuffer
    {
        byte[] GenerateRandom(int length);
    }

    public static class WinRTCrypto
    {
        public static ICryptographicBuffer CryptographicBuffer { get; } = new Buffer();

        private class Buffer : ICryptographicBuffer
        {
            public byte[] GenerateRandom(int length) => System.Security.Cryptography.RandomNumberGenerator.GetBytes(length);
        }
    }
}
