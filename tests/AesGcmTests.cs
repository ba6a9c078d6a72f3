/*
 * Checks the AES-GCM routines against one fixed vector. Encryption must give the expected
 * ciphertext and the first 12 tag bytes, and decryption must give back the plaintext. A tag with
 * one changed bit must be refused with the output left all zero. Each test builds its own context
 * and sets the key on it before any crypt or decrypt call.
 */
using System.Linq;
using AesGcm;
using Xunit;

namespace Tests
{
    public class AesGcmTests
    {
        // The program's first vector: key, IV, 17 bytes of header data, a 13-byte DLMS APDU.
        static readonly byte[] Key = Enumerable.Repeat((byte)0x33, 16).ToArray();
        static readonly byte[] Iv = { 0x49, 0x4e, 0x43, 0x30, 0x30, 0x30, 0x30, 0x31, 0x00, 0x00, 0x00, 0x03 };
        static readonly byte[] Aad = new byte[] { 0x30 }.Concat(Enumerable.Repeat((byte)0x35, 16)).ToArray();
        static readonly byte[] Plain = { 0xc0, 0x01, 0xc1, 0x00, 0x01, 0x00, 0x00, 0x60, 0x01, 0x00, 0xff, 0x02, 0x00 };
        static readonly byte[] Cipher = { 0x06, 0xb7, 0x18, 0xa7, 0x43, 0x97, 0xd7, 0x98, 0x4b, 0xf5, 0x61, 0x17, 0x02 };
        static readonly byte[] Tag = { 0x4a, 0xe8, 0xbc, 0x15, 0xbd, 0x6e, 0x9b, 0x7d, 0x93, 0xf9, 0xba, 0x15 };

        [Fact]
        public void EncryptsAndDecryptsTheProgramsVector()
        {
            var ctx = new gcm128_context();
            GcmCipher.gcm128_setkey(ctx, Key);
            // The tag buffer has room for 16 bytes, but only 12 are asked for, so only the first
            // 12 are compared.
            byte[] ct = new byte[13], tag = new byte[16];
            // The arguments are the direction, the IV, the additional data and its length (17),
            // the input, the output and its length (13), and the tag buffer and tag length (12).
            GcmCipher.gcm128_crypt_and_tag(ctx, AesBlockCipher.ENCRYPT, Iv, Aad, 17, Plain, ct, 13, tag, 12);
            Assert.Equal(Cipher, ct);
            Assert.Equal(Tag, tag.Take(12));

            byte[] pt = new byte[13];
            // A return of 0 means the tag matched.
            Assert.Equal(0, GcmCipher.gcm128_auth_decrypt(ctx, Iv, Aad, 17, Cipher, pt, 13, Tag, 12));
            Assert.Equal(Plain, pt);
        }

        [Fact]
        public void ChangedTagByteFailsAndClearsTheOutput()
        {
            var ctx = new gcm128_context();
            GcmCipher.gcm128_setkey(ctx, Key);
            byte[] badTag = (byte[])Tag.Clone();
            // Flipping the lowest bit of the last checked tag byte must be enough to fail
            // authentication.
            badTag[11] ^= 0x01;
            byte[] pt = new byte[13];
            Assert.Equal(GcmCipher.GCM_AUTH_FAILURE, GcmCipher.gcm128_auth_decrypt(ctx, Iv, Aad, 17, Cipher, pt, 13, badTag, 12));
            // On failure the output must hold no decrypted bytes, only zeros.
            Assert.All(pt, b => Assert.Equal(0, b));
        }
    }
}
