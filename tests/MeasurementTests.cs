using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using alsaVia;
using DecoderLibrary;
using DefinitionLibrary;
using Xunit;

namespace Tests
{
    /// <summary>The measurement screens' reads: their command lists through ClassTasks, decoded as the screens decode them.</summary>
    public class MeasurementTests : MeterTest
    {
        public MeasurementTests()
        {
            Connect();
        }

        /// <summary>Each answer decoded by its class's decoder, then post-processed by DriverResults, as the screens fill their grids.</summary>
        private static List<resultRead> Rows(List<AnswerResult> answers) => DriverResults.createDriverResults().riverResults(DriverResults.decodeAnswers(answers, null));

        private static resultRead Row(List<resultRead> rows, string describ) => rows.Single(r => r.descriptionParameter == describ);

        [Fact]
        public void CurrentValuesAreScaledWithTheirUnits()
        {
            Meter.Objects["03,01.00.32.07.00.255,02"] = "120916";
            Meter.Objects["03,01.00.32.07.00.255,03"] = "02020FFF1623";
            Meter.Objects["03,01.00.31.07.00.255,02"] = "06000003E8";
            Meter.Objects["03,01.00.31.07.00.255,03"] = "02020FFD1621";
            List<resultRead> rows = Rows(Tasks().executeFlowCmmand(CurrentValueCommand.ListCommandTelemetry0()));
            resultRead voltage = Row(rows, "03,01.00.32.07.00.255,02");
            Assert.Equal(232.6, double.Parse(voltage.valueParameter), 3);
            Assert.Equal("В", voltage.typeParameter);
            Assert.Equal(1.0, double.Parse(Row(rows, "03,01.00.31.07.00.255,02").valueParameter), 3);
        }

        [Fact]
        public void EnergyRegistersPerTariff()
        {
            // CurrentEnergyUC's list: attribute 3, then 2, for the sum and each tariff.
            var commands = new List<string>();
            for (int tariff = 0; tariff <= 4; tariff++)
            {
                commands.Add("03,01.00.01.08.0" + tariff + ".255,03");
                commands.Add("03,01.00.01.08.0" + tariff + ".255,02");
                Meter.Objects["03,01.00.01.08.0" + tariff + ".255,03"] = "02020F00161E";
                Meter.Objects["03,01.00.01.08.0" + tariff + ".255,02"] = "06" + (1000 * (tariff + 1)).ToString("X8");
            }
            List<resultRead> rows = Rows(Tasks().executeFlowCmmand(commands));
            Assert.Equal("5000", Row(rows, "03,01.00.01.08.04.255,02").valueParameter);
            // A count past the int range keeps its low digits.
            Meter.Objects["03,01.00.01.08.00.255,02"] = "06FFFFFFF1";
            Assert.Equal("4294967281", Row(Rows(Tasks().executeFlowCmmand(commands)), "03,01.00.01.08.00.255,02").valueParameter);
            Assert.Equal("Вт*ч", Row(rows, "03,01.00.01.08.00.255,02").typeParameter);
        }

        [Fact]
        public void PassportDataAsText()
        {
            Meter.Objects["01,00.00.96.01.00.255,02"] = "0908" + "3132333435363738";
            Meter.Objects["01,00.00.96.01.01.255,02"] = "0A04" + "54455354";
            Meter.Objects["01,00.00.96.01.09.255,02"] = "0904" + "4D4F4445";
            List<resultRead> rows = Rows(Tasks().executeFlowCmmand(ClassDataString.passportDataCounter08()));
            Assert.Equal("12345678", Row(rows, "01,00.00.96.01.00.255,02").valueParameter);
            // The model identifier comes first in the list and is found under its comma key.
            Assert.Equal("MODE", Row(rows, "01,00.00.96.01.09.255,02").valueParameter);
        }

        [Fact]
        public void PowerMaximumWithItsTime()
        {
            // MaxMinUC reads the value, scaler and unit, and capture time of each extended register.
            Meter.Objects["04,01.00.01.06.00.255,02"] = "0600001F40";
            Meter.Objects["04,01.00.01.06.00.255,03"] = "02020F00161B";
            Meter.Objects["04,01.00.01.06.00.255,05"] = "090C07E8030F050A1E0000800000";
            var answers = Tasks().executeFlowCmmand(new List<string>
                { "04,01.00.01.06.00.255,02", "04,01.00.01.06.00.255,03", "04,01.00.01.06.00.255,05" });
            var decoder = new DecoderClassId4(null);
            string Decoded(int i) => decoder.MetodDecoder(answers[i].WtriteCommand.describCommand)(BasicClass.massivByteToString(answers[i].ReadAnswer));
            Assert.Equal("8000", Decoded(0));
            Assert.Equal(new DateTime(2024, 3, 15, 10, 30, 0).ToString(), Decoded(2));
            // MaxMinUC's row: the scaler and the unit split on "$", the unit and its name on ",".
            string[] scaleUnit = Decoded(1).Split('$');
            Assert.Equal(8000.0, 8000 * Math.Pow(10, Convert.ToDouble(scaleUnit[0])));
            Assert.Equal(new[] { "Вт", "ватт" }, scaleUnit[1].Split(','));
        }

