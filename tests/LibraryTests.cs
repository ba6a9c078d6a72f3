/*
 * Unit tests of the HDLC frame builders and the class decoders, run without a meter. Frames are
 * compared as hex text. Each decoder comes from fabricaDecoderClass and gets its dictionaries from
 * createAllDictionary. It is then asked, by command text, for a method that it applies to a hex
 * answer.
 */
using System.Collections.Generic;
using DecoderLibrary;
using DefinitionLibrary;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        // A meter's answer frame around an APDU; the decoders skip the checksum.
        static string Answer(string apdu) => "7EA0xx2102233052D4E6E700" + apdu.Replace(" ", "") + "00007E";

        [Fact]
        public void SnrmAndNormalGetFramesCarryTheProtocolBytes()
        {
            Assert.Equal("7E A0 07 03 21 93 0F 01 7E", CreateCommnadHDLC.CommandSNRM(0x21, 0x03));

            // createCommandForConnection reads and advances this shared static control byte, so it
            // is set first. From 0x10, the frame carries 10 and the stored byte becomes 32.
            BasicClass.lastByteTypeFrame = 0x10;
            var commands = CreateCommnadHDLC.createCommandForConnection(
                new List<stCommand> { stCommand.createStCommand("03,01.00.12.07.00.255,02", 1) },
                BasicClass.lastByteTypeFrame, 0x21, 0x03);
            Assert.Single(commands);
            // The 52 characters run from the opening flag through the two checksum bytes and leave
            // out the closing flag. The command's OBIS group 12 appears in the frame as 0C.
            Assert.Equal("7EA0190321107FDAE6E600C001C1000301000C0700FF02001137",
                commands[0].commnad.Replace(" ", "").Substring(0, 52));
            Assert.Equal("03,01.00.12.07.00.255,02", commands[0].describCommand);
            // The next frame carries the next send and receive sequence numbers.
            Assert.Equal(0x32, BasicClass.lastByteTypeFrame);
            // A segment's receipt is a bare HDLC frame with no LLC bytes and no APDU.
            Assert.Equal(22, CreateCommnadHDLC.createCommandForConfirmationSegment(new List<stCommand> { stCommand.createStCommand("03,01.00.12.07.00.255,02", 1) },
                0x21, 0x03, 0x31)[0].commnad.Replace(" ", "").Length);
        }

        [Fact]
        public void RegisterValueDecodesThroughTheFactory()
        {
            // The second argument matches the interface class the command starts with: 3 here, and
            // 7 and 1 in the tests below.
            var decoder = fabricaDecoderClass.createFabricaDecoderClass(null).createSpecificCDecoder(0, 3);
            decoder.createAllDictionary();
            dgDecoderMetod metod = decoder.MetodDecoder("03,01.00.12.07.00.255,02", 1);
            // Tag 06 is a double-long-unsigned; 0x00038470 is 230512, returned as decimal text.
            Assert.Equal("230512", metod(Answer("C401C100 06 00038470")));
        }

        [Fact]
        public void ProfileBufferDecodesIntoRows()
        {
            var decoder = fabricaDecoderClass.createFabricaDecoderClass(null).createSpecificCDecoder(0, 7);
            decoder.createAllDictionary();
            string row1 = "0205 090C07E8030F050A000000800000 0600000001 0600000002 0600000003 0600000004";
            string row2 = "0205 090C07E8030F050A1E0000800000 0600000005 0600000006 0600000007 0600000008";
            // 0102 opens an array of two rows. Each row is a structure of five: a date-time
            // octet-string and four double-long-unsigned values.
            string separated = decoder.MetodDecoder("07,01.00.99.01.00.255,02", 1)(Answer("C401C100 0102" + row1 + row2));
            List<string> rows = ClassFunctionDecoder.separationValueColumnsLoadProfil(separated);
            Assert.Equal(2, rows.Count);
            Assert.EndsWith("$1$2$3$4", rows[0]);
            Assert.EndsWith("$5$6$7$8", rows[1]);
            // Row two's date-time holds 0A 1E 00, which is 10:30:00.
            Assert.Contains("10:30:00", rows[1]);
        }

        [Fact]
        public void DataAccessErrorIsReported()
        {
            var decoder = fabricaDecoderClass.createFabricaDecoderClass(null).createSpecificCDecoder(0, 1);
            decoder.createAllDictionary();
            // C1 01 puts a data-access-result where data would be. Its code 04 becomes the text
            // below, while analysis07_XX_04 turns the same answer into a plain error code.
            string result = decoder.MetodDecoder("01,00.00.96.01.00.255,02", 1)(Answer("C401C101 04"));
            Assert.Equal("04 не поддерживается", result);
            Assert.Equal("Код ошибки 04", decoderClassid7.analysis07_XX_04(Answer("C401C101 04")));
        }
    }
}
