/*
 * Drives ClassTasks against a simulated meter whose objects and profiles each test fills before
 * connecting. Objects are keyed by class, OBIS code and attribute, as "03,01.00.32.07.00.255,02",
 * and each value is the hex of its encoded data. The tests cover reading lists of objects, a
 * date-range profile read and a set followed by a get. They also cover a long answer split into
 * blocks and segments, a meter that never answers, a flow cancelled midway and a ClassTasks with
 * no link at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DecoderLibrary;
using DefinitionLibrary;
using TPLLibrary;
using Xunit;

namespace Tests
{
    /// <summary>ClassTasks against the meter stand-in.</summary>
    public class ClassTasksTests : MeterTest
    {
        [Fact]
        public void ConnectThenReadCurrentValuesAsTheScreenDoes()
        {
            // The value "120916" decodes to 2326, which is 0x0916. Likewise "06000003E8" decodes
            // to 1000, which is 0x3E8.
            Meter.Objects["03,01.00.32.07.00.255,02"] = "120916";
            Meter.Objects["03,01.00.31.07.00.255,02"] = "06000003E8";
            Meter.Objects["01,00.00.96.01.00.255,02"] = "0904" + "31323334";

            List<AnswerResult> connect = Connect();
            Assert.Equal(2, connect.Count);
            // The second of the two connect answers is checked for the bytes 61 29.
            Assert.Contains("6129", BasicClass.massivByteToString(connect[1].ReadAnswer));

            List<string> commands = CurrentValueCommand.ListCommandTelemetry0();
            List<AnswerResult> answers = Tasks().executeFlowCmmand(commands);
            // One answer comes back for each command, in the order the commands were given.
            Assert.Equal(commands, answers.Select(a => a.WtriteCommand.describCommand));
            Assert.Equal("2326", Decode(answers.Single(a => a.WtriteCommand.describCommand == "03,01.00.32.07.00.255,02")));
            Assert.Equal("1000", Decode(answers.Single(a => a.WtriteCommand.describCommand == "03,01.00.31.07.00.255,02")));
            // answers[0] must be the 96.01.00 object, so ListCommandTelemetry0 has to keep it
            // first. An octet string decodes to its raw hex, type and length bytes included.
            Assert.Equal("090431323334", Decode(answers[0]));
        }

        [Fact]
        public void ProfileReadByDateRangeGivesTheRowsInRange()
        {
            const string obis = "01.00.99.01.00.255";
            // Six rows are built for hours 0 to 5 on 07E8-03-0F, that is 2024-03-15, the date the
            // selector below uses. In each row the first value is h + 1.
            Meter.Profiles["07," + obis + ",02"] = Enumerable.Range(0, 6).Select(h =>
                "0205" + "090C07E8030F05" + h.ToString("X2") + "000000800000" + "06" + (h + 1).ToString("X8") +
                "0600000000" + "0600000000" + "0600000000").ToList();
            Meter.Objects["07," + obis + ",03"] = "0101020412000309060100010800FF0F02120000";
            Connect();

            // The range selector as EventParamPage builds it.
            string selector = "01 01 02 04 02 04 12 00 08 09 06 00 00 01 00 00 FF 0F 02 12 00 00"
                + ClassFunctionDecoder.compactString090CDateTimeBeginPeriod(new DateTime(2024, 3, 15, 2, 0, 0))
                + ClassFunctionDecoder.compactString090CDateTimeEndPeriod(new DateTime(2024, 3, 15, 4, 0, 0)) + "01 00";
            // The three lists are the profile reads, an empty second list and the capture-object
            // reads. One answer is expected per read, two in all.
            List<AnswerResult> answers = Tasks().executeFlowCmmandProfil3Argumenta(
                new List<string> { "07," + obis + ",02$01$" + selector }, new List<string>(),
                new List<string> { "07," + obis + ",03" }, CancellationToken.None);

            Assert.Equal(2, answers.Count);
            List<string> rows = ClassFunctionDecoder.separationValueColumnsLoadProfil(Decode(answers[0]));
            // The range from 02:00 to 04:00 keeps the rows with h = 2, 3 and 4, whose first values
            // are 3, 4 and 5. Both ends of the range are therefore included.
            Assert.Equal(new[] { "3", "4", "5" }, rows.Select(r => r.Split('$')[1]));
            Assert.Equal("03,01.00.01.08.00.255,02", ClassFunctionDecoder.obisCodColumnsProfil(Decode(answers[1])));
            // The last capture object ends with its data: no checksum and flag of the frame.
            Assert.EndsWith("020412000309060100010800FF0F02120000", Decode(answers[1]));
        }

        [Fact]
        public void NoLinkActsAsALinkWithoutAnswer()
        {
            // A screen opened before "Соединить": no socket and no serial port.
            var tasks = new ClassTasks(null, null, Log.Add, Client, Server, null, 2, 1000);
            // With neither link, the read returns an empty list instead of throwing.
            Assert.Empty(tasks.executeFlowCmmandProfil(new List<string> { "07,00.00.99.98.00.255,03" }, CancellationToken.None));
        }

        [Fact]
        public void SetThenGetReadsBackTheNewValue()
        {
            Meter.Objects["01,00.00.96.01.05.255,02"] = "0600000001";
            Connect();
            // DisplayPage's write of the remote display's serial number.
            stCommand write = stCommand.createStCommand("01,00.00.96.01.05.255,02", 1);
            // signSetParameters = 1 turns the request into a set, with valueUanParameters as the
            // new encoded value.
            write.signSetParameters = 1;
            write.valueUanParameters = "06" + "0000BEEF";
            // The frames are numbered from BasicClass.lastByteTypeFrame, the shared frame
            // numbering left by the connect.
            List<Command> frames = CreateCommnadHDLC.createCommandForConnection(new List<stCommand> { write },
                BasicClass.lastByteTypeFrame, Client, Server);
            List<AnswerResult> written = Tasks().executeFlowCmmand(frames);
            Assert.Contains("C501C100", BasicClass.massivByteToString(written[0].ReadAnswer));

            List<AnswerResult> read = Tasks().executeFlowCmmand(new List<string> { "01,00.00.96.01.05.255,02" });
            Assert.Contains("E6E700C401C100060000BEEF", BasicClass.massivByteToString(read[0].ReadAnswer));
        }

        [Fact]
        public void LongAnswerComesInBlocksAndSegments()
        {
            string text = string.Concat(Enumerable.Repeat("41", 300));
            // 0982012C is an octet string of length 0x012C, that is 300 bytes. Together with its 4
            // header bytes it makes the 304 bytes counted below.
            Meter.Objects["01,00.00.96.01.10.255,02"] = "0982012C" + text;
            // A block size of 120 and an information field of 64 force the answer into data
            // blocks, each sent as several HDLC frames.
            Meter.MaxBlock = 120;
            Meter.MaxInformation = 64;
            Connect();
            // The same object is read twice and the second answer is the one checked, so block
            // transfer must also work after a finished one.
            List<AnswerResult> read = Tasks().executeFlowCmmand(new List<string> { "01,00.00.96.01.10.255,02", "01,00.00.96.01.10.255,02" });
            Assert.Equal(2, read.Count);
            string answer = BasicClass.massivByteToString(read[1].ReadAnswer);
            // 304 bytes of data in blocks of 120: three blocks, each in several HDLC segments.
            Assert.Equal(3, answer.Split("E6E700C402C1").Length - 1);
            // C1 followed by 01 marks a block whose last-block flag is set.
            Assert.Contains("E6E700C402C101", answer);
            Assert.True(read[1].ReadAnswer.Count(b => b == 0x41) >= 300);
            // 0xA8 is the HDLC frame format byte with the segmentation bit set, so at least three
            // segmented frames must appear.
            Assert.True(read[1].ReadAnswer.Count(b => b == 0xA8) >= 3);
        }

        [Fact]
        public void SilentMeterGivesNoAnswersAfterTheAttempts()
        {
            Meter.Silent = true;
            List<AnswerResult> answers = Tasks(attempts: 2).executeFlowCmmand(new List<string> { "03,01.00.32.07.00.255,02", "03,01.00.31.07.00.255,02" });
            // With two attempts allowed and no reply, neither command yields an answer.
            Assert.Empty(answers);
            Assert.Equal(2, Log.Count(l => l.StartsWith("Попытка")));
        }

        [Fact]
        public void CancelledFlowStopsEarly()
        {
            Connect();
            var source = new CancellationTokenSource();
            ClassTasks tasks = Tasks();
            tasks.maxRecord = 3;
            // The callback receives the count done so far and maxRecord. When it cancels at i ==
            // 1, only one answer comes back, so the token is checked between commands.
            tasks.CircularProgress = (i, max) => { if (i == 1) source.Cancel(); };
            List<AnswerResult> answers = tasks.executeFlowCmmand(new List<string>
                { "03,01.00.32.07.00.255,02", "03,01.00.31.07.00.255,02", "03,01.00.51.07.00.255,02" }, source.Token);
            Assert.Single(answers);
        }
    }
}
