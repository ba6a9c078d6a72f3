/*
 * Drives the management exchanges against the Meter of MeterTest. Each test seeds Meter.Objects
 * with A-XDR values keyed by command text. Reads are sent as command strings. Writes and method
 * calls are sent as HDLC frames built by CreateCommnadHDLC with the shared
 * BasicClass.lastByteTypeFrame. Writes are checked by reading the same attribute back, and method
 * calls through Meter.Actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DecoderLibrary;
using DefinitionLibrary;
using alsaVia;
using Xunit;

namespace Tests
{
    /// <summary>The management pages' exchanges, built as the pages build them.</summary>
    public class ManagmentTests : MeterTest
    {
        public ManagmentTests()
        {
            // xUnit builds a new instance for each test, so every test runs after its own Connect
            // call.
            Connect();
        }

        /// <summary>LoadmanagmentPage's relay command: a method of the disconnector with integer(0) as its parameter.</summary>
        private void RelayMethod(string method)
        {
            stCommand st = stCommand.createStCommand("70,00.00.96.03.10.255," + method, 1);
            // typeCommand 0 with signSetParameters 3 are the settings used here and for the
            // calendar activation to send a method call. matodParameters is its A-XDR argument.
            st.typeCommand = 0;
            st.signSetParameters = 3;
            st.matodParameters = "0F00";
            var answers = Tasks().executeFlowCmmand(CreateCommnadHDLC.createCommandForConnection(new List<stCommand> { st },
                BasicClass.lastByteTypeFrame, Client, Server));
            // The reply must hold an ACTION-Response (C7) right after the LLC bytes E6 E7 00,
            // ending in a 00 result.
            Assert.Contains("E6E700C7014000", BasicClass.massivByteToString(answers.Single().ReadAnswer));
        }

        /// <summary>A row of LoadmanagmentPage's read, chosen by its command as the page chooses it.</summary>
        private string BreakerRow(string command)
        {
            // Each call reads the whole breaker list and decodes the one answer whose command text
            // matches. Single throws if that command appears zero or several times.
            var answers = Tasks().executeFlowCmmand(ClassDataString.ReadManualBreacker());
            return Decode(answers.Single(a => a.WtriteCommand.describCommand == command));
        }

        private string RelayState() => BreakerRow("70,00.00.96.03.10.255,03");

        [Fact]
        public void RelayDisconnectThenConnect()
        {
            // These answers are seeded before the list is read. 1604 is an enum holding 4, which
            // is shown as 4.
            Meter.Objects["01,00.00.96.98.00.255,02"] = "12003C";
            Meter.Objects["70,00.00.96.03.10.255,01"] = "0906" + "0000600A0AFF";
            Meter.Objects["70,00.00.96.03.10.255,04"] = "1604";
            Assert.Equal("4", BreakerRow("70,00.00.96.03.10.255,04"));
            // Method 01 leaves the control state at 0. Method 02 sets it to 1, and the output
            // state read from attribute 2 is then 1 as well.
            RelayMethod("01");
            Assert.Equal("0", RelayState());
            // Meter.Actions records each method call as class, OBIS and method-number text.
            Assert.Equal("70,00.00.96.03.10.255,01", Meter.Actions.Last());
            RelayMethod("02");
            Assert.Equal("1", RelayState());
            Assert.Equal("1", BreakerRow("70,00.00.96.03.10.255,02"));
            // The overvoltage count at the end of the list is asked for by its full logical name.
            Meter.Objects["03,01.00.148.36.00.255,02"] = "120007";
            Assert.Equal("7", BreakerRow("03,01.00.148.36.00.255,02"));
        }

        [Fact]
        public void AutoReconnectWrittenInTheTypeReadAndReadBack()
        {
            // btnSaveAuto: each value in the data type its read gives (long-unsigned here), then the page's read shows it.
            Meter.Objects["01,00.00.96.98.00.255,02"] = "12003C";
            Meter.Objects["01,00.00.96.98.02.255,02"] = "12001E";
            var writes = new List<stCommand>();
            foreach (var (obis, seconds) in new[] { ("01,00.00.96.98.00.255,02", 300u), ("01,00.00.96.98.02.255,02", 45u) })
            {
                // Each value is read first so that the write can reuse the data-type tag the meter
                // answered with.
                string answer = BasicClass.massivByteToString(Tasks().executeFlowCmmand(new List<string> { obis }).Single().ReadAnswer);
                int at = answer.IndexOf("E6E700" + BasicClass.titleNormalAnswer + "00");
                // The two characters 14 past the marker's start are taken as the value's tag, here
                // 12 from the seeded answers.
                string tag = answer.Substring(at + 14, 2);
                stCommand st = stCommand.createStCommand(obis, 1);
                st.signSetParameters = 1;
                // The tag chooses the hex width that the seconds are padded to after the tag; 300
                // is 0x12C and 45 is 0x2D.
                st.valueUanParameters = tag + seconds.ToString("X" + BasicClass.LenValueToStringPresent((int)BasicClass.HexToInt(tag)));
                writes.Add(st);
            }
            // Both writes go out in one call; each is then checked through the breaker list's
            // read.
            Tasks().executeFlowCmmand(CreateCommnadHDLC.createCommandForConnection(writes, BasicClass.lastByteTypeFrame, Client, Server));
            Assert.Equal("300", BreakerRow("01,00.00.96.98.00.255,02"));
            Assert.Equal("45", BreakerRow("01,00.00.96.98.02.255,02"));
        }

        [Fact]
        public void ThresholdFixingRowsScaledByTheirRegisters()
        {
            // ThresholdFixingUC reads value and scaler of each "Порог фиксации" register and pairs them in riverResultsThersholdFixing.
            List<string> commands = new decoderClassidG3().dictayNameParameters.Where(p => p.Value.StartsWith("Порог фиксации"))
                .SelectMany(p => new[] { p.Key, p.Key.Substring(0, p.Key.Length - 2) + "02" }).Take(4).ToList();
            // Take(4) asks for two registers' pairs, but only the first pair is seeded and a
            // single row is expected. The scaler structure holds integer -1 and enum 0x23. The
            // value 1208FC is 2300, and 2300 × 10^-1 gives 230.0 in В.
            Meter.Objects[commands[0]] = "02020FFF1623";
            Meter.Objects[commands[1]] = "1208FC";
            List<resultRead> rows = DriverResults.createDriverResults().riverResultsThersholdFixing(DriverResults.decodeAnswers(Tasks().executeFlowCmmand(commands), null));
            resultRead row = rows.Single();
            Assert.Equal(commands[1], row.descriptionParameter);
            Assert.Equal(230.0, double.Parse(row.valueParameter), 3);
            Assert.Equal("В", row.typeParameter);
        }

        [Fact]
        public void MeteringDirectionsWrittenAndDecoded()
        {
            // TransformationRatioPage's SaveModeTransform: bit 0 "Применяется", bit 1 "2 направления".
            const string mode = "01,00.00.135.220.00.255,02";
            // 02 sets only bit 1, so the mode reads as not applied with two directions. 01 sets
            // only bit 0: applied, one direction.
            foreach (var (written, shown) in new[] { ("02", "Не применяется#2 направления"), ("01", "Применяется#1 направление") })
            {
                stCommand st = stCommand.createStCommand(mode, 1);
                st.signSetParameters = 1;
                // 11 is the unsigned tag placed in front of the mode byte.
                st.valueUanParameters = "11" + written;
                Tasks().executeFlowCmmand(CreateCommnadHDLC.createCommandForConnection(new List<stCommand> { st }, BasicClass.lastByteTypeFrame, Client, Server));
                Assert.Equal(shown, Decode(Tasks().executeFlowCmmand(new List<string> { mode }).Single()));
            }
        }

        [Fact]
        public void LimiterThresholdRead()
        {
            // Threshold of the current limiter (class 71, 0.0.17.0.1), attribute 4: a long-unsigned.
            Meter.Objects["71,00.00.17.00.01.255,04"] = "1201F4";
            var answer = Tasks().executeFlowCmmand(new List<string> { "71,00.00.17.00.01.255,04" }).Single();
            // 1201F4 is a long-unsigned of 0x01F4, decoded as 500.
            Assert.Equal("500", Decode(answer));
        }

        [Fact]
        public void TransformerRatiosWrittenAndReadBack()
        {
            // TransformationRatioPage writes each ratio as a long-unsigned, then reads both back.
            var writes = new List<stCommand>();
            foreach (var (describ, ratio) in new[] { ("01,01.00.00.04.02.255,02", 40u), ("01,01.00.00.04.03.255,02", 100u) })
            {
                stCommand st = stCommand.createStCommand(describ, 1);
                st.signSetParameters = 1;
                // Tag 12 and the two-byte value: 40 is 0x28 and 100 is 0x64.
                st.valueUanParameters = "12" + BasicClass.intToHex2byte(ratio);
                writes.Add(st);
            }
            Tasks().executeFlowCmmand(CreateCommnadHDLC.createCommandForConnection(writes, BasicClass.lastByteTypeFrame, Client, Server));
            // Both ratios are read in one call, and the comparison expects the answers in the
            // order the commands were given.
            var read = Tasks().executeFlowCmmand(new List<string> { "01,01.00.00.04.02.255,02", "01,01.00.00.04.03.255,02" });
            // The page shows the decoded hex as a number.
            Assert.Equal(new long[] { 40, 100 }, read.Select(a => BasicClass.HexToInt(Decode(a))));
        }

        [Fact]
        public void CommandPageReadsTheChosenAttribute()
        {
            // CommandPage joins the chosen class, OBIS and attribute into one command.
            string command = "01" + "," + "00.00.96.01.01.255" + "," + "02";
            // 0A03 is a visible-string of three bytes, 41 42 43, decoded as ABC.
            Meter.Objects[command] = "0A03" + "414243";
            var answer = Tasks().executeFlowCmmand(new List<string> { command }).Single();
            Assert.Equal("ABC", Decode(answer));
        }
    }
}
