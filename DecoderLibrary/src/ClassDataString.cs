/*
 * Builds lists of strings of the form "class,identifier,attribute", such as
 * "20,00.00.13.00.00.255,02". The class and attribute fields are two-digit numbers, and the
 * identifier has six dot-separated groups. Most methods return a fixed list. Some insert a
 * caller's identifier into a fixed attribute pattern, and ReadManualBreacker, ReadHDLCParametrs
 * and modeTelemetry also branch on BasicClass static settings read at call time. listCommandJourna
 * maps a journal identifier to a dgCommandListJournal that wraps one of the list methods here, so
 * the list is built only when that delegate is invoked. Every call allocates a new list, so a
 * caller can change what it receives without affecting later calls.
 */
using DefinitionLibrary;
using System.Collections.Generic;
namespace DecoderLibrary
{
    /// <summary>
    /// Holds only static methods and no fields of its own; every outside input comes from arguments
    /// or from BasicClass static fields read during the call.
    /// </summary>
    public class ClassDataString
    {
        /// <summary>
        /// Returns one entry: class 11, attribute 02 of 00.00.11.00.00.255.
        /// </summary>
        public static List<string> tableSpecialDate()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("11,00.00.11.00.00.255,02");
            return obisKode;
        }              
        /// <summary>
        /// Returns three class 01 entries, all for attribute 02, whose identifiers differ only in
        /// the fifth group (00, 10, 20).
        /// </summary>
        public static List<string> ReadTreshodFixingEvent()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("01,00.00.97.98.00.255,02");
            obisKode.Add("01,00.00.97.98.10.255,02");
            obisKode.Add("01,00.00.97.98.20.255,02");
            return obisKode;
        }
        /// <summary>
        /// Every calendar method uses class 20 and identifier 00.00.13.00.00.255 and differs only
        /// in attributes. This set takes 01 through 05, and the passive sets mirror it with 06
        /// through 09, so attribute n here pairs with n+4 there (02 with 06, 03 with 07, 04 with
        /// 08, 05 with 09).
        /// </summary>
        public static List<string> ReadActivCalendar()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("20,00.00.13.00.00.255,01");
            obisKode.Add("20,00.00.13.00.00.255,02");
            obisKode.Add("20,00.00.13.00.00.255,03");
            obisKode.Add("20,00.00.13.00.00.255,04");
            obisKode.Add("20,00.00.13.00.00.255,05");
            return obisKode;
        }
        /// <summary>
        /// Takes 01 followed by 06 through 09, the passive counterparts of ReadActivCalendar's 02
        /// through 05; attribute 01 appears in both lists.
        /// </summary>
        public static List<string> ReadPassivCalendar()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("20,00.00.13.00.00.255,01");
            obisKode.Add("20,00.00.13.00.00.255,06");
            obisKode.Add("20,00.00.13.00.00.255,07");
            obisKode.Add("20,00.00.13.00.00.255,08");
            obisKode.Add("20,00.00.13.00.00.255,09");
            return obisKode;
        }
        /// <summary>
        /// Season subset of the passive group, 06 with 07, the counterpart of
        /// ReadActivSeasonCalendar's 02 with 03.
        /// </summary>
        public static List<string> ReadPassivSeasonCalendar()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("20,00.00.13.00.00.255,06");
            obisKode.Add("20,00.00.13.00.00.255,07");
            return obisKode;
        }
        /// <summary>
        /// Each active subset starts with 02 and adds one of 03, 04 or 05; here it adds 03.
        /// </summary>
        public static List<string> ReadActivSeasonCalendar()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("20,00.00.13.00.00.255,02");
            obisKode.Add("20,00.00.13.00.00.255,03");
            return obisKode;
        }
        /// <summary>
        /// Week subset: 02 with 04, matched on the passive side by 06 with 08 in
        /// ReadPassivWeekCalendar.
        /// </summary>
        public static List<string> ReadActivWeekCalendar()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("20,00.00.13.00.00.255,02");
            obisKode.Add("20,00.00.13.00.00.255,04");
            return obisKode;
        }
        /// <summary>
        /// Passive week subset: 06 with 08.
        /// </summary>
        public static List<string> ReadPassivWeekCalendar()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("20,00.00.13.00.00.255,06");
            obisKode.Add("20,00.00.13.00.00.255,08");
            return obisKode;
        }
        /// <summary>
        /// Day subset: 02 with 05, matched on the passive side by 06 with 09.
        /// </summary>
        public static List<string> ReadActivDayCalendar()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("20,00.00.13.00.00.255,02");
            obisKode.Add("20,00.00.13.00.00.255,05");
            return obisKode;
        }
        /// <summary>
        /// Passive day subset: 06 with 09.
        /// </summary>
        public static List<string> ReadPassivDayCalendar()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("20,00.00.13.00.00.255,06");
            obisKode.Add("20,00.00.13.00.00.255,09");
            return obisKode;
        }
        /// <summary>
        /// Combines attributes 01 and 10. SetActivationCalendar returns 01 alone and
        /// ReadActivationTimeCalendar returns 10 alone.
        /// </summary>
        public static List<string> ReadActivPassivCalendar()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("20,00.00.13.00.00.255,01");
            obisKode.Add("20,00.00.13.00.00.255,10"); 
            return obisKode;
        }
        /// <summary>
        /// Builds the list in three stages: seven fixed entries (three class 01, then four class 70
        /// with attributes 01 to 04), a block that depends on the device type, and eight class 03
        /// entries. The size depends on jObl: 7 + 8 + 8 = 23 entries when it is 0, 7 + 4 + 8 = 19
        /// when it is 1, and 15 for any other value, because no middle block is added then.
        /// </summary>
        public static List<string> ReadManualBreacker()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("01,00.00.96.98.00.255,02");
            obisKode.Add("01,00.00.96.98.01.255,02");
            obisKode.Add("01,00.00.96.98.02.255,02");            
            obisKode.Add("70,00.00.96.03.10.255,01");
            obisKode.Add("70,00.00.96.03.10.255,02");
            obisKode.Add("70,00.00.96.03.10.255,03");
            obisKode.Add("70,00.00.96.03.10.255,04");
            
            // Worked out from BasicClass.vesionMetrPO on each call, so a change to that static
            // field shows up on the next call.
            int jObl = BasicClass.typeCounter(BasicClass.vesionMetrPO);// тип устройства 
            // typeTel, typePhazBramefen and typePhazRalrofen are read here but play no part in
            // choosing entries below.
            int typeTel = BasicClass.typeTelemetry;// тип телеметрии 
            int typePhazBramefen = BasicClass.typePhazBramefen; //тип фаз открепления ручного 
            int typePhazRalrofen = BasicClass.typePhazRalrofen;//тип фаз открепления ручного 

            // Type 0 gets identifiers 96.11.130, 96.11.131, 96.11.132 and 96.15.00, each with
            // attribute 01 then 02.
            if (jObl == 0)
            {
                obisKode.Add("01,00.00.96.11.130.255,01");
                obisKode.Add("01,00.00.96.11.130.255,02");
                obisKode.Add("01,00.00.96.11.131.255,01");
                obisKode.Add("01,00.00.96.11.131.255,02");

                obisKode.Add("01,00.00.96.11.132.255,01");
                obisKode.Add("01,00.00.96.11.132.255,02");
                obisKode.Add("01,00.00.96.15.00.255,01");
                obisKode.Add("01,00.00.96.15.00.255,02");
            }

            // Type 1 gets only 96.11.130 and 96.15.00. The two blocks are separate ifs, but they
            // cannot both match because jObl holds one value.
            if (jObl == 1)
            {
                obisKode.Add("01,00.00.96.11.130.255,01");
                obisKode.Add("01,00.00.96.11.130.255,02");

                obisKode.Add("01,00.00.96.15.00.255,01");
                obisKode.Add("01,00.00.96.15.00.255,02");
            }


            // Four class 03 identifiers, each listed with attribute 02 before 03. The group 148 in
            // 01.00.148.36.00.255 shows that identifier groups are not limited to two digits.
            obisKode.Add("03,01.00.00.06.00.255,02");
            obisKode.Add("03,01.00.00.06.00.255,03");
            obisKode.Add("03,01.00.00.06.01.255,02");
            obisKode.Add("03,01.00.00.06.01.255,03");
            obisKode.Add("03,01.00.00.06.03.255,02");
            obisKode.Add("03,01.00.00.06.03.255,03");
            obisKode.Add("03,01.00.148.36.00.255,02");
            obisKode.Add("03,01.00.148.36.00.255,03");

            return obisKode;
        }
        public static List<string> ReadActivationTimeCalendar()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("20,00.00.13.00.00.255,10");
            return obisKode;
        }
        public static List<string> SetActivationCalendar()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("20,00.00.13.00.00.255,01");
            return obisKode;
        }

        /// <summary>
        /// Returns nine class 23 entries (attributes 01 to 09) for the given identifier, then two
        /// class 01 entries for a paired identifier. The pairing keeps group two and replaces group
        /// three, 22, with 129, so "00.03.22.00.00.255" pairs with "00.03.129.00.00.255". Only
        /// group-two values 00 to 05 are recognised; for any other identifier obisKodParam stays
        /// empty and the last two entries become "01,,01" and "01,,02".
        /// </summary>
        public static List<string> ReadHDLCParametrs(string obisKod)
        {
            string obisKodParam = string.Empty;
            if (obisKod == "00.00.22.00.00.255")
            {
                obisKodParam = "00.00.129.00.00.255";
            }

            if (obisKod == "00.01.22.00.00.255")
            {
                obisKodParam = "00.01.129.00.00.255";
            }

            if (obisKod == "00.02.22.00.00.255")
            {
                obisKodParam = "00.02.129.00.00.255";
            }

            if (obisKod == "00.03.22.00.00.255")
            {
                obisKodParam = "00.03.129.00.00.255";
            }

            if (obisKod == "00.04.22.00.00.255")
            {
                obisKodParam = "00.04.129.00.00.255";
            }

            if (obisKod == "00.05.22.00.00.255")
            {
                obisKodParam = "00.05.129.00.00.255";
            }


            // Runs after the general mapping, so it overrides it. With typeTelemetry 1,
            // "00.00.22.00.00.255" pairs with "00.04.129.00.00.255" instead of the 00.00 value.
            // The 00.05 branch assigns the value the general mapping already gave, so that result
            // is the same either way.
            if (BasicClass.typeTelemetry == 1)
            {
                if (obisKod == "00.00.22.00.00.255")
                {
                    obisKodParam = "00.04.129.00.00.255";
                }
                if (obisKod == "00.05.22.00.00.255")
                {
                    obisKodParam = "00.05.129.00.00.255";
                }
            }

            // The identifier is inserted exactly as given. A null obisKod matches none of the
            // comparisons above and is concatenated as an empty string, giving entries such as
            // "23,,01".
            List<string> obisKode = new List<string>(); 
            obisKode.Add("23," + obisKod + ",01");
            obisKode.Add("23," + obisKod + ",02");
            obisKode.Add("23," + obisKod + ",03");
            obisKode.Add("23," + obisKod + ",04");
            obisKode.Add("23," + obisKod + ",05");
            obisKode.Add("23," + obisKod + ",06");
            obisKode.Add("23," + obisKod + ",07");
            obisKode.Add("23," + obisKod + ",08");
            obisKode.Add("23," + obisKod + ",09");
            obisKode.Add("01," + obisKodParam + ",01");
            obisKode.Add("01," + obisKodParam + ",02");
            return obisKode;
        }  
        
        /// <summary>
        /// Returns class 08 attributes 02 through 09 of 00.00.01.00.00.255 in order, then one class
        /// 01 entry, nine entries in all. dateTimeCounterOnly returns only the first of these.
        /// </summary>
        public static List<string> dateTimeCounter()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("08,00.00.01.00.00.255,02");
            obisKode.Add("08,00.00.01.00.00.255,03");
            obisKode.Add("08,00.00.01.00.00.255,04");
            obisKode.Add("08,00.00.01.00.00.255,05");
            obisKode.Add("08,00.00.01.00.00.255,06");
            obisKode.Add("08,00.00.01.00.00.255,07");
            obisKode.Add("08,00.00.01.00.00.255,08");
            obisKode.Add("08,00.00.01.00.00.255,09");
            obisKode.Add("01,00.00.129.01.00.255,02");
            return obisKode;
        }       
        
        public static List<string> dateTimeCounterOnly()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("08,00.00.01.00.00.255,02");
            return obisKode;
        }

        /// <summary>
        /// typeTelemetry 0 gives both 96.04.02 and 96.04.03, and 1 gives only 96.04.02. Any other
        /// value returns an empty list rather than null, so callers may get Count == 0.
        /// </summary>
        public static List<string> modeTelemetry()
        {
            List<string> obisKode = new List<string>();
            if (BasicClass.typeTelemetry == 0)
            {
                obisKode.Add("01,00.00.96.04.02.255,02");
                obisKode.Add("01,00.00.96.04.03.255,02");
            }

            if (BasicClass.typeTelemetry == 1)
            {
                obisKode.Add("01,00.00.96.04.02.255,02");
            }

            return obisKode;
        }


        /// <summary>
        /// Returns 32 entries: ten class 01 identifiers from the 96.01 group, eight class 03
        /// entries, six entries for 01.00.00.03.03 and 01.00.00.03.04, five class 07 attributes 04
        /// to 08, and three trailing class 01 entries. Adding or removing an entry shifts the
        /// position of every entry after it.
        /// </summary>
        public static List<string> passportDataCounter()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("01,00.00.96.01.09.255,02");
            obisKode.Add("01,00.00.96.01.08.255,02");
            obisKode.Add("01,00.00.96.01.00.255,02");
            obisKode.Add("01,00.00.96.01.01.255,02");
            obisKode.Add("01,00.00.96.01.02.255,02");
            obisKode.Add("01,00.00.96.01.03.255,02");
            obisKode.Add("01,00.00.96.01.04.255,02");  //обратная связь, др.
            obisKode.Add("01,00.00.96.01.05.255,02");
            obisKode.Add("01,00.00.96.01.06.255,02");
            obisKode.Add("01,00.00.96.01.10.255,02");  //везде, кроме 07
            // Unlike ReadManualBreacker, each register here is listed with attribute 03 before 02.
            obisKode.Add("03,01.00.00.06.00.255,03");
            obisKode.Add("03,01.00.00.06.00.255,02");
            obisKode.Add("03,01.00.00.06.01.255,03");
            obisKode.Add("03,01.00.00.06.01.255,02");
            obisKode.Add("03,01.00.00.06.03.255,03");
            obisKode.Add("03,01.00.00.06.03.255,02");
            obisKode.Add("03,01.00.00.06.04.255,03");
            obisKode.Add("03,01.00.00.06.04.255,02");
            //Ручной мод. 8 фаз
            obisKode.Add("03,01.00.00.03.03.255,02");
            obisKode.Add("03,01.00.00.03.03.255,03");
            obisKode.Add("03,01.00.00.03.04.255,02");
            obisKode.Add("03,01.00.00.03.04.255,03");
            obisKode.Add("01,01.00.00.03.03.255,02");
            obisKode.Add("01,01.00.00.03.04.255,02");
            //кол-во сработок соленоидов
            obisKode.Add("07,00.00.94.07.01.255,04");
            obisKode.Add("07,00.00.94.07.01.255,05");
            obisKode.Add("07,00.00.94.07.01.255,06");
            obisKode.Add("07,00.00.94.07.01.255,07");
            obisKode.Add("07,00.00.94.07.01.255,08");           
            obisKode.Add("01,00.00.129.00.00.255,02");
            obisKode.Add("01,00.00.42.00.00.255,02");
            obisKode.Add("01,00.00.96.01.07.255,02");
            return obisKode;
        }  
        /// <summary>
        /// Differs from passportDataCounter only in the first block: it leaves out
        /// 00.00.96.01.03.255 and moves 96.01.08 after 96.01.02. That gives 31 entries, and every
        /// entry from the class 03 block onward has the same content but sits one position earlier.
        /// </summary>
        public static List<string> passportDataCounter08()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("01,00.00.96.01.09.255,02");
            obisKode.Add("01,00.00.96.01.00.255,02");
            obisKode.Add("01,00.00.96.01.01.255,02");
            obisKode.Add("01,00.00.96.01.02.255,02");
            obisKode.Add("01,00.00.96.01.08.255,02");
            obisKode.Add("01,00.00.96.01.04.255,02");  //обратная связь, др.
            obisKode.Add("01,00.00.96.01.05.255,02");
            obisKode.Add("01,00.00.96.01.06.255,02");
            obisKode.Add("01,00.00.96.01.10.255,02");  //везде, кроме 07
            obisKode.Add("03,01.00.00.06.00.255,03");
            obisKode.Add("03,01.00.00.06.00.255,02");
            obisKode.Add("03,01.00.00.06.01.255,03");
            obisKode.Add("03,01.00.00.06.01.255,02");
            obisKode.Add("03,01.00.00.06.03.255,03");
            obisKode.Add("03,01.00.00.06.03.255,02");
            obisKode.Add("03,01.00.00.06.04.255,03");
            obisKode.Add("03,01.00.00.06.04.255,02");
            //Ручной мод. 8 фаз
            obisKode.Add("03,01.00.00.03.03.255,02");
            obisKode.Add("03,01.00.00.03.03.255,03");
            obisKode.Add("03,01.00.00.03.04.255,02");
            obisKode.Add("03,01.00.00.03.04.255,03");
            obisKode.Add("01,01.00.00.03.03.255,02");
            obisKode.Add("01,01.00.00.03.04.255,02");
            //кол-во сработок соленоидов
            obisKode.Add("07,00.00.94.07.01.255,04");
            obisKode.Add("07,00.00.94.07.01.255,05");
            obisKode.Add("07,00.00.94.07.01.255,06");
            obisKode.Add("07,00.00.94.07.01.255,07");
            obisKode.Add("07,00.00.94.07.01.255,08");
            obisKode.Add("01,00.00.129.00.00.255,02");
            obisKode.Add("01,00.00.42.00.00.255,02");
            obisKode.Add("01,00.00.96.01.07.255,02");
            return obisKode;
        }

        /// <summary>
        /// Returns class 07 entries for the given identifier with attributes 04, 07 and 08 only.
        /// paramProfileA478Atr builds the same list for the same argument.
        /// </summary>
        public static List<string> paramProfileA47tr(string obisKod)
        { 
            List<string> obisKodStr = new List<string>();  
            obisKodStr.Add("07," + obisKod + ",04");
            obisKodStr.Add("07," + obisKod + ",07");
            obisKodStr.Add("07," + obisKod + ",08"); 
                                    
            return obisKodStr;
        }     
        
        /// <summary>
        /// Accepts either a bare identifier or a full "class,identifier,attribute" string. With
        /// exactly three comma parts it takes da[1], the identifier part; otherwise it uses the argument
        /// whole. For example "00.00.99.98.00.255" gives "07,00.00.99.98.00.255,07" and
        /// "07,00.00.99.98.00.255,08".
        /// </summary>
        public static List<string> paramJournalEvent(string obisKodArg)
        {
            // The split decides which form was passed. "07,00.00.99.98.00.255,07" yields three
            // parts, and part 1 is used. Any other count, one, two or four parts, keeps the whole
            // string, so "a,b" would produce "07,a,b,07". A null argument throws
            // NullReferenceException here.
            string[] da = obisKodArg.Split(',');
            string _obisKod = string.Empty;
            if (da.Length == 3)
            {
                _obisKod = da[1];
            }
            else
            {
                _obisKod = obisKodArg;
            }
            List<string> obisKod = new List<string>();
            obisKod.Add("07," + _obisKod + ",07");
            obisKod.Add("07," + _obisKod + ",08");
            return obisKod;
        } 
        
        public static List<string> paramProfileA478Atr(string obisKod)
        { 
            List<string> obisKodStr = new List<string>();  
            obisKodStr.Add("07," + obisKod + ",04");
            obisKodStr.Add("07," + obisKod + ",07");
            obisKodStr.Add("07," + obisKod + ",08"); 
                                    
            return obisKodStr;
        } 
        
        /// <summary>
        /// Returns three fixed entries: a class 03 identifier from the 96.220 group, a class 07
        /// attribute 04 entry, then a second 96.220 identifier.
        /// </summary>
        public static List<string> paramProfileA478AtrX(string obisKod)
        { 
            List<string> obisKodStr = new List<string>();  
            obisKodStr.Add("03,00.00.96.220.02.255,02");
            obisKodStr.Add("07,00.00.21.00.01.255,04");
            obisKodStr.Add("03,00.00.96.220.03.255,02");             
            return obisKodStr;
        }
        
        
        public static List<string> parametersDayProfile()
        {  
            List<string> obisKod = new List<string>();            
            return obisKod;
        }  
        
        /// <summary>
        /// Seven class 07 entries for 01.00.99.01.00.255, with attribute 03 last after 01 and 04 to
        /// 08, so the list is not in attribute order. It matches the parameterless paramProfileLoad
        /// entry for entry.
        /// </summary>
        public static List<string> paramProfileLoadSelectRecord()
        { 
            List<string> obisKodStr = new List<string>(); 
            obisKodStr.Add("07,01.00.99.01.00.255,01");
            obisKodStr.Add("07,01.00.99.01.00.255,04");
            obisKodStr.Add("07,01.00.99.01.00.255,05");
            obisKodStr.Add("07,01.00.99.01.00.255,06");
            obisKodStr.Add("07,01.00.99.01.00.255,07");
            obisKodStr.Add("07,01.00.99.01.00.255,08"); 
            obisKodStr.Add("07,01.00.99.01.00.255,03");

            return obisKodStr;
        }

        /// <summary>
        /// Same seven-attribute pattern and order, for identifier 01.00.99.03.00.255.
        /// </summary>
        public static List<string> paramProfileLoad2()
        {
            List<string> obisKodStr = new List<string>();
            obisKodStr.Add("07,01.00.99.03.00.255,01");
            obisKodStr.Add("07,01.00.99.03.00.255,04");
            obisKodStr.Add("07,01.00.99.03.00.255,05");
            obisKodStr.Add("07,01.00.99.03.00.255,06");
            obisKodStr.Add("07,01.00.99.03.00.255,07");
            obisKodStr.Add("07,01.00.99.03.00.255,08");
            obisKodStr.Add("07,01.00.99.03.00.255,03");

            return obisKodStr;
        }
        /// <summary>
        /// Same seven-attribute pattern and order, for identifier 01.00.99.02.00.255.
        /// </summary>
        public static List<string> paramProfileLoad1()
        {
            List<string> obisKodStr = new List<string>();
            obisKodStr.Add("07,01.00.99.02.00.255,01");
            obisKodStr.Add("07,01.00.99.02.00.255,04");
            obisKodStr.Add("07,01.00.99.02.00.255,05");
            obisKodStr.Add("07,01.00.99.02.00.255,06");
            obisKodStr.Add("07,01.00.99.02.00.255,07");
            obisKodStr.Add("07,01.00.99.02.00.255,08");
            obisKodStr.Add("07,01.00.99.02.00.255,03");

            return obisKodStr;
        }

        /// <summary>
        /// Same identifier and order as paramProfileLoadSelectRecord, with attribute 03 at index 6.
        /// </summary>
        public static List<string> paramProfileLoad()
        { 
            List<string> obisKodStr = new List<string>(); 
            obisKodStr.Add("07,01.00.99.01.00.255,01");
            obisKodStr.Add("07,01.00.99.01.00.255,04");
            obisKodStr.Add("07,01.00.99.01.00.255,05");
            obisKodStr.Add("07,01.00.99.01.00.255,06");
            obisKodStr.Add("07,01.00.99.01.00.255,07");
            obisKodStr.Add("07,01.00.99.01.00.255,08");
            obisKodStr.Add("07,01.00.99.01.00.255,03");

            return obisKodStr;
        } 

        /// <summary>
        /// This overload takes the identifier from the caller and returns six entries, 01 and 04 to
        /// 08, without the 03 that the parameterless version appends. Results from the two
        /// overloads therefore differ in length by one.
        /// </summary>
        public static List<string> paramProfileLoad(string obisKod)
        { 
            List<string> obisKodStr = new List<string>();  
            obisKodStr.Add("07," + obisKod + ",01");
            obisKodStr.Add("07," + obisKod + ",04");
            obisKodStr.Add("07," + obisKod + ",05");
            obisKodStr.Add("07," + obisKod + ",06");
            obisKodStr.Add("07," + obisKod + ",07");
            obisKodStr.Add("07," + obisKod + ",08");  
            return obisKodStr;
        } 

        /// <summary>
        /// Returns one entry, attribute 02 of class 07 object 01.00.94.07.04.255.
        /// </summary>
        public static List<string> profilLoadScale()
        {
            List<string> obisKodStr = new List<string>();
            obisKodStr.Add("07,01.00.94.07.04.255,02");
            return obisKodStr;
        }



        
        /// <summary>
        /// Follows the load-profile pattern: seven class 07 entries with 03 last. The daily and
        /// monthly identifiers differ only in group four, 02 here and 01 in paramMonthProfile.
        /// </summary>
        public static List<string> paramDailyProfile()
        {  
            List<string> obisKodStr = new List<string>(); 
            obisKodStr.Add("07,01.00.98.02.00.255,01");
            obisKodStr.Add("07,01.00.98.02.00.255,04");
            obisKodStr.Add("07,01.00.98.02.00.255,05");
            obisKodStr.Add("07,01.00.98.02.00.255,06");
            obisKodStr.Add("07,01.00.98.02.00.255,07");
            obisKodStr.Add("07,01.00.98.02.00.255,08");
            obisKodStr.Add("07,01.00.98.02.00.255,03");
            
            return obisKodStr;
        }

        /// <summary>
        /// Monthly counterpart of paramDailyProfile, with the same attribute order and 03 last.
        /// </summary>
        public static List<string> paramMonthProfile()
        { 
            List<string> obisKodStr = new List<string>(); 
            obisKodStr.Add("07,01.00.98.01.00.255,01");
            obisKodStr.Add("07,01.00.98.01.00.255,04");
            obisKodStr.Add("07,01.00.98.01.00.255,05");
            obisKodStr.Add("07,01.00.98.01.00.255,06");
            obisKodStr.Add("07,01.00.98.01.00.255,07");
            obisKodStr.Add("07,01.00.98.01.00.255,08"); 
            obisKodStr.Add("07,01.00.98.01.00.255,03");

            return obisKodStr;
        }



                       
        /// <summary>
        /// Maps the ten journal identifiers 00.00.99.98.00.255 through 00.00.99.98.09.255 to a
        /// dgCommandListJournal wrapping the matching list method, without calling that method.
        /// Matching is an exact, case-sensitive string comparison, so "00.00.99.98.00.255" gives a
        /// delegate over paramJornalEventVoltage. Any other identifier, including
        /// 00.00.99.98.13.255, falls through to null.
        /// </summary>
        public static dgCommandListJournal listCommandJourna(string obisKod)
        {
            if (obisKod == "00.00.99.98.00.255")
            {
                return new dgCommandListJournal(ClassDataString.paramJornalEventVoltage);
            }
            else if (obisKod == "00.00.99.98.01.255")
            {
                return new dgCommandListJournal(ClassDataString.paramJornalEventCurrent);
            }
            else if (obisKod == "00.00.99.98.03.255")
            {
                return new dgCommandListJournal(ClassDataString.paramJornalDataCorrection);
            }
            else if (obisKod == "00.00.99.98.09.255")
            {
                return new dgCommandListJournal(ClassDataString.paramJornalQualityNet);
            }
            // The chain restarts with a plain if here and at the 08 check, but every matched
            // branch returns, so the lookup behaves as one chain.
            if (obisKod == "00.00.99.98.02.255")
            {
                return new dgCommandListJournal(ClassDataString.paramJornalEventPowerOnOff);
            }
            else if (obisKod == "00.00.99.98.04.255")
            {
                return new dgCommandListJournal(ClassDataString.paramJornalEventsExternalInfluences);
            }
            else if (obisKod == "00.00.99.98.05.255")
            {
                return new dgCommandListJournal(ClassDataString.paramJornalCommunicationEvents);
            }
            else if (obisKod == "00.00.99.98.06.255")
            {
                return new dgCommandListJournal(ClassDataString.paramJornalAccessСontrolEvents);
            }
            else if (obisKod == "00.00.99.98.07.255")
            {
                return new dgCommandListJournal(ClassDataString.paramJornalSelfDiagnosticsEvents);
            }
            if (obisKod == "00.00.99.98.08.255")
            {
                return new dgCommandListJournal(ClassDataString.paramJornalExcessTangentEvents);
            }
             

            // Null, not an empty delegate, signals an unknown identifier, so callers need to test
            // for it before invoking.
            return null;
        }



        /// <summary>
        /// General form of the six-entry journal lists. paramReadJornalEvent("00.00.99.98.00.255")
        /// returns exactly what paramJornalEventVoltage returns, and likewise for the other journal
        /// identifiers.
        /// </summary>
        public static List<string> paramReadJornalEvent(string obisKod)
        {
            List<string> obisKodStr = new List<string>();
            obisKodStr.Add("07," + obisKod + ",01");
            obisKodStr.Add("07," + obisKod + ",04");
            obisKodStr.Add("07," + obisKod + ",05");
            obisKodStr.Add("07," + obisKod + ",06");
            obisKodStr.Add("07," + obisKod + ",07");
            obisKodStr.Add("07," + obisKod + ",08");

            return obisKodStr;
        }


        /// <summary>
        /// Six entries, attributes 01 and 04 to 08, for the journal at 00.00.99.98.00.255. The
        /// SelectiveData variant below appends 03.
        /// </summary>
        public static List<string> paramJornalEventVoltage()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("07,00.00.99.98.00.255,01");
            obisKode.Add("07,00.00.99.98.00.255,04");
            obisKode.Add("07,00.00.99.98.00.255,05");
            obisKode.Add("07,00.00.99.98.00.255,06");
            obisKode.Add("07,00.00.99.98.00.255,07");
            obisKode.Add("07,00.00.99.98.00.255,08");
            return obisKode;
        }  
        
        /// <summary>
        /// The same six entries plus attribute 03 at the end, seven in all.
        /// </summary>
        public static List<string> paramJornalEventVoltageSelectiveData()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("07,00.00.99.98.00.255,01");
            obisKode.Add("07,00.00.99.98.00.255,04");
            obisKode.Add("07,00.00.99.98.00.255,05");
            obisKode.Add("07,00.00.99.98.00.255,06");
            obisKode.Add("07,00.00.99.98.00.255,07");
            obisKode.Add("07,00.00.99.98.00.255,08");
            obisKode.Add("07,00.00.99.98.00.255,03");
            return obisKode;
        }
        
        /// <summary>
        /// Same six-attribute pattern for journal 00.00.99.98.01.255.
        /// </summary>
        public static List<string> paramJornalEventCurrent()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("07,00.00.99.98.01.255,01");
            obisKode.Add("07,00.00.99.98.01.255,04");
            obisKode.Add("07,00.00.99.98.01.255,05");
            obisKode.Add("07,00.00.99.98.01.255,06");
            obisKode.Add("07,00.00.99.98.01.255,07");
            obisKode.Add("07,00.00.99.98.01.255,08");
           
            return obisKode;
        } 
        
        /// <summary>
        /// Adds attribute 03 after the six entries of paramJornalEventCurrent, seven in all.
        /// </summary>
        public static List<string> paramJornalEventCurrentSelectiveData()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("07,00.00.99.98.01.255,01");
            obisKode.Add("07,00.00.99.98.01.255,04");
            obisKode.Add("07,00.00.99.98.01.255,05");
            obisKode.Add("07,00.00.99.98.01.255,06");
            obisKode.Add("07,00.00.99.98.01.255,07");
            obisKode.Add("07,00.00.99.98.01.255,08");
            obisKode.Add("07,00.00.99.98.01.255,03");
            return obisKode;
        }
        
        /// <summary>
        /// Same six-attribute pattern for journal 00.00.99.98.03.255.
        /// </summary>
        public static List<string> paramJornalDataCorrection()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("07,00.00.99.98.03.255,01");
            obisKode.Add("07,00.00.99.98.03.255,04");
            obisKode.Add("07,00.00.99.98.03.255,05");
            obisKode.Add("07,00.00.99.98.03.255,06");
            obisKode.Add("07,00.00.99.98.03.255,07");
            obisKode.Add("07,00.00.99.98.03.255,08");
            
            return obisKode;
        }  
        
        /// <summary>
        /// Same six-attribute pattern for journal 00.00.99.98.09.255, the last identifier
        /// listCommandJourna maps by its group-five value.
        /// </summary>
        public static List<string> paramJornalQualityNet()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("07,00.00.99.98.09.255,01");
            obisKode.Add("07,00.00.99.98.09.255,04");
            obisKode.Add("07,00.00.99.98.09.255,05");
            obisKode.Add("07,00.00.99.98.09.255,06");
            obisKode.Add("07,00.00.99.98.09.255,07");
            obisKode.Add("07,00.00.99.98.09.255,08");

            return obisKode;
        }

        /// <summary>
        /// Seven entries for journal 00.00.99.98.03.255, with 03 last after the six of
        /// paramJornalDataCorrection.
        /// </summary>
        public static List<string> paramJornalparamJornalDataCorrectionSelectiveData()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("07,00.00.99.98.03.255,01");
            obisKode.Add("07,00.00.99.98.03.255,04");
            obisKode.Add("07,00.00.99.98.03.255,05");
            obisKode.Add("07,00.00.99.98.03.255,06");
            obisKode.Add("07,00.00.99.98.03.255,07");
            obisKode.Add("07,00.00.99.98.03.255,08");
            obisKode.Add("07,00.00.99.98.03.255,03");
            return obisKode;
        }
                 
        /// <summary>
        /// Same six-attribute pattern for journal 00.00.99.98.02.255.
        /// </summary>
        public static List<string> paramJornalEventPowerOnOff()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("07,00.00.99.98.02.255,01");
            obisKode.Add("07,00.00.99.98.02.255,04");
            obisKode.Add("07,00.00.99.98.02.255,05");
            obisKode.Add("07,00.00.99.98.02.255,06");
            obisKode.Add("07,00.00.99.98.02.255,07");
            obisKode.Add("07,00.00.99.98.02.255,08");
            return obisKode;
        } 
        
        /// <summary>
        /// Has no trailing 03 and matches paramJornalEventPowerOnOff entry for entry.
        /// </summary>
        public static List<string> paramJornalEventPowerOnOffSelectiveData()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("07,00.00.99.98.02.255,01");
            obisKode.Add("07,00.00.99.98.02.255,04");
            obisKode.Add("07,00.00.99.98.02.255,05");
            obisKode.Add("07,00.00.99.98.02.255,06");
            obisKode.Add("07,00.00.99.98.02.255,07");
            obisKode.Add("07,00.00.99.98.02.255,08");
            return obisKode;
        }
                 
        /// <summary>
        /// Same six-attribute pattern for journal 00.00.99.98.04.255.
        /// </summary>
        public static List<string> paramJornalEventsExternalInfluences()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("07,00.00.99.98.04.255,01");
            obisKode.Add("07,00.00.99.98.04.255,04");
            obisKode.Add("07,00.00.99.98.04.255,05");
            obisKode.Add("07,00.00.99.98.04.255,06");
            obisKode.Add("07,00.00.99.98.04.255,07");
            obisKode.Add("07,00.00.99.98.04.255,08");
            return obisKode;
        }
                 
        /// <summary>
        /// Matches paramJornalEventsExternalInfluences entry for entry, six entries with no 03.
        /// </summary>
        public static List<string> paramJornalEventsExternalInfluencesSelectiveData()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("07,00.00.99.98.04.255,01");
            obisKode.Add("07,00.00.99.98.04.255,04");
            obisKode.Add("07,00.00.99.98.04.255,05");
            obisKode.Add("07,00.00.99.98.04.255,06");
            obisKode.Add("07,00.00.99.98.04.255,07");
            obisKode.Add("07,00.00.99.98.04.255,08");
            return obisKode;
        }
                 
        /// <summary>
        /// Same six-attribute pattern for journal 00.00.99.98.05.255.
        /// </summary>
        public static List<string> paramJornalCommunicationEvents()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("07,00.00.99.98.05.255,01");
            obisKode.Add("07,00.00.99.98.05.255,04");
            obisKode.Add("07,00.00.99.98.05.255,05");
            obisKode.Add("07,00.00.99.98.05.255,06");
            obisKode.Add("07,00.00.99.98.05.255,07");
            obisKode.Add("07,00.00.99.98.05.255,08");
            return obisKode;
        }  
                 
        /// <summary>
        /// Matches paramJornalCommunicationEvents entry for entry, six entries with no 03.
        /// </summary>
        public static List<string> paramJornalCommunicationEventsSelectiveData()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("07,00.00.99.98.05.255,01");
            obisKode.Add("07,00.00.99.98.05.255,04");
            obisKode.Add("07,00.00.99.98.05.255,05");
            obisKode.Add("07,00.00.99.98.05.255,06");
            obisKode.Add("07,00.00.99.98.05.255,07");
            obisKode.Add("07,00.00.99.98.05.255,08");
            return obisKode;
        }
        
        /// <summary>
        /// Same six-attribute pattern for journal 00.00.99.98.06.255.
        /// </summary>
        public static List<string> paramJornalAccessСontrolEvents()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("07,00.00.99.98.06.255,01");
            obisKode.Add("07,00.00.99.98.06.255,04");
            obisKode.Add("07,00.00.99.98.06.255,05");
            obisKode.Add("07,00.00.99.98.06.255,06");
            obisKode.Add("07,00.00.99.98.06.255,07");
            obisKode.Add("07,00.00.99.98.06.255,08");
            return obisKode;
        }
        
        /// <summary>
        /// Matches paramJornalAccessСontrolEvents entry for entry, six entries with no 03.
        /// </summary>
        public static List<string> paramJornalccessСontrolEventsSelectiveData()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("07,00.00.99.98.06.255,01");
            obisKode.Add("07,00.00.99.98.06.255,04");
            obisKode.Add("07,00.00.99.98.06.255,05");
            obisKode.Add("07,00.00.99.98.06.255,06");
            obisKode.Add("07,00.00.99.98.06.255,07");
            obisKode.Add("07,00.00.99.98.06.255,08");
            
            return obisKode;
        }        

        /// <summary>
        /// Journal 00.00.99.98.13.255 appears only in this seven-entry form, and listCommandJourna
        /// has no branch for it.
        /// </summary>
        public static List<string> paramJornaCorrectionDateTimeSelectiveData()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("07,00.00.99.98.13.255,01");
            obisKode.Add("07,00.00.99.98.13.255,04");
            obisKode.Add("07,00.00.99.98.13.255,05");
            obisKode.Add("07,00.00.99.98.13.255,06");
            obisKode.Add("07,00.00.99.98.13.255,07");
            obisKode.Add("07,00.00.99.98.13.255,08");
            obisKode.Add("07,00.00.99.98.13.255,03");

            return obisKode;
        }

        /// <summary>
        /// Same six-attribute pattern for journal 00.00.99.98.07.255.
        /// </summary>
        public static List<string> paramJornalSelfDiagnosticsEvents()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("07,00.00.99.98.07.255,01");
            obisKode.Add("07,00.00.99.98.07.255,04");
            obisKode.Add("07,00.00.99.98.07.255,05");
            obisKode.Add("07,00.00.99.98.07.255,06");
            obisKode.Add("07,00.00.99.98.07.255,07");
            obisKode.Add("07,00.00.99.98.07.255,08");
            return obisKode;
        }     
        
        /// <summary>
        /// Adds attribute 03 after the six self-diagnostics entries, seven in all.
        /// </summary>
        public static List<string> paramJornalSelfDiagnosticsEventsSelectiveData()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("07,00.00.99.98.07.255,01");
            obisKode.Add("07,00.00.99.98.07.255,04");
            obisKode.Add("07,00.00.99.98.07.255,05");
            obisKode.Add("07,00.00.99.98.07.255,06");
            obisKode.Add("07,00.00.99.98.07.255,07");
            obisKode.Add("07,00.00.99.98.07.255,08");
            obisKode.Add("07,00.00.99.98.07.255,03");
            return obisKode;
        }     
                
        /// <summary>
        /// Same six-attribute pattern for journal 00.00.99.98.08.255.
        /// </summary>
        public static List<string> paramJornalExcessTangentEvents()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("07,00.00.99.98.08.255,01");
            obisKode.Add("07,00.00.99.98.08.255,04");
            obisKode.Add("07,00.00.99.98.08.255,05");
            obisKode.Add("07,00.00.99.98.08.255,06");
            obisKode.Add("07,00.00.99.98.08.255,07");
            obisKode.Add("07,00.00.99.98.08.255,08");
            return obisKode;
        } 
        
        /// <summary>
        /// Adds attribute 03 after the six entries of paramJornalExcessTangentEvents, seven in all.
        /// </summary>
        public static List<string> paramJornalExcessTangentEventsSelectiveData()
        {
            List<string> obisKode = new List<string>();
            obisKode.Add("07,00.00.99.98.08.255,01");
            obisKode.Add("07,00.00.99.98.08.255,04");
            obisKode.Add("07,00.00.99.98.08.255,05");
            obisKode.Add("07,00.00.99.98.08.255,06");
            obisKode.Add("07,00.00.99.98.08.255,07");
            obisKode.Add("07,00.00.99.98.08.255,08");
            obisKode.Add("07,00.00.99.98.08.255,03");
            return obisKode;
        }  
                      
        /// <summary>
        /// Two entries for 01.00.94.07.01.255, with attribute 03 listed before 02.
        /// </summary>
        public static List<string> paramCaptureObject()
        { 
            List<string> obisKodStr = new List<string>(); 
            obisKodStr.Add("07,01.00.94.07.01.255,03");
            obisKodStr.Add("07,01.00.94.07.01.255,02");
            
            return obisKodStr;
        }
		
		/// <summary>
		/// The three paramClassid15 methods share class 15 and attributes 01 through 07. Only the
		/// fifth identifier group changes: 01 here, 02 and 03 in the next two.
		/// </summary>
		public static List<string> paramClassid15Access16()
        { 
            List<string> obisKodStr = new List<string>(); 
            obisKodStr.Add("15,00.00.40.00.01.255,01");
            obisKodStr.Add("15,00.00.40.00.01.255,02");
            obisKodStr.Add("15,00.00.40.00.01.255,03");
            obisKodStr.Add("15,00.00.40.00.01.255,04");
            obisKodStr.Add("15,00.00.40.00.01.255,05");
            obisKodStr.Add("15,00.00.40.00.01.255,06");
            obisKodStr.Add("15,00.00.40.00.01.255,07");
            return obisKodStr;
        }

        /// <summary>
        /// Seven entries for 00.00.40.00.02.255, attributes 01 to 07.
        /// </summary>
        public static List<string> paramClassid15Access32()
        { 
            List<string> obisKodStr = new List<string>(); 
            obisKodStr.Add("15,00.00.40.00.02.255,01");
            obisKodStr.Add("15,00.00.40.00.02.255,02");
            obisKodStr.Add("15,00.00.40.00.02.255,03");
            obisKodStr.Add("15,00.00.40.00.02.255,04");
            obisKodStr.Add("15,00.00.40.00.02.255,05");
            obisKodStr.Add("15,00.00.40.00.02.255,06");
            obisKodStr.Add("15,00.00.40.00.02.255,07");
            return obisKodStr;
        }

        /// <summary>
        /// Seven entries for 00.00.40.00.03.255, attributes 01 to 07.
        /// </summary>
        public static List<string> paramClassid15Access48()
        { 
            List<string> obisKodStr = new List<string>(); 
            obisKodStr.Add("15,00.00.40.00.03.255,01");
            obisKodStr.Add("15,00.00.40.00.03.255,02");
            obisKodStr.Add("15,00.00.40.00.03.255,03");
            obisKodStr.Add("15,00.00.40.00.03.255,04");
            obisKodStr.Add("15,00.00.40.00.03.255,05");
            obisKodStr.Add("15,00.00.40.00.03.255,06");
            obisKodStr.Add("15,00.00.40.00.03.255,07");
            return obisKodStr;
        }  
    }
}