        [Fact]
        public void ClockSetFromThePcThenReadBack()
        {
            // DateTimeManagmentPage's write: "090C" and the date-time with the zone's deviation and the season status.
            var moment = new DateTime(2026, 12, 13, 18, 5, 9);
            string timeZone = BasicClass.ConvertTimeZoneToShort("(UTC+03:00) Москва, Санкт-Петербург").ToString();
            stCommand write = stCommand.createStCommand("08,00.00.01.00.00.255,02", 1);
            write.signSetParameters = 1;
            write.valueUanParameters = "090C" + BasicClass.octetStringDateTimeForDateTime(moment, timeZone, "00");
            Tasks().executeFlowCmmand(CreateCommnadHDLC.createCommandForConnection(new List<stCommand> { write },
                BasicClass.lastByteTypeFrame, Client, Server));

            Assert.Equal("090C07EA0C0D07120509" + "00" + "00B4" + "00", Meter.Objects["08,00.00.01.00.00.255,02"]);
            AnswerResult read = Tasks().executeFlowCmmand(new List<string> { "08,00.00.01.00.00.255,02" }).Single();
            Assert.Equal(moment.ToString(), Decode(read));
            // The summer-time start is shown as all twelve bytes of its date-time.
            Meter.Objects["08,00.00.01.00.00.255,05"] = "090C" + "FFFF03FE0702000000800000";
            Assert.Equal("FFFF03FE0702000000800000", Decode(Tasks().executeFlowCmmand(new List<string> { "08,00.00.01.00.00.255,05" }).Single()));
        }

        [Fact]
        public void TimeZoneTextGivesDeviationInMinutes()
        {
            Assert.Equal(-300, BasicClass.ConvertTimeZoneToShort("(UTC-05:00) Восточное время"));
            Assert.Equal(330, BasicClass.ConvertTimeZoneToShort("(UTC+05:30) Ченнай"));
            Assert.Equal(0, BasicClass.ConvertTimeZoneToShort("(UTC) Время в формате UTC"));
            Assert.Equal(short.MinValue, BasicClass.ConvertTimeZoneToShort("Не использовать"));
        }

        [Fact]
        public void FrozenValuesReadBackAsTheScreenParsesThem()
        {
            // After a freeze (1.0.94.7.0), "Прочитать зафиксированные значения" reads the buffer, its capture objects and
            // scales; version 53 answers in DLMS blocks and HDLC segments, joined by ConvertStm32ToParticular.
            const string values = "090C07E8030F050A1E0000800000" + "06000003E8" + "120916";
            Meter.Objects["07,01.00.94.07.00.255,02"] = "0101" + "0203" + values;
            Meter.Objects["07,01.00.94.07.00.255,03"] = "0103" + "020412000809060000010000FF0F02120000"
                + "020412000309060100010700FF0F02120000" + "020412000309060100200700FF0F02120000";
            Meter.MaxBlock = 10;
            Meter.MaxInformation = 16;
            var commands = new List<string> { "07,01.00.94.07.00.255,02", "07,01.00.94.07.00.255,03" };
            var decoder = new decoderClassid7(null);
            decoder.createAllDictionary();
            foreach (int version in new[] { 53, 52 })
            {
                BasicClass.vesionMetrPO = version;
                List<AnswerResult> answers = BasicClass.ConvertStm32ToParticular(Tasks().executeFlowCmmandProfil(commands, CancellationToken.None),
                    commands[0], commands[1], "07,01.00.94.07.03.255,02");
                string Decoded(int i) => decoder.MetodDecoder(commands[i], 1)(BasicClass.massivByteToString(answers[i].ReadAnswer));
                // CreateListPresentValue skips two characters from version 53 on and stops at a 00 tag.
                Assert.Equal((version >= 53 ? "01" : "") + values + "00", Decoded(0));
                Assert.Equal(new[] { "08,00.00.01.00.00.255,02", "03,01.00.01.07.00.255,02", "03,01.00.32.07.00.255,02" },
                    System.Text.RegularExpressions.Regex.Split(Decoded(1), "02041200").Skip(1).Select(ClassFunctionDecoder.obisCodColumnsProfilFixedValue));
            }
            BasicClass.vesionMetrPO = -1;
        }
    }
}
