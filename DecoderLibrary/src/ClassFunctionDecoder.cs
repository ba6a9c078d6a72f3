using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DefinitionLibrary;
using System.Configuration;

namespace DecoderLibrary
{
    /// <summary>
    /// Every member is static, and the only state kept between calls is
    /// RemainderAnswer.remainderAnswer0702. Nearly every decoder indexes hex text by fixed
    /// character offsets, two characters per byte, so an offset of 28 is byte 14 of the record.
    /// Markers such as E6E700 are found with case-sensitive IndexOf, so replies are expected in
    /// upper-case hex.
    /// </summary>
    public class ClassFunctionDecoder
    {
        
        /// <summary>
        /// Maps a type byte to the number of value bytes that follow it: 6 gives 4, 20 and 21 give
        /// 8, and any other type gives 0. The column decoders double the result to get a count of
        /// hex digits, so a type-6 value takes 8 digits after its type pair. A 0 makes them read no
        /// value digits and take the next type pair from where the value would have started.
        /// </summary>
        public static int LenValue(int typeValue)
        {
            if (typeValue == 6)
            {
                return 4;
            }
            if (typeValue == 20)
            {
                return 8;
            }
            if (typeValue == 21)
            {
                return 8;
            }
            return 0;
        }
        /// <summary>
        /// Turns the hex digits of one typed value into decimal text. Type 6 goes to HexToInt as a
        /// whole and is cast to int. Types 20 and 21 are first split into bytes by str_To_Byte and
        /// must give exactly 8 of them. Any other type, or any other byte count, gives
        /// String.Empty.
        /// </summary>
        public static string PresentsValue(int typeValue, string sValue)
        {
            if (typeValue == 6)
            {
                int retVal = (int)BasicClass.HexToInt(sValue);
                return retVal.ToString();
            }
            // str_To_Byte runs for every type except 6, including types with no branch below; only
            // types 20 and 21 with exactly eight bytes use its result.
            List<byte> result = BasicClass.str_To_Byte(sValue);
            if ((typeValue == 21) && (result.Count == 8))
            {
                // Big-endian assembly: byte 0 is the most significant and each multiplier is 256
                // raised to the power 7 minus the index. For the bytes 00 00 00 00 00 00 01 02 the
                // sum is 1 × 256 + 2 = 258. Since each byte is below 256, the sum of the eight
                // products fits in a ulong without overflow.
                ulong dd1 = (ulong)result[0] * 0x100000000000000;
                ulong dd2 = (ulong)result[1] * 0x1000000000000;
                ulong dd3 = (ulong)result[2] * 0x10000000000;
                ulong dd4 = (ulong)result[3] * 0x100000000;
                ulong dd5 = (ulong)result[4] * 0x1000000;
                ulong dd6 = (ulong)result[5] * 0x10000;
                ulong dd7 = (ulong)result[6] * 0x100;
                ulong dd8 = (ulong)result[7];
                ulong result26 = dd1 + dd2 + dd3 + dd4 + dd5 + dd6 + dd7 + dd8;
                return result26.ToString();

            }
            if ((typeValue == 20) && (result.Count == 8))
            {
                // Type 20 builds the same 64-bit pattern as type 21 and then reads it as signed.
                // Eight FF bytes give 18446744073709551615 as a ulong and −1 after the Int64 cast,
                // which in the default unchecked context keeps the bits as they are.
                ulong dd1 = (ulong)result[0] * 0x100000000000000;
                ulong dd2 = (ulong)result[1] * 0x1000000000000;
                ulong dd3 = (ulong)result[2] * 0x10000000000;
                ulong dd4 = (ulong)result[3] * 0x100000000;
                ulong dd5 = (ulong)result[4] * 0x1000000;
                ulong dd6 = (ulong)result[5] * 0x10000;
                ulong dd7 = (ulong)result[6] * 0x100;
                ulong dd8 = (ulong)result[7];
                ulong result26 = dd1 + dd2 + dd3 + dd4 + dd5 + dd6 + dd7 + dd8;

                return ((Int64)result26).ToString();
            }
            // A type for which LenValue gives 0, or a 20/21 value of the wrong size, ends here.
            // The column decoders then write an empty field between two '$' separators.
            return String.Empty;
        }
        /// <summary>
        /// Formats one column descriptor as text of the form AA,BB.CC.DD.EE.FF.GG,HH, where each
        /// part is a byte printed in decimal with at least two digits. The first three pairs must
        /// read as 2, 4 and 0x12, otherwise the result is String.Empty. Apart from the null or
        /// empty test there is no length check and no try, so an input shorter than 30 characters
        /// throws ArgumentOutOfRangeException to the caller.
        /// </summary>
        public static string obisCodColumnsProfil(string answer)
        {
            if (String.IsNullOrEmpty(answer))
            {
                return String.Empty;
            }
            string result = String.Empty;
            if (BasicClass.HexToInt(answer.Substring(0, 2)) != 2)
            {
                return String.Empty;
            }
            if (BasicClass.HexToInt(answer.Substring(2, 2)) != 4)
            {
                return String.Empty;
            }
            if (BasicClass.HexToInt(answer.Substring(4, 2)) != 0x12)
            {
                return String.Empty;
            }
            // Example: if the pairs read here give 3, then 1, 0, 1, 8, 0, 255, and last 2, the
            // result is 03,01.00.01.08.00.255,02. The "00" format pads values below 10 to two
            // digits but leaves 255 at three.
            int v1=(int)BasicClass.HexToInt(answer.Substring(8, 2));
            int v2 = 0;
            string result1 = v1.ToString("00");
            // The parts come from the pairs at 8, then 14 through 24 in steps of two, then 28. The
            // pairs at 6, 10, 12 and 26 lie between these positions and do not reach the output.
            v2 = (int)BasicClass.HexToInt(answer.Substring(14, 2));
            string result2 = result1 + "," + v2.ToString("00");
            v2 = (int)BasicClass.HexToInt(answer.Substring(16, 2));
            string result3 = result2 + "." + v2.ToString("00");
            v2 = (int)BasicClass.HexToInt(answer.Substring(18, 2));
            string result4 = result3 +"."+ v2.ToString("00");
            v2 = (int)BasicClass.HexToInt(answer.Substring(20, 2));
            string result5 = result4  + "."+ v2.ToString("00");
            v2 = (int)BasicClass.HexToInt(answer.Substring(22, 2));
            string result6 = result5 + "." + v2.ToString("00");
            v2 = (int)BasicClass.HexToInt(answer.Substring(24, 2));
            string result7 = result6 + "." + v2.ToString("00");
            v2 = (int)BasicClass.HexToInt(answer.Substring(28, 2));
            return result7 + "," + v2.ToString("00");

        }

