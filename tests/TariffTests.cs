/*
 * Exercises the activity calendar and special-days tables against MeterTest's meter. Tables are
 * written whole as lists of A-XDR records through executeFlowWritteBlock. They are read back with
 * their frames joined by ConvertListSegment, decoded through DriverResults into one '$'-separated
 * value, and parsed record by record with each row type's createFromRecord. The activation time is
 * written as a normal set, and the passive calendar is activated by a method call. The uniqueness
 * checks the pages run before a write are tested on the rows written and on lists holding a
 * read-back duplicate.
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
    /// <summary>The tariff pages' reads and the activation time, decoded as the pages decode them.</summary>
    public class TariffTests : MeterTest
    {
        /// <summary>
        /// Class 20 at 0.0.13.0.0.255, with the attribute number appended. 03 to 05 are read as the
        /// active season, week and day tables; 07 to 09 are written as the passive ones; 10 holds
        /// the activation time.
        /// </summary>
        const string Calendar = "20,00.00.13.00.00.255,";

        public TariffTests()
        {
            // A new instance, and so a new Connect, precedes each test.
            Connect();
        }

        /// <summary>The records of a class 20 or class 11 attribute as the table pages read them: frames joined, decoded, DriverResults.</summary>
        private IEnumerable<string> Records(string command, string marker)
        {
            // A long table may arrive in several frames, so they are joined before decoding. The
            // single decoded row's value is then split on $.
            List<AnswerResult> answers = BasicClass.ConvertListSegment(Tasks().executeFlowCmmand(new List<string> { command }));
            // Only pieces that start with the marker are records. 020309 is a structure of three
            // opening with an octet-string (season), and 020809 a structure of eight (week).
            // 020211 is a structure of two opening with an unsigned (day), and 020312 a structure
            // of three opening with a long-unsigned (special day).
            return DriverResults.createDriverResults().riverResults(DriverResults.decodeAnswers(answers, null)).Single().valueParameter.Split('$').Where(s => s.StartsWith(marker));
        }

        /// <summary>A table page's save: the grid's rows as array elements, written whole by executeFlowWritteBlock.</summary>
        private void WriteTable(string command, List<string> records)
        {
            // Only the last answer of the block write is tested with setAccepted.
            List<AnswerResult> answers = Tasks().executeFlowWritteBlock(records, command);
            Assert.True(BasicClass.setAccepted(BasicClass.massivByteToString(answers.Last().ReadAnswer)));
        }

        [Fact]
        public void PassiveCalendarAndSpecialDaysWrittenAndReadBack()
        {
            // The second season gives its start as DateTime text and the other two as twelve-byte
            // date-time hex. The read-back expects each one in the form it was given.
            var seasons = new List<ClassActivCalendar> { new ClassActivCalendar("01", "FFFF0401FF000000FF8000FF", "01"),
                new ClassActivCalendar("S2", new DateTime(2027, 6, 1).ToString(), "02"), new ClassActivCalendar("03", "FFFF0A01FF000000FF8000FF", "01") };
            // Each seven-digit string gives the day profile ids from Monday to Sunday. Week 01
            // uses profile 1 on weekdays and profile 2 at the weekend.
            var weeks = new[] { "1111122", "3333333" }.Select((d, i) => new ClassWeekCalendar { weekProfileName = "0" + (i + 1), monday = d.Substring(0, 1),
                tuesday = d.Substring(1, 1), wednesday = d.Substring(2, 1), thursday = d.Substring(3, 1), friday = d.Substring(4, 1), saturday = d.Substring(5, 1),
                sunday = d.Substring(6, 1) }).ToList();
            // Three day profiles with 5, 2 and 1 switches: longer than one block.
            var days = new[] { (1, 5), (2, 2), (3, 1) }.SelectMany(p => Enumerable.Range(0, p.Item2).Select(k => new ClassDayCalendar { dayId = p.Item1.ToString(),
                startTime = (6 + 3 * k).ToString("00") + ":30", scriptLogicalName = "00000A0064FF", scriptSelector = (k + 1).ToString() })).ToList();
            // Twelve special days: odd indexes carry only day and month, even ones add .2027, and
            // dayId cycles through 2, 3, 1. Index 2, for example, is 02.02.2027 with day 3.
            var specialDays = Enumerable.Range(1, 12).Select(i => new ResultAnswerTableSpecialDay { index = i.ToString(),
                specialDayDate = i.ToString("00") + "." + i.ToString("00") + (i % 2 == 0 ? ".2027" : ""), dayId = (i % 3 + 1).ToString() }).ToList();
            // The pages' checks before a write.
            Assert.True(ClassActivCalendar.UniqueListWeekCalendar(seasons.ToList()) && ClassWeekCalendar.UniqueListWeekCalendar(weeks.ToList())
                && ClassDayCalendar.UniqueListWeekCalendar(days.ToList()));
            // The passive season, week and day tables are written, then the special-days table;
            // each must be accepted before anything is read.
            WriteTable(Calendar + "07", seasons.Select(r => r.toRecord()).ToList());
            WriteTable(Calendar + "08", weeks.Select(r => r.toRecord()).ToList());
            // Day rows go through toRecords, and each record read back yields several rows, which
            // SelectMany flattens.
            WriteTable(Calendar + "09", ClassDayCalendar.toRecords(days));
            WriteTable(ClassDataString.tableSpecialDate()[0], specialDays.Select(r => r.toRecord()).ToList());

            // Each table must come back with the same fields, in the same order, as written.
            Assert.Equal(seasons.Select(r => (r.nameCalendar, r.dateTimeActivCalendar, r.week)),
                Records(Calendar + "07", "020309").Select(ClassActivCalendar.createFromRecord).Select(r => (r.nameCalendar, r.dateTimeActivCalendar, r.week)));
            Assert.Equal(weeks.Select(r => r.weekProfileName + r.monday + r.saturday + r.sunday),
                Records(Calendar + "08", "020809").Select(ClassWeekCalendar.createFromRecord).Select(r => r.weekProfileName + r.monday + r.saturday + r.sunday));
            Assert.Equal(days.Select(r => (r.dayId, r.startTime, r.scriptLogicalName, r.scriptSelector)),
                Records(Calendar + "09", "020211").SelectMany(ClassDayCalendar.createFromRecord).Select(r => (r.dayId, r.startTime, r.scriptLogicalName, r.scriptSelector)));
            Assert.Equal(specialDays.Select(r => (r.index, r.specialDayDate, r.dayId)), Records(ClassDataString.tableSpecialDate()[0], "020312")
                .Select(ResultAnswerTableSpecialDay.createFromRecord).Select(r => (r.index, r.specialDayDate, r.dayId)));
            // A row read back beside the one it repeats is a repeat, though a separate object.
            Assert.False(ClassActivCalendar.UniqueListWeekCalendar(seasons.Append(ClassActivCalendar.createFromRecord(seasons[0].toRecord())).ToList()));
            Assert.False(ClassWeekCalendar.UniqueListWeekCalendar(weeks.Append(ClassWeekCalendar.createFromRecord(weeks[1].toRecord())).ToList()));
            // The first switch of day 1, turned into a record and parsed back, duplicates a row
            // already in the list.
            Assert.False(ClassDayCalendar.UniqueListWeekCalendar(days.Concat(ClassDayCalendar.toRecords(days.Take(1).ToList()).SelectMany(ClassDayCalendar.createFromRecord)).ToList()));
        }

        [Fact]
        public void ActivationTimeSetAndReadBack()
        {
            // ActivationCalendarPage writes the chosen moment to attribute 10 and shows what it reads back.
            var moment = new DateTime(2027, 1, 1, 0, 0, 0);
            stCommand write = stCommand.createStCommand(ClassDataString.ReadActivationTimeCalendar()[0], 1);
            write.signSetParameters = 1;
            // dateTime12OctetString turns the moment's text into the value written.
            // timeActivationCalendar turns the decoded answer back into DateTime text for the
            // comparison.
            write.valueUanParameters = BasicClass.dateTime12OctetString(moment.ToString());
            Tasks().executeFlowCmmand(CreateCommnadHDLC.createCommandForConnection(new List<stCommand> { write }, BasicClass.lastByteTypeFrame, Client, Server));

            AnswerResult read = Tasks().executeFlowCmmand(ClassDataString.ReadActivationTimeCalendar()).Single();
            Assert.Equal(moment.ToString(), BasicClass.timeActivationCalendar(Decode(read)));
        }

        [Fact]
        public void ActivationOfThePassiveCalendarIsConfirmed()
        {
            // "Активировать": method 1 of the activity calendar, sent and checked as ActivationCalendarPage does.
            stCommand action = stCommand.createStCommand(ClassDataString.SetActivationCalendar()[0], 1);
            action.typeCommand = 0;
            action.signSetParameters = 3;
            // The activation call is sent with an empty parameter string, unlike the relay
            // method's integer argument.
            action.matodParameters = string.Empty;
            AnswerResult answer = Tasks().executeFlowCmmand(CreateCommnadHDLC.createCommandForConnection(new List<stCommand> { action },
                BasicClass.lastByteTypeFrame, Client, Server)).Single();
            // The meter must record exactly one method call: method 01 of the calendar.
            Assert.Equal(Calendar + "01", Meter.Actions.Single());
            // The method's answer must decode to 00.
            Assert.Equal("00", DecoderClassId20.analysisMetod20_00_00_13_00_00_255_01(BasicClass.massivByteToString(answer.ReadAnswer)));
        }

        [Fact]
        public void SeasonTableOfTheActiveCalendar()
        {
            // An array of two seasons, each made of a name, a twelve-byte start and a week name.
            // The second season's 090102 gives week 02.
            Meter.Objects[Calendar + "03"] = "0102"
                + "0203" + "090101" + "090C" + "FFFF0401FF000000FF8000FF" + "090101"
                + "0203" + "090102" + "090C" + "FFFF0A01FF000000FF8000FF" + "090102";
            List<ClassActivCalendar> seasons = Records(Calendar + "03", "020309").Select(ClassActivCalendar.createFromRecord).ToList();
            Assert.Equal(new[] { "01", "02" }, seasons.Select(s => s.nameCalendar));
            Assert.Equal("FFFF0A01FF000000FF8000FF", seasons[1].dateTimeActivCalendar);
            Assert.Equal("02", seasons[1].week);
        }

        [Fact]
        public void WeekAndDayProfiles()
        {
            Meter.Objects[Calendar + "04"] = "0101" + "0208" + "090101" + "1101110111011101110111021102" + "1102";
            // One day profile with id 1 and two switches. The start octet-strings 07000000 and
            // 17000000 read as 07:00 and 23:00 (0x17 is 23). The six-byte script name 00000A0064FF
            // is split across two literals. Selectors 120001 and 120002 give 1 and 2.
            Meter.Objects[Calendar + "05"] = "0101" + "0202" + "1101" + "0102"
                + "0203" + "090407000000" + "09060000" + "0A0064FF" + "120001"
                + "0203" + "090417000000" + "09060000" + "0A0064FF" + "120002";
            ClassWeekCalendar week = Records(Calendar + "04", "020809").Select(ClassWeekCalendar.createFromRecord).Single();
            Assert.Equal(new[] { "1", "2" }, new[] { week.monday, week.sunday });
            List<ClassDayCalendar> day = Records(Calendar + "05", "020211").SelectMany(ClassDayCalendar.createFromRecord).ToList();
            Assert.Equal(new[] { "07:00", "23:00" }, day.Select(d => d.startTime));
            Assert.Equal(new[] { "1", "2" }, day.Select(d => d.scriptSelector));
        }

        [Fact]
        public void SpecialDaysTable()
        {
            // Each record is an index, a five-byte date and a day id. FFFF0101FF has no year and
            // reads as 01.01. 07EB0509FF carries year 0x07EB, which is 2027, and reads as
            // 09.05.2027. 1103 gives day id 3.
            Meter.Objects["11,00.00.11.00.00.255,02"] = "0102"
                + "0203" + "120001" + "0905" + "FFFF0101FF" + "1103"
                + "0203" + "120002" + "0905" + "07EB0509FF" + "1103";
            List<ResultAnswerTableSpecialDay> days = Records(ClassDataString.tableSpecialDate()[0], "020312")
                .Select(ResultAnswerTableSpecialDay.createFromRecord).ToList();
            Assert.Equal(new[] { "01.01", "09.05.2027" }, days.Select(d => d.specialDayDate));
            Assert.Equal("3", days[1].dayId);
        }
    }
}
