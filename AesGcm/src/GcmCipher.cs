/*
 * Implements AES-128 in Galois/Counter Mode on top of AesBlockCipher, keeping all per-message
 * state in a gcm128_context. gcm128_setkey must run first: it encrypts a zero block to get the
 * hash key H and fills ctx.h with the products of H and each 4-bit value, which gcm_mult uses to
 * multiply the running hash in ctx.buf. gcm128_crypt_and_tag drives three steps over the shared
 * context in this order: gcm_start sets up the counter block and tag mask and hashes the
 * associated data, gcm_update applies the counter-mode keystream and hashes the ciphertext, and
 * gcm_finish hashes the length block and forms the tag. gcm128_auth_decrypt reuses that path in
 * decrypt mode and compares the recomputed tag.
 */
using System;

namespace AesGcm
{
    public class GcmCipher
    {
        /// <summary>
        /// Returned by gcm128_auth_decrypt when the recomputed tag differs from the supplied one;
        /// every other public method here returns 0.
        /// </summary>
        public static int GCM_AUTH_FAILURE { get; } = 0x55555555;
        /// <summary>
        /// Reduction values for gcm_mult: after the 128-bit accumulator is shifted right by four
        /// bits, the four bits that fell off the low end index this table, and the entry, shifted
        /// left 16, is XORed into the top word.
        /// </summary>
        private static UInt16[] last4 = new UInt16[16]
        {
            0x0000, 0x1c20, 0x3840, 0x2460,
            0x7080, 0x6ca0, 0x48c0, 0x54e0,
            0xe100, 0xfd20, 0xd940, 0xc560,
            0x9180, 0x8da0, 0xa9c0, 0xb5e0
        };

        /// <summary>
        /// Derives H by encrypting an all-zero block under the expanded key, then builds ctx.h so
        /// that entry i holds H multiplied by the 4-bit value i in the field's bit order; gcm_mult
        /// reads whole nibbles against this table. Always returns 0.
        /// </summary>
        public static int gcm128_setkey(gcm128_context ctx, byte[] key)
        {
            uint[] x = new uint[4];
            byte[] y = new byte[16];
            int h, n;

            AesBlockCipher.aes128_expand_key(ctx.aes_ctx.exp_key, key);
            AesBlockCipher.aes128_encrypt_block(ctx.aes_ctx.exp_key, y);

            // Load the 16 bytes big-endian into four words with x[3] most significant, the layout
            // every ctx.h entry and gcm_mult use.
            x[3] = (uint)((y[0] << 24) | (y[1] << 16) | (y[2] << 8) | (y[3]));
            x[2] = (uint)((y[4] << 24) | (y[5] << 16) | (y[6] << 8) | (y[7]));
            x[1] = (uint)((y[8] << 24) | (y[9] << 16) | (y[10] << 8) | (y[11]));
            x[0] = (uint)((y[12] << 24) | (y[13] << 16) | (y[14] << 8) | (y[15]));

            // Entry 8 (nibble 1000) is H itself and entry 0 is zero; the loop below derives
            // entries 4, 2 and 1 from it.
            ctx.h[8, 3] = x[3]; ctx.h[8, 2] = x[2]; ctx.h[8, 1] = x[1]; ctx.h[8, 0] = x[0];
            ctx.h[0, 3] = 0; ctx.h[0, 2] = 0; ctx.h[0, 1] = 0; ctx.h[0, 0] = 0;

            /* 2^3 = 8 */
            for (h = 8 >> 1; h > 0; h >>= 1)
            {
                // Each pass multiplies by the field element x: a one-bit right shift across all
                // four words, and if a 1 bit falls off the low end it is folded back by XORing
                // 0xe1000000 into the top word. Entry 4 gets H·x, entry 2 H·x², entry 1 H·x³.
                uint qq = 0;
                /* Mask for extracting LSB(Vi) */
                if ((x[0] & 0x1) == 0x1)
                {
                    qq = 0xe1000000U; /* Shifted reduction mask */
                }

                x[0] = x[1] << 31 | x[0] >> 1;
                x[1] = x[2] << 31 | x[1] >> 1;
                x[2] = x[3] << 31 | x[2] >> 1;
                x[3] = x[3] >> 1 ^ qq;

                ctx.h[h, 3] = x[3]; ctx.h[h, 2] = x[2]; ctx.h[h, 1] = x[1]; ctx.h[h, 0] = x[0];
            }

            // The remaining entries are XOR sums of the single-bit ones, because multiplication
            // distributes over XOR: h = 2 fills entry 3, h = 4 entries 5 to 7, h = 8 entries 9 to
            // 15, e.g. entry 13 = entry 8 ^ entry 5. Each pass reads only entries already filled.
            for (h = 2; h < 16; h <<= 1)
            {
                x[3] = ctx.h[h, 3]; x[2] = ctx.h[h, 2]; x[1] = ctx.h[h, 1]; x[0] = ctx.h[h, 0];

                for (n = 1; n < h; n++)
                {
                    ctx.h[h + n, 3] = x[3] ^ ctx.h[n, 3];
                    ctx.h[h + n, 2] = x[2] ^ ctx.h[n, 2];
                    ctx.h[h + n, 1] = x[1] ^ ctx.h[n, 1];
                    ctx.h[h + n, 0] = x[0] ^ ctx.h[n, 0];
                }
            }

            return 0;
        }

