namespace AesGcm
{
    /// <summary>
    /// The expanded AES key of one context.
    /// </summary>
    public class aes_context
    {
        public byte[] exp_key = new byte[16];
    }

    /// <summary>
    /// The state of one GCM call sequence: the cipher key, the table of nibble multiples of H,
    /// the counter block, the GHASH accumulator, the encrypted first counter and the lengths.
    /// </summary>
    public class gcm128_context
    {
        public aes_context aes_ctx = new aes_context();
        public uint[,] h = new uint[16, 4];
        public byte[] y = new byte[16];
        public byte[] buf = new byte[16];
        public byte[] base_ectr = new byte[16];
        public uint len;
        public uint add_len;
        public int mode;
    }
}
