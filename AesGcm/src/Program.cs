/*
 * Console check of GcmCipher against fixed vectors, where each vector group gives a key, a 12-byte
 * IV, associated data, plaintext, ciphertext and a 12-byte tag. verify_gcm_encryption and
 * verify_gcm_decryption each build a fresh gcm128_context, call gcm128_setkey, run one message and
 * compare the results with Enumerable.SequenceEqual, returning 0 on a match. Main runs the tests
 * in sequence, writing a label and then either a tab and done or the nonzero result. Most vectors
 * are checked in both directions, and groups without their own key or associated data borrow them
 * from another group.
 */
using System;
using System.Linq;

namespace AesGcm
{
    class Program
    {
        /// <summary>
        /// Sixteen bytes for gcm128_setkey, which expands an AES-128 key. Every key array in this
        /// class holds the same sixteen 0x33 bytes.
        /// </summary>
        static byte[] test1_key =
              {0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33
             , 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33};

        static uint test1_key_len = 16;
        /// <summary>
        /// Each IV is 12 bytes, the exact amount gcm_start copies into the counter block before
        /// appending the 32-bit counter.
        /// </summary>
        static byte[] test1_iv =
               {0x49, 0x4e, 0x43, 0x30, 0x30, 0x30, 0x30, 0x31
              , 0x00, 0x00, 0x00, 0x03};

        static uint test1_iv_len = 12;
        /// <summary>
        /// 17 bytes, so gcm_start hashes one full block and then a single byte. Every aad array
        /// here holds these same 17 bytes, so tests that borrow another group's aad hash identical
        /// data.
        /// </summary>
        static byte[] test1_aad =
        {
              0x30, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35
            , 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35
        };

        static uint test1_aad_len = 17;
        /// <summary>
        /// 13 bytes of plaintext form one partial block, so gcm_update runs once under counter 2
        /// and uses 13 bytes of its keystream.
        /// </summary>
        static byte[] test1_pt = { 0xc0, 0x01, 0xc1, 0x00, 0x01, 0x00, 0x00, 0x60, 0x01
                                  , 0x00, 0xff, 0x02, 0x00
                                 };
        static uint test1_pt_len = 13;

        /// <summary>
        /// The expected ciphertext has the plaintext's length, as counter mode adds no padding.
        /// </summary>
        static byte[] test1_ct = { 0x06, 0xb7, 0x18, 0xa7, 0x43, 0x97, 0xd7, 0x98, 0x4b
                                  , 0xf5, 0x61, 0x17, 0x02
                                 };

        static uint test1_ct_len = 13;

        /// <summary>
        /// The expected tag is 12 bytes; the checks compare only the first tag_len bytes of the 16
        /// the cipher can produce.
        /// </summary>
        static byte[] test1_tag = { 0x4a, 0xe8, 0xbc, 0x15, 0xbd, 0x6e, 0x9b, 0x7d, 0x93
                                  , 0xf9, 0xba, 0x15
                                 };
        static uint test1_tag_len = 12;

        /// <summary>
        /// Group 2 is used only by the decryption check in test 2, while group 1 is used only by
        /// the encryption check in test 1.
        /// </summary>
        static byte[] test2_key =
            { 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33
            , 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33};
        static int test2_key_len = 16;
        static byte[] test2_iv =
            { 0x49, 0x4e, 0x43, 0x30, 0x30, 0x30, 0x30, 0x31, 0x00, 0x00, 0x00, 0x01 };
        static uint test2_iv_len = 12;

        static byte[] test2_aad =
        {
              0x30, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35
            , 0x35, 0x35, 0x35, 0x35
        };

        static uint test2_aad_len = 17;
        /// <summary>
        /// 14 bytes in one partial block, so the length block in gcm_finish encodes 112 bits.
        /// </summary>
        static byte[] test2_pt = { 0x01, 0x00, 0x00, 0x00, 0x06, 0x5f, 0x1f, 0x04, 0x00
                                 , 0x00, 0x18, 0x5d, 0xff, 0xff
                                 };
        static uint test2_pt_len = 14;