        /// <summary>
        /// Builds the same text shape as obisCodColumnsProfil for a descriptor without the
        /// three-pair header check. The 22-character minimum is exactly what the last read, the
        /// pair at 20, needs, so an accepted input never runs past its end.
        /// </summary>
        public static string obisCodColumnsProfilFixedValue(string answer)
        {
            if (String.IsNullOrEmpty(answer))
            {
                return String.Empty;
            }
            string result = String.Empty;
            if (answer.Length < 22)
            {
                return String.Empty;
            }
            // The eight parts come from the pairs at 0, 6, 8, 10, 12, 14, 16 and 20, joined as
            // first,second.third.fourth.fifth.sixth.seventh,eighth.
            int val1 = (int)BasicClass.HexToInt(answer.Substring(0, 2));
            int val2=0;
            string result1 = val1.ToString("00");
            val2 = (int)BasicClass.HexToInt(answer.Substring(6, 2));
            string result2 = result1 +","+ val2.ToString("00");
            val2 = (int)BasicClass.HexToInt(answer.Substring(8, 2));
            string result3 = result2 +"."+ val2.ToString("00");
            val2 = (int)BasicClass.HexToInt(answer.Substring(10, 2));
            string result4 = result3 +"."+ val2.ToString("00");
            val2 = (int)BasicClass.HexToInt(answer.Substring(12, 2));
            string result5 = result4 +"."+ val2.ToString("00");
            val2 = (int)BasicClass.HexToInt(answer.Substring(14, 2));
            string result6 = result5 +"."+ val2.ToString("00");
            val2 = (int)BasicClass.HexToInt(answer.Substring(16, 2));
            string result7 = result6 +"."+ val2.ToString("00");
            val2 = (int)BasicClass.HexToInt(answer.Substring(20, 2));
            return result7 + "," + val2.ToString("00");
            
        }
        /// <summary>
        /// Splits one reply into records, each written as '$', four hex digits taken from the split
        /// signature, and the record body. After spaces are removed, E6E700 must appear past
        /// position 0. When BasicClass.signValueString is found, the signature is read from the
        /// block after it; otherwise it is read at fixed offsets after E6E700. Everything runs
        /// inside one try, so a Substring past the end or a failed parse returns String.Empty
        /// instead of throwing.
        /// </summary>
        public static string separationAnswer0702(string answer)
        {
            string sAnwer = String.Empty;
            string buffer = String.Empty;
            int ibuffer = 0;

            //Code number
            answer = answer.Replace(" ", "");
            try
            {
                // IndexOf returns −1 when the marker is missing. A marker at index 0 is rejected
                // as well, because the test is <= 0, so at least one character must come before
                // it.
                ibuffer = answer.IndexOf("E6E700");
                if (ibuffer <= 0)
                {
                    return string.Empty;
                }
                //Checking the highest-priority signature 
                int intBuff = -1;
                // A match counts only past index 0. When there is no match, or it is at index 0,
                // the day branch further down reads the signature instead.
                intBuff = answer.IndexOf(BasicClass.signValueString);
                if (intBuff > 0)
                {
                    string detectedStartTimeSignature = String.Empty;
                    string detectedEndTimeSignature = String.Empty;
                    detectedStartTimeSignature = answer.Substring(intBuff + 6, 2);
                    // Convert.ToInt32(string) parses decimal text, so a pair that holds A to F
                    // throws FormatException here, and the catch turns that into String.Empty.
                    int intsignID0 = Convert.ToInt32(answer.Substring(intBuff + 6, 2));
                    // The eight digits after the match and its two-digit pair act as a counter. A
                    // value of 1 means the signature is read from a nested block that carries a
                    // length field; any other value means the signature sits 20 digits past the
                    // match.
                    int intNumDate=(int)BasicClass.HexToInt(answer.Substring(intBuff+8, 8));
                    if (intNumDate == 0x01)
                    {
                        // blockAnswer starts 20 digits past the match: 8 for the match and its
                        // pair, 8 for the counter and 4 more that are skipped. Its first pair is a
                        // tag, and its second pair decides how wide the length field is.
                        string blockAnswer = answer.Substring(intBuff + 8 + 8 + 4, answer.Length - intBuff - 8 - 8 - 4);
                        int blockTag = (int)BasicClass.HexToInt(blockAnswer.Substring(0, 2));
                        int lengthFormat = (int)BasicClass.HexToInt(blockAnswer.Substring(2, 2));
                        // 0x81: one length byte follows, so the data starts at digit 6. The start
                        // signature is the eight digits from 6, and the end signature is their
                        // last four, digits 10 to 13.
                        if (lengthFormat == 0x81)
                        {
                            int blockLength = (int)BasicClass.HexToInt(blockAnswer.Substring(4, 2));
                            int dataTag = (int)BasicClass.HexToInt(blockAnswer.Substring(6, 2));
                            detectedStartTimeSignature = blockAnswer.Substring(6, 8);
                            detectedEndTimeSignature = blockAnswer.Substring(10, 4);
                        }
                        // 0x82: two length bytes follow and push the data to digit 8. The
                        // signature is then digits 8 to 15 and its tail digits 12 to 15.
                        if (lengthFormat == 0x82)
                        {
                            int blockLength = (int)BasicClass.HexToInt(blockAnswer.Substring(4, 4));
                            int dataTag = (int)BasicClass.HexToInt(blockAnswer.Substring(8, 2));
                            detectedStartTimeSignature = blockAnswer.Substring(8, 8);
                            detectedEndTimeSignature = blockAnswer.Substring(12, 4);
                        }
                        // Any other value is itself the length byte, so the data starts at digit
                        // 4: the signature is digits 4 to 11 and its tail digits 8 to 11.
                        if (lengthFormat != 0x82 && lengthFormat != 0x81)
                        {
                            int blockLength = (int)BasicClass.HexToInt(blockAnswer.Substring(2, 2));
                            int dataTag = (int)BasicClass.HexToInt(blockAnswer.Substring(4, 2));
                            detectedStartTimeSignature = blockAnswer.Substring(4, 8);
                            detectedEndTimeSignature = blockAnswer.Substring(8, 4);
                        }
                    }
                    else
                    {
                        // Without the nested block, the signature is the eight digits at intBuff +
                        // 20 and the tail is again its last four. In every branch the end
                        // signature is therefore the second half of the start signature, so
                        // 11223344 gives 3344.
                        detectedStartTimeSignature = answer.Substring(intBuff + 20, 8);
                        detectedEndTimeSignature = answer.Substring(intBuff + 24, 4);
                    }

                    // Regex.Split treats the signature as a pattern, but hex digits have no
                    // special meaning in a pattern, so this is a plain split. Piece 0 is the text
                    // before the first signature and is never used. Every later piece is one
                    // record with its eight-digit signature cut off, and the four-digit tail is
                    // put back in front of it.
                    string[] arrBM = Regex.Split(answer, detectedStartTimeSignature);
                    if (arrBM.Length == 2)
                    {
                        // With one record, the frame's checksum and flag (six hex digits) are cut off.
                        // With more records, the last piece is truncated to the length of the first so
                        // that trailing data after the last record is dropped.
                        buffer = buffer +"$"+ detectedEndTimeSignature+arrBM[1].Substring(0, arrBM[1].Length-6);
                        sAnwer = buffer;
                        return sAnwer;
                    }
                    if (arrBM.Length > 2)
                    {
                        // The length of the first record serves as the expected length of every
                        // record. If the last piece is shorter than that, Substring throws and the
                        // catch returns String.Empty.
                        int lenBuffer = arrBM[1].Length;
                        //Commit signature in each block data
                        for (int j = 1; j < arrBM.Length - 1; j++)
                        {
                            // A middle piece runs from one signature to the next, so it is taken
                            // whole as exactly one record.
                            buffer = buffer + "$" + detectedEndTimeSignature + arrBM[j];
                        }
                        buffer = buffer +"$"+ detectedEndTimeSignature + arrBM[arrBM.Length - 1].Substring(0, lenBuffer);
                        sAnwer = buffer;
                        return sAnwer;
                    }
                    return buffer;
                }
                //Search day MM.dd.yyyy 00:00:00
                int intsignID = Convert.ToInt32(answer.Substring(ibuffer + 6 + 8, 2));
                // Day branch: the pairs at ibuffer + 14 and ibuffer + 16 are parsed as decimal
                // text. A pair with A to F throws, and the method ends in the catch with
                // String.Empty.
                int len = Convert.ToInt32(answer.Substring(ibuffer + 6 + 8 + 2, 2));
                // The eight digits at ibuffer + 18 are the split signature. Their second half, the
                // four digits at ibuffer + 22, becomes the record prefix, as in the
                // signValueString branch.
                String detectedEndTimeSignatureDay = answer.Substring((ibuffer + 6 + 8 + 2 + 2), 8);
                String detectedEndTimeSignatureRefDay = answer.Substring((ibuffer + 6 + 8 + 2 + 2 + 4), 4);
                // The split runs over the whole answer, so the header before the first signature
                // falls into piece 0, which the loops below skip by starting at index 1.
                string[] arrBMDay = Regex.Split(answer, detectedEndTimeSignatureDay);
                if (arrBMDay.Length == 2)
                {
                    // With a single record, its last six digits are cut off, just as in the
                    // signValueString branch above.
                    buffer = buffer + "$" + detectedEndTimeSignatureRefDay + arrBMDay[1].Substring(0,arrBMDay[1].Length-6);
                    sAnwer = buffer;
                    return sAnwer;
                }
                if (arrBMDay.Length > 2)
                {
                    int lenBufferDay = arrBMDay[1].Length;
                    for (int j = 1; j < arrBMDay.Length - 1; j++)
                    {
                        buffer = buffer + "$" + detectedEndTimeSignatureRefDay + arrBMDay[j];
                    }
                    // With several records, the last one is cut to the length of the first. A last
                    // piece shorter than that throws and ends in the catch with an empty result.
                    buffer = buffer +"$"+ detectedEndTimeSignatureRefDay + arrBMDay[arrBMDay.Length - 1].Substring(0, lenBufferDay);
                    sAnwer = buffer;
                    return sAnwer;
                }
                return sAnwer;
            }
            catch
            {
                sAnwer = String.Empty;
            }
            return sAnwer;

        }
        /// <summary>
        /// Splits a reply that may arrive in several blocks into records, each ending with '$', and
        /// carries a cut-off last record across calls in RemainderAnswer.remainderAnswer0702.
        /// BasicClass.signBlockTransferAnswer classifies the payload after E6E700: a result
        /// containing NONO disables splitting, the exact text "one block transfer in response"
        /// selects the marker split, and anything else selects the counter split. In the counter
        /// split, a counter of 1 starts a new sequence and a counter above 1 prepends the carry
        /// kept by the previous call. Failures end in String.Empty.
        /// </summary>
        public static string separationAnswer0702Month_OLD(string answer)
        {
            string sAnwer = String.Empty;
            string buffer = String.Empty;
            int ibuffer = 0;
            const String findSignature = "E6E700";
            const string signInitBlockSelec = "0209090C"; 

            //Code number
            answer = answer.Replace(" ", "");
            try
            {
                ibuffer = answer.IndexOf(findSignature);
                if (ibuffer <= 0)
                {
                    return string.Empty;
                }
                int signSelectiveBlocks = -1;
                // rezAnswer is everything after the six-digit E6E700. The classifier looks at it,
                // and the single-block path cuts it further.
                string rezAnswer= answer.Substring(ibuffer + 6, answer.Length-ibuffer - 6);
                string domesPlomba = BasicClass.signBlockTransferAnswer(rezAnswer);
                // signSelectiveBlocks ends as −1, 1 or 3. The exact-text test that follows
                // overrides the NONO test, and −1 skips both splitting paths, so an empty buffer
                // is returned.
                if (domesPlomba.IndexOf("NONO") >= 0)
                {
                    signSelectiveBlocks = -1;

                }
                else
                {
                    signSelectiveBlocks = 1;
                }
                if (domesPlomba == "one block transfer in response")
                {
                    signSelectiveBlocks = 3;
                }
                // Single-block path: six more digits are skipped, and then the first pair of what
                // remains must be 00.
                if (signSelectiveBlocks == 3)
                {
                     rezAnswer = rezAnswer.Substring(6, rezAnswer.Length - 6);
                     int servise = (int)BasicClass.HexToInt(rezAnswer.Substring(0,2));
                     // Any pair other than 00 ends the method with String.Empty before any
                     // splitting.
                     if (servise!=0)
                     {
                         return string.Empty;
                     }
                    int invokeID = (int)BasicClass.HexToInt(rezAnswer.Substring(2, 2));
                    int dataAccessResult = (int)BasicClass.HexToInt(rezAnswer.Substring(4, 2));
                    // Drops those three pairs and the last six digits, then splits on 0209090C.
                    // Each non-empty piece gets '$' and the marker in front, so this path's output
                    // starts with '$', while the counter path ends each record with '$'.
                    rezAnswer = rezAnswer.Substring(6, rezAnswer.Length - 6 - 6);
                    string[] arrResult = Regex.Split(rezAnswer, signInitBlockSelec);
                    foreach (string s in arrResult)
                    {
                        if (!String.IsNullOrEmpty(s))
                        {
                            buffer = buffer + "$"+ signInitBlockSelec + s;
                        }
                    }
                    return buffer;
                }
                // Both 1 and 3 pass this test, but 3 has already returned above, so only the
                // counter path gets here.
                if (signSelectiveBlocks > 0)
                {
                    string detectedEndTimeSignature = "";
                    // i starts at ibuffer + 14, which is past the six digits of E6E700 and eight
                    // more. The eight-digit counter is read there, and i then moves past it.
                    int i = ibuffer + 8 + 6;
                    int intNumDate = (int)BasicClass.HexToInt(answer.Substring(i, 8));
                    i += 8;
                    // A counter of 1 marks the first block of a sequence and a counter above 1 a
                    // continuation. A counter of 0 or below matches neither branch, and the empty
                    // buffer is returned.
                    if (intNumDate == 1)
                    {
                        i += 8;
                        int detectedStartTimeSignatureDate=
                            Convert.ToInt32(answer.Substring(i - 4, 2));
                        // In a first block, eight more digits are skipped, and the signature is
                        // the eight digits at ibuffer + 30, where the first record begins. Because
                        // the split text starts with the signature, piece 0 is empty and is
                        // dropped by the IsNullOrEmpty test.
                        detectedEndTimeSignature = answer.Substring(i, 8);
                        // Clearing the carry here means a tail left by an earlier, unfinished
                        // sequence is thrown away when a new first block arrives.
                        RemainderAnswer.remainderAnswer0702 = String.Empty;
                        string[] arrBM = Regex.Split(answer.Substring(i,answer.Length-i), detectedEndTimeSignature);
                        List<string> listDate =  new List<string>();
                        for (int j=0;j<arrBM.Length;j++)
                        {
                            if (!String.IsNullOrEmpty(arrBM[j]))
                            {
                                listDate.Add(detectedEndTimeSignature+arrBM[j]);
                            }
                        }
                        // With two or more records, all but the last are written out. The last one
                        // still holds the six trailing frame digits, so its length minus six is
                        // compared with the first record's length. Equal means it is complete;
                        // shorter means it was cut off, and its text without the six digits is
                        // kept for the next block.
                        if (listDate.Count>=2)
                        {
                            int len = listDate[0].Length;
                            //Commit signature in each block data
                            for (int j = 0; j < listDate.Count-1; j++)
                            {
                                buffer = buffer + listDate[j] + "$";
                            }
                            // Example: with a 120-digit first record, a 126-digit last piece is
                            // written as its first 120 digits, and a 90-digit last piece leaves 84
                            // digits in the carry. A last piece longer than 126 meets neither test
                            // and is neither written nor kept.
                            if (len == listDate[listDate.Count-1].Length-6)
                            {
                                RemainderAnswer.remainderAnswer0702 = String.Empty;
                                buffer = buffer+ listDate[listDate.Count-1].Substring(0,len) + "$";
                            }
                            if (len > listDate[listDate.Count - 1].Length - 6)
                            {
                                RemainderAnswer.remainderAnswer0702 = listDate[listDate.Count - 1].Substring(0, listDate[listDate.Count - 1].Length -6);
                            }

                        }
                        // A single record is written whole, including any trailing frame digits,
                        // and nothing is carried over.
                        if (listDate.Count == 1)
                        {
                            RemainderAnswer.remainderAnswer0702 = String.Empty;
                            buffer = buffer +  listDate[0] + "$";
                        }
                        

                    }
                    // Continuation block: the data starts four digits after i, at ibuffer + 26.
                    // The saved carry is put in front of it, so the record cut off in the previous
                    // block is completed before splitting.
                    if (intNumDate > 1)
                    {
                        string result = answer.Substring(i+4, answer.Length - i - 4);
                        result = RemainderAnswer.remainderAnswer0702 + result;
                        RemainderAnswer.remainderAnswer0702 = String.Empty;
                        // The signature is whatever the first eight digits are. With a carry, they
                        // are the start of the carried record; otherwise they are the start of
                        // this block's data.
                        detectedEndTimeSignature = result.Substring(0, 8);
                        string[] arrBM = Regex.Split(result, detectedEndTimeSignature);

                        List<string> listDate = new List<string>();
                        for (int j = 0; j < arrBM.Length; j++)
                        {
                            if (!String.IsNullOrEmpty(arrBM[j]))
                            {
                                listDate.Add(detectedEndTimeSignature + arrBM[j]);
                            }
                        }
                        if (listDate.Count >= 2)
                        {
                            //Commit signature in each block data
                            for (int j = 0; j < listDate.Count - 1; j++)
                            {
                                // The carry was cleared before this loop, so the concatenation
                                // with it adds nothing, and each record except the last is written
                                // with a trailing '$'.
                                buffer = buffer + RemainderAnswer.remainderAnswer0702 + listDate[j] + "$";
                                RemainderAnswer.remainderAnswer0702 = String.Empty;
                            }
                            // Here the last record is written whole, frame digits included, when
                            // it is at least six digits longer than the first. Otherwise its text
                            // without the last six digits is kept for the next call. Example: with
                            // a 120-digit first record, a 126-digit last piece is written in full
                            // and a 100-digit one leaves 94 digits in the carry.
                            if (listDate[0].Length <= listDate[listDate.Count-1].Length-6)
                            {
                                buffer = buffer + listDate[listDate.Count - 1] + "$";  
                                RemainderAnswer.remainderAnswer0702 = String.Empty;
                            }
                            else
                            {
                                RemainderAnswer.remainderAnswer0702 = listDate[listDate.Count-1].Substring(0, listDate[listDate.Count - 1].Length-6);
                            }
                        }
                        // A single record is written as is, and the carry stays empty.
                        if (listDate.Count == 1)
                        {
                            buffer = buffer +  listDate[0] + "$";
                            RemainderAnswer.remainderAnswer0702 = String.Empty;
                        }
                    }

                }
                return buffer;
              
            }
            catch
            {
                sAnwer = String.Empty;
            }
            return sAnwer;

        }
        /// <summary>
        /// Month splitter: it shares the classification and the single-block path with
        /// separationAnswer0702Month_OLD. In the counter path, however, the last record is cut to a
        /// fixed size chosen from a length code instead of being compared with the first record.
        /// The sizes are 176 digits for codes 15 and 14, 112 for 06, and 0 for any other code.
        /// Whatever lies beyond that size, or the whole last record when it is shorter, is left in
        /// RemainderAnswer.remainderAnswer0702 for the next call.
        /// </summary>
        public static string separationAnswer0702Month(string answer)
        {
            string sAnwer = String.Empty;
            string buffer = String.Empty;
            int ibuffer = 0;
            const String findSignature = "E6E700";
            const string signInitBlockSelec = "0209090C";

            //Code number
            answer = answer.Replace(" ", "");
            try
            {
                ibuffer = answer.IndexOf(findSignature);
                if (ibuffer <= 0)
                {
                    return string.Empty;
                }
                int signSelectiveBlocks = -1;
                string rezAnswer = answer.Substring(ibuffer + 6, answer.Length - ibuffer - 6);
                string domesPlomba = BasicClass.signBlockTransferAnswer(rezAnswer);
                if (domesPlomba.IndexOf("NONO") >= 0)
                {
                    signSelectiveBlocks = -1;

                }
                else
                {
                    signSelectiveBlocks = 1;
                }
                if (domesPlomba == "one block transfer in response")
                {
                    signSelectiveBlocks = 3;
                }
                if (signSelectiveBlocks == 3)
                {
                    // Single-block path, the same as in separationAnswer0702Month_OLD: skip six
                    // digits, require a 00 pair, drop three pairs and the last six digits, split
                    // on 0209090C, and put '$' and the marker before each non-empty piece.
                    rezAnswer = rezAnswer.Substring(6, rezAnswer.Length - 6);
                    int servise = (int)BasicClass.HexToInt(rezAnswer.Substring(0, 2));
                    if (servise != 0)
                    {
                        return string.Empty;
                    }
                    int invokeID = (int)BasicClass.HexToInt(rezAnswer.Substring(2, 2));
                    int dataAccessResult = (int)BasicClass.HexToInt(rezAnswer.Substring(4, 2));
                    rezAnswer = rezAnswer.Substring(6, rezAnswer.Length - 6 - 6);
                    string[] arrResult = Regex.Split(rezAnswer, signInitBlockSelec);
                    foreach (string s in arrResult)
                    {
                        if (!String.IsNullOrEmpty(s))
                        {
                            buffer = buffer + "$" + signInitBlockSelec + s;
                        }
                    }
                    return buffer;
                }
                // ibufferBase follows the same walk as i in the older splitter. The counter is at
                // ibuffer + 14, records start at ibuffer + 30 in a first block, and at ibuffer +
                // 26 in a continuation.
                int ibufferBase = ibuffer + 8 + 6;
                if (signSelectiveBlocks > 0)
                {
                    string detectedEndTimeSignature = "";
                    int intNumDate = (int)BasicClass.HexToInt(answer.Substring(ibufferBase, 8));
                    ibufferBase = ibufferBase + 8;
                    if (intNumDate == 1)
                    {
                        // bAnswer is the record area of a first block, from ibuffer + 30 to the
                        // end of the reply. The search for 0209090C finds where the marked records
                        // begin inside it.
                        string bAnswer = answer.Substring(ibufferBase + 8, answer.Length - ibufferBase-8);
                        int indexDate0209090C = bAnswer.IndexOf(signInitBlockSelec);
                        // The length code is the pair at digit 32 of the record area. It is read
                        // before the six trailing frame digits are removed, so a record area
                        // shorter than 34 digits throws, and the catch returns String.Empty.
                        string lengthDate = bAnswer.Substring(32, 2);
                        // The six trailing frame digits are dropped before splitting, so the last
                        // record is measured against lenBloc without them.
                        bAnswer = bAnswer.Substring(0, bAnswer.Length - 6);

                        int lenBloc = 0;
                        if (lengthDate == "15")
                        {
                            // 176 and 112 count hex digits, which is 88 and 56 bytes. A code
                            // without an entry here leaves lenBloc at 0.
                            lenBloc = 176;
                        }
                        if (lengthDate == "14")
                        {
                            lenBloc = 176;
                        }
                        if (lengthDate == "06")
                        {
                            lenBloc = 112;
                        }
                       
                        detectedEndTimeSignature = signInitBlockSelec;
                        // The carry is cleared before the split, so a tail from an unfinished
                        // earlier sequence cannot leak into this first block.
                        RemainderAnswer.remainderAnswer0702 = String.Empty;
                        string[] res = Regex.Split(bAnswer.Substring(indexDate0209090C, bAnswer.Length - indexDate0209090C), detectedEndTimeSignature);
                        // arrBM splits the whole record area on the marker, so its piece 0 is
                        // whatever comes before the first marker. Every written piece gets the
                        // marker back in front.
                        string[] arrBM = Regex.Split(bAnswer, detectedEndTimeSignature);
                        List<string> listDate = new List<string>();
                        for (int j = 0; j < arrBM.Length; j++)
                        {
                            if (!String.IsNullOrEmpty(res[j]))
                            {
                                // The last piece is measured against lenBloc. When it is longer,
                                // its first lenBloc digits are written and the rest is carried.
                                // When it is equal, it is written whole and the carry is cleared.
                                // When it is shorter, all of it is carried and an empty entry is
                                // written in its place. With lenBloc 0, any last piece is carried
                                // in full. Example: with lenBloc 176, a 200-digit last piece
                                // writes 176 digits and carries 24.
                                if (j == arrBM.Length - 1)
                                {
                                    string  bufferChar=detectedEndTimeSignature + arrBM[j];
                                    string resultBufferChar = String.Empty;
                                    if (bufferChar.Length > lenBloc)
                                    {
                                        resultBufferChar = bufferChar.Substring(0, lenBloc);
                                        RemainderAnswer.remainderAnswer0702 = bufferChar.Substring(lenBloc, bufferChar.Length-lenBloc);
                                    }
                                    if (bufferChar.Length == lenBloc)
                                    {
                                        RemainderAnswer.remainderAnswer0702 = "";  
                                        resultBufferChar = bufferChar;
                                    }
                                    if (bufferChar.Length < lenBloc)
                                    {
                                        RemainderAnswer.remainderAnswer0702 = bufferChar;
                                    }
                                    // resultBufferChar is still String.Empty when the piece was
                                    // shorter than lenBloc, so an empty entry is added in that
                                    // case.
                                    listDate.Add(resultBufferChar);
                                }
                                if (j < arrBM.Length - 1)
                                {
                                    listDate.Add(detectedEndTimeSignature + arrBM[j]);
                                }
                            }
                        }
                        // Every entry, the empty one included, gets a trailing '$', so a
                        // carried-over last record shows up as two '$' in a row in the result.
                        if (listDate.Count >= 1)
                        {
                            int len = listDate[0].Length;
                            for (int j = 0; j < listDate.Count; j++)
                            {
                                buffer = buffer + listDate[j] + "$";
                            }
                        }
                    }
                    if (intNumDate > 1)
                    {
                        // Continuation block: the carry is put in front of the data that starts at
                        // ibuffer + 26, so the record cut at the end of the previous block is
                        // rebuilt first.
                        string result = answer.Substring(ibufferBase + 4, answer.Length - ibufferBase - 4);
                        result = RemainderAnswer.remainderAnswer0702 + result;
                        // The six trailing frame digits are removed before the length check, so a
                        // tail carried out of this block never contains them.
                        result = result.Substring(0, result.Length - 6);
                        RemainderAnswer.remainderAnswer0702 = String.Empty;
                        // The signature is taken from the first eight digits of the rebuilt text.
                        // With a carry, that is the start of the carried record, not the 0209090C
                        // marker used in first blocks.
                        detectedEndTimeSignature = result.Substring(0, 8);
                        string[] arrBM = Regex.Split(result, detectedEndTimeSignature);

                        // The length code is read again here at digit 32 of the rebuilt text, so
                        // with a carry it comes from the carried record.
                        string lengthDate = result.Substring(32, 2);
                        int lenBloc = 0;
                        if (lengthDate == "15")
                        {
                            lenBloc = 176;
                        }
                        if (lengthDate == "14")
                        {
                            lenBloc = 176;
                        }
                        if (lengthDate == "06")
                        {
                            lenBloc = 112;
                        }

                        List<string> listDate = new List<string>();
                        for (int j = 0; j < arrBM.Length; j++)
                        {
                            if (!String.IsNullOrEmpty(arrBM[j]))
                            {
                                // Same rule for the last piece as in a first block: cut it to
                                // lenBloc and carry the rest, write it whole when it fits exactly,
                                // or carry all of it and write an empty entry when it is shorter.
                                if (j == arrBM.Length - 1)
                                {
                                    string bufferChar = detectedEndTimeSignature + arrBM[j];
                                    string resultBufferChar = String.Empty;
                                    if (bufferChar.Length > lenBloc)
                                    {
                                        resultBufferChar = bufferChar.Substring(0, lenBloc);
                                        RemainderAnswer.remainderAnswer0702 = bufferChar.Substring(lenBloc, bufferChar.Length - lenBloc);
                                    }
                                    if (bufferChar.Length == lenBloc)
                                    {
                                        RemainderAnswer.remainderAnswer0702 = "";
                                        resultBufferChar = bufferChar;
                                    }
                                    if (bufferChar.Length < lenBloc)
                                    {
                                        RemainderAnswer.remainderAnswer0702 = bufferChar;
                                    }
                                    listDate.Add(resultBufferChar);
                                }
                                if (j < arrBM.Length - 1)
                                {
                                    listDate.Add(detectedEndTimeSignature + arrBM[j]);
                                }
                            }
                        }
                        if (listDate.Count >= 1)
                        {
                            int len = listDate[0].Length;
                            for (int j = 0; j < listDate.Count; j++)
                            {
                                buffer = buffer + listDate[j] + "$";
                            }
                        }
                    }

                }
                return buffer;

            }
            catch
            {
                sAnwer = String.Empty;
            }
            return sAnwer;

        }
        /// <summary>
        /// Splitter for fixed-value replies. It shares the classification and single-block path
        /// with the month splitters, and continuation blocks carry a cut-off record the way
        /// separationAnswer0702Month_OLD does. In a first block it splits from the first 0209090C
        /// onward, so text before the marker is ignored, and it compares the last record with the
        /// first to decide whether to write or carry it.
        /// </summary>
        public static string separationAnswerFixedValue(string answer)
        {
            string sAnwer = String.Empty;
            string buffer = String.Empty;
            int ibuffer = 0;
            const String findSignature = "E6E700";
            const string signInitBlockSelec = "0209090C";

            //Code number
            answer = answer.Replace(" ", "");
            try
            {
                ibuffer = answer.IndexOf(findSignature);
                if (ibuffer <= 0)
                {
                    return string.Empty;
                }
                int signSelectiveBlocks = -1;
                string rezAnswer = answer.Substring(ibuffer + 6, answer.Length - ibuffer - 6);
                string domesPlomba = BasicClass.signBlockTransferAnswer(rezAnswer);
                if (domesPlomba.IndexOf("NONO") >= 0)
                {
                    signSelectiveBlocks = -1;

                }
                else
                {
                    signSelectiveBlocks = 1;
                }
                if (domesPlomba == "one block transfer in response")
                {
                    signSelectiveBlocks = 3;
                }
                if (signSelectiveBlocks == 3)
                {
                    // Same single-block path as the month splitters: the 0209090C marker is split
                    // out and put back before each piece, together with a leading '$'.
                    rezAnswer = rezAnswer.Substring(6, rezAnswer.Length - 6);
                    int servise = (int)BasicClass.HexToInt(rezAnswer.Substring(0, 2));
                    if (servise != 0)
                    {
                        return string.Empty;
                    }
                    int invokeID = (int)BasicClass.HexToInt(rezAnswer.Substring(2, 2));
                    int dataAccessResult = (int)BasicClass.HexToInt(rezAnswer.Substring(4, 2));
                    rezAnswer = rezAnswer.Substring(6, rezAnswer.Length - 6 - 6);
                    string[] arrResult = Regex.Split(rezAnswer, signInitBlockSelec);
                    foreach (string s in arrResult)
                    {
                        if (!String.IsNullOrEmpty(s))
                        {
                            buffer = buffer + "$" + signInitBlockSelec + s;
                        }
                    }
                    return buffer;
                }
                // Counter at ibuffer + 14. After the counter, the record area starts eight digits
                // further on in a first block and four digits further on in a continuation.
                int ibufferBase = ibuffer + 8 + 6;
                if (signSelectiveBlocks > 0)
                {
                    string detectedEndTimeSignature = "";
                    int intNumDate = (int)BasicClass.HexToInt(answer.Substring(ibufferBase, 8));
                    ibufferBase = ibufferBase + 8;
                    if (intNumDate == 1)
                    {
                        string bAnswer = answer.Substring(ibufferBase + 8, answer.Length - ibufferBase - 8);
                        // When 0209090C is absent, IndexOf gives −1 and the Substring below
                        // throws, which ends in the catch with String.Empty.
                        int indexDate0209090C = bAnswer.IndexOf(signInitBlockSelec);

                        detectedEndTimeSignature = signInitBlockSelec;
                        RemainderAnswer.remainderAnswer0702 = String.Empty;
                        // The split text starts at the marker, so res[0] is empty and dropped.
                        // Each remaining piece is one record and gets the marker back in front.
                        string[] res = Regex.Split(bAnswer.Substring(indexDate0209090C, bAnswer.Length - indexDate0209090C), detectedEndTimeSignature);

                        List<string> listDate = new List<string>();
                        for (int j = 0; j < res.Length; j++)
                        {
                            if (!String.IsNullOrEmpty(res[j]))
                            {
                                listDate.Add(detectedEndTimeSignature + res[j]);
                            }
                        }
                        // With two or more records, every record except the last is written, each
                        // followed by '$'. The six trailing frame digits are still attached to the
                        // last record at this point.
                        if (listDate.Count >= 2)
                        {
                            int len = listDate[0].Length;
                            //Commit signature in each block data
                            for (int j = 0; j < listDate.Count - 1; j++)
                            {
                                buffer = buffer + listDate[j] + "$";
                            }
                            // The last record is written, without its six trailing digits, only
                            // when it is exactly six digits longer than the first. If it is
                            // shorter than that, its text minus six digits is carried. If it is
                            // longer, it is neither written nor carried.
                            if (len == listDate[listDate.Count - 1].Length - 6)
                            {
                                RemainderAnswer.remainderAnswer0702 = String.Empty;
                                buffer = buffer + listDate[listDate.Count - 1].Substring(0, len) + "$";
                            }
                            if (len > listDate[listDate.Count - 1].Length - 6)
                            {
                                RemainderAnswer.remainderAnswer0702 = listDate[listDate.Count - 1].Substring(0, listDate[listDate.Count - 1].Length - 6);
                            }

                        }
                        // A single record is written with its trailing digits, and the carry stays
                        // clear.
                        if (listDate.Count == 1)
                        {
                            RemainderAnswer.remainderAnswer0702 = String.Empty;
                            buffer = buffer + listDate[0] + "$";
                        }
                    }
                    if (intNumDate > 1)
                    {
                        // Continuation: the data from ibufferBase + 4 follows the carry, which is
                        // cleared at once so that it is used only once.
                        string result = answer.Substring(ibufferBase + 4, answer.Length - ibufferBase - 4);
                        result = RemainderAnswer.remainderAnswer0702 + result;
                        RemainderAnswer.remainderAnswer0702 = String.Empty;
                        // With a carry, the split signature is the first eight digits of the
                        // carried record; otherwise it is the first eight digits of this block's
                        // data.
                        detectedEndTimeSignature = result.Substring(0, 8);
                        string[] arrBM = Regex.Split(result, detectedEndTimeSignature);

                        List<string> listDate = new List<string>();
                        for (int j = 0; j < arrBM.Length; j++)
                        {
                            if (!String.IsNullOrEmpty(arrBM[j]))
                            {
                                listDate.Add(detectedEndTimeSignature + arrBM[j]);
                            }
                        }
                        if (listDate.Count >= 2)
                        {
                            //Commit signature in each block data
                            for (int j = 0; j < listDate.Count - 1; j++)
                            {
                                // The carry is already empty in this loop, so each record except
                                // the last is written as it is, followed by '$'.
                                buffer = buffer + RemainderAnswer.remainderAnswer0702 + listDate[j] + "$";
                                RemainderAnswer.remainderAnswer0702 = String.Empty;
                            }
                            // The last record is written whole, frame digits included, when it is
                            // at least six digits longer than the first; otherwise its text minus
                            // six digits is kept for the next call.
                            if (listDate[0].Length <= listDate[listDate.Count - 1].Length - 6)
                            {
                                buffer = buffer + listDate[listDate.Count - 1] + "$";
                                RemainderAnswer.remainderAnswer0702 = String.Empty;
                            }
                            else
                            {
                                RemainderAnswer.remainderAnswer0702 = listDate[listDate.Count - 1].Substring(0, listDate[listDate.Count - 1].Length - 6);
                            }
                        }
                        if (listDate.Count == 1)
                        {
                            buffer = buffer + listDate[0] + "$";
                            RemainderAnswer.remainderAnswer0702 = String.Empty;
                        }
                    }

                }
                return buffer;

            }
            catch
            {
                sAnwer = String.Empty;
            }
            return sAnwer;
        }
        /// <summary>
        /// Day splitter. It matches separationAnswerFixedValue except that records are found by the
        /// marker 0205090C. The carry in RemainderAnswer.remainderAnswer0702 is the same field the
        /// month and fixed-value splitters use, so a day sequence and a month sequence cannot be
        /// fed in alternation.
        /// </summary>
        public static string separationAnswer0702Day(string answer)
        {
            string sAnwer = String.Empty;
            string buffer = String.Empty;
            int ibuffer = 0;
            const String findSignature = "E6E700";
            // This marker is the only difference from separationAnswerFixedValue. It is used by
            // the single-block split and by the first-block split.
            const string signInitBlockSelec = "0205090C";

            //Code number
            answer = answer.Replace(" ", "");
            try
            {
                ibuffer = answer.IndexOf(findSignature);
                if (ibuffer <= 0)
                {
                    return string.Empty;
                }
                int signSelectiveBlocks = -1;
                string rezAnswer = answer.Substring(ibuffer + 6, answer.Length - ibuffer - 6);
                string domesPlomba = BasicClass.signBlockTransferAnswer(rezAnswer);
                if (domesPlomba.IndexOf("NONO") >= 0)
                {
                    signSelectiveBlocks = -1;

                }
                else
                {
                    signSelectiveBlocks = 1;
                }
                if (domesPlomba == "one block transfer in response")
                {
                    signSelectiveBlocks = 3;
                }
                if (signSelectiveBlocks == 3)
                {
                    // The single-block path splits on 0205090C.
                    // separationValueColumnsLoadProfilDay later requires each record to begin with
                    // the pairs 02 and 05, which this marker provides.
                    rezAnswer = rezAnswer.Substring(6, rezAnswer.Length - 6);
                    int servise = (int)BasicClass.HexToInt(rezAnswer.Substring(0, 2));
                    if (servise != 0)
                    {
                        return string.Empty;
                    }
                    int invokeID = (int)BasicClass.HexToInt(rezAnswer.Substring(2, 2));
                    int dataAccessResult = (int)BasicClass.HexToInt(rezAnswer.Substring(4, 2));
                    rezAnswer = rezAnswer.Substring(6, rezAnswer.Length - 6 - 6);
                    string[] arrResult = Regex.Split(rezAnswer, signInitBlockSelec);
                    foreach (string s in arrResult)
                    {
                        if (!String.IsNullOrEmpty(s))
                        {
                            buffer = buffer + "$" + signInitBlockSelec + s;
                        }
                    }
                    return buffer;
                }
                int ibufferBase = ibuffer + 8 + 6;
                if (signSelectiveBlocks > 0)
                {
                    string detectedEndTimeSignature = "";
                    // The eight-digit counter at ibuffer + 14 chooses the path, as in the
                    // fixed-value splitter: 1 starts a sequence, and above 1 continues one.
                    int intNumDate = (int)BasicClass.HexToInt(answer.Substring(ibufferBase, 8));
                    ibufferBase = ibufferBase + 8;
                    if (intNumDate == 1)
                    {
                        string bAnswer = answer.Substring(ibufferBase + 8, answer.Length - ibufferBase - 8);
                        int indexDate0209090C = bAnswer.IndexOf(signInitBlockSelec);

                        detectedEndTimeSignature = signInitBlockSelec;
                        // Resetting the shared carry here also throws away anything a month or
                        // fixed-value call left behind.
                        RemainderAnswer.remainderAnswer0702 = String.Empty;
                        // The split starts at the first 0205090C, so res[0] is empty. A record
                        // area without the marker gives IndexOf −1, and Substring throws into the
                        // catch.
                        string[] res = Regex.Split(bAnswer.Substring(indexDate0209090C, bAnswer.Length - indexDate0209090C), detectedEndTimeSignature);

                        List<string> listDate = new List<string>();
                        for (int j = 0; j < res.Length; j++)
                        {      
                            if (!String.IsNullOrEmpty(res[j]))
                            {
                                listDate.Add(detectedEndTimeSignature + res[j]);
                            }
                        }
                        if (listDate.Count >= 2)
                        {
                            int len = listDate[0].Length;
                            //Commit signature in each block data
                            for (int j = 0; j < listDate.Count - 1; j++)
                            {
                                buffer = buffer + listDate[j] + "$";
                            }
                            // The last record is written only when it is exactly six digits longer
                            // than the first; if it is shorter, it is carried without the six
                            // digits for the next block.
                            if (len == listDate[listDate.Count - 1].Length - 6)
                            {
                                RemainderAnswer.remainderAnswer0702 = String.Empty;
                                buffer = buffer + listDate[listDate.Count - 1].Substring(0, len) + "$";
                            }
                            if (len > listDate[listDate.Count - 1].Length - 6)
                            {
                                RemainderAnswer.remainderAnswer0702 = listDate[listDate.Count - 1].Substring(0, listDate[listDate.Count - 1].Length - 6);
                            }

                        }
                        if (listDate.Count == 1)
                        {
                            RemainderAnswer.remainderAnswer0702 = String.Empty;
                            buffer = buffer + listDate[0] + "$";
                        }
                    }
                    if (intNumDate > 1)
                    {
                        // Continuation: the data starts four digits after the counter's end, and
                        // the carry from the previous day block is put in front of it.
                        string result = answer.Substring(ibufferBase + 4, answer.Length - ibufferBase - 4);
                        result = RemainderAnswer.remainderAnswer0702 + result;
                        RemainderAnswer.remainderAnswer0702 = String.Empty;
                        detectedEndTimeSignature = result.Substring(0, 8);
                        string[] arrBM = Regex.Split(result, detectedEndTimeSignature);

                        List<string> listDate = new List<string>();
                        for (int j = 0; j < arrBM.Length; j++)
                        {
                            if (!String.IsNullOrEmpty(arrBM[j]))
                            {
                                listDate.Add(detectedEndTimeSignature + arrBM[j]);
                            }
                        }
                        // As in the other splitters, the carry is empty inside this loop. The last
                        // record is written whole when it is long enough and is carried minus six
                        // digits when it is not.
                        if (listDate.Count >= 2)
                        {
                            //Commit signature in each block data
                            for (int j = 0; j < listDate.Count - 1; j++)
                            {
                                buffer = buffer + RemainderAnswer.remainderAnswer0702 + listDate[j] + "$";
                                RemainderAnswer.remainderAnswer0702 = String.Empty;
                            }
                            if (listDate[0].Length <= listDate[listDate.Count - 1].Length - 6)
                            {
                                buffer = buffer + listDate[listDate.Count - 1] + "$";
                                RemainderAnswer.remainderAnswer0702 = String.Empty;
                            }
                            else
                            {
                                RemainderAnswer.remainderAnswer0702 = listDate[listDate.Count - 1].Substring(0, listDate[listDate.Count - 1].Length - 6);
                            }
                        }
                        if (listDate.Count == 1)
                        {
                            buffer = buffer + listDate[0] + "$";
                            RemainderAnswer.remainderAnswer0702 = String.Empty;
                        }
                    }

                }
                return buffer;

            }
            catch
            {
                sAnwer = String.Empty;
            }
            return sAnwer;

        }