        /// <summary>
        /// Begins a message: clears the counter block, hash accumulator and lengths, records the
        /// mode, computes the tag mask and hashes add_len bytes of associated data into ctx.buf.
        /// Only the first 12 bytes of iv are read, so iv needs at least 12. Always returns 0.
        /// </summary>
        private static int gcm_start(gcm128_context ctx, int mode, byte[] iv, byte[] add, uint add_len)
        {
            uint i = 0, j;
            uint len = add_len;

            Array.Clear(ctx.y, 0, ctx.y.Length);
            Array.Clear(ctx.buf, 0, ctx.buf.Length);
            ctx.len = 0;
            ctx.add_len = 0;
            ctx.mode = mode;

            // Y0 is iv followed by 00 00 00 01; bytes 12 to 14 are already zero from the clear
            // above.
            Array.Copy(iv, ctx.y, 12);
            ctx.y[15] = 0x01;

            /** 
             * For the NIST 128-bit AESGCM implementation: iv_len must be 12
             */

            Array.Copy(ctx.y, ctx.base_ectr, 16);
            // E(K, Y0) is kept in base_ectr and becomes the starting value of the tag in
            // gcm_finish; gcm_update increments the counter before its first block, so counter 1
            // never encrypts data.
            AesBlockCipher.aes128_encrypt_block(ctx.aes_ctx.exp_key, ctx.base_ectr);

            ctx.add_len = add_len;

            while (len > 0)
            {
                uint use_len = len;

                if (use_len > 16)
                {
                    use_len = 16;
                }

                // A short final chunk XORs only its use_len bytes, and the untouched bytes of
                // ctx.buf act as zero padding. For add_len 17 the first pass hashes 16 bytes and
                // the second just one.
                for (j = 0; j < use_len; j++)
                {
                    ctx.buf[j] = (byte)(ctx.buf[j] ^ add[i + j]);
                }

                gcm_mult(ctx, ctx.buf, ctx.buf);

                len -= use_len;
                i += use_len;
            }

            return 0;
        }

        /// <summary>
        /// Encrypts or decrypts length bytes from input into output in 16-byte counter blocks and
        /// folds each ciphertext block into the hash. A final partial block uses only the leading
        /// bytes of its keystream. Always returns 0.
        /// </summary>
        private static int gcm_update(gcm128_context ctx, uint length, byte[] input, byte[] output)
        {
            uint j;
            uint use_len, olen = 0, ilen = 0;
            byte[] work_buf = new byte[16];

            // ctx.len counts bytes; gcm_finish multiplies it by 8 for the length block.
            ctx.len += length;

            while (length > 0)
            {
                use_len = length;
                if (use_len > 16)
                {
                    use_len = 16;
                }

                // Increment the last four bytes of ctx.y as a big-endian counter, stopping at the
                // first byte that does not wrap to zero. The first block therefore uses counter 2,
                // and a y[15] of 0xff becomes 0x00 with a carry into y[14]; bytes 0 to 11 never
                // change.
                for (j = 16; j > 12; j--)
                {
                    if (++ctx.y[j - 1] != 0)
                    {
                        break;
                    }
                }
                Array.Copy(ctx.y, work_buf, 16);
                AesBlockCipher.aes128_encrypt_block(ctx.aes_ctx.exp_key, work_buf);

                // The hash must cover ciphertext: when encrypting that is the freshly written
                // output, when decrypting it is the input. Decryption hashes each input byte
                // before writing the output byte, so the same array can serve both.
                if (ctx.mode == AesBlockCipher.ENCRYPT)
                {
                    for (j = 0; j < use_len; j++)
                    {
                        output[olen + j] = (byte)(work_buf[j] ^ input[ilen + j]);
                        ctx.buf[j] = (byte)(ctx.buf[j] ^ output[olen + j]);
                    }
                }
                else
                {
                    for (j = 0; j < use_len; j++)
                    {
                        ctx.buf[j] = (byte)(ctx.buf[j] ^ input[ilen + j]);
                        output[olen + j] = (byte)(work_buf[j] ^ input[ilen + j]);
                    }
                }

                gcm_mult(ctx, ctx.buf, ctx.buf);

                length -= use_len;
                ilen += use_len;
                olen += use_len;
            }

            return 0;
        }