        static byte[] test2_ct = { 0xc6, 0xea, 0x2b, 0x5a, 0x66, 0x79, 0x49, 0x0a, 0x17
                                 , 0xd2, 0x7f, 0x9c, 0x0e, 0xd7
                                 };
        static uint test2_ct_len = 14;
        static byte[] test2_tag = { 0xbc, 0xfe, 0x2b, 0x59, 0x9a, 0x08, 0xaa, 0xbf
                                  , 0xbf, 0x86, 0xda, 0x33
                                 };
        static uint test2_tag_len = 12;
        /// <summary>
        /// Group 3 feeds tests 3.4 and 3.5, one encryption and one decryption of the same vector.
        /// </summary>
        static byte[] test3_key =
            { 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33
            , 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33
            };
        static uint test3_key_len = 16;
        static byte[] test3_iv =
            { 0x49, 0x4e, 0x43, 0x30, 0x30, 0x30, 0x30, 0x31, 0x00, 0x00, 0x00, 0x17 };
        static uint test3_iv_len = 12;

        static byte[] test3_aad =
        {
              0x30, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35
            , 0x35, 0x35, 0x35, 0x35
        };

        static uint test3_aad_len = 17;
        static byte[] test3_pt = { 0xc0, 0x01, 0xc1, 0x00, 0x03, 0x00, 0x00, 0x60, 0x09
                                  , 0x00, 0xff, 0x02, 0x00
                                 };
        static uint test3_pt_len = 13;

        static byte[] test3_ct = { 0xc0, 0xdf, 0x2a, 0x2e, 0xe9, 0x86, 0xa5, 0x52, 0x51
                                  , 0x37, 0x60, 0xd9, 0x90
                                 };

        static uint test3_ct_len = 13;

        static byte[] test3_tag = { 0x9c, 0x1d, 0xdb, 0xb2, 0xfd, 0x70, 0x7c, 0xfb, 0xdb
                                  , 0xc2, 0xcd, 0xc8
                                 };
        static uint test3_tag_len = 12;
        /// <summary>
        /// Group 4 supplies tests 4.0 and 4.1, and its key and aad are reused with the test5 vector
        /// in tests 4.2 and 4.3.
        /// </summary>
        static byte[] test4_key =
            { 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33
            , 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33
            };
        static int test4_key_len = 16;
        static byte[] test4_iv =
            { 0x49, 0x4e, 0x43, 0x30, 0x30, 0x30, 0x30, 0x31, 0x00, 0x00, 0x00, 0x2a };
        static uint test4_iv_len = 12;

        static byte[] test4_aad =
        {
              0x30, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35
            , 0x35, 0x35, 0x35, 0x35
        };

        static uint test4_aad_len = 17;
        static byte[] test4_pt = { 0xc0, 0x01, 0xc1, 0x00, 0x09, 0x00, 0x00, 0x0a, 0x00
                                  , 0x01, 0xff, 0x02, 0x00
                                 };
        static uint test4_pt_len = 13;

        static byte[] test4_ct = { 0x5c, 0x3c, 0x56, 0xc4, 0xa8, 0x1f, 0x6a, 0x9b, 0x19
                                  , 0x96, 0xd6, 0x88, 0xb3
                                 };

        static uint test4_ct_len = 13;

        static byte[] test4_tag = { 0x83, 0x44, 0x3e, 0x7d, 0x3f, 0xbe, 0xe7, 0x04, 0x9d
                                  , 0xea, 0x33, 0xc4
                                 };
        static uint test4_tag_len = 12;
        /// <summary>
        /// Group 61 supplies tests 5.1 and 5.3, and its key and aad also serve the test60 vector in
        /// tests 5.0 and 5.2.
        /// </summary>
        static byte[] test61_key =
            { 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33
            , 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33
            };
        static uint test61_key_len = 16;
        static byte[] test61_iv =
            { 0x49, 0x4e, 0x43, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x05 };
        static uint test61_iv_len = 12;

        static byte[] test61_aad =
        {
              0x30, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35
            , 0x35, 0x35, 0x35, 0x35
        };

        static uint test61_aad_len = 17;
        /// <summary>
        /// 22 bytes: one full block under counter 2 and a 6-byte partial block under counter 3.
        /// </summary>
        static byte[] test61_pt = { 0xc4, 0x01, 0xc1, 0x00, 0x0a, 0x10, 0x49, 0x4e, 0x43
                                  , 0x32, 0x30, 0x34, 0x32, 0x30, 0x30, 0x30, 0x30, 0x30
                                  , 0x30, 0x30, 0x30, 0x30
                                 };
        static uint test61_pt_len = 22;