        /// <summary>
        /// Splits a reply like separationAnswer0702 but on a four-digit signature instead of eight.
        /// The signature is taken after BasicClass.signValueString: at intBuff + 28 when the
        /// counter after the match is 1, and at intBuff + 24 otherwise. Records get a leading '$'
        /// and the signature put back in front. A single record loses only its last two digits, and
        /// without a signValueString match past index 0 the result is empty.
        /// </summary>
        public static string separationAnswer0702DateSeparation(string answer)
        {
            string sAnwer = String.Empty;
            string buffer = String.Empty;
            answer = answer.Replace(" ", "");
            try
            {
                // E6E700 must appear past position 0, as in the other splitters, or the result is
                // String.Empty.
                if (answer.IndexOf("E6E700") <= 0)
                {
                    return string.Empty;
                }
                int intBuff = -1;
                intBuff = answer.IndexOf(BasicClass.signValueString);
                if (intBuff > 0)
                {
                    string detectedStartTimeSignature = String.Empty;
                    String detectedEndTimeSignature = String.Empty;
                    detectedStartTimeSignature = answer.Substring(intBuff + 6, 2);
                    int intsignID0 = Convert.ToInt32(answer.Substring(intBuff + 6, 2));
                    // The eight digits at intBuff + 8 are the counter that picks the signature
                    // position below. A value of 1 moves the signature four digits further along.
                    int intNumDate = (int)BasicClass.HexToInt(answer.Substring(intBuff + 8, 8));
                    String signDate = answer.Substring(intBuff + 8, 8);
                    // The reads in this block reach up to intBuff + 32. A reply too short for them
                    // throws inside the try and returns String.Empty.
                    int year = (int)BasicClass.HexToInt(answer.Substring(intBuff + 8 + 12, 2));
                    String hexYear = answer.Substring(intBuff + 8 + 8, 2);
                    int month = (int)BasicClass.HexToInt(answer.Substring(intBuff + 8 + 2 + 12, 2));
                    String hexMonth = answer.Substring(intBuff + 8 + 2 + 8, 2);
                    int day = (int)BasicClass.HexToInt(answer.Substring(intBuff + 8 + 4 + 12, 2));
                    String hexDay = answer.Substring(intBuff + 8 + 4 + 8, 2);
                    int hourDay = (int)BasicClass.HexToInt(answer.Substring(intBuff + 8 + 6 + 12, 2));
                    String hexHourDay = answer.Substring(intBuff + 8 + 6 + 8, 2);
                    String hexDate = answer.Substring(intBuff + 8 + 8 + 8, 8);
                    // When the counter is 1, the signature is the four digits at intBuff + 28;
                    // otherwise it is the four at intBuff + 24.
                    if (intNumDate == 0x01)
                    {
                        String hexEndDate = answer.Substring(intBuff + 8 + 8 + 8, 8);
                        detectedEndTimeSignature = answer.Substring(intBuff + 8 + 8 + 12, 4);
                    }
                    else
                    {
                        String hexEndDate = answer.Substring(intBuff + 8 + 12, 8);
                        detectedEndTimeSignature = answer.Substring(intBuff + 8 + 8 + 8, 4);
                    }

                    // The whole answer is split, so piece 0 holds the header up to the first
                    // signature and is not used.
                    string[] arrBM = Regex.Split(answer, detectedEndTimeSignature);
                    if (arrBM.Length == 2)
                    {
                        // One record: only the last two digits are removed here, where
                        // separationAnswer0702 removes six.
                        buffer = buffer + "$" + detectedEndTimeSignature + arrBM[1].Substring(0,arrBM[1].Length-2);
                        return buffer;
                    }
                    if (arrBM.Length > 2)
                    {
                        // Several records: the length of the first caps the last, as in
                        // separationAnswer0702. A last piece shorter than the first throws into
                        // the catch.
                        int lenBuffer = arrBM[1].Length;
                        //Commit signature in each block data
                        for (int j = 1; j < arrBM.Length - 1; j++)
                        {
                            buffer = buffer + "$" + detectedEndTimeSignature + arrBM[j];
                        }
                        buffer = buffer + "$" + detectedEndTimeSignature + arrBM[arrBM.Length - 1].Substring(0, lenBuffer);
                        return buffer;
                    }
                }
                return buffer;

            }
            catch
            {
                sAnwer = String.Empty;
            }
            return sAnwer;
        }
        /// <summary>
        /// Turns the '$'-separated splitter output into one 'date$v1$v2$v3$v4' entry per record,
        /// with fixed widths. A record must start with the pair 09. The time stamp is taken from
        /// digits 4 to 27, and four values follow in ten-digit steps, each a type pair plus eight
        /// value digits, printed as int. A record that throws is skipped by the catch inside the
        /// loop. A bad time stamp does not throw; it just leaves the date field empty.
        /// </summary>
        public static List<string> separationValueColumnsLoadProfilOLD(string sepAnswer)
        {
            List<string> resultList = new List<string>();
            string[] arrp = sepAnswer.Split('$');
            foreach (string s in arrp)
            {
                try
                {
                    String sBuffer = String.Empty;
                    if (String.IsNullOrEmpty(s))
                    {
                        continue;
                    }
                    // Records whose first pair is not 9 are skipped, and so are the empty pieces
                    // produced by a leading or trailing '$'.
                    if (BasicClass.HexToInt(s.Substring(0, 2)) != 9)
                    {
                        continue;
                    }
                    //090C07D9020A180B2D3200800000
                    //090C07 D9020A 18 0B2D32 00800000
                    string ss = compactAnalysis08_00_00_01_00_00_255_02(s.Substring(4, 24));
                    // compactAnalysis08_00_00_01_00_00_255_02 reads only the first 16 of the 24
                    // digits passed to it and returns String.Empty when they do not form a valid
                    // date-time.
                    sBuffer = sBuffer + ss;
                    string buffer = String.Empty;
                    int typeValue = (int)BasicClass.HexToInt(s.Substring(28, 2)); //type+value
                    // The fourth value ends at digit 68 (58 + 2 + 8). A shorter record throws and
                    // is skipped without affecting the others.
                    buffer = ((int)BasicClass.HexToInt(s.Substring(30, 8))).ToString();
                    sBuffer = sBuffer + "$" + buffer;
                    typeValue = (int)BasicClass.HexToInt(s.Substring(38, 2)); //type+value
                    buffer = ((int)BasicClass.HexToInt(s.Substring(40, 8))).ToString();
                    sBuffer = sBuffer + "$" + buffer;
                    typeValue = (int)BasicClass.HexToInt(s.Substring(48, 2)); //type+value
                    buffer = ((int)BasicClass.HexToInt(s.Substring(50, 8))).ToString();
                    sBuffer = sBuffer + "$" + buffer;
                    typeValue = (int)BasicClass.HexToInt(s.Substring(58, 2)); //type+value
                    buffer = ((int)BasicClass.HexToInt(s.Substring(60, 8))).ToString();
                    sBuffer = sBuffer + "$" + buffer;
                    // sBuffer always holds the four '$' separators here, so every record that gets
                    // this far is added, even one with an empty date.
                    if (!String.IsNullOrEmpty(sBuffer))
                    {
                        resultList.Add(sBuffer);
                    }
                }
                catch
                {

                }
            }
            return resultList;
        }
        /// <summary>
        /// Typed load-profile decoder. After the time stamp, each value is a type pair followed by
        /// as many bytes as LenValue gives for that type, and PresentsValue prints it. The cursor
        /// mas moves 2 digits for the type and 2 × LenValue for the value, so a type-6 value takes
        /// 10 digits and a type-20 or type-21 value takes 18. The catch is inside the loop, so a
        /// failure skips only that record.
        /// </summary>
        public static List<string> separationValueColumnsLoadProfil(string sepAnswer)
        {
            List<string> resultList = new List<string>();
            string[] arrp = sepAnswer.Split('$');
            foreach (string s in arrp)
            {
                try
                {
                    String sBuffer = String.Empty;
                    if (String.IsNullOrEmpty(s))
                    {
                        continue;
                    }
                    // A record must start with the pair 9; empty pieces and any other record are
                    // skipped.
                    if (BasicClass.HexToInt(s.Substring(0, 2)) != 9)
                    {
                        continue;
                    }
                    //090C07D9020A180B2D3200800000
                    //090C07 D9020A 18 0B2D32 00800000
                    string ss = compactAnalysis08_00_00_01_00_00_255_02(s.Substring(4, 24));

                    // mas starts right after the time stamp, at digit 28, and gets shorter as each
                    // value is consumed.
                    string mas=s.Substring(28,s.Length-28);
                    sBuffer = sBuffer + ss;
                    string buffer = String.Empty;

                    var typeValue1 = (int)BasicClass.HexToInt(mas.Substring(0, 2));
                    // Example: a type pair read as 6 gives result 4, so the next 8 digits are the
                    // value and mas then moves past them. A type with no LenValue entry gives 0,
                    // so an empty value is printed and nothing is skipped.
                    var result = LenValue(typeValue1);
                    mas = mas.Substring(2, mas.Length-2);
                    string ssValue = mas.Substring(0, 2 * result);
                    buffer = PresentsValue(typeValue1, ssValue);
                    sBuffer = sBuffer + "$" + buffer;

                    // Cutting 2 × result digits keeps mas lined up on the next type pair.
                    mas = mas.Substring(2*result, (mas.Length-2*result));
                    int typeValue2 = (int)BasicClass.HexToInt(mas.Substring(0, 2));
                    result = LenValue(typeValue2);
                    mas = mas.Substring(2, mas.Length - 2);
                    ssValue = mas.Substring(0, 2 * result);
                    buffer = PresentsValue(typeValue2, ssValue);
                    sBuffer = sBuffer + "$" + buffer;

                    mas = mas.Substring(2 * result, (mas.Length - 2 * result));
                    int typeValue3 = (int)BasicClass.HexToInt(mas.Substring(0, 2));
                    result = LenValue(typeValue3);
                    mas = mas.Substring(2, mas.Length - 2);
                    ssValue = mas.Substring(0, 2 * result);
                    buffer = PresentsValue(typeValue3, ssValue);
                    sBuffer = sBuffer + "$" + buffer;

                    mas = mas.Substring(2 * result, (mas.Length - 2 * result));
                    result = LenValue(typeValue3);
                    mas = mas.Substring(2, mas.Length - 2);
                    ssValue = mas.Substring(0, 2 * result);
                    buffer = PresentsValue(typeValue3, ssValue);
                    sBuffer = sBuffer + "$" + buffer;
                    if (!String.IsNullOrEmpty(sBuffer))
                    {
                        resultList.Add(sBuffer);
                    }
                }
                catch (SystemException)
                {
                }
            }
            return resultList;
        }
        /// <summary>
        /// Fixed-width month decoder. Records that do not contain 0209090C are skipped. For the
        /// others, the first eight digits are removed, and one more digit is dropped when the next
        /// one is not 0. The time stamp is the next 24 digits, and eight values follow, each ten
        /// digits (a type pair plus eight value digits) printed as int. There is no try, so a short
        /// or malformed record throws to the caller and no list is returned.
        /// </summary>
        public static List<string> separationValueColumnsLoadProfilMonthOLD(string sepAnswer)
        {
            List<string> resultList = new List<string>();
            string[] arrp = sepAnswer.Split('$');
            foreach (string s1 in arrp)
            {
              if (String.IsNullOrEmpty(s1))
                {
                    continue;
                }
 
                string s = s1;
                // The marker may be anywhere in the record, but the trimming below removes the
                // first eight digits as if the marker led the record.
                if (s.IndexOf("0209090C")>=0)
                {
                    string sBuffer = String.Empty;
                    // When the digit after the eight removed ones is not 0, one more digit is
                    // dropped, so the time stamp is read from the following digit.
                    s = s.Substring(8, s1.Length-8);
                    if (!(s.Substring(0, 1) == "0"))
                    {
                        s = s.Substring(1, s.Length - 1);
                    }
                    //090C07D9020A180B2D3200800000
                    //090C07 D9020A 18 0B2D32 00800000
                    string ss = compactAnalysis08_00_00_01_00_00_255_02(s.Substring(0, 24));
                    // The time stamp is the first of nine '$'-separated fields: the date text and
                    // then eight int values.
                    sBuffer = sBuffer + ss;
                    string buffer = String.Empty;
                    string mas = String.Empty;
                    // mas holds the values. Each of the eight steps reads ten digits, so at least
                    // 80 digits must follow the time stamp, or a Substring throws.
                    mas = s.Substring(24, (s.Length - 24));

                        int typeValue = (int)BasicClass.HexToInt(mas.Substring(0, 2)); //type+value
                        buffer = ((int)BasicClass.HexToInt(mas.Substring(2, 8))).ToString();
                        sBuffer = sBuffer + "$" + buffer;
                        mas = mas.Substring(10, (mas.Length - 10));
                        typeValue = (int)BasicClass.HexToInt(mas.Substring(0, 2)); //type+value
                        buffer = ((int)BasicClass.HexToInt(mas.Substring(2, 8))).ToString();
                        sBuffer = sBuffer + "$" + buffer;
                        mas = mas.Substring(10, (mas.Length - 10));
                        typeValue = (int)BasicClass.HexToInt(mas.Substring(0, 2)); //type+value
                        buffer = ((int)BasicClass.HexToInt(mas.Substring(2, 8))).ToString();
                        sBuffer = sBuffer + "$" + buffer;
                        mas = mas.Substring(10, (mas.Length - 10));
                        typeValue = (int)BasicClass.HexToInt(mas.Substring(0, 2)); //type+value
                        buffer = ((int)BasicClass.HexToInt(mas.Substring(2, 8))).ToString();
                        sBuffer = sBuffer + "$" + buffer;
                        mas = mas.Substring(10, (mas.Length - 10));
                        typeValue = (int)BasicClass.HexToInt(mas.Substring(0, 2)); //type+value
                        buffer = ((int)BasicClass.HexToInt(mas.Substring(2, 8))).ToString();
                        sBuffer = sBuffer + "$" + buffer;
                        mas = mas.Substring(10, (mas.Length - 10));
                        typeValue = (int)BasicClass.HexToInt(mas.Substring(0, 2)); //type+value
                        buffer = ((int)BasicClass.HexToInt(mas.Substring(2, 8))).ToString();
                        sBuffer = sBuffer + "$" + buffer;
                        mas = mas.Substring(10, (mas.Length - 10));
                        typeValue = (int)BasicClass.HexToInt(mas.Substring(0, 2)); //type+value
                        buffer = ((int)BasicClass.HexToInt(mas.Substring(2, 8))).ToString();
                        sBuffer = sBuffer + "$" + buffer;
                        mas = mas.Substring(10, (mas.Length - 10));
                        typeValue = (int)BasicClass.HexToInt(mas.Substring(0, 2)); //type+value
                        buffer = ((int)BasicClass.HexToInt(mas.Substring(2, 8))).ToString();
                        sBuffer = sBuffer + "$" + buffer;

                        if (!String.IsNullOrEmpty(sBuffer))
                        {
                            resultList.Add(sBuffer);
                        }
                }

            }
            return resultList;
        }
        /// <summary>
        /// Typed month decoder. It selects and lines up records like
        /// separationValueColumnsLoadProfilMonthOLD, but reads each of the eight values with
        /// LenValue and prints it with PresentsValue, so 64-bit types 20 and 21 keep their full
        /// width. As there is no try, a record too short for its types throws to the caller.
        /// </summary>
        public static List<string> separationValueColumnsLoadProfilMonth(string sepAnswer)
        {
            List<string> resultList = new List<string>();
            string[] arrp = sepAnswer.Split('$');
            foreach (string s1 in arrp)
            {
                if (String.IsNullOrEmpty(s1))
                {
                    continue;
                }

                string s = s1;
                // Only records containing 0209090C are decoded. Pieces without the marker, such as
                // the empty ones around the separators, produce nothing.
                if (s.IndexOf("0209090C") >= 0)
                {
                    string sBuffer = String.Empty;
                    s = s.Substring(8, s1.Length - 8);
                    if (!(s.Substring(0, 1) == "0"))
                    {
                        s = s.Substring(1, s.Length - 1);
                    }
                    //090C07D9020A180B2D3200800000
                    //090C07 D9020A 18 0B2D32 00800000
                    string ss = compactAnalysis08_00_00_01_00_00_255_02(s.Substring(0, 24));
                    sBuffer = sBuffer + ss;
                    string buffer = String.Empty;
                    string mas = String.Empty;
                    // mas starts after the 24-digit time stamp block and holds the eight typed
                    // values one after another.
                    mas = s.Substring(24, (s.Length - 24));
                    // Example: a type pair read as 6 takes the next 8 digits as its value, so the
                    // cursor moves 10 digits. A type pair read as 21 takes 16 digits and moves 18.
                    int typeValue1 = (int)BasicClass.HexToInt(mas.Substring(0, 2));
                    int result = 0;
                    result = LenValue(typeValue1);
                    mas = mas.Substring(2, mas.Length - 2);
                    string ssValue = mas.Substring(0, 2 * result);
                    buffer = PresentsValue(typeValue1, ssValue);
                    sBuffer = sBuffer + "$" + buffer;
                    // When LenValue gives 0, nothing is cut, so the next type pair is read from
                    // where this value's digits would start.
                    mas = mas.Substring( 2*result, (mas.Length - 2*result));
                    int typeValue2 = (int)BasicClass.HexToInt(mas.Substring(0, 2));
                    result = LenValue(typeValue2);
                    mas = mas.Substring(2, mas.Length - 2);
                    ssValue = mas.Substring(0, 2 * result);
                    buffer = PresentsValue(typeValue2, ssValue);
                    sBuffer = sBuffer + "$" + buffer;
                    mas = mas.Substring(2 * result, (mas.Length - 2 * result));


                    int typeValue3 = (int)BasicClass.HexToInt(mas.Substring(0, 2));
                    result = LenValue(typeValue3);
                    mas = mas.Substring(2, mas.Length - 2);
                    ssValue = mas.Substring(0, 2 * result);
                    buffer = PresentsValue(typeValue3, ssValue);
                    sBuffer = sBuffer + "$" + buffer;
                    mas = mas.Substring(2 * result, (mas.Length - 2 * result));

                    int typeValue4 = (int)BasicClass.HexToInt(mas.Substring(0, 2));
                    result = LenValue(typeValue4);
                    mas = mas.Substring(2, mas.Length - 2);
                    ssValue = mas.Substring(0, 2 * result);
                    buffer = PresentsValue(typeValue4, ssValue);
                    sBuffer = sBuffer + "$" + buffer;
                    mas = mas.Substring(2 * result, (mas.Length - 2 * result));

                    int typeValue5 = (int)BasicClass.HexToInt(mas.Substring(0, 2));
                    result = LenValue(typeValue5);
                    mas = mas.Substring(2, mas.Length - 2);
                    ssValue = mas.Substring(0, 2 * result);
                    buffer = PresentsValue(typeValue5, ssValue);
                    sBuffer = sBuffer + "$" + buffer;
                    mas = mas.Substring(2 * result, (mas.Length - 2 * result));

                    int typeValue6 = (int)BasicClass.HexToInt(mas.Substring(0, 2));
                    result = LenValue(typeValue6);
                    mas = mas.Substring(2, mas.Length - 2);
                    ssValue = mas.Substring(0, 2 * result);
                    buffer = PresentsValue(typeValue6, ssValue);
                    sBuffer = sBuffer + "$" + buffer;
                    mas = mas.Substring(2 * result, (mas.Length - 2 * result));

                    int typeValue7 = (int)BasicClass.HexToInt(mas.Substring(0, 2));
                    result = LenValue(typeValue7);
                    mas = mas.Substring(2, mas.Length - 2);
                    ssValue = mas.Substring(0, 2 * result);
                    buffer = PresentsValue(typeValue7, ssValue);
                    sBuffer = sBuffer + "$" + buffer;
                    mas = mas.Substring(2 * result, (mas.Length - 2 * result));

                    int typeValue8 = (int)BasicClass.HexToInt(mas.Substring(0, 2));
                    result = LenValue(typeValue8);
                    mas = mas.Substring(2, mas.Length - 2);
                    ssValue = mas.Substring(0, 2 * result);
                    buffer = PresentsValue(typeValue8, ssValue);
                    sBuffer = sBuffer + "$" + buffer;

                    if (!String.IsNullOrEmpty(sBuffer))
                    {
                        resultList.Add(sBuffer);
                    }
                }

            }
            return resultList;
        }
        /// <summary>
        /// Day decoder: each record must start with the pairs 02 and 05. After those four digits, a
        /// record whose next pair is 09 gives a time stamp from digits 4 to 27 and four int values
        /// of eight digits each, at 30, 40, 50 and 60. Records whose next pair is not 09 add
        /// nothing. Nothing is caught, so a short record throws to the caller.
        /// </summary>
        public static List<string> separationValueColumnsLoadProfilDay(string sepAnswer)
        {
            List<string> resultList = new List<string>();
            string[] arrp = sepAnswer.Split('$');
            foreach (string s in arrp)
            {
                if (!String.IsNullOrEmpty(s))
                {
                    // Unlike the other column decoders, a record that fails the 02/05 header check
                    // ends the loop: resultList is returned with only the records before it.
                    if (BasicClass.HexToInt(s.Substring(0, 2)) != 2)
                    {
                        return resultList;
                    }
                    if (BasicClass.HexToInt(s.Substring(2, 2)) != 5)
                    {
                        return resultList;
                    }
                    // ss drops the four header digits. A record that begins with 0205090C
                    // therefore leaves ss starting with 090C, and the 09 test below passes.
                    string ss = s.Substring(4, s.Length - 4);
                    string sBuffer = String.Empty;

                    if ((!String.IsNullOrEmpty(ss)) && ((int)BasicClass.HexToInt(ss.Substring(0, 2)) == 9))
                    {
                        // The value widths are fixed here, unlike in the typed decoders. Each
                        // value is eight digits after a two-digit type pair, printed as int.
                        string ss1 = compactAnalysis08_00_00_01_00_00_255_02(ss.Substring(4, 24));
                        sBuffer = sBuffer + ss1;
                        string buffer = String.Empty;
                        BasicClass.HexToInt(ss.Substring(28, 2)); //type+value
                        buffer = ((int)BasicClass.HexToInt(ss.Substring(30, 8))).ToString();
                        sBuffer = sBuffer + "$" + buffer;
                        BasicClass.HexToInt(ss.Substring(38, 2)); //type+value
                        buffer = ((int)BasicClass.HexToInt(ss.Substring(40, 8))).ToString();
                        sBuffer = sBuffer + "$" + buffer;
                        BasicClass.HexToInt(ss.Substring(48, 2)); //type+value
                        buffer = ((int)BasicClass.HexToInt(ss.Substring(50, 8))).ToString();
                        sBuffer = sBuffer + "$" + buffer;
                        BasicClass.HexToInt(ss.Substring(58, 2)); //type+value
                        buffer = ((int)BasicClass.HexToInt(ss.Substring(60, 8))).ToString();
                        sBuffer = sBuffer + "$" + buffer;

                        if (!String.IsNullOrEmpty(sBuffer))
                        {
                            resultList.Add(sBuffer);
                        }
                    }
                }

            }
            return resultList;
        }
        /// <summary>
        /// Parses a packed date-time written in hex and returns DateTime.ToString() text, which
        /// uses the current culture. The first four digits together are the year; the pairs after
        /// them are month, day, day of week, hour, minute and second, in that order. The
        /// day-of-week pair is read, but the DateTime constructor does not take it. Any exception
        /// returns String.Empty, and the event parsers' Convert.ToDateTime then rejects that empty
        /// text.
        /// </summary>
        public static string compactAnalysis08_00_00_01_00_00_255_02(string answer)
        {
            string result = String.Empty;
            // Spaces are removed so that text still holding byte separators lines up with the
            // fixed offsets below.
            answer = answer.Replace(" ", "");
            try
            {
                string sQ0 = answer.Substring(0, 2);
                string sZ0 = answer.Substring(2, 2);

                string sYears = answer.Substring(4, 2);
                string sQ1 = answer.Substring(6, 2);
                string sN1 = answer.Substring(8, 2);
                string sQ2 = answer.Substring(10, 2);
                string sQ3 = answer.Substring(12, 2);
                string sQ4 = answer.Substring(14, 2);

                // The seconds pair ends at digit 16, so at least 16 digits are needed; the callers
                // pass 16 or 24.
                int year = (int)BasicClass.HexToInt(sQ0 + sZ0);
                int month = (int)BasicClass.HexToInt(sYears);
                int day = (int)BasicClass.HexToInt(sQ1);
                int dayOfWeek = (int)BasicClass.HexToInt(sN1);
                int hour = (int)BasicClass.HexToInt(sQ2);
                int min = (int)BasicClass.HexToInt(sQ3);
                int sec = (int)BasicClass.HexToInt(sQ4);

                // The DateTime constructor throws ArgumentOutOfRangeException for an invalid
                // combination, such as month 0 or day 31 in a 30-day month, and the catch turns
                // that into String.Empty.
                DateTime dateTime = new DateTime(year, month, day, hour, min, sec);
                return dateTime.ToString();
            }
            catch
            {
                return String.Empty;
            }
        }
        /// <summary>
        /// Builds the hex text for a start-of-period time stamp. It is the prefix "09 0C", then
        /// year, month, day, day of week in the 1 to 7 form from dayOfWeek090CDateTime, hour,
        /// minute and second, then FF, 8000, and the status pair from
        /// statusSelectiveDateTimeBeginPeriod. Any exception, such as a missing Status setting in
        /// the status lookup, returns String.Empty.
        /// </summary>
        public static string compactString090CDateTimeBeginPeriod(DateTime dt)
        {
            string resString = String.Empty;
            try
            {
                // IntToHexLength gets width 4 for the year and 2 for every other field. The
                // literal prefix has a space between 09 and 0C, so the returned text is one
                // character longer than its hex digits.
                string answer1 = "09 0C"+BasicClass.IntToHexLength(dt.Year, 4) + BasicClass.IntToHexLength(dt.Month, 2) + BasicClass.IntToHexLength(dt.Day, 2);
                int sysDayOfWeek = dayOfWeek090CDateTime((int)dt.DayOfWeek);
                string answer2 = answer1  + BasicClass.IntToHexLength(sysDayOfWeek, 2) + BasicClass.IntToHexLength(dt.Hour, 2) + BasicClass.IntToHexLength(dt.Minute, 2) + BasicClass.IntToHexLength(dt.Second, 2);
                
                //Дополнительная информация 8000
                string answer3 = "8000";
                // FF and 8000 are fixed in this builder, so only the trailing status pair depends
                // on the settings and the date.
                string answer4 = answer2  + "FF" + answer3;
                string answer5 = statusSelectiveDateTimeBeginPeriod(dt);
                string answer6 = answer4  + answer5;
                return answer6;
            }
            catch
            {
                return String.Empty;
            }
        }
        /// <summary>
        /// Same layout as compactString090CDateTimeBeginPeriod, but driven by a DeviationArgument.
        /// The four deviation digits come from deviationSelectiveDateTime instead of the fixed
        /// 8000, and the status pair comes from the DeviationArgument overload of
        /// statusSelectiveDateTimeBeginPeriod. A non-numeric timeZone makes Convert.ToInt32 throw
        /// inside deviationSelectiveDateTime, and this catch turns that into String.Empty.
        /// </summary>
        public static string compactString090CDateTimeBeginEndPeriod(DeviationArgument deviationArgument)
        {
            string resString = String.Empty;
            DateTime dt = deviationArgument.dateTime;
            try
            {
                string answer1 = "09 0C" + BasicClass.IntToHexLength(dt.Year, 4) + BasicClass.IntToHexLength(dt.Month, 2) + BasicClass.IntToHexLength(dt.Day, 2);
                int sysDayOfWeek = dayOfWeek090CDateTime((int)dt.DayOfWeek);
                string answer2 = answer1 + BasicClass.IntToHexLength(sysDayOfWeek, 2) + BasicClass.IntToHexLength(dt.Hour, 2) + BasicClass.IntToHexLength(dt.Minute, 2) + BasicClass.IntToHexLength(dt.Second, 2);
                int msec = dt.Millisecond & 99;
                string answer12 = answer2 + BasicClass.IntToHexLength(msec, 2);
                // The result can still be 8000 when timeZone is exactly 8000 or when none of the
                // mode rules applies.
                string answer3 = deviationSelectiveDateTime(deviationArgument);
                string answer4 = answer12 + answer3;
                string answer5 = statusSelectiveDateTimeBeginPeriod(deviationArgument);
                string answer6 = answer4 + answer5;
                return answer6;
            }
            catch
            {
                return String.Empty;
            }
        }
        /// <summary>
        /// End-of-period counterpart of compactString090CDateTimeBeginPeriod. Only the status pair
        /// differs; it comes from statusSelectiveDateTimeEndPeriod.
        /// </summary>
        public static string compactString090CDateTimeEndPeriod(DateTime dt)
        {
            string resString = String.Empty;
            try
            {
                string answer1 = "09 0C"+BasicClass.IntToHexLength(dt.Year, 4) + BasicClass.IntToHexLength(dt.Month, 2) + BasicClass.IntToHexLength(dt.Day, 2);
                int sysDayOfWeek = dayOfWeek090CDateTime((int)dt.DayOfWeek);
                string answer2 = answer1 + BasicClass.IntToHexLength(sysDayOfWeek, 2) + BasicClass.IntToHexLength(dt.Hour, 2) + BasicClass.IntToHexLength(dt.Minute, 2) + BasicClass.IntToHexLength(dt.Second, 2);

                //Дополнительная информация 8000
                string answer3 = "8000";
                string answer4 = answer2 + "FF" + answer3;
                string answer5 = statusSelectiveDateTimeEndPeriod(dt);
                string answer6 = answer4 + answer5;
                return answer6;
            }
            catch
            {
                return String.Empty;
            }
        }
        /// <summary>
        /// Converts .NET DayOfWeek numbering, where Sunday is 0 and Saturday is 6, to a 1 to 7
        /// numbering in which Sunday is 7. Monday stays 1 and Saturday stays 6.
        /// </summary>
        static private int dayOfWeek090CDateTime(int dayofWeek)
        {
            if (dayofWeek==0)
            {
                return 7;
            }
            else
            {
                return dayofWeek;
            }
        }
        /// <summary>
        /// Returns the four deviation digits for a selector. timeZone is parsed as a decimal
        /// integer and written as the last four digits of its eight-digit upper-case hex form, with
        /// 60 added when the relevant status is 80. Example: 180 gives 000000B4, so the result is
        /// 00B4; with status 80 it becomes 240, so 00F0. The rules are checked in order: the 8000
        /// pass-through, then MANUAL, then disableTransferWinterSummer 00 or 01, and otherwise the
        /// default 8000.
        /// </summary>
        public static string deviationSelectiveDateTime(DeviationArgument deviationArgument)
        {
            string defaultDeviationTimeZone = "8000";
            // The text "8000" is compared before any parsing, so it is passed through unchanged
            // and never read as a number.
            if (deviationArgument.timeZone == "8000")
            {
                return "8000";
            }
            // MANUAL mode takes the status from the argument: statusPeriodBegin when
            // signEndBeginPeriod is 00, and statusPeriodEnd when it is 01. Any other
            // signEndBeginPeriod leaves this block and falls through to the
            // disableTransferWinterSummer rules.
            if (deviationArgument.status == "MANUAL")
            {
                int domesBlok = Convert.ToInt32(deviationArgument.timeZone);
                if (deviationArgument.signEndBeginPeriod == "00")
                {
                    if (deviationArgument.statusPeriodBegin == "80")
                    {
                        domesBlok = domesBlok + 60;
                    }
                    // X8 always gives eight digits, in two's complement for negatives, so
                    // Substring(4, 4) keeps the low 16 bits. Example: −60 gives FFFFFFC4, so the
                    // result is FFC4.
                    defaultDeviationTimeZone = domesBlok.ToString("X8").Substring(4, 4);
                    return defaultDeviationTimeZone;
                }
                if (deviationArgument.signEndBeginPeriod == "01")
                {
                    if (deviationArgument.statusPeriodEnd == "80")
                    {
                        domesBlok = domesBlok + 60;
                    }
                    defaultDeviationTimeZone = domesBlok.ToString("X8").Substring(4, 4);
                    return defaultDeviationTimeZone;
                }
            }
            // disableTransferWinterSummer 00: the parsed timeZone is used as it is, with no
            // date-dependent adjustment.
            if (deviationArgument.disableTransferWinterSummer == "00")
            {
                defaultDeviationTimeZone = Convert.ToInt32(deviationArgument.timeZone).ToString("X8").Substring(4, 4);
                return defaultDeviationTimeZone;
            } 
            // Automatic adjustment: the window runs from the lastSandy date for month 3 plus three
            // hours to the lastSandy date for month 10 plus two hours, with both ends excluded.
            // Inside the window, 60 is added before formatting.
            if (deviationArgument.disableTransferWinterSummer == "01")
            {
                DateTime dataTimeStartSystemSummer = BasicClass.lastSandy(3, deviationArgument.dateTime);
                dataTimeStartSystemSummer=dataTimeStartSystemSummer.AddHours(3);
                DateTime dataTimeEndSystemSummer = BasicClass.lastSandy(10, deviationArgument.dateTime);
                dataTimeEndSystemSummer=dataTimeEndSystemSummer.AddHours(2);
                string statusSelectiveTime = "FF";
                if (deviationArgument.dateTime > dataTimeStartSystemSummer && deviationArgument.dateTime < dataTimeEndSystemSummer)
                {
                    statusSelectiveTime = "80";
                }
                else
                {
                    statusSelectiveTime = "00";
                }
                int bufferintTimeZone = Convert.ToInt32(deviationArgument.timeZone);
                if (statusSelectiveTime == "80")
                {
                    bufferintTimeZone = bufferintTimeZone + 60;
                }
                defaultDeviationTimeZone = bufferintTimeZone.ToString("X8").Substring(4, 4);
                return defaultDeviationTimeZone;
            }

            return defaultDeviationTimeZone;
        }
        /// <summary>
        /// Status pair for a start-of-period time stamp, read from the app settings. When Status is
        /// not empty, the StatusPeriodBegin setting is returned. The exception is AUTO mode with
        /// disableTransferWinterSummer 01, which returns 80 inside the same window
        /// deviationSelectiveDateTime uses and 00 outside it. FF comes back only when Status is an
        /// empty string.
        /// </summary>
        public static string statusSelectiveDateTimeBeginPeriod(DateTime selectiveDateTime)
        {
            string retVal = "FF";
            // ConfigurationManager.AppSettings returns null for a missing key, so ToString() then
            // throws NullReferenceException. The compactString090C builders catch it and return
            // String.Empty.
            String settingStatus = ConfigurationManager.AppSettings["Status"].ToString();
            
            if (!String.IsNullOrEmpty(settingStatus))
            {
                retVal = ConfigurationManager.AppSettings["StatusPeriodBegin"].ToString();
                string disableTransferWinterSummer = ConfigurationManager.AppSettings["disableTransferWinterSummer"].ToString();
                // The window test uses strict comparisons, so a time exactly at either edge counts
                // as outside and gets 00.
                if (settingStatus ==    "AUTO" && disableTransferWinterSummer == "01")
                {
                    DateTime dataTimeStartSystemSummer = BasicClass.lastSandy(3, selectiveDateTime);
                    dataTimeStartSystemSummer= dataTimeStartSystemSummer.AddHours(3);
                    DateTime dataTimeEndSystemSummer = BasicClass.lastSandy(10, selectiveDateTime);
                    dataTimeEndSystemSummer = dataTimeEndSystemSummer.AddHours(2);
                    if (selectiveDateTime > dataTimeStartSystemSummer && selectiveDateTime < dataTimeEndSystemSummer)
                    {
                        return "80";
                    }
                    else
                    {
                        return "00";
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// DeviationArgument overload. MANUAL returns the argument's statusPeriodBegin or
        /// statusPeriodEnd, depending on whether signEndBeginPeriod is 00 or 01. AUTO uses the date
        /// window whatever disableTransferWinterSummer says. After that,
        /// disableTransferWinterSummer 00 gives FF, and anything else gives the StatusPeriodBegin
        /// setting. Both settings are read before the empty test, so a missing
        /// disableTransferWinterSummer key throws even when Status is empty.
        /// </summary>
        public static string statusSelectiveDateTimeBeginPeriod(DeviationArgument deviationArgument)
        {
            string retVal = "FF";
            string settingStatus = ConfigurationManager.AppSettings["Status"].ToString();
            string disableTransferWinterSummer = ConfigurationManager.AppSettings["disableTransferWinterSummer"].ToString();
            if (!String.IsNullOrEmpty(settingStatus))
            {
                retVal = ConfigurationManager.AppSettings["StatusPeriodBegin"].ToString();
                if (settingStatus == "MANUAL")
                {
                    if (deviationArgument.signEndBeginPeriod == "00")
                    {
                        return deviationArgument.statusPeriodBegin;
                    }
                    if (deviationArgument.signEndBeginPeriod == "01")
                    {
                        return deviationArgument.statusPeriodEnd;
                    }
                }
                if (settingStatus == "AUTO")
                {
                    DateTime dataTimeStartSystemSummer = BasicClass.lastSandy(3, deviationArgument.dateTime);
                    dataTimeStartSystemSummer = dataTimeStartSystemSummer.AddHours(3);
                    DateTime dataTimeEndSystemSummer = BasicClass.lastSandy(10, deviationArgument.dateTime);
                    dataTimeEndSystemSummer = dataTimeEndSystemSummer.AddHours(2);
                    if (deviationArgument.dateTime > dataTimeStartSystemSummer && deviationArgument.dateTime < dataTimeEndSystemSummer)
                    {
                        return "80";
                    }
                    else
                    {
                        return "00";
                    }
                }
                // Reached only when Status is neither AUTO nor a MANUAL value whose
                // signEndBeginPeriod matched 00 or 01.
                if (disableTransferWinterSummer == "00")
                {
                    return "FF";
                }
            }
            return retVal;
        }
        /// <summary>
        /// End-of-period status. When Status is not empty, AUTO mode always applies the date window
        /// without looking at disableTransferWinterSummer, and every other mode returns the
        /// StatusPeriodEnd setting. An empty Status gives FF.
        /// </summary>
        public static string statusSelectiveDateTimeEndPeriod(DateTime selectiveDateTime)
        {
            string retVal = "FF";
            String settingStatus = ConfigurationManager.AppSettings["Status"].ToString();
            if (!String.IsNullOrEmpty(settingStatus))
            {
                retVal = ConfigurationManager.AppSettings["StatusPeriodEnd"].ToString();
                if (settingStatus == "AUTO")
                {
                    DateTime dataTimeStartSystemSummer = BasicClass.lastSandy(3, selectiveDateTime);
                    // The window's start edge is two hours after the lastSandy date for month 3,
                    // and its end edge is two hours after the lastSandy date for month 10.
                    dataTimeStartSystemSummer = dataTimeStartSystemSummer.AddHours(2);
                    DateTime dataTimeEndSystemSummer = BasicClass.lastSandy(10, selectiveDateTime);
                    dataTimeEndSystemSummer = dataTimeEndSystemSummer.AddHours(2);
                    if (selectiveDateTime > dataTimeStartSystemSummer && selectiveDateTime < dataTimeEndSystemSummer)
                    {
                        return "80";
                    }
                    else
                    {
                        return "00";
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// Returns the pieces of a reply that follow each 0202 marker. A reply without E6E700 past
        /// position 0 gives an empty list, and so does any exception, through the catch. Piece 0,
        /// the text before the first marker, is dropped.
        /// </summary>
        public static List<string> seprationListValueObisKod(string answer)
        {
            List<string> retVal = new List<string>();
            int ibuffer = 0;
            answer = answer.Replace(" ", "");
            try
            {
                ibuffer = answer.IndexOf("E6E700");
                if (ibuffer <= 0)
                {
                    return retVal;
                }
                int bebeginAnswer = ibuffer + 8+6;
                // bebeginAnswer is at least 15 here because ibuffer is positive, so this test
                // always passes.
                if (bebeginAnswer > 0)
                {
                    // Convert.ToInt32(string) parses decimal text. A header pair such as 0A throws
                    // FormatException, and the catch returns the empty list.
                    int intsignID = Convert.ToInt32(answer.Substring(bebeginAnswer, 2));//01
                    string sign = answer.Substring(bebeginAnswer+2, 2);
                    int intKolValue = (int)BasicClass.HexToInt(answer.Substring(bebeginAnswer + 2, 2));
                    int typeValue = Convert.ToInt32(answer.Substring(bebeginAnswer + 4, 2));
                    int lenValue = Convert.ToInt32(answer.Substring(bebeginAnswer + 6, 2));
                    string ssAnswer= answer.Substring(bebeginAnswer + 8);

                    string signat = "0202";
                    // The split runs over the whole space-free answer, header included, so a 0202
                    // anywhere in it starts a new piece.
                    string[] arrBM = Regex.Split(answer, signat);
           
                    for(int i=1;i<arrBM.Length;i++)
                    {
                        retVal.Add(arrBM[i]);
                    }
            
                    return retVal;
                }
                return retVal;

            }
            catch
            {
                return retVal;
            }
        }

        /// <summary>
        /// Same 0202 split as seprationListValueObisKod, but the header is stepped over pair by
        /// pair with HexToInt rather than Convert.ToInt32, so hex letters in the header do not end
        /// it early. A reply too short for those four pairs after ibuffer + 14 still gives the
        /// empty list from the catch.
        /// </summary>
        public static List<string> seprationListValue(string answer)
        {
            List<string> retVal = new List<string>();
            int ibuffer = 0;
            answer = answer.Replace(" ", "");
            try
            {
                ibuffer = answer.IndexOf("E6E700");
                if (ibuffer <= 0)
                {
                    return retVal;
                }
                int bebeginAnswer = ibuffer + 8 + 6;
                string ss = String.Empty;
                ss = answer.Substring(ibuffer + 8 + 6, answer.Length - ibuffer - 8 - 6);
                if (bebeginAnswer > 0)
                {
                    BasicClass.HexToInt(ss.Substring(0, 2));
                    ss = ss.Substring(2, ss.Length - 2);
                    BasicClass.HexToInt(ss.Substring(0, 2));
                    ss = ss.Substring(2, ss.Length - 2);
                    BasicClass.HexToInt(ss.Substring(0, 2));
                    ss = ss.Substring(2, ss.Length - 2);
                    BasicClass.HexToInt(ss.Substring(0, 2));
                    ss = ss.Substring(2, ss.Length - 2);

                    string signat = "0202";
                    // As in seprationListValueObisKod, the split is done on answer, not on the
                    // shortened ss, and piece 0 is dropped.
                    string[] arrBM = Regex.Split(answer, signat);

                    for (int i = 1; i < arrBM.Length; i++)
                    {
                        retVal.Add(arrBM[i]);
                    }

                    return retVal;
                }
                return retVal;

            }
            catch
            {
                return retVal;
            }
        }
        
        /// <summary>
        /// Turns decoded 'date$v1$…' entries into ResultAnswerProfil objects and scales each
        /// numeric field by the multiplier at the same index. Multiplier 0 lines up with the date
        /// field and is never applied. Only fields 1 to 8 are stored, and a field that does not
        /// parse as a double is kept as text. On any exception, the objects built so far are
        /// returned.
        /// </summary>
        public static List<ResultAnswerProfil> listValueProfil(List<string> listRecordProfil, List<double> listMultiple)
        {
            List<ResultAnswerProfil> retVal = new List<ResultAnswerProfil>();
            try
            {

                    foreach (string record in listRecordProfil)
                    {
                        string[] recParam = record.Split('$');
                        // A record is used only when listMultiple has at least as many entries as
                        // the record has fields, which keeps listMultiple[i] in range. Example: a
                        // date plus four values is five fields and needs at least five
                        // multipliers; with fewer, the whole record is skipped.
                        if (listMultiple.Count >= recParam.Length)
                        {

                            ResultAnswerProfil resultAnswerProfil = new ResultAnswerProfil();
                            DateTime dt;
                            // A date that does not parse gets a fallback DateTime whose year is
                            // 2000.
                            if (DateTime.TryParse(recParam[0], out dt))
                            {
                                resultAnswerProfil.commitTime = Convert.ToDateTime(recParam[0]);
                            }
                            else
                            {
                                resultAnswerProfil.commitTime = new DateTime(2000, 1, 1, 1, 1, 1);
                            }
                            // The year test drops records whose date fell back to year 2000, and
                            // it also drops any record that really is dated in that year.
                            if (resultAnswerProfil.commitTime.Year != 2000)
                            {
                                for (int i = 1; i < recParam.Length; i++)
                                {
                                    if (i == 1)
                                    {
                                        double argA;
                                        // double.TryParse and double.ToString both use the current
                                        // culture. Example: fields 10 and 20 with multipliers 1,
                                        // 0.5 and 2 give param1 5 and param2 40.
                                        if (double.TryParse(recParam[i], out argA))
                                        {
                                            resultAnswerProfil.param1 = (argA * listMultiple[i]).ToString();
                                        }
                                        else
                                        {
                                            resultAnswerProfil.param1 = recParam[i].ToString();
                                        }

                                    }
                                    if (i == 2)
                                    {
                                        double argA;
                                        if (double.TryParse(recParam[i], out argA))
                                        {
                                            resultAnswerProfil.param2 = (argA * listMultiple[i]).ToString();
                                        }
                                        else
                                        {
                                            resultAnswerProfil.param2 = recParam[i].ToString();
                                        }

                                    }
                                    if (i == 3)
                                    {
                                        double argA;
                                        if (double.TryParse(recParam[i], out argA))
                                        {
                                            resultAnswerProfil.param3 = (argA * listMultiple[i]).ToString();
                                        }
                                        else
                                        {
                                            resultAnswerProfil.param3 = recParam[i].ToString();
                                        }
                                    }
                                    if (i == 4)
                                    {
                                        double argA;
                                        if (double.TryParse(recParam[i], out argA))
                                        {
                                            resultAnswerProfil.param4 = (argA * listMultiple[i]).ToString();
                                        }
                                        else
                                        {
                                            resultAnswerProfil.param4 = recParam[i].ToString();
                                        }

                                    }
                                    if (i == 5)
                                    {
                                        double argA;
                                        if (double.TryParse(recParam[i], out argA))
                                        {
                                            resultAnswerProfil.param5 = (argA * listMultiple[i]).ToString();
                                        }
                                        else
                                        {
                                            resultAnswerProfil.param5= recParam[i].ToString();
                                        }
                                    }
                                    if (i == 6)
                                    {
                                        double argA;
                                        if (double.TryParse(recParam[i], out argA))
                                        {
                                            resultAnswerProfil.param6 = (argA * listMultiple[i]).ToString();
                                        }
                                        else
                                        {
                                            resultAnswerProfil.param6 = recParam[i].ToString();
                                        }
                                    }
                                    if (i == 7)
                                    {
                                        double argA;
                                        if (double.TryParse(recParam[i], out argA))
                                        {
                                            resultAnswerProfil.param7 = (argA * listMultiple[i]).ToString();
                                        }
                                        else
                                        {
                                            resultAnswerProfil.param7 = recParam[i].ToString();
                                        }
                                    }
                                    if (i == 8)
                                    {
                                        double argA;
                                        if (double.TryParse(recParam[i], out argA))
                                        {
                                            resultAnswerProfil.param8 = (argA * listMultiple[i]).ToString();
                                        }
                                        else
                                        {
                                            resultAnswerProfil.param8 = recParam[i].ToString();
                                        }
                                    }
                                }
                                retVal.Add(resultAnswerProfil);
                            }
                        }
                    }

                return retVal;

            }
            catch
            {
                // An exception, for example from a null record, ends the loop; the objects built
                // before it are still returned.
                return retVal;
            }
        }
        //80E6E700090C07E106131201FF800000000211000E36000000000DE6020202020200111101000580110012800000
        public static ResultEvent resultEventStringData(string date)
        {
            // Decodes one voltage-type event record. From the start of the record: time stamp at
            // digits 4 to 19, event code pair at 30 named through codEventVoltage, four-digit
            // fields at 34 and 40, an eight-digit count at 46, and eight seconds digits at 56. The
            // seconds end exactly at digit 64, which is the minimum length.
            string subdate = string.Empty;
            // Fast path when the text already starts with 090C and is long enough. Substring(0, 4)
            // is outside the try, so input shorter than four characters throws to the caller.
            if (date.Substring(0, 4) == "090C" && date.Length >= 64)
            {
                subdate = date;
            }
            else
            {
                int ibuffer = -1;
                // Otherwise, the first 090C anywhere in the text is taken as the record start.
                // Without one, subdate stays empty, and the length test returns null.
                ibuffer = date.IndexOf("090C");
                if (ibuffer >= 0)
                {
                    // This line takes the substring from ibuffer up to the end of the string.
                    subdate = date.Substring(ibuffer, date.Length - ibuffer);
                }
                if (subdate.Length < 64)
                {
                    return null;
                }
            }

            try
            {
                ResultEvent resultEvent = ResultEvent.createResultEvent();
                string sdate1 = subdate.Substring(4, 16);
                // A bad time stamp makes compactAnalysis08_00_00_01_00_00_255_02 return
                // String.Empty, Convert.ToDateTime throws on that, and the method returns null.
                resultEvent.commitTime = Convert.ToDateTime(compactAnalysis08_00_00_01_00_00_255_02(sdate1));
                int index01 = (int)BasicClass.HexToInt(subdate.Substring(28, 2)); //type+value
                int index02 = (int)BasicClass.HexToInt(subdate.Substring(30, 2));
                int valPr = (int)BasicClass.HexToInt(subdate.Substring(32, 2)); //type+value
                // The two phase fields here are four digits wide, at 34–37 and 40–43. In the
                // communication and access-control layouts they are single pairs.
                int phaseNumberBit = (int)BasicClass.HexToInt(subdate.Substring(34, 4));
                int valEnd = (int)BasicClass.HexToInt(subdate.Substring(38, 2)); //type+value
                int phaseRepeatedBit = (int)BasicClass.HexToInt(subdate.Substring(40, 4));
                int val = (int)BasicClass.HexToInt(subdate.Substring(28, 2)); //type+value
                int howMachVariables = (int)BasicClass.HexToInt(subdate.Substring(46, 8));
                int valTime = (int)BasicClass.HexToInt(subdate.Substring(54, 2)); //type+value
                int timeSec = (int)BasicClass.HexToInt(subdate.Substring(56, 8));
                // BasicClass.periodOfIntegration formats the seconds value for param5, while the
                // raw number is kept in timeSec.
                resultEvent.param1 = ClassDefinitionToDecoder.NameCodEvent(index02, ClassDefinitionToDecoder.codEventVoltage);
                resultEvent.param2 = phaseNumberBit.ToString();
                resultEvent.param3 = phaseRepeatedBit.ToString();
                resultEvent.param4 = howMachVariables.ToString();
                resultEvent.param5 = BasicClass.periodOfIntegration(timeSec);
                resultEvent.timeSec = timeSec.ToString();
                return resultEvent;

            }
            catch
            {
                return null;
            }

        }
        public static ResultEvent resultCommunicationEventStringData(string date)
        {
            // Communication-event record. It is lined up on 090C like resultEventStringData, but
            // with a 50-digit minimum, which is exactly what the last field needs (42 + 8). The
            // event code pair at 30 is named through eventsCommunication.
            string subdate = string.Empty;
            if (date.Substring(0, 4) == "090C" && date.Length >= 50)
            {
                subdate = date;
            }
            else
            {
                int ibuffer = -1;
                ibuffer = date.IndexOf("090C");
                if (ibuffer >= 0)
                {
                    subdate = date.Substring(ibuffer, date.Length - ibuffer);
                }
                if (subdate.Length < 50)
                {
                    return null;
                }
            }

            try
            {
                ResultEvent resultEvent = ResultEvent.createResultEvent();
                string sdate1 = subdate.Substring(4, 16);
                resultEvent.commitTime = Convert.ToDateTime(compactAnalysis08_00_00_01_00_00_255_02(sdate1));
                int index01 = (int)BasicClass.HexToInt(subdate.Substring(28, 2)); //type+value
                int index02 = (int)BasicClass.HexToInt(subdate.Substring(30, 2));
                int valPr = (int)BasicClass.HexToInt(subdate.Substring(32, 2)); //type+value
                // Because the phase fields are single pairs at 34 and 38, the seconds value sits
                // at 42. That is why 50 digits are enough here, against 64 in the voltage layout.
                int phaseNumberBit = (int)BasicClass.HexToInt(subdate.Substring(34, 2));
                int valEnd = (int)BasicClass.HexToInt(subdate.Substring(36, 2)); //type+value
                int phaseRepeatedBit = (int)BasicClass.HexToInt(subdate.Substring(38, 2));
                int val = (int)BasicClass.HexToInt(subdate.Substring(40, 2)); //type+value
                int timeSec = (int)BasicClass.HexToInt(subdate.Substring(42, 8));
                resultEvent.param1 = ClassDefinitionToDecoder.NameCodEvent(index02, ClassDefinitionToDecoder.eventsCommunication);
                resultEvent.param2 = phaseNumberBit.ToString();
                resultEvent.param3 = phaseRepeatedBit.ToString();
                resultEvent.param4 = BasicClass.periodOfIntegration(timeSec);
                resultEvent.timeSec = timeSec.ToString();
                return resultEvent;

            }
            catch
            {
                return null;
            }

        }
        /// <summary>
        /// Chooses the parser delegate for an event-log code string. The codes ending in 10, 11 and
        /// 12, and any unknown string, give null, so callers must check before invoking. Some
        /// parsers line up on 090C themselves, while the others expect the text to start at the
        /// record.
        /// </summary>
        public static dgresultEventForStringData metodResultEventForString(string x)
        {
            switch (x)
            {
                case "00.00.99.98.01.255":
                    return new dgresultEventForStringData(resultEventCurrentStringData);
                case "00.00.99.98.00.255":
                    return new dgresultEventForStringData(resultEventStringData);
                case "00.00.99.98.02.255":
                    return new dgresultEventForStringData(resultEventPowerOnOffStringData);
                case "00.00.99.98.03.255":
                    return new dgresultEventForStringData(resultEventDataCorrecion);
                case "00.00.99.98.04.255":
                    return new dgresultEventForStringData(resultEventExternalInfluence);
                case "00.00.99.98.05.255":
                    return new dgresultEventForStringData(resultCommunicationEventStringData);
                case "00.00.99.98.06.255":
                    return new dgresultEventForStringData(resultAccessControlEventStringData);
                case "00.00.99.98.07.255":
                    return new dgresultEventForStringData(resultEventSelfDiagnosisesStringData);
                case "00.00.99.98.08.255":
                    return new dgresultEventForStringData(resultEventExcessTangentStringData);
                case "00.00.99.98.09.255":
                    return new dgresultEventForStringData(resultEventExcessQualityNetData);
                // These three codes have cases but no parser; they leave the switch and return the
                // same null as an unknown code.
                case "00.00.99.98.10.255":
                    break;
                case "00.00.99.98.11.255":
                    break;
                case "00.00.99.98.12.255":
                    break;
                case "00.00.99.98.13.255":
                    return new dgresultEventForStringData(resultEventCorrectionDateTimeStringData);
                default:
                    break;
            }
            return null;
        }
        /// <summary>
        /// Each NameCod* wrapper binds one ClassDefinitionToDecoder table to NameCodEvent, so that
        /// it fits the single-int dgNametEventForObis delegate that metodResultNameEventForString
        /// hands out.
        /// </summary>
        public static string NameCodEvenOnnOff(int codEvent)
        {
            return ClassDefinitionToDecoder.NameCodEvent(codEvent, ClassDefinitionToDecoder.codEventPowerOnOff);
        }
        public static string NameCodEvenVoltage(int codEvent)
        {
            return ClassDefinitionToDecoder.NameCodEvent(codEvent, ClassDefinitionToDecoder.codEventVoltage);
        }
        public static string NameCodEvenCurrentTok(int codEvent)
        {
            return ClassDefinitionToDecoder.NameCodEvent(codEvent, ClassDefinitionToDecoder.codEventCorrent);
        }
        public static string NameCodEventDataCorrecion(int codEvent)
        {
            return ClassDefinitionToDecoder.NameCodEvent(codEvent, ClassDefinitionToDecoder.codEventDataCorrection);
        }
        public static string NameCodEventEventExternalInfluence(int codEvent)
        {
            return ClassDefinitionToDecoder.NameCodEvent(codEvent, ClassDefinitionToDecoder.eventsExternalInfluences);
        }
        public static string NameCodEventCommunicationEventStringData(int codEvent)
        {
            return ClassDefinitionToDecoder.NameCodEvent(codEvent, ClassDefinitionToDecoder.eventsCommunication);
        }
        public static string NameCodEventAccessControlEventStringData(int codEvent)
        {
            return ClassDefinitionToDecoder.NameCodEvent(codEvent, ClassDefinitionToDecoder.eventsCommunication);
        }
        public static string NameCodEventEventSelfDiagnosisesStringData(int codEvent)
        {
            return ClassDefinitionToDecoder.NameCodEvent(codEvent, ClassDefinitionToDecoder.eventsSelfDiagnosises);
        }
        public static string NameCodEventCodEventEventSelfDiagnosisesStringData(int codEvent)
        {
            return ClassDefinitionToDecoder.nameEventsExcessTangent(codEvent);
        }
        public static string NameCodEventExcessTangentStringData(int codEvent)
        {
            return ClassDefinitionToDecoder.nameEventsExcessTangent(codEvent);
        }

        public static string NameCodEventExcessQualityNetData(int codEvent)
        {
            return ClassDefinitionToDecoder.NameCodEvent(codEvent, ClassDefinitionToDecoder.eventsSelfDiagnosises);
        }
        public static string NameCodEventCorrectionDateTimeStringData(int codEvent)
        {
            return ClassDefinitionToDecoder.NameCodEvent(codEvent, ClassDefinitionToDecoder.eventsSelfDiagnosises);
        }
        /// <summary>
        /// Name-lookup counterpart of metodResultEventForString for the codes ending 00 to 09. Two
        /// of the entries bind ClassDefinitionToDecoder methods directly, and any other string
        /// gives null.
        /// </summary>
        public static dgNametEventForObis metodResultNameEventForString(string x)
        {
            switch (x)
            {
                case "00.00.99.98.01.255":
                    return new dgNametEventForObis(NameCodEvenCurrentTok);
                case "00.00.99.98.00.255":
                    return new dgNametEventForObis(NameCodEvenVoltage);
                case "00.00.99.98.02.255":
                    return new dgNametEventForObis(NameCodEvenOnnOff);
                case "00.00.99.98.03.255":
                    return new dgNametEventForObis(NameCodEventDataCorrecion);
                case "00.00.99.98.04.255":
                    return new dgNametEventForObis(NameCodEventEventExternalInfluence);
                case "00.00.99.98.05.255":
                    return new dgNametEventForObis(NameCodEventCommunicationEventStringData);
                case "00.00.99.98.06.255":
                    return new dgNametEventForObis(ClassDefinitionToDecoder.nameAccessControlEvents);
                case "00.00.99.98.07.255":
                    return new dgNametEventForObis(NameCodEventEventSelfDiagnosisesStringData);
                case "00.00.99.98.08.255":
                    return new dgNametEventForObis(NameCodEventExcessTangentStringData);
                case "00.00.99.98.09.255":
                    return new dgNametEventForObis(ClassDefinitionToDecoder.nameEventsQualityNetwork);
                default:
                    break;
            }
            return null;
        }
        //9E6E700070C1330081410A02020202020202020202000000800000
        public static ResultEvent resultAccessControlEventStringData(string date)
        {
            // Access-control event record, with the same 090C alignment, field positions and
            // 50-digit minimum as resultCommunicationEventStringData. Only the naming of the event
            // code differs.
            string subdate = string.Empty;
            if (date.Substring(0, 4) == "090C" && date.Length >= 50)
            {
                subdate = date;
            }
            else
            {
                int ibuffer = -1;
                ibuffer = date.IndexOf("090C");
                if (ibuffer >= 0)
                {
                    subdate = date.Substring(ibuffer, date.Length - ibuffer);
                }
                if (subdate.Length < 50)
                {
                    return null;
                }
            }

            try
            {
                ResultEvent resultEvent = ResultEvent.createResultEvent();
                string sdate1 = subdate.Substring(4, 16);
                resultEvent.commitTime = Convert.ToDateTime(compactAnalysis08_00_00_01_00_00_255_02(sdate1));
                int index01 = (int)BasicClass.HexToInt(subdate.Substring(28, 2)); //type+value
                int index02 = (int)BasicClass.HexToInt(subdate.Substring(30, 2));
                int valPr = (int)BasicClass.HexToInt(subdate.Substring(32, 2)); //type+value
                int phaseNumberBit = (int)BasicClass.HexToInt(subdate.Substring(34, 2));
                int valEnd = (int)BasicClass.HexToInt(subdate.Substring(36, 2)); //type+value
                int phaseRepeatedBit = (int)BasicClass.HexToInt(subdate.Substring(38, 2));
                int val = (int)BasicClass.HexToInt(subdate.Substring(40, 2)); //type+value
                int timeSec = (int)BasicClass.HexToInt(subdate.Substring(42, 8));
                // nameAccessControlEvents takes the code alone, without the table argument that
                // NameCodEvent needs.
                resultEvent.param1 = ClassDefinitionToDecoder.nameAccessControlEvents(index02);
                resultEvent.param2 = phaseNumberBit.ToString();
                resultEvent.param3 = phaseRepeatedBit.ToString();
                resultEvent.param4 = BasicClass.periodOfIntegration(timeSec);
                resultEvent.timeSec = timeSec.ToString();
                return resultEvent;

            }
            catch
            {
                return null;
            }

        }
        //9E6E700070C0A0079F110902020205350000000500C4020500C30500000002020500C101800000
        public static ResultEvent resultEventCurrentStringData(string date)
        {
            // Current-event record, read without searching for 090C. The time stamp is at digits 4
            // to 19, the event code pair at 30 is named through codEventCorrent, and the seconds
            // are at 34 to 41. Any exception inside the try, including a bad time stamp, returns
            // null.
            ResultEvent resultEvent = ResultEvent.createResultEvent();
            try
            {

                // subdate here is only the 16-digit time stamp, so date itself must start four
                // digits before it.
                string subdate = date.Substring(4, 16);
                resultEvent.commitTime = Convert.ToDateTime(compactAnalysis08_00_00_01_00_00_255_02(subdate));
                int index02 = (int)BasicClass.HexToInt(date.Substring(30, 2));
                int timeSec = (int)BasicClass.HexToInt(date.Substring(34, 8));
                resultEvent.param1 = ClassDefinitionToDecoder.NameCodEvent(index02, ClassDefinitionToDecoder.codEventCorrent);
                resultEvent.param2 = BasicClass.periodOfIntegration(timeSec);
                resultEvent.timeSec = timeSec.ToString();
                return resultEvent;

            }
            catch
            {
                return null;
            }
        }
        //E6E700070C0A080F423106010C07DF090408002000000006000186A0800000

        public static ResultEvent resultEventCorrectionDateTimeStringData(string date)
        {
            // Time-correction record with two time stamps. The first, at digits 4 to 19, becomes
            // commitTime. From digit 28 a second block follows, and its time stamp, at digits 4 to
            // 19 of that block, is stored in param1 as text. After another 28 digits, the next
            // pair must be 06, followed by eight seconds digits; any other pair gives null.
            ResultEvent resultEvent = ResultEvent.createResultEvent();
            try
            {
                string subdate = date.Substring(4, 16);
                resultEvent.commitTime = Convert.ToDateTime(compactAnalysis08_00_00_01_00_00_255_02(subdate));
                // mas skips the first 28-digit block, so the second block's time stamp is found at
                // the same offsets, 4 to 19, counted from mas.
                string mas = date.Substring(28, (date.Length - 28));
                string subdate2 = mas.Substring(4, 16);
                resultEvent.param1 = Convert.ToDateTime(compactAnalysis08_00_00_01_00_00_255_02(subdate2)).ToString();
                mas = mas.Substring(28, (mas.Length - 28));
                // 06 is the type that LenValue maps to 4 bytes, so the eight digits after it are
                // read as the seconds value.
                if (mas.Substring(0, 2) != "06")
                {
                    return null;
                }
                else
                {
                    int timeSec = (int)BasicClass.HexToInt(mas.Substring(2, 8)); //time sec

                    resultEvent.param2 = BasicClass.periodOfIntegration(timeSec);
                    resultEvent.timeSec = timeSec.ToString();
                    return resultEvent;
                }
                
            }
            catch
            {
                return null;
            }
        }
        //E6E700070C0A080F423106010C07DF090402001500000000800000
        public static ResultEvent resultEventPowerOnOffStringData(string date)
        {
            // Power on/off record with the same fixed layout as resultEventCurrentStringData,
            // named through codEventPowerOnOff. The return comes after the try, so the result is
            // either the filled object or null from the catch.
            ResultEvent resultEvent = ResultEvent.createResultEvent();
            try
            {

                string subdate = date.Substring(4, 16);
                resultEvent.commitTime = Convert.ToDateTime(compactAnalysis08_00_00_01_00_00_255_02(subdate));
                int index02 = (int)BasicClass.HexToInt(date.Substring(30, 2));
                int timeSec = (int)BasicClass.HexToInt(date.Substring(34, 8));
                resultEvent.param1 = ClassDefinitionToDecoder.NameCodEvent(index02, ClassDefinitionToDecoder.codEventPowerOnOff);
                resultEvent.param2 = BasicClass.periodOfIntegration(timeSec);
                resultEvent.timeSec = timeSec.ToString();
            }
            catch
            {
                return null;
            }
            return resultEvent;
        }
        //E6E700070C0A06FE980D0E0C07E5090404010F051300000000000000000000080000000F100000C069800000

        public static ResultEvent resultEventSelfDiagnosisesStringData(string date)
        {
            // Self-diagnosis record with the fixed current-event layout: time stamp at 4 to 19,
            // code pair at 30 named through eventsSelfDiagnosises, and seconds at 34 to 41.
            ResultEvent resultEvent = ResultEvent.createResultEvent();
            try
            {

                string subdate = date.Substring(4, 16);
                resultEvent.commitTime = Convert.ToDateTime(compactAnalysis08_00_00_01_00_00_255_02(subdate));
                int index02 = (int)BasicClass.HexToInt(date.Substring(30, 2));
                int timeSec = (int)BasicClass.HexToInt(date.Substring(34, 8));
                resultEvent.param1 = ClassDefinitionToDecoder.NameCodEvent(index02, ClassDefinitionToDecoder.eventsSelfDiagnosises);
                resultEvent.param2 = BasicClass.periodOfIntegration(timeSec);
                resultEvent.timeSec = timeSec.ToString();
            }
            catch
            {
                return null;
            }
            return resultEvent;
        }
        public static ResultEvent resultEventExternalInfluence(string date)
        {
            // External-influence record with the same fixed layout, named through
            // eventsExternalInfluences. Any failure while reading it returns null.
            ResultEvent resultEvent = ResultEvent.createResultEvent();
            try
            {

                string subdate = date.Substring(4, 16);
                resultEvent.commitTime = Convert.ToDateTime(compactAnalysis08_00_00_01_00_00_255_02(subdate));
                int index02 = (int)BasicClass.HexToInt(date.Substring(30, 2));
                int timeSec = (int)BasicClass.HexToInt(date.Substring(34, 8));
                resultEvent.param1 = ClassDefinitionToDecoder.NameCodEvent(index02, ClassDefinitionToDecoder.eventsExternalInfluences);
                resultEvent.param2 = BasicClass.periodOfIntegration(timeSec);
                resultEvent.timeSec = timeSec.ToString();
            }
            catch
            {
                return null;
            }
            return resultEvent;
        }
        //E6E700070C0A06FE980D090C07E10704010E2400000000000001070005270001
        public static ResultEvent resultEventDataCorrecion(string date)
        {
            // Data-correction record, lined up on 090C with a 46-digit minimum. From digit 28 it
            // skips a pair and reads the code pair at 30, skips a pair and reads a row-number pair
            // at 34, then skips a pair and reads eight seconds digits at 38 to 45, so 46 digits
            // are exactly enough.
            string subdate = string.Empty;
            if (date.Substring(0, 4) == "090C" && date.Length >= 46)
            {
                subdate = date;
            }
            else
            {
                int ibuffer = -1;
                ibuffer = date.IndexOf("090C");
                if (ibuffer >= 0)
                {
                    subdate = date.Substring(ibuffer, date.Length - ibuffer);
                }
                if (subdate.Length < 46)
                {
                    return null;
                }
            }

            ResultEvent resultEvent = ResultEvent.createResultEvent();
            try
            {
                string sdate1 = subdate.Substring(4, 16);
                resultEvent.commitTime = Convert.ToDateTime(compactAnalysis08_00_00_01_00_00_255_02(sdate1));
                // Counted from the start of mas, the code is at +2, the row number at +6, and the
                // seconds at +10.
                string mas = subdate.Substring(28, (subdate.Length - 28));
                BasicClass.HexToInt(mas.Substring(0, 2));
                int typeValue = (int)BasicClass.HexToInt(mas.Substring(2, 2)); //type+value
                mas = mas.Substring(4, mas.Length - 4);
                BasicClass.HexToInt(mas.Substring(0, 2));
                int numRow = (int)BasicClass.HexToInt(mas.Substring(2, 2)); //type+value
                mas = mas.Substring(4, mas.Length - 4);
                BasicClass.HexToInt(mas.Substring(0, 2));
                int timeSec = (int)BasicClass.HexToInt(mas.Substring(2, 8));
                resultEvent.param1 = ClassDefinitionToDecoder.NameCodEvent(typeValue, ClassDefinitionToDecoder.codEventDataCorrection);
                resultEvent.param2 = numRow.ToString();
                resultEvent.param3 = BasicClass.periodOfIntegration(timeSec);
                resultEvent.timeSec = timeSec.ToString();
                return resultEvent;

            }
            catch
            {
                return null;
            }
        }
        //E6E700070C0A060E6E0D060C07E10809050D3b00000001070001869F800000
        public static ResultEvent resultEventExcessTangentStringData(string date)
        {
            // Excess-tangent record with the fixed current-event layout. The code pair at 30 is
            // named by nameEventsExcessTangent, which takes the code alone.
            ResultEvent resultEvent = ResultEvent.createResultEvent();
            try
            {

                string subdate = date.Substring(4, 16);
                resultEvent.commitTime = Convert.ToDateTime(compactAnalysis08_00_00_01_00_00_255_02(subdate));
                int index02 = (int)BasicClass.HexToInt(date.Substring(30, 2));
                int timeSec = (int)BasicClass.HexToInt(date.Substring(34, 8));
                resultEvent.param1 = ClassDefinitionToDecoder.nameEventsExcessTangent(index02);
                resultEvent.param2 = BasicClass.periodOfIntegration(timeSec);
                resultEvent.timeSec = timeSec.ToString();
            }
            catch
            {
                return null;
            }
            return resultEvent;
        }
        public static ResultEvent resultEventExcessQualityNetData(string date)
        {
            // Network-quality record with the fixed current-event layout. The code pair at 30 is
            // named by nameEventsQualityNetwork.
            ResultEvent resultEvent = ResultEvent.createResultEvent();
            try
            {

                string subdate = date.Substring(4, 16);
                resultEvent.commitTime = Convert.ToDateTime(compactAnalysis08_00_00_01_00_00_255_02(subdate));
                int index02 = (int)BasicClass.HexToInt(date.Substring(30, 2));
                int timeSec = (int)BasicClass.HexToInt(date.Substring(34, 8));
                resultEvent.param1 = ClassDefinitionToDecoder.nameEventsQualityNetwork(index02);
                resultEvent.param2 = BasicClass.periodOfIntegration(timeSec);
                resultEvent.timeSec = timeSec.ToString();
            }
            catch
            {
                return null;
            }
            return resultEvent;
        }

        /// <summary>
        /// Returns 1 when the text after E6E700 contains signUanBlockAnswer or signEndBlockAnswer,
        /// and −1 otherwise. It also returns −1 when E6E700 is missing or sits at position 0.
        /// </summary>
        public static Int32 containBlockAnswer(string x)
        {
            Int32 retVal = -1;
            const string sSign = "E6E700";
            int ibuffer = x.IndexOf(sSign);
            if (ibuffer <= 0)
            {
                return retVal;
            }
            // Only the text after the marker is searched, so a signature that occurs only before
            // E6E700 does not count.
            string rAnswer = x.Substring(ibuffer + 6, x.Length - ibuffer - 6);
            int ibufferUan = rAnswer.IndexOf(BasicClass.signUanBlockAnswer);
            int ibufferEnd = rAnswer.IndexOf(BasicClass.signEndBlockAnswer);
            int ibufferDate = rAnswer.IndexOf(BasicClass.signUanBlockAnswer);

            if ((ibufferUan >= 0) || (ibufferEnd >= 0) || (ibufferDate >= 0))
            {
                retVal = 1;
            }
            return retVal;
        }
        /// <summary>
        /// Checks an association reply. It returns either the four hex digits after A10302 or a
        /// text naming the first check that failed: empty input, no E6E700, a payload not starting
        /// with 61, or a missing A10906 or A10302. Every outcome is a string, so callers must tell
        /// the four-digit result from these messages by content.
        /// </summary>
        public static string analysisSecondLevelAssociation(string answer)
        {
            string result = String.Empty;
            if (String.IsNullOrEmpty(answer))
            {
                return "answer==empty";
            }
            int ibuffer = 0;

            answer = answer.Replace(" ", "");
            try
            {
                ibuffer = answer.IndexOf("E6E700");
                if (ibuffer <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                string rAnswer = answer.Substring(ibuffer+6, answer.Length-ibuffer -6);
                // The payload right after E6E700 must begin with 61; any other first pair returns
                // a message instead of digits.
                if (rAnswer.Substring(0, 2) != "61")
                {
                    return "NOT FOUND  61";
                }
                int ibufferA109 = -1;
               ibufferA109=rAnswer.IndexOf("A10906");
                    if (ibufferA109 < 0)
                    {
                        return "NOT FOUND  A10906";
                    }
                    int ibufferA103 = -1;
                ibufferA103 = rAnswer.IndexOf("A10302");
                if (ibufferA103 < 0)
                {
                    return "NOT FOUND  A10302";
                }
                // The result is the first four digits after A10302. A10906 only has to appear
                // somewhere, and its position does not change what is returned.
                rAnswer = rAnswer.Substring(ibufferA103 + 6, rAnswer.Length - ibufferA103 - 6);

                return rAnswer.Substring(0, 4);
                

                
            }
            catch (SystemException ex)
            {
                return "Код ошибки : " + ex.Message + " " + ex.Source + " " + ex.StackTrace.ToString();
            }

        }

        /// <summary>
        /// Fills a DeviationArgument from the Status, disableTransferWinterSummer, Deviation,
        /// StatusPeriodBegin and StatusPeriodEnd settings. A missing key makes ToString() throw
        /// NullReferenceException here, and nothing here catches it. dateTime and
        /// signEndBeginPeriod are not set here, and deviationSelectiveDateTime reads both, so they
        /// must be filled in before the argument reaches it.
        /// </summary>
        public static DeviationArgument createSpecificArgument()
        {
            DeviationArgument deviationArgument = DeviationArgument.createDeviationArgument();
      deviationArgument.status = ConfigurationManager.AppSettings["Status"].ToString();
            deviationArgument.disableTransferWinterSummer = ConfigurationManager.AppSettings["disableTransferWinterSummer"].ToString();
            // The Deviation setting becomes timeZone, which deviationSelectiveDateTime parses with
            // Convert.ToInt32 unless it is exactly 8000.
            deviationArgument.timeZone = ConfigurationManager.AppSettings["Deviation"].ToString();
            deviationArgument.statusPeriodBegin = ConfigurationManager.AppSettings["StatusPeriodBegin"].ToString();
            deviationArgument.statusPeriodEnd = ConfigurationManager.AppSettings["StatusPeriodEnd"].ToString();
            return deviationArgument;
        }
    }

}