        /// <summary>
        /// Produces tag_len bytes of tag: starts from E(K, Y0), hashes a final block of bit lengths
        /// and XORs the resulting hash into the tag. tag_len must not exceed 16. Always returns 0.
        /// </summary>
        private static int gcm_finish(gcm128_context ctx, byte[] tag, uint tag_len)
        {
            uint i;
            byte[] work_buf = new byte[16];
            uint orig_len = ctx.len * 8;
            uint orig_add_len = ctx.add_len * 8;

            if (tag_len != 0)
            {
                Array.Copy(ctx.base_ectr, tag, tag_len);
            }

            // When both lengths are zero the hash is still zero, so skipping this leaves the tag
            // equal to E(K, Y0), the same result the hashing would give.
            if (orig_len != 0 || orig_add_len != 0)
            {
                // Bit lengths fill the low 32 bits of two 64-bit big-endian fields: associated
                // data in bytes 4 to 7, message in bytes 12 to 15. For add_len 17 and len 13 that
                // puts 136 (0x88) in byte 7 and 104 (0x68) in byte 15.
                work_buf[4] = (byte)(orig_add_len >> 24);
                work_buf[5] = (byte)(orig_add_len >> 16);
                work_buf[6] = (byte)(orig_add_len >> 8);
                work_buf[7] = (byte)(orig_add_len);

                work_buf[12] = (byte)(orig_len >> 24);
                work_buf[13] = (byte)(orig_len >> 16);
                work_buf[14] = (byte)(orig_len >> 8);
                work_buf[15] = (byte)(orig_len);

                for (i = 0; i < 16; i++)
                {
                    ctx.buf[i] = (byte)(ctx.buf[i] ^ work_buf[i]);
                }

                gcm_mult(ctx, ctx.buf, ctx.buf);

                for (i = 0; i < tag_len; i++)
                {
                    tag[i] = (byte)(tag[i] ^ ctx.buf[i]);
                }
            }

            return 0;
        }

        /// <summary>
        /// Runs one whole message through the shared context; gcm128_setkey must have been called
        /// on ctx first. The steps' return values are not checked, and the method returns 0.
        /// </summary>
        public static int gcm128_crypt_and_tag(gcm128_context ctx, int mode, byte[] iv, byte[] add,
               uint add_len, byte[] input, byte[] output, uint length,
               byte[] tag, uint tag_len)
        {
            gcm_start(ctx, mode, iv, add, add_len);
            gcm_update(ctx, length, input, output);
            gcm_finish(ctx, tag, tag_len);
            return 0;
        }

        /// <summary>
        /// Decrypts length bytes, recomputes the tag into a 16-byte buffer and compares its first
        /// tag_len bytes with tag. On mismatch every byte of output is zeroed and GCM_AUTH_FAILURE
        /// is returned; otherwise 0.
        /// </summary>
        public static int gcm128_auth_decrypt(gcm128_context ctx, byte[] iv, byte[] add,
               uint add_len, byte[] input, byte[] output, uint length,
               byte[] tag, uint tag_len)
        {
            byte[] check_tag = new byte[16];
            int diff;
            uint i;

            gcm128_crypt_and_tag(ctx, AesBlockCipher.DECRYPT, iv,
                add, add_len, input, output, length, check_tag, tag_len);

            // Differences are ORed together over all tag_len bytes rather than stopping at the
            // first one, so the loop's length does not depend on where the tags differ.
            for (diff = 0, i = 0; i < tag_len; i++)
            {
                diff |= tag[i] ^ check_tag[i];
            }

            if (diff != 0)
            {
                Array.Clear(output, 0, output.Length);
                return GCM_AUTH_FAILURE;
            }

            return 0;
        }