        static byte[] test61_ct = { 0xe7, 0xf7, 0x2f, 0x29, 0xdc, 0xf3, 0xcc, 0xf8, 0x74
                                  , 0x88, 0xf2, 0x37, 0xc0, 0x81, 0x39, 0xf1, 0x60, 0x04
                                  , 0xe5, 0x95, 0x36, 0x01
                                 };

        static uint test61_ct_len = 22;

        static byte[] test61_tag = { 0x70, 0xa8, 0x97, 0x11, 0x8d, 0xc8, 0x00, 0x9d, 0xb6
                                  , 0x48, 0xd7, 0x32
                                 };
        static uint test61_tag_len = 12;
        /// <summary>
        /// Has no key or aad of its own; Main pairs it with test61_key and test61_aad.
        /// </summary>
        static byte[] test60_iv =
        { 0x49, 0x4e, 0x43, 0x30, 0x30, 0x30, 0x30, 0x31, 0x00, 0x00, 0x00, 0x05 };
        static uint test60_iv_len = 12;
        static byte[] test60_pt = { 0xc0, 0x01, 0xc1, 0x00, 0x01, 0x00, 0x00, 0x2a, 0x00
                                  , 0x00, 0xff, 0x02, 0x00
                                 };
        static uint test60_pt_len = 13;

        static byte[] test60_ct = { 0x76, 0x1d, 0x6c, 0x46, 0xab, 0x7f, 0xde, 0x1f, 0x6c
                                  , 0x33, 0x37, 0x8f, 0x47
                                 };

        static uint test60_ct_len = 13;

        static byte[] test60_tag = { 0x78, 0x47, 0x5c, 0xe2, 0xef, 0x94, 0xa9, 0x75, 0xda
                                  , 0x89, 0x24, 0x33
                                 };
        static uint test60_tag_len = 12;

        /// <summary>
        /// Group 31 drives tests 3.1 and 3.3 and lends its key and aad to the test30 vector in
        /// tests 3.0 and 3.2.
        /// </summary>
        static byte[] test31_key =
        {
              0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33, 0x33
            , 0x33, 0x33, 0x33, 0x33
        };

        static uint test31_key_len = 16;
        static byte[] test31_iv = { 0x49, 0x4e, 0x43, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x48 };
        static uint test31_iv_len = 12;

        static byte[] test31_aad =
		{
			0x30, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35, 0x35
			, 0x35, 0x35, 0x35, 0x35 };

        static uint test31_aad_len = 17;
        /// <summary>
        /// Only 6 bytes, so most of the single keystream block goes unused.
        /// </summary>
        static byte[] test31_pt = { 0xc4, 0x01, 0xc1, 0x00, 0x0f, 0x0d };
        static uint test31_pt_len = 6;
        static byte[] test31_ct = { 0x36, 0xae, 0xe5, 0x26, 0x1e, 0x58 };
        static uint test31_ct_len = 6;

        static byte[] test31_tag = { 0x29, 0x3B, 0x70, 0xF4, 0x54, 0x73, 0x06, 0xA9, 0x5A, 0x14, 0xAB, 0xEF };
        static uint test31_tag_len = 12;

        /// <summary>
        /// Paired in Main with test31_key and test31_aad.
        /// </summary>
        static byte[] test30_iv = { 0x49, 0x4E, 0x43, 0x30, 0x30, 0x30, 0x30, 0x31, 0x00, 0x00, 0x00, 0x48 };
        static uint test30_iv_len = 12;
        static byte[] test30_pt = { 0xc0, 0x01, 0xc1, 0x00, 0x03, 0x00, 0x00, 0x60, 0x09, 0x00, 0xff, 0x02, 0x00 };
        static uint test30_pt_len = 13;

        static byte[] test30_ct = { 0x33, 0xA9, 0x5A, 0x04, 0x1D, 0x33, 0x38, 0xB0, 0x66, 0x8C, 0x21, 0xDC, 0xA5 };
        static uint test30_ct_len = 13;

        static byte[] test30_tag = { 0x72, 0xE1, 0x51, 0x1B, 0x49, 0xE7, 0x13, 0x5A, 0x0C, 0x5D, 0xE3, 0xA2 };
        static uint test30_tag_len = 12;

