/*
 * Tests reading a voltage event journal and a load profile from the Meter object, decoding each
 * answer with the same library parsers the pages use. The constructor connects, then fills the
 * meter's tables: five journal records whose hour, count and duration grow with the record number,
 * four profile records with two energy columns, the profile's capture objects and its scaler
 * profile. Each test reads with an entry (record numbers) or range (dates) selector, so the
 * expected hours follow from the records that the selector picks. Journal and Table hold the
 * shared decoding paths, and the last test writes the capture period and reads it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DecoderLibrary;
using DefinitionLibrary;
using Xunit;

namespace Tests
{
    /// <summary>The journal and profile pages' reads, decoded as the pages decode them.</summary>
    public class JournalProfileTests : MeterTest
    {
        const string Voltage = "00.00.99.98.00.255";
        const string Profile = "01.00.99.01.00.255";

        public JournalProfileTests()
        {
            // xUnit builds a new instance for each test, so every test gets a fresh connection and
            // freshly filled tables. Record n has hour n and duration 60*n seconds, and its count
            // is n.
            Connect();
            // Voltage journal: date-time, event code, phase bits, repetition bits, count, duration.
            Meter.Profiles["07," + Voltage + ",02"] = Enumerable.Range(1, 5).Select(n =>
                "0206" + "090C07E8030F05" + n.ToString("X2") + "000000800000" + "16" + (n % 2 == 1 ? "01" : "02")
                + "120001" + "120000" + "06" + n.ToString("X8") + "06" + (60 * n).ToString("X8")).ToList();
            // Load profile: date-time and two energy columns, with its capture objects and scaler profile.
            Meter.Profiles["07," + Profile + ",02"] = Enumerable.Range(0, 4).Select(h =>
                "0203" + "090C07E8030F05" + h.ToString("X2") + "000000800000" + "06" + (100 * (h + 1)).ToString("X8") + "06" + (h + 1).ToString("X8")).ToList();
            // These are the profile's capture objects: a clock and two energy registers, in the
            // order Table turns them into column names.
            Meter.Objects["07," + Profile + ",03"] = "0103" + "020412000809060000010000FF0F02120000"
                + "020412000309060100010800FF0F02120000" + "020412000309060100020800FF0F02120000";
            // There is one scaler entry per capture object; only the second one is nonzero, so
            // only the second column is scaled.
            Meter.Profiles["07,01.00.94.07.04.255,02"] = new List<string> { "0203" + "02020F00161E" + "02020FFD161E" + "02020F00161E" };
        }

        /// <summary>Records of a journal answer as EventParamPage turns them into rows.</summary>
        private static List<ResultEvent> Journal(AnswerResult answer, string obis)
        {
            // The decoder is chosen by the journal's OBIS code, so each journal gets its own
            // record layout.
            dgresultEventForStringData decode = ClassFunctionDecoder.metodResultEventForString(obis);
            // The joined answer holds records separated by '$'. Empty pieces and records the
            // decoder rejects (null) are dropped, so a row count can be smaller than the record
            // count.
            return ClassFunctionDecoder.separationAnswer0702(BasicClass.massivByteToString(answer.ReadAnswer)).Split('$')
                .Where(s => !string.IsNullOrEmpty(s)).Select(s => decode(s)).Where(r => r != null).ToList();
        }

        [Fact]
        public void JournalByRecordRange()
        {
            // This is the journal's plain read, and its answers are not checked. The ranged read
            // below is sent on the same connection afterwards.
            Tasks().executeFlowCmmandProfil(ClassDataString.paramJornalEventVoltage(), default);
            // EventParamPage's entry descriptor: records 2 to 3, columns 1 to 6.
            string selector = "020406" + BasicClass.IntToHexLength(2, 8) + "06" + BasicClass.IntToHexLength(3, 8) + "1200011200" + "06";
            AnswerResult answer = Tasks().executeFlowCmmandProfil(new List<string> { "07," + Voltage + ",02$02$" + selector }, default).Single();
            List<ResultEvent> rows = Journal(answer, Voltage);
            // Records 2 and 3 are selected, so the hours are 2 and 3.
            Assert.Equal(new[] { 2, 3 }, rows.Select(r => r.commitTime.Hour));
            Assert.Equal("2", rows[0].param4);
            // The second row is record 3, so its duration is 60 * 3 = 180 seconds.
            Assert.Equal("180", rows[1].timeSec);
            // A record whose date-time follows another element is decoded from that date-time on.
            ResultEvent shifted = ClassFunctionDecoder.metodResultEventForString(Voltage)("02071100" + "090C07E8030F0501000000800000"
                + "1601" + "120001" + "120000" + "0600000001" + "060000003C");
            // The leading "1100" element is skipped, and the hour comes from the date-time of
            // record 1.
            Assert.Equal(1, shifted.commitTime.Hour);
        }

        [Fact]
        public void JournalByRecordsAndByDatesIntoThePageRows()
        {
            // EventParamPage's reads: the buffer with an entry or a range descriptor, and the capture objects; the answers are
            // joined and named by ConvertStm32ToParticular, then parsed into the rows of its grid.
            Meter.Objects["07," + Voltage + ",03"] = "0106" + string.Concat(new[] { "000809060000010000FF0F02", "000109060000600B00FF0F02",
                "000109060000600B14FF0F02", "000109060000600B15FF0F02", "000309060000600800FF0F02", "000309060000600801FF0F02" }
                .Select(c => "020412" + c + "120000"));
            // This is the same entry descriptor as in JournalByRecordRange, records 2 to 3.
            string byRecords = "020406" + BasicClass.IntToHexLength(2, 8) + "06" + BasicClass.IntToHexLength(3, 8) + "1200011200" + "06";
            // The range descriptor filters on the clock column from 04:00 to 05:00, and both ends
            // are included, so records 4 and 5 come back.
            string byDates = "01 01 02 04 02 04 12 00 08 09 06 00 00 01 00 00 FF 0F 02 12 00 00"
                + ClassFunctionDecoder.compactString090CDateTimeBeginPeriod(new DateTime(2024, 3, 15, 4, 0, 0))
                + ClassFunctionDecoder.compactString090CDateTimeEndPeriod(new DateTime(2024, 3, 15, 5, 0, 0)) + "01 00";
            foreach (var (selector, hours) in new[] { ("$02$" + byRecords, new[] { 2, 3 }), ("$01$" + byDates, new[] { 4, 5 }) })
            {
                // The empty first name is where the profile read below passes its scaler profile
                // command. This journal read has none.
                List<AnswerResult> answers = BasicClass.ConvertStm32ToParticular(Tasks().executeFlowCmmandProfil3Argumenta(
                    new List<string> { "07," + Voltage + ",02" + selector }, new List<string>(), new List<string> { "07," + Voltage + ",03" }, default),
                    "", "07," + Voltage + ",02", "07," + Voltage + ",03");
                string columns = BasicClass.ColumnAnalusis03(BasicClass.massivByteToString(
                    BasicClass.listAnswerResultObisKod(answers, "07," + Voltage + ",03").Single().ReadAnswer)).answer;
                string buffer = BasicClass.ColumnAnalusis02ValueP(BasicClass.massivByteToString(
                    BasicClass.listAnswerResultObisKod(answers, "07," + Voltage + ",02").Single().ReadAnswer)).answer;
                // The capture objects answer holds one "0204" structure per column, so six columns
                // here.
                int count = Regex.Split(columns, "0204").Count(c => c.Length > 0);
                // Records are split on their structure header followed by the date-time tag, here
                // "0206090C". The split removes "090C", so it is put back before each record is
                // parsed.
                List<ResultEvent> rows = Regex.Split(buffer, "02" + BasicClass.intToHex1byte(count) + "090C").Where(r => r.Length > 0)
                    .Select(r => decoderClassid7.ConvertFixedValueResultEventalue(BasicClass.SeparationAnswerProfil("090C" + r), new List<UnitScaleProfil>()))
                    .ToList();
                Assert.Equal(hours, rows.Select(r => r.commitTime.Hour));
                // param5 is the duration, so hours 4 and 5 give "240" and "300".
                Assert.Equal(hours.Select(h => (60 * h).ToString()), rows.Select(r => r.param5));
            }
        }

        [Fact]
        public void InfluenceCounters()
        {
            // CounterExternalInfluencePage shows the integration periods as durations.
            Meter.Objects["01,00.00.96.20.02.255,02"] = "120E10";
            // The answer "120E10" is the unsigned value 0x0E10 = 3600 seconds, which the page
            // shows as "01:00:00".
            Meter.Objects["01,00.00.96.20.16.255,02"] = "1103";
            var answers = Tasks().executeFlowCmmand(new List<string> { "01,00.00.96.20.02.255,02", "01,00.00.96.20.16.255,02" });
            Assert.Equal("01:00:00", BasicClass.periodOfIntegrationCounterExternalInfluence(Convert.ToInt32(Decode(answers[0]))));
            Assert.Equal("3", Decode(answers[1]));
        }

        /// <summary>The profile page's table: columns from the capture objects, scales from the scaler profile, rows from the buffer.</summary>
        private static (List<string> columns, List<ResultAnswerProfil> rows) Table(List<AnswerResult> answers, string valueCommand)
        {
            string objects = BasicClass.ColumnAnalusis03(BasicClass.massivByteToString(
                BasicClass.listAnswerResultObisKod(answers, "07," + Profile + ",03").Single().ReadAnswer)).answer;
            // The answer is split on each object's "0204" header, and the header is put back so
            // obisCodColumnsProfil can read a whole structure.
            List<string> columns = Regex.Split(objects, "0204").Where(s => s.Length > 0).Select(s => ClassFunctionDecoder.obisCodColumnsProfil("0204" + s)).ToList();
            ColumnAnalusis scaleRow = BasicClass.ColumnAnalusis02ScP(BasicClass.massivByteToString(
                BasicClass.listAnswerResultObisKod(answers, "07,01.00.94.07.04.255,02").Single().ReadAnswer));
            // The exponent is the second byte of each entry after the split. "0FFD161E" gives
            // "FD", which as an sbyte is -3, so pow is 10^-3; "0F00..." gives 10^0 = 1.
            List<UnitScaleProfil> scales = Regex.Split(scaleRow.answer, "0202").Where(s => s.Length > 0).Select(s => new UnitScaleProfil
                { pow = Math.Pow(10, (sbyte)BasicClass.HexToInt(s.Substring(2, 2))) }).ToList();
            string buffer = BasicClass.ColumnAnalusis02ValueP(BasicClass.massivByteToString(
                BasicClass.listAnswerResultObisKod(answers, valueCommand).Single().ReadAnswer)).answer;
            // The marker has to match the records' own header, "0203090C" for this profile. The
            // scales are applied by column position.
            List<ResultAnswerProfil> rows = Regex.Split(buffer, "02" + scaleRow.numberColumns + "090C").Where(s => s.Length > 0)
                .Select(s => decoderClassid7.ConvertFixedValueProfilValue(BasicClass.SeparationAnswerProfil("090C" + s), scales)).ToList();
            return (columns, rows);
        }

        [Fact]
        public void ProfileByDatesIntoColumnsAndRows()
        {
            string selector = "01 01 02 04 02 04 12 00 08 09 06 00 00 01 00 00 FF 0F 02 12 00 00"
                + ClassFunctionDecoder.compactString090CDateTimeBeginPeriod(new DateTime(2024, 3, 15, 1, 0, 0))
                + ClassFunctionDecoder.compactString090CDateTimeEndPeriod(new DateTime(2024, 3, 15, 2, 0, 0)) + "01 00";
            // DayProfilPage by dates: the profile's attributes and its own capture objects, its scaler profile, its buffer.
            List<string> attributes = ClassDataString.paramProfileLoad(Profile);
            attributes.Add("07," + Profile + ",03");
            // There are three lists: the attributes with the capture objects, the scaler profile,
            // and the buffer with its date range. The answers are then grouped under the three
            // command names that Table looks up.
            var answers = BasicClass.ConvertStm32ToParticular(Tasks().executeFlowCmmandProfil3Argumenta(attributes,
                new List<string> { "07,01.00.94.07.04.255,02" }, new List<string> { "07," + Profile + ",02$01$" + selector }, default),
                "07,01.00.94.07.04.255,02", "07," + Profile + ",02", "07," + Profile + ",03");
            var (columns, rows) = Table(answers, "07," + Profile + ",02");
            Assert.Equal(new[] { "08,00.00.01.00.00.255,02", "03,01.00.01.08.00.255,02", "03,01.00.02.08.00.255,02" }, columns);
            // The range from 01:00 to 02:00 picks the profile records with h = 1 and h = 2.
            Assert.Equal(new[] { 1, 2 }, rows.Select(r => r.commitTime.Hour));
            // The second column's scaler is -3, the third's 0.
            Assert.Equal(new[] { (0.2).ToString(), "2" }, new[] { rows[0].param1, rows[0].param2 });
        }

        [Fact]
        public void ProfileByRecordNumbers()
        {
            // Records 3 and 4 are selected, which are h = 2 and h = 3.
            string values = "07," + Profile + ",02$02$" + "020406" + BasicClass.IntToHexLength(3, 8) + "06" + BasicClass.IntToHexLength(4, 8) + "120001120009";
            var answers = Tasks().executeFlowCmmandProfil3Argumenta(new List<string> { values },
                new List<string> { "07,01.00.94.07.04.255,02" }, new List<string> { "07," + Profile + ",03" }, default);
            // The answers are not passed through ConvertStm32ToParticular, so the buffer is found
            // under its full command, selector included. Then 300 and 400 times 10^-3 give 0.3 and
            // 0.4.
            Assert.Equal(new[] { (0.3).ToString(), (0.4).ToString() }, Table(answers, values).rows.Select(r => r.param1));
        }

        [Fact]
        public void CapturePeriodWrittenAndReadBack()
        {
            stCommand write = stCommand.createStCommand("07," + Profile + ",04");
            write.signSetParameters = 1;
            // The new period, 1800, is sent as the "06" tag followed by four value bytes.
            write.valueUanParameters = "06" + BasicClass.intToHex4byte(1800);
            // The write goes through the same HDLC framing and client and server addresses as the
            // connect sequence.
            Tasks().executeFlowCmmand(CreateCommnadHDLC.createCommandForConnection(new List<stCommand> { write }, BasicClass.lastByteTypeFrame, Client, Server));
            AnswerResult read = Tasks().executeFlowCmmand(new List<string> { "07," + Profile + ",04" }).Single();
            // analysis07_XX_04 turns the read answer back into decimal text, so "1800" shows the
            // write was stored.
            Assert.Equal("1800", decoderClassid7.analysis07_XX_04(BasicClass.massivByteToString(read.ReadAnswer)));
        }
    }
}