        /// <summary>
        /// Multiplies the 16-byte block x by H using the table in ctx.h and writes the big-endian
        /// product to output. It walks x from byte 15 down to byte 0, low nibble before high
        /// nibble; each step shifts the 128-bit accumulator zh right four bits, reduces the dropped
        /// bits through last4 and XORs in the table entry for the next nibble. Output is written
        /// only after all of x is read, so every caller here passes ctx.buf as both arguments.
        /// </summary>
        private static void gcm_mult(gcm128_context ctx, byte[] x, byte[] output)
        {
            byte lo, hi, rem;
            uint[] zh = new uint[4];
            int i;

            lo = (byte)(x[15] & 0x0f);
            hi = (byte)(x[15] >> 4);

            // The low nibble of byte 15 seeds the accumulator directly, so no shift comes before
            // the first lookup.
            zh[3] = ctx.h[lo, 3]; zh[2] = ctx.h[lo, 2]; zh[1] = ctx.h[lo, 1]; zh[0] = ctx.h[lo, 0];

            // rem holds the four bits about to be shifted out of zh[0]; they are folded back into
            // the top word through last4.
            rem = (byte)(zh[0] & 0xf);
            zh[0] = (zh[1] << 28) | (zh[0] >> 4);
            zh[1] = (zh[2] << 28) | (zh[1] >> 4);
            zh[2] = (zh[3] << 28) | (zh[2] >> 4);
            zh[3] >>= 4;

            zh[3] ^= (uint)(last4[rem] << 16);

            zh[3] ^= ctx.h[hi, 3];
            zh[2] ^= ctx.h[hi, 2];
            zh[1] ^= ctx.h[hi, 1];
            zh[0] ^= ctx.h[hi, 0];

            // Bytes 14 down to 0, two nibble steps each, for 32 table lookups in all.
            for (i = 14; i >= 0; i--)
            {
                lo = (byte)(x[i] & 0x0f);
                hi = (byte)(x[i] >> 4);

                rem = (byte)(zh[0] & 0xf);
                zh[0] = (zh[1] << 28) | (zh[0] >> 4);
                zh[1] = (zh[2] << 28) | (zh[1] >> 4);
                zh[2] = (zh[3] << 28) | (zh[2] >> 4);
                zh[3] >>= 4;

                zh[3] ^= (uint)(last4[rem] << 16);

                zh[3] ^= ctx.h[lo, 3]; zh[2] ^= ctx.h[lo, 2]; zh[1] ^= ctx.h[lo, 1]; zh[0] ^= ctx.h[lo, 0];

                rem = (byte)(zh[0] & 0xf);
                zh[0] = (zh[1] << 28) | (zh[0] >> 4);
                zh[1] = (zh[2] << 28) | (zh[1] >> 4);
                zh[2] = (zh[3] << 28) | (zh[2] >> 4);
                zh[3] >>= 4;

                zh[3] ^= (uint)(last4[rem] << 16);

                zh[3] ^= ctx.h[hi, 3];
                zh[2] ^= ctx.h[hi, 2];
                zh[1] ^= ctx.h[hi, 1];
                zh[0] ^= ctx.h[hi, 0];
            }

            // zh[3] is the most significant word, so it goes to bytes 0 to 3.
            output[0] = (byte)(zh[3] >> 24); output[1] = (byte)(zh[3] >> 16);
            output[2] = (byte)(zh[3] >> 8); output[3] = (byte)zh[3];
            output[4] = (byte)(zh[2] >> 24); output[5] = (byte)(zh[2] >> 16);
            output[6] = (byte)(zh[2] >> 8); output[7] = (byte)zh[2];
            output[8] = (byte)(zh[1] >> 24); output[9] = (byte)(zh[1] >> 16);
            output[10] = (byte)(zh[1] >> 8); output[11] = (byte)zh[1];
            output[12] = (byte)(zh[0] >> 24); output[13] = (byte)(zh[0] >> 16);
            output[14] = (byte)(zh[0] >> 8); output[15] = (byte)zh[0];
        }
    }
}