        /// <summary>
        /// Paired with test4_key and test4_aad in tests 4.2 and 4.3.
        /// </summary>
        static byte[] test5_iv = { 0x49, 0x4e, 0x43, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x13 };
        static uint test5_iv_len = 12;
        /// <summary>
        /// 32 bytes: exactly two full blocks under counters 2 and 3, the only vector here with no
        /// partial final block.
        /// </summary>
        static byte[] test5_pt =
        {
            0xc4,0x01,0xc1,0x00,0x01,0x01,0x02,0x02,0x12,0x00,0x01,0x01,0x01,0x02,0x05,0x16,
            0x02,0x12,0x00,0x07,0x09,0x06,0x01,0x00,0x62,0x01,0x00,0xff,0x0f,0x02,0x0f,0x00
        };
        static uint test5_pt_len = 32;

        static byte[] test5_ct =
        {
        0x67,0xa6,0x5f,0x61,0x79,0x99,0xcf,0xc8,0x5f,0xf8,0xb1,0xd2,0x76,0x40,0x94,0xa0
        , 0xe4,0x4d,0x55,0xd3,0xc8,0xf3,0x5f,0xad,0xb0,0x6f,0x3b,0xcc,0x13,0xc8,0x81,0x82
        };
        static uint test5_ct_len = 32;
        static byte[] test5_tag =
        {
            0xE5, 0x87, 0xA0, 0x1C, 0x7B, 0x3F, 0x61, 0x2E, 0xDC, 0xD7, 0xE7, 0x6E
        };
        static uint test5_tag_len = 12;

        /// <summary>
        /// Encrypts pt and checks both outputs: returns 1 as soon as the first ct_len ciphertext
        /// bytes differ from ct, otherwise 1 if the first tag_len tag bytes differ from tag,
        /// otherwise 0. The work buffers hold 256 and 16 bytes, so ct_len must be at most 256 and
        /// tag_len at most 16; ct_len is also the length handed to the cipher, so it must equal the
        /// plaintext length.
        /// </summary>
        private static int verify_gcm_encryption(byte[] key, byte[] iv, byte[] aad, uint aad_len,
                           byte[] pt, byte[] ct, uint ct_len, byte[] tag, uint tag_len)
        {
            int ret = 0;
            gcm128_context gcmctx = new gcm128_context();
            byte[] test_ct = new byte[256], test_tag = new byte[16];
            GcmCipher.gcm128_setkey(gcmctx, key);
            GcmCipher.gcm128_crypt_and_tag(gcmctx, AesBlockCipher.ENCRYPT, iv, aad, aad_len, pt, test_ct, ct_len, test_tag, tag_len);
            // Take trims the zero-filled tail of the 256-byte buffer, and SequenceEqual also fails
            // if ct holds a different number of bytes than ct_len.
            if (!Enumerable.SequenceEqual(test_ct.Take((int)ct_len), ct))
            {
                return ret = 1;
            }

            if (!Enumerable.SequenceEqual(test_tag.Take((int)tag_len), tag))
            {
                ret = 1;
            }

            return ret;
        }

        /// <summary>
        /// Decrypts ct through gcm128_auth_decrypt with the expected tag. A tag mismatch passes
        /// GCM_AUTH_FAILURE straight back; only when the tag matches are the first ct_len recovered
        /// bytes compared with pt, giving 0 or 1. pt itself is never handed to the cipher.
        /// </summary>
        private static int verify_gcm_decryption(byte[] key, byte[] iv, byte[] aad, uint aad_len,
                       byte[] pt, byte[] ct, uint ct_len, byte[] tag, uint tag_len)
        {
            int ret = 0;

            gcm128_context gcmctx = new gcm128_context();
            byte[] test_pt = new byte[256];

            GcmCipher.gcm128_setkey(gcmctx, key);
            ret = GcmCipher.gcm128_auth_decrypt(gcmctx, iv, aad, aad_len, ct,
                                    test_pt, ct_len, tag, tag_len);
            // On authentication failure test_pt has been zeroed, so the plaintext comparison is
            // skipped.
            if (ret == 0)
            {
                ret = Enumerable.SequenceEqual(test_pt.Take((int)ct_len), pt) ? 0 : 1;
            }

            return ret;
        }

        private int verify_aes128_cipher(int mode, byte[] key, byte[] input, byte[] output)
        {
            if (mode == AesBlockCipher.ENCRYPT)
            {
                AesBlockCipher.aes128_encrypt(output, key);
            }

            if (mode == AesBlockCipher.DECRYPT)
            {
                AesBlockCipher.aes128_decrypt(output, key);
            }

            return 0;
        }

        /// <summary>
        /// Runs sixteen fixed tests in order; each label is written without a newline so its result
        /// lands on the same line.
        /// </summary>
        static int Main(string[] args)
        {

            Console.Write("test 1:  gcm encryption(): ");
            // Test 1 passes test1_pt_len as ct_len; plaintext and ciphertext lengths are equal
            // here.
            int ret = verify_gcm_encryption
                      (test1_key, test1_iv, test1_aad, test1_aad_len, test1_pt, test1_ct,
                      test1_pt_len, test1_tag, test1_tag_len);
            if (ret != 0)
            {
                // A failure prints the numeric result followed by a blank line, from the embedded
                // newline plus WriteLine's own; GCM_AUTH_FAILURE shows in decimal.
                Console.WriteLine(string.Format("ret = {0}\n", ret));
            }
            else
            {
                Console.WriteLine("\tdone");
            }

            Console.Write("test 2:  gcm decription(): ");
            ret = verify_gcm_decryption
                      (test2_key, test2_iv, test2_aad, test2_aad_len, test2_pt, test2_ct,
                      test2_pt_len, test2_tag, test2_tag_len);
            if (ret != 0)
            {
                Console.WriteLine(string.Format("ret = {0}\n", ret));
            }
            else
            {
                Console.WriteLine("\tdone");
            }

            // Tests 3.0 to 3.3 check the test30 and test31 vectors in both directions, all under
            // test31_key and test31_aad.
            Console.Write("test 3.0: TX gcm decription(): ");
            ret = verify_gcm_decryption
                      (test31_key, test30_iv, test31_aad, test31_aad_len, test30_pt, test30_ct,
                      test30_pt_len, test30_tag, test30_tag_len);
            if (ret != 0)
            {
                Console.WriteLine(string.Format("ret = {0}\n", ret));
            }
            else
            {
                Console.WriteLine("\tdone");
            }

            Console.Write("test 3.1: RX gcm decription(): ");
            ret = verify_gcm_decryption
                      (test31_key, test31_iv, test31_aad, test31_aad_len, test31_pt, test31_ct,
                      test31_pt_len, test31_tag, test31_tag_len);
            if (ret != 0)
            {
                Console.WriteLine(string.Format("ret = {0}\n", ret));
            }
            else
            {
                Console.WriteLine("\tdone");
            }

            Console.Write("test 3.2: TX gcm encryption(): ");
            ret = verify_gcm_encryption
                      (test31_key, test30_iv, test31_aad, test31_aad_len, test30_pt, test30_ct,
                      test30_pt_len, test30_tag, test30_tag_len);
            if (ret != 0)
            {
                Console.WriteLine(string.Format("ret = {0}\n", ret));
            }
            else
            {
                Console.WriteLine("\tdone");
            }

            Console.Write("test 3.3: RX gcm encryption(): ");
            ret = verify_gcm_encryption
                      (test31_key, test31_iv, test31_aad, test31_aad_len, test31_pt, test31_ct,
                      test31_pt_len, test31_tag, test31_tag_len);
            if (ret != 0)
            {
                Console.WriteLine(string.Format("ret = {0}\n", ret));
            }
            else
            {
                Console.WriteLine("\tdone");
            }

            Console.Write("test 3.4: TX gcm encryption(): ");
            ret = verify_gcm_encryption
                      (test3_key, test3_iv, test3_aad, test3_aad_len, test3_pt, test3_ct,
                      test3_pt_len, test3_tag, test3_tag_len);
            if (ret != 0)
            {
                Console.WriteLine(string.Format("ret = {0}\n", ret));
            }
            else
            {
                Console.WriteLine("\tdone");
            }

            Console.Write("test 3.5: TX gcm decription(): ");
            ret = verify_gcm_decryption
                      (test3_key, test3_iv, test3_aad, test3_aad_len, test3_pt, test3_ct,
                      test3_pt_len, test3_tag, test3_tag_len);
            if (ret != 0)
            {
                Console.WriteLine(string.Format("ret = {0}\n", ret));
            }
            else
            {
                Console.WriteLine("\tdone");
            }

            Console.Write("test 4.0: TX gcm encryption(): ");
            ret = verify_gcm_encryption
                      (test4_key, test4_iv, test4_aad, test4_aad_len, test4_pt, test4_ct,
                      test4_pt_len, test4_tag, test4_tag_len);
            if (ret != 0)
            {
                Console.WriteLine(string.Format("ret = {0}\n", ret));
            }
            else
            {
                Console.WriteLine("\tdone");
            }

            Console.Write("test 4.1: TX gcm decription(): ");
            ret = verify_gcm_decryption
                      (test4_key, test4_iv, test4_aad, test4_aad_len, test4_pt, test4_ct,
                      test4_pt_len, test4_tag, test4_tag_len);
            if (ret != 0)
            {
                Console.WriteLine(string.Format("ret = {0}\n", ret));
            }
            else
            {
                Console.WriteLine("\tdone");
            }

            // Tests 4.2 and 4.3 use the 32-byte test5 vector, so the counter reaches 3 and both
            // hashed data blocks are full.
            Console.Write("test 4.2: RX gcm decription(): ");
            ret = verify_gcm_decryption
                      (test4_key, test5_iv, test4_aad, test4_aad_len, test5_pt, test5_ct,
                      test5_pt_len, test5_tag, test5_tag_len);
            if (ret != 0)
            {
                Console.WriteLine(string.Format("ret = {0}\n", ret));
            }
            else
            {
                Console.WriteLine("\tdone");
            }

            Console.Write("test 4.3: RX gcm encryption(): ");
            ret = verify_gcm_encryption
                      (test4_key, test5_iv, test4_aad, test4_aad_len, test5_pt, test5_ct,
                      test5_pt_len, test5_tag, test5_tag_len);
            if (ret != 0)
            {
                Console.WriteLine(string.Format("ret = {0}\n", ret));
            }
            else
            {
                Console.WriteLine("\tdone");
            }

            // Tests 5.0 to 5.3 check the test60 and test61 vectors both ways under test61_key and
            // test61_aad.
            Console.Write("test 5.0: TX gcm decription(): ");
            ret = verify_gcm_decryption
                      (test61_key, test60_iv, test61_aad, test61_aad_len, test60_pt, test60_ct,
                      test60_pt_len, test60_tag, test60_tag_len);
            if (ret != 0)
            {
                Console.WriteLine(string.Format("ret = {0}\n", ret));
            }
            else
            {
                Console.WriteLine("\tdone");
            }

            Console.Write("test 5.1: RX gcm decription(): ");
            ret = verify_gcm_decryption
                      (test61_key, test61_iv, test61_aad, test61_aad_len, test61_pt, test61_ct,
                      test61_pt_len, test61_tag, test61_tag_len);
            if (ret != 0)
            {
                Console.WriteLine(string.Format("ret = {0}\n", ret));
            }
            else
            {
                Console.WriteLine("\tdone");
            }

            Console.Write("test 5.2: TX gcm encryption(): ");
            ret = verify_gcm_encryption
                      (test61_key, test60_iv, test61_aad, test61_aad_len, test60_pt, test60_ct,
                      test60_pt_len, test60_tag, test60_tag_len);
            if (ret != 0)
            {
                Console.WriteLine(string.Format("ret = {0}\n", ret));
            }
            else
            {
                Console.WriteLine("\tdone");
            }

            Console.Write("test 5.3: RX gcm encryption(): ");
            ret = verify_gcm_encryption
                      (test61_key, test61_iv, test61_aad, test61_aad_len, test61_pt, test61_ct,
                      test61_pt_len, test61_tag, test61_tag_len);
            if (ret != 0)
            {
                Console.WriteLine(string.Format("ret = {0}\n", ret));
            }
            else
            {
                Console.WriteLine("\tdone");
            }

            // Console.Read blocks until input is available before Main goes on.
            Console.Read();

            // The exit code is 0 whatever the tests reported; failures show only in the printed
            // lines.
            return 0;
        }
    }
}
