/*
 * Builds HDLC frames for a meter link as hex text, two hex digits per byte, sometimes with spaces
 * between fields. Each frame builder starts with a format byte and an LF length placeholder. Then
 * come the server address from convertAdrServer, the client byte and a control byte. Most builders
 * add an H1H2 header-check placeholder, the E6E600 LLC bytes and a request body. The builder then
 * fills LF with the byte count plus two, computes the header check over the bytes before H1H2,
 * computes a checksum over everything from the format byte on, and wraps the result in 7E flags.
 * The createCommandFor methods turn a list of stCommand entries into Command objects, and
 * createCommandForConnection reads and advances shared control-byte state in BasicClass.
 */
using System;
using System.Collections.Generic;
using System.Linq;





namespace DefinitionLibrary
{
    /// <summary>
    /// Holds only static methods and no fields; every builder takes addresses and field values and
    /// returns either a finished frame string or a list of Command objects. Checksums come from
    /// BasicClass.pppfcs16 and calulateCrc, and most fixed byte strings and hex helpers come from
    /// BasicClass. The only shared state touched here is BasicClass.lastByteTypeFrame, read by
    /// createCommandForConnection.
    /// </summary>
    public class CreateCommnadHDLC     
    {
        /// <summary>
        /// Формирует запрос установки соединения (SNRM)
        /// </summary>
        /// <param name="adrClient">Сетевой адрес клиента</param>
        /// <param name="adrServer">сетевой адрес сервера</param>
        /// <returns></returns>
        public static string CommandSNRM(Int32 adrClient, Int32 adrServer)
        {
            // Builds a frame with no information field and no separate header check. With a
            // one-byte server address 0x03 it is seven bytes between the flags: 7E A0 07 03, the
            // client byte, 93, two FCS bytes, 7E.
            string resStr = string.Empty;


            // A0 is the frame-format byte with the segmentation bit clear and the upper length
            // bits zero, so the single length byte that follows carries the whole count and the
            // frame must stay under 256 bytes.
            resStr = resStr + "A0";

            string adrSer = convertAdrServer(adrServer);
            // Spaces are removed so the address width can be counted as two hex digits per byte.
            // An empty string from convertAdrServer, for example for an odd high byte, leaves
            // lenghtAdr at 0 and yields a frame without any server address.
            adrSer = adrSer.Replace(" ", "");

            int lenghtAdr = adrSer.Length / 2;


            // Length rule for these short frames: A0, the length byte, the address bytes, the
            // client byte, the control byte and two FCS bytes, which is 6 plus the address width;
            // a two-byte address gives 8.
            Byte lengB = (Byte)(6 + lenghtAdr);

            resStr = resStr + " " + BasicClass.uanByteToString(lengB);
            // 93 is the HDLC SNRM command with the poll bit set. The client byte is adrClient cast
            // to Byte, so only its low eight bits are written.
            resStr = resStr + " " + adrSer + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " 93";

            //crc Для Ex

            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(
                BasicClass.convertListbyteToMassiv(BasicClass.str_To_Byte(resStr)), 0, (Int32)lengB - (Int32)2));

            // The FCS is computed over lengB - 2 bytes, that is from A0 through the control byte.
            // The 7E flags are added only after that, so they never enter the checksum.
            resStr = "7E " + resStr + " " +
                       BasicClass.uanByteToString(crcV[0]) + " " + BasicClass.uanByteToString(crcV[1]) + " 7E";
            return resStr;

         }
        /// <summary>
        /// метод создания команды из сформированных строк в порядке как заполнено в лонгсписе 
        /// </summary>
        /// <param name="fCommand"></param>
        /// <param name="lastInfPacket"></param>
        /// <param name="clientAdress"></param>
        /// <param name="serverAdress"></param>
        /// <returns></returns>

        public static List<Command> createCommandForConnection(List<stCommand> fCommand, byte lastInfPacket, Int32 clientAdress, Int32 serverAdress)
        {
            // Turns each stCommand into one frame wrapped by Command.createCommand and keeps input
            // order. Entries whose typeCommand and signSetParameters pair matches no branch, or
            // whose write value is null or empty, are dropped, and an empty input list gives an
            // empty result.
            List<Command> resCommmnd = new List<Command>();
            // numCommand stays 1 for every entry and is passed as the last argument of each
            // builder, which those builders take as typeCod, so every OBIS here is converted with
            // typeCod 1.
            int numCommand = 1;
            
            //обработака списока с командами 
            Byte informByte = 0;
            foreach (stCommand com in fCommand)
            {
              
                // The control byte is read again from BasicClass.lastByteTypeFrame for each entry,
                // so each frame gets whatever value BasicClass holds at that moment; the call that
                // follows a kept command is at the bottom of the loop.
                informByte = BasicClass.lastByteTypeFrame;

                string[] retCommand = com.sCommand.Split(',');
                // sCommand must hold at least three comma-separated fields: an integer class
                // identifier, the OBIS text and an integer attribute or method number, as in
                // "3,X,2". Fewer fields throw IndexOutOfRangeException, and a non-numeric first or
                // third field throws FormatException from Convert.ToInt32; either way the whole
                // loop ends.
                int numOBIS = Convert.ToInt32(retCommand[0]);
                string strOBIS = retCommand[1];
                int numAtriibute = Convert.ToInt32(retCommand[2]);

                string finishCom = string.Empty;


                // tCommand stays null unless one branch below matches. The valid pairs are
                // typeCommand 1 with signSetParameters 0 for getNormalRequest, typeCommand 0 with
                // 0 for getNormalActionRequest, and typeCommand 0 with 3 for
                // setlActionNormalRequest. signSetParameters 1 or 2 with a non-empty
                // valueUanParameters selects setNormalParameters or setNormalMetodParameters for
                // any typeCommand. No two conditions can hold together, so the separate ifs never
                // overwrite each other; only read frames pass 1 as the last argument of
                // Command.createCommand.
                Command tCommand = null;

                // стандартный запрос 
                if (com.typeCommand == 1 && com.signSetParameters == 0)
                    tCommand = Command.createCommand(
                                                     getNormalRequest(clientAdress, serverAdress, informByte,
                                                                      numOBIS, strOBIS, numAtriibute,
                                                                      numCommand), com.sCommand,
                                                     1);

                //стандартный запрос действия (метод)
                if (com.typeCommand == 0 && com.signSetParameters == 0)
                    tCommand = Command.createCommand(
                                                     getNormalActionRequest(clientAdress, serverAdress, informByte,
                                                                            numOBIS, strOBIS, numAtriibute,
                                                                            com.matodParameters,
                                                                            numCommand), com.sCommand,
                                                     0);
                //стандартный запрос действия (метод) с указанием количества запросов
                if (com.typeCommand == 0 && com.signSetParameters == 3)
                    tCommand = Command.createCommand(
                                                     setlActionNormalRequest(clientAdress, serverAdress, informByte,
                                                                             numOBIS, strOBIS, numAtriibute,
                                                                             com.matodParameters,
                                                                             numCommand), com.sCommand,
                                                     0);

                //запись  стандартные параметры 

                if (com.signSetParameters == 1 && !string.IsNullOrEmpty(com.valueUanParameters))
                    tCommand = Command.createCommand(
                                                     setNormalParameters(clientAdress, serverAdress, informByte,
                                                                         numOBIS, strOBIS,
                                                                         numAtriibute,
                                                                         com.valueUanParameters, numCommand),
                                                     com.sCommand, 0);

                //запись стандартные параметры(безусловные константы)

                if (com.signSetParameters == 2 && !string.IsNullOrEmpty(com.valueUanParameters))
                    tCommand = Command.createCommand(
                                                     setNormalMetodParameters(clientAdress, serverAdress, informByte,
                                                                              numOBIS, strOBIS, numAtriibute,
                                                                              com.valueUanParameters,
                                                                              numCommand), com.sCommand, 0);
                 




                if (tCommand != null)
                {
                    resCommmnd.Add(tCommand);
                    // Called only after an entry produced a command, so dropped entries cause no
                    // call, and the next entry reads lastByteTypeFrame again at the top of the
                    // loop. Moving this call before the Add or outside the if changes which
                    // control byte later frames receive.
                    BasicClass.nextInformByte();
                }
            }





            // No deduplication happens: two identical stCommand entries give two frames, each
            // built with the control byte current at its turn.
            return resCommmnd;
        }

        
        
        
        
    /// <summary>
    /// получает строку с командой на завершения связи
    /// </summary>
    /// <param name="adrClient">адрес клиента</param>
    /// <param name="adrServer"> адрес сервера</param>
    /// <returns></returns>

        public static string commandDISCONECT(Int32 adrClient, Int32 adrServer)
        {
            // Uses the same layout and length rule as CommandSNRM with control byte 53, the HDLC
            // DISC command with the poll bit set, in place of 93. With the same addresses the two
            // frames have equal length and differ only in the control and FCS bytes.
            string resStr = string.Empty;

            resStr = resStr + "A0";

            string adrSer = convertAdrServer(adrServer);
            adrSer = adrSer.Replace(" ", "");


            int lenghtAdr = adrSer.Length / 2;


            Byte lengB = (Byte)(6 + lenghtAdr);

            resStr = resStr + " " + BasicClass.uanByteToString(lengB);
            resStr = resStr + " " + adrSer + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " 53";

            //crc Для Ex

            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(
                BasicClass.convertListbyteToMassiv(BasicClass.str_To_Byte(resStr)), 0, (Int32)lengB - (Int32)2));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " + BasicClass.uanByteToString(crcV[1]) + " 7E";
            return resStr;
        }
        /// <summary>
        /// получает строку с командой подтверждения сегмента приема данных
        /// </summary>
        /// <param name="adrClient">адрес клиента</param>
        /// <param name="adrServer"> адрес сервера</param>
        /// <param name="informByte"> информационный байт</param>
        /// <returns></returns>
        public static string CreateCommandConfirmsEGMENT(Int32 adrClient, Int32 adrServer, byte informByte)
        {
            // Uses the same layout as CommandSNRM, but informByte is written unchanged as the
            // control byte, so the caller must pass a finished control value. confirmationSegment
            // instead derives its control byte from an information byte and adds a header check.
            string resStr = string.Empty;

            resStr = resStr + "A0";

            string adrSer = convertAdrServer(adrServer);
            adrSer = adrSer.Replace(" ", "");


            int lenghtAdr = adrSer.Length / 2;


            Byte lengB = (Byte)(6 + lenghtAdr);

            resStr = resStr + " " + BasicClass.uanByteToString(lengB);
            resStr = resStr + " " + adrSer + " " + BasicClass.uanByteToString((Byte)adrClient) + " " + BasicClass.uanByteToString(informByte);

            //crc Для Ex

            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(
                BasicClass.convertListbyteToMassiv(BasicClass.str_To_Byte(resStr)), 0, (Int32)lengB - (Int32)2));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " + BasicClass.uanByteToString(crcV[1]) + " 7E";
            return resStr;
        }

        /// <summary>
        /// Builds a bare supervisory frame in the CommandSNRM layout whose control byte is computed
        /// from byteTypeFrame rather than passed through.
        /// </summary>
        public static string commandSupportConnection(Int32 adrClient, Int32 adrServer, Byte byteTypeFrame)
        {
            string resStr = string.Empty;


            resStr = resStr + "A0";

            string adrSer = convertAdrServer(adrServer);
            adrSer = adrSer.Replace(" ", "");


            int lenghtAdr = adrSer.Length / 2;


            Byte lengB = (Byte)(6 + lenghtAdr);

            resStr = resStr + " " + BasicClass.uanByteToString(lengB);
            // Keeps the upper nibble of byteTypeFrame, adds 0x20, wraps with % 0x100 and sets the
            // low nibble to 1. In HDLC a low nibble of 0001 marks a receive-ready frame, bit 4 is
            // the poll/final bit and bits 5 to 7 hold the receive sequence number, so the 0x20
            // step advances that number by one modulo 8. Example: 0x32 gives 0x30 + 0x20 + 1 =
            // 0x51; 0xF0 gives 0x110 % 0x100 = 0x10, plus 1 = 0x11.
            Byte byteSupport = (Byte)((((byteTypeFrame & 0xF0) + 0x20) % 0x100) + 1);
            resStr = resStr + " " + adrSer + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(byteSupport);

            //crc Для Ex

            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(
                BasicClass.convertListbyteToMassiv(BasicClass.str_To_Byte(resStr)), 0, (Int32)lengB - (Int32)2));

            resStr = "7E " + resStr + " " +
                       BasicClass.uanByteToString(crcV[0]) + " " + BasicClass.uanByteToString(crcV[1]) + " 7E";
            return resStr;
        }
        /// <summary>
        /// метод конвертации сетевого адреса в строчку байтов сообщения
        /// </summary>
        /// <param name="adrServer"> сетевой адрес</param>
        /// <returns></returns>
        public static string convertAdrServer(Int32 adrServer)
        {
            // Returns the server address as space-separated hex bytes in the width its range
            // needs. Values below 0x100 take one byte and 0x101 to 0xFFFF take two. 0x10001 to
            // 0xFFFFFF take four with a leading 00, and larger values take all four bytes. The
            // exact values 0x100, 0x10000 and 0x1000000 match no range and give an empty string,
            // as does a multi-byte address whose tested upper bytes are odd.
            string convStr = string.Empty;
            //если адрес меньше 256
            if (adrServer < 0x100)
            {
                // Negative values also take this branch; in the default unchecked context the Byte
                // cast keeps only the low eight bits.
                convStr = BasicClass.uanByteToString((Byte)adrServer);
                return convStr;
            }
            //если адрес между 256 и 65535
            if ((adrServer > 0x0100) && (adrServer < 0x10000))
            {
                Byte mByte = (Byte)(adrServer & 0xFF);
                Byte lByte = (Byte)((adrServer >> 8) & 0xFF);

                // The high byte must be even, with its lowest bit clear: in HDLC addressing that
                // bit marks the last address byte, so only the final byte may carry it and the
                // caller must pass an address already in that form. 0x0203 passes and gives "02
                // 03"; 0x0303 fails and returns the empty string.
                if (lByte % 2 != 0)
                {
                    return convStr;
                }


                string struanlByte = BasicClass.uanByteToString(lByte);
                string struanmByte = BasicClass.uanByteToString(mByte);
                // lByte holds bits 8 to 15 and mByte bits 0 to 7, so the output is high byte
                // first.
                convStr = struanlByte + " " + struanmByte;
                return convStr;
            }

            //если адрес между 65535 и 16777216
            if ((adrServer > 0x010000) && (adrServer < 0x1000000))
            {
                Byte mByte = (Byte)(adrServer & 0xFF);
                Byte lByte = (Byte)((adrServer >> 8) & 0xFF);
                Byte bByte = (Byte)((adrServer >> 16) & 0xFF);

                // Only the two middle bytes are tested; mByte, the last byte on the wire, may
                // carry the low bit.
                if ((lByte % 2 != 0) || (bByte % 2 != 0))
                {
                    return convStr;
                }

                // The leading 00 pads a three-byte address to four bytes: 0x020406 becomes "00 02
                // 04 06".
                convStr = "00 " + BasicClass.uanByteToString(bByte) + " " +
                          BasicClass.uanByteToString(lByte) + " " + BasicClass.uanByteToString(mByte);

                return convStr;
            }


            if (adrServer > 0x1000000)
            {
                Byte mByte = (Byte)(adrServer & 0xFF);
                Byte lByte = (Byte)((adrServer >> 8) & 0xFF);
                Byte bByte = (Byte)((adrServer >> 16) & 0xFF);
                Byte aByte = (Byte)((adrServer >> 24) & 0xFF);

                // bByte and lByte are tested as in the three-byte case, and aByte is written as it
                // is.
                if ((lByte % 2 != 0) || (bByte % 2 != 0))
                {
                    return convStr;
                }

                // All four bytes are written high first: 0x02040608 gives "02 04 06 08".
                convStr = BasicClass.uanByteToString(aByte) + " " + BasicClass.uanByteToString(bByte) + " " +
                          BasicClass.uanByteToString(lByte) + " " + BasicClass.uanByteToString(mByte);

                return convStr;
            }


            // Reached only for the boundary values 0x100, 0x10000 and 0x1000000, which no branch
            // accepts.
            return convStr;
        }

        /// <summary>
        /// Writes a class identifier as hex bytes. 0 gives an empty string, so the request carries
        /// no identifier bytes at all. 3 gives "03" and 0x0103 gives "01 03", and values above
        /// 0x10000 give an empty string. Unlike convertAdrServer there is no parity test.
        /// </summary>
        public static string convertIndexIIK(int indexIIK)
        {
            string resStr = string.Empty;

            if (indexIIK == 0)
                return resStr;

            //если адрес меньше 256
            if (indexIIK <= 0x100)
            {
                resStr = BasicClass.uanByteToString((Byte)indexIIK);
                return resStr;
            }

            //если адрес между 256 и 65535
            if ((indexIIK > 0x0100) && (indexIIK <= 0x10000))
            {
                Byte mByte = (Byte)(indexIIK & 0xFF);
                Byte lByte = (Byte)((indexIIK >> 8) & 0xFF);

                string struanlByte = BasicClass.uanByteToString(lByte);
                string struanmByte = BasicClass.uanByteToString(mByte);
                resStr = struanlByte + " " + struanmByte;
                return resStr;
            }


            return resStr;
        }

        /// <summary>
        /// метод конвертации OBIS в соответствующий массив
        ///  </summary>
        /// <param name="OBIS">строка OBIS</param>
        /// <returns>массив обозначаемый атрибут</returns>
        public static string convertOBIStoSting(string OBIS)
        {
            // Ignores OBIS and returns an empty string for any input; the request builders convert
            // OBIS text with BasicClass.convertToOBIScod instead.
            string resStr = string.Empty;



            return resStr;
        }



        /// <summary>
        /// Формирует запрос для установки открытого logical application с параметрами
        /// </summary>
        /// <param name="adrClient"> адрес клиента </param>
        /// <param name="adrServer">адрес  сервера </param>
        /// <param name="typeFrame">тип кадра</param>
        /// <returns></returns>
        
        
        
        
        
        
        public static string requestAARQpublicClient_old(Int32 adrClient, Int32 adrServer, Byte typeFrame)
        {
            // Builds a password-free AARQ frame: the header with LF and H1H2 placeholders, the
            // E6E600 LLC bytes, tag 60 with an L6 placeholder, then nameContextApplication and
            // infClientNal. It runs the same steps as the three-argument requestAARQpublicClient
            // and gives the same frame for the same inputs.
            string resStr = string.Empty;
            string str2toCalculateLength   = string.Empty;
            

            resStr = resStr + "A0";

            string str = convertAdrServer(adrServer);

            // LF is a two-character placeholder, so while the length is being counted it already
            // takes the one byte the real length will take. The four characters of H1H2 stand for
            // the two header-check bytes and L6 for one byte in the same way.
            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            // E6 E6 00 are the LLC destination, source and quality bytes that precede DLMS data
            // carried over HDLC.
            resStr = resStr + " E6E600";

            // 60 is the AARQ tag, and L6 stands for its length until the body length is known.
            resStr = resStr + " 60L6";

            resStr = resStr + " " + BasicClass.nameContextApplication;

            resStr = resStr + " " + BasicClass.infClientNal;

            //подсчет длинны после L присваиваем ее переменной lenghtSec
            string lenghtSea = BasicClass.uanByteToString((Byte)((resStr.Replace(" ", "").Length / 2) + 2));

            // The bytes counted run from A0 to the end of the body, including the LF, H1H2 and L6
            // slots. The added 2 covers the FCS still to come, and the flags are not counted.
            // Example: 10 header bytes and a 40-byte body give 50 + 2 = 52, written 34.
            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            // The first H in the spaceless text starts H1, since hex digits never include H.
            // Everything before it (A0, the filled length, the addresses and the control byte) is
            // the header-check input, so LF must already be replaced here.
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            // H1 and H2 receive the two header-check bytes in the order calulateCrc returns them.
            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));


            str2toCalculateLength = str2toCalculateLength + BasicClass.nameContextApplication +
                                    BasicClass.infClientNal;
            str2toCalculateLength = str2toCalculateLength.Replace(" ", "");
            // bbb counts only the bytes of nameContextApplication and infClientNal, which is
            // everything that follows the L6 byte in this frame.
            Byte bbb = (Byte)(str2toCalculateLength.Length / 2);

            // L6 lies after H1H2, so filling it now leaves the header check untouched; it must
            // still happen before the FCS below, which covers it.
            resStr = resStr.Replace("L6", BasicClass.uanByteToString(bbb));

            mlistByte.Clear();

            //вычисления crc для всей строки и вставка ее в последние 2 байта HCS HCS
            List<Byte> mlistByte1 = BasicClass.str_To_Byte(resStr.Replace(" ", ""));
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte1);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            // resStr still has its spaces here, so the returned frame is space-delimited between
            // several fields as well as around the flags and FCS.
            resStr = "7E " + resStr + " " +
                       BasicClass.uanByteToString(crcV[0]) + " " + BasicClass.uanByteToString(crcV[1]) + " 7E";
            return resStr;
        }
        
        
        /// <summary>
        /// Формирует запрос для установки открытого logical application с параметрами
        /// </summary>
        /// <param name="adrClient"> адрес клиента </param>
        /// <param name="adrServer">адрес  сервера </param>
        /// <param name="typeFrame">тип кадра</param>
        /// <param name="PSWD">пароль</param>
        /// <returns></returns>
        public static string requestAARQpublicClient_old(Int32 adrClient, Int32 adrServer, Byte typeFrame, string PSWD)
        {
            // Builds the password AARQ. After nameContextApplication it appends requirementsASCE,
            // requiredPswd, a length byte, 80, the password length and the converted password,
            // then infClientPswd. It runs the same steps as the four-argument
            // requestAARQpublicClient.
            string resStr = string.Empty;
            string str2toCalculateLength = string.Empty;

            resStr = resStr + "A0";

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            resStr = resStr + " E6E600";

            resStr = resStr + " 60L6";

            resStr = resStr + " " + BasicClass.nameContextApplication;

            resStr = resStr + BasicClass.requirementsASCE;

            resStr = resStr + BasicClass.requiredPswd;

            // PSWD.Length + 2 covers the 80 byte, the password-length byte and PSWD.Length
            // password bytes; an eight-character password writes 0A 80 08. A null PSWD throws
            // NullReferenceException at this point.
            resStr = resStr + " " +BasicClass.uanByteToString((Byte)(PSWD.Length+2));

            resStr = resStr + " 80";

            resStr = resStr + " " + BasicClass.uanByteToString((Byte)(PSWD.Length));


            resStr = resStr + " " + BasicClass.convertPswdString(PSWD);

            resStr = resStr + " " + BasicClass.infClientPswd;

            //подсчет длинны после L присваиваем ее переменной lenghtSec
            Byte lenghtSeaB = (Byte)((resStr.Replace(" ", "").Length / 2) + 2);
            string lenghtSea = BasicClass.uanByteToString(lenghtSeaB);

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));



            // By now LF has been replaced, so the only L left in the spaceless text is the one of
            // L6; the index is counted in hex digits, not bytes.
            int lastIndexL = resToCalculateCRC.IndexOf("L");

            // byteL is the frame length minus the bytes up to and including L6 and minus the two
            // FCS bytes, which leaves the AARQ body length. (lastIndexL - 1) / 2 is the number of
            // bytes before the 60 tag, and the + 2 adds the 60 and L6 bytes. Example with a
            // one-byte server address: 60 starts at byte 10, so L sits at hex index 22 and (22 -
            // 1) / 2 = 10; a total of 0x40 = 64 then gives 64 - 12 - 2 = 50.
            Byte byteL = (Byte)((lenghtSeaB - (((lastIndexL - 1) / 2) + 2)) - 2);



            resStr = resStr.Replace("L6", BasicClass.uanByteToString(byteL));


            // Spaces are dropped before the FCS is computed, so this form returns 7E, one unbroken
            // hex run and the FCS bytes separated by spaces.
            resStr = resStr.Replace(" ", "");
            mlistByte.Clear();
            mlistByte = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";
            return resStr;
        }

        /// <summary>
        /// Формирует запрос для установки открытого logical application с параметрами
        /// </summary>
        /// <param name="adrClient"> адрес клиента </param>
        /// <param name="adrServer">адрес  сервера </param>
        /// <param name="typeFrame">тип кадра</param>
        /// <returns></returns>
        public static string requestAARQpublicClient(Int32 adrClient, Int32 adrServer, Byte typeFrame)
        {
            // Builds the password-free AARQ in four passes that must keep this order: fill LF from
            // the counted length, compute the header check over the bytes before H1H2, fill L6
            // with the body length, and compute the FCS over everything from A0 to the end of the
            // body.
            string resStr = string.Empty;
            string str2toCalculateLength = string.Empty;


            resStr = resStr + "A0";

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            resStr = resStr + " E6E600";

            resStr = resStr + " 60L6";

            resStr = resStr + " " + BasicClass.nameContextApplication;

            resStr = resStr + " " + BasicClass.infClientNal;

            //подсчет длинны после L присваиваем ее переменной lenghtSec
            string lenghtSea = BasicClass.uanByteToString((Byte)((resStr.Replace(" ", "").Length / 2) + 2));

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));


            str2toCalculateLength = str2toCalculateLength + BasicClass.nameContextApplication +
                                    BasicClass.infClientNal;
            str2toCalculateLength = str2toCalculateLength.Replace(" ", "");
            Byte bbb = (Byte)(str2toCalculateLength.Length / 2);

            resStr = resStr.Replace("L6", BasicClass.uanByteToString(bbb));

            mlistByte.Clear();

            // The FCS input is taken from the spaceless text, but resStr itself keeps its spaces,
            // so the returned string has spaces inside the body as well.
            mlistByte = BasicClass.str_To_Byte(resStr.Replace(" ", ""));
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";
            return resStr;
        }

        /// <summary>
        /// Формирует запрос для установки открытого logical application с параметрами
        /// </summary>
        /// <param name="adrClient"> адрес клиента </param>
        /// <param name="adrServer">адрес  сервера </param>
        /// <param name="typeFrame">тип кадра</param>
        /// <param name="PSWD">пароль</param>
        /// <returns></returns>
        public static string requestAARQpublicClient(Int32 adrClient, Int32 adrServer, Byte typeFrame, string PSWD)
        {
            // Builds the password AARQ with the password passed through
            // BasicClass.convertPswdString. The AARQ length comes from the total frame length,
            // because the body now mixes several BasicClass pieces with the password fields and is
            // not counted piece by piece.
            string resStr = string.Empty;
            string str2toCalculateLength = string.Empty;

            resStr = resStr + "A0";

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            resStr = resStr + " E6E600";

            resStr = resStr + " 60L6";

            resStr = resStr + " " + BasicClass.nameContextApplication;

            // requirementsASCE and requiredPswd are appended without a leading space. Spacing does
            // not matter because every count and checksum runs on the text with spaces removed,
            // but each piece must consist of whole hex bytes.
            resStr = resStr + BasicClass.requirementsASCE;

            resStr = resStr + BasicClass.requiredPswd;

            resStr = resStr + " " +BasicClass.uanByteToString((Byte)(PSWD.Length+2));

            resStr = resStr + " 80";

            resStr = resStr + " " + BasicClass.uanByteToString((Byte)(PSWD.Length));


            resStr = resStr + " " + BasicClass.convertPswdString(PSWD);

            resStr = resStr + " " + BasicClass.infClientPswd;

            //подсчет длинны после L присваиваем ее переменной lenghtSec
            Byte lenghtSeaB = (Byte)((resStr.Replace(" ", "").Length / 2) + 2);
            string lenghtSea = BasicClass.uanByteToString(lenghtSeaB);

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));



            // If the text before L6 changes length, for example with a longer server address, this
            // index moves with it and byteL stays correct. Inserting anything between the 60 tag
            // and L6 would break the formula.
            int lastIndexL = resToCalculateCRC.IndexOf("L");

            Byte byteL = (Byte)((lenghtSeaB - (((lastIndexL - 1) / 2) + 2)) - 2);



            resStr = resStr.Replace("L6", BasicClass.uanByteToString(byteL));


            resStr = resStr.Replace(" ", "");
            mlistByte.Clear();
            mlistByte = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";
            return resStr;
        }

        /// <summary>
        /// Формирует запрос для установки открытого logical application с параметрами
        /// </summary>
        /// <param name="adrClient"> адрес клиента </param>
        /// <param name="adrServer">адрес  сервера </param>
        /// <param name="typeFrame">тип кадра</param>
        /// <param name="PSWD">пароль</param>
        /// <returns></returns>
        public static string requestAARQpublicClient30(Int32 adrClient, Int32 adrServer, Byte typeFrame, string PSWD)
        {
            // Same as the four-argument requestAARQpublicClient except that
            // BasicClass.requiredPswd30 replaces requiredPswd; the password fields and both length
            // calculations are unchanged.
            string resStr = string.Empty;
            string str2toCalculateLength = string.Empty;

            resStr = resStr + "A0";

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            resStr = resStr + " E6E600";

            resStr = resStr + " 60L6";

            resStr = resStr + " " + BasicClass.nameContextApplication;

            resStr = resStr + BasicClass.requirementsASCE;

            resStr = resStr + BasicClass.requiredPswd30;

            resStr = resStr + " " +BasicClass.uanByteToString((Byte)(PSWD.Length+2));

            resStr = resStr + " 80";

            resStr = resStr + " " + BasicClass.uanByteToString((Byte)(PSWD.Length));


            resStr = resStr + " " + BasicClass.convertPswdString(PSWD);

            resStr = resStr + " " + BasicClass.infClientPswd;

            //подсчет длинны после L присваиваем ее переменной lenghtSec
            Byte lenghtSeaB = (Byte)((resStr.Replace(" ", "").Length / 2) + 2);
            string lenghtSea = BasicClass.uanByteToString(lenghtSeaB);

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));



            int lastIndexL = resToCalculateCRC.IndexOf("L");

            Byte byteL = (Byte)((lenghtSeaB - (((lastIndexL - 1) / 2) + 2)) - 2);



            resStr = resStr.Replace("L6", BasicClass.uanByteToString(byteL));


            resStr = resStr.Replace(" ", "");
            mlistByte.Clear();
            mlistByte = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";
            return resStr;
        }
        
        /// <summary>
        /// Формирует запрос для установки открытого logical application с параметрами
        /// </summary>
        /// <param name="adrClient"> адрес клиента </param>
        /// <param name="adrServer">адрес  сервера </param>
        /// <param name="typeFrame">тип кадра</param>
        /// <param name="PSWD">пароль</param>
        /// <returns></returns>
        public static string requestAARQpublicClient48(Int32 adrClient, Int32 adrServer, Byte typeFrame, string PSWD)
        {
            // Builds an AARQ whose body is one fixed hex literal followed by PSWD and
            // infClientPswd. PSWD is appended exactly as passed, without convertPswdString, so it
            // must already be hex text with an even number of digits.
            string resStr = string.Empty;
            string str2toCalculateLength = string.Empty;

            resStr = resStr + "A0";

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            resStr = resStr + " E6E600";

            // The literal writes the 60 tag with a fixed length byte and has no L6 placeholder, so
            // the AARQ length written does not follow the size of PSWD.
            resStr = resStr + " 603EA1090607608574050801018A0207808B0760857405080202AC128010" + PSWD;

            resStr = resStr + " " + BasicClass.infClientPswd;

            //подсчет длинны после L присваиваем ее переменной lenghtSec
            Byte lenghtSeaB = (Byte)((resStr.Replace(" ", "").Length / 2) + 2);
            string lenghtSea = BasicClass.uanByteToString(lenghtSeaB);

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));



            // No L remains in the text here unless PSWD contains one, so IndexOf returns -1. The
            // byteL computed from it is never written, because the Replace of L6 below finds
            // nothing.
            int lastIndexL = resToCalculateCRC.IndexOf("L");

            Byte byteL = (Byte)((lenghtSeaB - (((lastIndexL - 1) / 2) + 2)) - 2);



            resStr = resStr.Replace("L6", BasicClass.uanByteToString(byteL));


            resStr = resStr.Replace(" ", "");
            mlistByte.Clear();
            mlistByte = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";
            return resStr;
        }

        /// <summary>
        /// Формирует нормальный запрос
        /// </summary>
        /// <param name="adrClient">Сетевой адрес клиента</param>
        /// <param name="adrServer">сетевой адрес сервера</param>
        /// <param name="typeFrame">тип кодирования</param>
        /// <param name="identIIK">OBIS которое должно считываться, например, 1.0.0.9.9.255 1011200305230 </param>
        /// <param name="OBIS">строка OBIS  получаемая с помощью функции строка в OBIS</param>
        /// <param name="attribut">условный код атрибута(всегда 02)</param>
        /// <param name="typeCod">условный тип кодирования (0-краткая, 1 - расширенная)</param>
        /// <returns></returns>
        public static string getNormalRequest(Int32 adrClient, Int32 adrServer, Byte typeFrame, int identIIK, string OBIS, int attribut, int typeCod)
        {
            // Builds a single read request for one attribute. It writes
            // BasicClass.getNormalRequest, the identifier from convertIndexIIK, the OBIS from
            // convertToOBIScod with typeCod, the attribute byte and a closing 00. The returned
            // frame keeps spaces between the flags, the body and the FCS.
            string resStr = string.Empty;
            string str2toCalculateLength = string.Empty;

            resStr = resStr + "A0";

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            resStr = resStr + " E6E600";

            resStr = resStr + " " + BasicClass.getNormalRequest;
            
            // convertIndexIIK sets the identifier's width from its value: one byte up to 0x100,
            // two above, and none for 0. The set and block builders instead always use
            // intToHex2byte.
            string identString = convertIndexIIK(identIIK);

            resStr = resStr + " " + identString;


            string str2 = BasicClass.convertToOBIScod(OBIS, typeCod);
            
            resStr = resStr + " " + str2;


            resStr = resStr + " " + BasicClass.uanByteToString((Byte)attribut);
            // The 00 after the attribute means no access selection follows;
            // getNormalRequestSelectiveAccess writes 0102 and selector data in this place.
            resStr = resStr + "00";

            //подсчет длинны после L присваиваем ее переменной lenghtSec
            string lenghtSea = BasicClass.uanByteToString((Byte)((resStr.Replace(" ", "").Length / 2) + 2));

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));



            // Spaces are stripped before the FCS is computed; LF and H1H2 must both be filled by
            // now, since the FCS covers them.
            resStr = resStr.Replace(" ", "");
            mlistByte.Clear();
            List<Byte> mlistByte1 = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte1);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";
            return resStr;
        }
        /// <summary>
        /// Формирует нормальный запрос для выборочного доступа атрибутов
        /// </summary>
        /// <param name="adrClient">Сетевой адрес клиента</param>
        /// <param name="adrServer">сетевой адрес сервера</param>
        /// <param name="typeFrame">тип кодирования</param>
        /// <param name="identIIK">OBIS которое должно считываться, например, 1.0.0.9.9.255 1011200305230 </param>
        /// <param name="OBIS">строка OBIS  получаемая с помощью функции строка в OBIS</param>
        /// <param name="attribut">условный код атрибута(всегда 02)</param>
        /// <param name="typeCod">условный тип кодирования (0-краткая, 1 - расширенная)</param>
        /// <returns></returns>
        public static string getNormalRequestSelectiveAccess(Int32 adrClient, Int32 adrServer, Byte typeFrame, int identIIK, string OBIS, int attribut, int typeCod, string selectiveStruct)
        {
            // Builds a read request that differs from getNormalRequest only after the attribute
            // byte: it writes 0102 followed by the caller's selectiveStruct, which must already be
            // hex text. The whole frame must stay within 255 bytes, since LF is written as a
            // single byte.
            string resStr = string.Empty;
            string str2toCalculateLength = string.Empty;

            resStr = resStr + "A0";

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            resStr = resStr + " E6E600";

            resStr = resStr + " " + BasicClass.getNormalRequest;

            string identString = convertIndexIIK(identIIK);

            resStr = resStr + " " + identString;


            string str2 = BasicClass.convertToOBIScod(OBIS, typeCod);


            resStr = resStr + " " + str2;

            resStr = resStr + " " + BasicClass.uanByteToString((Byte)attribut);
            resStr = resStr + "0102";

            resStr = resStr + selectiveStruct;

            //подсчет длинны после L присваиваем ее переменной lenghtSec
            string lenghtSea = BasicClass.uanByteToString((Byte)((resStr.Replace(" ", "").Length / 2) + 2));

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            Byte[] mByte = BasicClass.convertListbyteToMassiv(BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH)));
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));

            resStr = resStr.Replace(" ", "");

            List<Byte> mlistByte1 = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte1);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";
            return resStr;
        }

        /// <summary>
        /// формирует запрос set установки на запрос со всеми параметрами 
        /// </summary>
        /// <param name="adrClient">client адрес</param>
        /// <param name="adrServer">adrSErvera</param>
        /// <param name="typeFrame"> тип кодирования</param>
        /// <param name="identIIK"></param>
        /// <param name="OBIS">например 783D85498B0200449305</param>
        /// <param name="attribut">если необходимо атирбут 02 (49,07) 09 временную зону</param>
        /// <param name="typeCod">код кодирования c датой 543d85 (01) или без даты 00 необходимо вместе с атрибутом</param>
        /// <param name="listCommand"></param>
        /// <returns></returns>

        public static string setRequestWithBlockTransfer(Int32 adrClient, Int32 adrServer, Byte typeFrame, int identIIK, string OBIS, int attribut, int typeCod, List<string> listCommand, int numberBlock, int allCounterCommand, int identPassisDayRasp, int numLastBlock)
        {
            // Builds one frame of a multi-part write whose payload is listCommand. numberBlock 1
            // with numLastBlock 0 writes getNormalActionRequest with a one-byte identifier.
            // numberBlock 1 with numLastBlock above 0 writes the first-block header
            // singleAttributeWithBlockTransfer. numberBlock above 1 with numLastBlock above 0
            // writes singleAttributeWithNextBlockTransfer and a last-block flag. Any other pair
            // writes no header, and listCommand follows the E6E600 bytes directly.
            string resStr = string.Empty;
            string str2toCalculateLength = string.Empty;

            resStr = resStr + "A0";

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            resStr = resStr + " E6E600";


            //длина commandов
            int lenghtCommands = 0;
            // lenghtCommands starts as the byte count of listCommand, each entry giving half its
            // hex length: entries "0A0B" and "0C" give 2 + 1 = 3.
            foreach (string str3 in listCommand)
            {
                lenghtCommands += (str3.Length / 2);
            }


            if (numberBlock == 1 && numLastBlock == 0)
            {
                resStr = resStr + " " + BasicClass.getNormalActionRequest;
                // This branch writes the identifier with intToHex1byte, one byte, while the block
                // branches below use intToHex2byte, two bytes.
                string identString = BasicClass.intToHex1byte(identIIK);


                resStr = resStr + " " + identString;


                string str2 = BasicClass.convertToOBIScod(OBIS, typeCod);


                resStr = resStr + " " + str2;

                resStr += BasicClass.intToHex1byte(attribut);
                lenghtCommands += 2;

                // The count written after 0001 is allCounterCommand, the caller's total, not the
                // number of entries in listCommand.
                resStr = resStr + "0001" + BasicClass.intToHex1byte(allCounterCommand);
            }

            //для единичного сообщения в блочной передаче

            if (numberBlock == 1 && numLastBlock > 0)
            {

                if ((identIIK == 20) && (attribut == 9) && identPassisDayRasp >= 0)
                {
                    // For class 20, attribute 9 with a day profile id, the block also holds 8 bytes
                    // that listCommand does not: one day profile 01 01 02 02 11, its identifier byte,
                    // and the 01 with the counter byte (5 + 1 + 2 = 8). A negative id writes the
                    // elements as the whole table.
                    lenghtCommands += 8;
                    resStr = resStr + " " + BasicClass.singleAttributeWithBlockTransfer;
                    string identString = BasicClass.intToHex2byte(identIIK);


                    resStr = resStr + " " + identString;


                    string str2 = BasicClass.convertToOBIScod(OBIS, typeCod);


                    resStr = resStr + " " + str2;

                    resStr += BasicClass.intToHex1byte(attribut);
                    lenghtCommands += 2;

                    resStr = resStr + "00";

                    // In this branch only a single 00 precedes the four-byte block number, one
                    // byte less than the 0000 of the other branch.
                    resStr += BasicClass.intToHex4byte((UInt32)numberBlock);
                }
                else
                {
                    resStr = resStr + " " + BasicClass.singleAttributeWithBlockTransfer;
                    string identString = BasicClass.intToHex2byte(identIIK);


                    resStr = resStr + " " + identString;
                    string str2 = BasicClass.convertToOBIScod(OBIS, typeCod);


                    resStr = resStr + " " + str2;

                    resStr += BasicClass.intToHex1byte(attribut);
                    lenghtCommands += 2;

                    resStr = resStr + "0000";

                    resStr += BasicClass.intToHex4byte((UInt32)numberBlock);
                }

                // The length byte counts listCommand plus the fixed bytes added above. In the
                // plain branch that is 2 more for the 01 and counter pair, so two 3-byte commands
                // give 3 + 3 + 2 = 8, written 08.
                resStr += BasicClass.intToHex1byte(lenghtCommands);
                
                //длина всего после блока
                if ((identIIK == 20) && (attribut == 9) && identPassisDayRasp >= 0)
                {
                    resStr = resStr + "0101020211" + BasicClass.intToHex1byte(identPassisDayRasp);

                    //каунтер
                    resStr = resStr + "01" + BasicClass.intToHex1byte(allCounterCommand);
                }
                else  
                    resStr = resStr + "01" + BasicClass.intToHex1byte(allCounterCommand);

            }

            //для последовательного сообщения в блочной передаче
            if(numberBlock > 1 && numLastBlock >0)
            {
                resStr += BasicClass.singleAttributeWithNextBlockTransfer;
                // The flag is 01 only when numberBlock equals numLastBlock; every earlier block
                // gets 00.
                if (numberBlock == numLastBlock)
                {
                    resStr += "01";
                }
                else
                {
                    resStr += "00"; //признак последнего блока
                }

                resStr += BasicClass.intToHex4byte((uint)numberBlock); //номер блока
                // For continuation blocks the length byte is the plain listCommand byte count,
                // with no fixed bytes added.
                resStr += BasicClass.intToHex1byte(lenghtCommands); // длина пакета
            }
             
            // Entries are appended in order. An entry equal to "00" first cuts the last two hex
            // digits off resStr, so it replaces the byte written just before it instead of adding
            // one: text ending in 0103 followed by an entry 00 ends in 0100. Only the Substring is
            // under the if, and the append runs for every entry.
            foreach (string s in listCommand)
            {
                //только для равной длине
                      if (s == "00")
                       resStr = resStr.Substring(0,resStr.Length - 2);
                        resStr += s;
            }


            //подсчет длинны после L присваиваем ее переменной lenghtSec
            string lenghtSea = BasicClass.uanByteToString((Byte)((resStr.Replace(" ", "").Length / 2) + 2));

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));




            resStr = resStr.Replace(" ", "");
            mlistByte.Clear();
            List<Byte> mlistByte1 = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte1);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";
            return resStr;
        }
        /// <summary>
        /// Builds a single-frame write of an array: C101C1, a two-byte class identifier, the OBIS,
        /// the attribute, 00, then 01 and the number of entries in listCommand, followed by the
        /// entries. Spaces are removed from the whole result, flags and FCS included.
        /// </summary>
        public static string setRequestUanTransfer(Int32 adrClient, Int32 adrServer, Byte typeFrame,
                                                   int identIIK,
                                                   string OBIS, int attribut, int typeCod, List<string> listCommand, string typePacket)
        {
            string resStr = string.Empty;
            string str2toCalculateLength = string.Empty;


            resStr = resStr + "A0";

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            resStr = resStr + " E6E600";

            // In DLMS, C1 01 opens a set-request-normal and the following C1 is the
            // invoke-id-and-priority byte. The block builders use C1 02 and C1 03, the
            // first-datablock and datablock set requests.
            resStr = resStr + "C101C1";//single+first block +act + get

            string identString = BasicClass.intToHex2byte(identIIK);


            resStr = resStr + " " + identString;


            string str2 = BasicClass.convertToOBIScod(OBIS, typeCod);


            resStr = resStr + " " + str2;

            resStr += BasicClass.intToHex1byte(attribut);
            resStr += "00";

            // The count after 01 is listCommand.Count written by intToHex1byte as one byte.
            resStr = resStr + "01" + BasicClass.intToHex1byte(listCommand.Count);

            //длина всех команд
            int lenghtCommands = 0;
            foreach (string str3 in listCommand)
            {
                lenghtCommands += (str3.Length / 2);
            }





            // The "00" rule of setRequestWithBlockTransfer applies here too, and for the first
            // entry the byte it overwrites is the count. A list holding only "00" turns the 01 01
            // written above into 01 00.
            foreach (string s in listCommand)
            {
                //только для равной длине
                if (s == "00")
                    resStr = resStr.Substring(0, resStr.Length - 2);
                resStr += s;
            }


            //подсчет длинны после L присваиваем ее переменной lenghtSec
            string lenghtSea = BasicClass.uanByteToString((Byte)((resStr.Replace(" ", "").Length / 2) + 2));

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));




            resStr = resStr.Replace(" ", "");
            mlistByte.Clear();
            List<Byte> mlistByte1 = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte1);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";

            resStr = resStr.Replace(" ", "");
            return resStr;
        }
        
        /// <summary>
        /// команд с нумерацией команд
        /// </summary>
        /// <param name="adrClient"></param>
        /// <param name="adrServer"></param>
        /// <param name="typeFrame"></param>
        /// <param name="identIIK"></param>
        /// <param name="OBIS"></param>
        /// <param name="attribut"></param>
        /// <param name="typeCod"></param>
        /// <param name="listCommand"></param>
        /// <param name="typePacket"></param>
        /// <param name="numCommand"></param>
        /// <returns></returns>
        public static string setRequestUanTransfer(Int32 adrClient, Int32 adrServer, Byte typeFrame,
                                                   int identIIK,
                                                   string OBIS, int attribut, int typeCod, List<string> listCommand, string typePacket,
                                                   int numCommand)
        {
            // Builds the same frame as the nine-argument overload, except that numCommand is
            // written as the count after 01 in place of listCommand.Count, so the announced count
            // need not match the entries carried in this frame.
            string resStr = string.Empty;
            string str2toCalculateLength = string.Empty;


            resStr = resStr + "A0";

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            resStr = resStr + " E6E600";

            resStr = resStr + "C101C1";

            string identString = BasicClass.intToHex2byte(identIIK);


            resStr = resStr + " " + identString;


            string str2 = BasicClass.convertToOBIScod(OBIS, typeCod);


            resStr = resStr + " " + str2;

            resStr += BasicClass.intToHex1byte(attribut);
            resStr += "00";

            resStr = resStr + "01" + BasicClass.intToHex1byte(numCommand);

            //длина всех команд
            int lenghtCommands = 0;
            foreach (string str3 in listCommand)
            {
                lenghtCommands += (str3.Length / 2);
            }
            
            
            foreach (string s in listCommand)
            {
                //только для равной длине
                if (s == "00")
                    resStr = resStr.Substring(0, resStr.Length - 2);
                resStr += s;
            }


            //подсчет длинны после L присваиваем ее переменной lenghtSec
            string lenghtSea = BasicClass.uanByteToString((Byte)((resStr.Replace(" ", "").Length / 2) + 2));

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));




            resStr = resStr.Replace(" ", "");
            mlistByte.Clear();
            List<Byte> mlistByte1 = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte1);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";

            resStr = resStr.Replace(" ", "");
            return resStr;
        }


        /// <summary>
        /// Builds a continuation block: C103CA, the signLastBlock byte, the four-byte numBlock, a
        /// length byte equal to the listCommand byte count, a fixed 0102, then the entries. No
        /// class identifier, OBIS or attribute is written.
        /// </summary>
        public static string setRequestUanTransferLastCommand(Int32 adrClient, Int32 adrServer, Byte typeFrame,
                                                   int identIIK,
                                                   string OBIS, int attribut, int typeCod, List<string> listCommand, string typePacket,
                                                   int numBlock, int signLastBlock)
        {
            string resStr = string.Empty;
            string str2toCalculateLength = string.Empty;


            resStr = resStr + "A0";

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            resStr = resStr + " E6E600";

            resStr = resStr + "C103CA";
            resStr += BasicClass.intToHex1byte(signLastBlock);

            resStr += BasicClass.intToHex4byte(numBlock);

            //длина всех команд
            int lenghtCommands = 0;
                foreach (string str3 in listCommand)
                {
                    lenghtCommands += (str3.Length / 2);
                }

            // The length byte counts only listCommand; the 0102 written after it lies outside that
            // count. Two entries of 4 and 6 hex digits give 2 + 3 = 5, written 05.
            resStr += BasicClass.intToHex1byte(lenghtCommands);

            // The element count after 01 is fixed at 2, whatever listCommand holds.
            resStr = resStr + "01" + BasicClass.intToHex1byte(2);





            foreach (string s in listCommand)
            {
                //только для равной длине
                if (s == "00")
                    resStr = resStr.Substring(0, resStr.Length - 2);
                resStr += s;
            }


            //подсчет длинны после L присваиваем ее переменной lenghtSec
            string lenghtSea = BasicClass.uanByteToString((Byte)((resStr.Replace(" ", "").Length / 2) + 2));

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));




            resStr = resStr.Replace(" ", "");
            mlistByte.Clear();
            List<Byte> mlistByte1 = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte1);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";

            resStr = resStr.Replace(" ", "");
            return resStr;
        }
        
        /// <summary>
        /// сегментированная передача 
        /// </summary>
        /// <param name="adrClient"></param>
        /// <param name="adrServer"></param>
        /// <param name="typeFrame"></param>
        /// <param name="identIIK"></param>
        /// <param name="OBIS"></param>
        /// <param name="attribut"></param>
        /// <param name="typeCod"></param>
        /// <param name="s"></param>
        /// <param name="typePacket"></param>
        /// <returns></returns>
        public static string setRequestUanTransferSegment(Int32 adrClient, Int32 adrServer, Byte typeFrame,
                                                         int identIIK,
                                                         string OBIS, int attribut, int typeCod, string s , string typePacket, int numPacket, string sall)
        {
            // Builds the same request body as setRequestUanTransfer inside an A8 frame, with
            // numPacket as the count after 01 and the caller's payload s appended as one string.
            string resStr = string.Empty;
            string str2toCalculateLength = string.Empty;


            // A8 sets the segmentation bit of the HDLC frame format, which tells the receiver that
            // more frames of the same message follow. setRequestUanTransferSegmentPart2 builds
            // frames that carry only further payload after the header check.
            resStr = resStr + "A8";

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            resStr = resStr + " E6E600";

            resStr = resStr + "C101C1";//single+first block +act + get

            string identString = BasicClass.intToHex2byte(identIIK);


            resStr = resStr + " " + identString;


            string str2 = BasicClass.convertToOBIScod(OBIS, typeCod);


            resStr = resStr + " " + str2;

            resStr += BasicClass.intToHex1byte(attribut);
            resStr += "00";

            // s must already be hex text; it is appended without being counted or checked against
            // numPacket.
            resStr =   resStr+"01" + BasicClass.intToHex1byte(numPacket);

            resStr += s;


            //подсчет длинны после L присваиваем ее переменной lenghtSec
            string lenghtSea = BasicClass.uanByteToString((Byte)((resStr.Replace(" ", "").Length / 2) + 2));

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));




            resStr = resStr.Replace(" ", "");
            mlistByte.Clear();
            List<Byte> mlistByte1 = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte1);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";

            resStr = resStr.Replace(" ", "");
            return resStr;
        }
        
        /// <summary>
        /// сегментированная передача 
        /// </summary>
        /// <param name="adrClient"></param>
        /// <param name="adrServer"></param>
        /// <param name="typeFrame"></param>
        /// <param name="identIIK"></param>
        /// <param name="OBIS"></param>
        /// <param name="attribut"></param>
        /// <param name="typeCod"></param>
        /// <param name="s"></param>
        /// <param name="typePacket"></param>
        /// <returns></returns>
        public static string setRequestTransferSegmentBlock(Int32 adrClient, Int32 adrServer, Byte typeFrame,
                                                         int identIIK, string OBIS, int attribut, int typeCod, string s, string typePacket, int numPacket, string sall, int numBlock, int signLastBlock)
        {
            // Builds one block of a block-transfer write inside a segmented A8 frame. Block 1
            // carries C102CA, the class identifier, OBIS, attribute and 0000; later blocks carry
            // C103CA and the signLastBlock byte. Every block then has the four-byte block number
            // and the length of sall, block 1 adds the numPacket byte, and the payload s comes
            // last.
            string resStr = string.Empty;
            string str2toCalculateLength = string.Empty;


            resStr = resStr + "A8";

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            resStr = resStr + " E6E600";
            // A numBlock of 0 or below matches neither test and writes no block tag, identifier or
            // last-block byte.
            if (numBlock == 1)
            {
                resStr = resStr + "C102CA";
            }

            if (numBlock > 1)
            {
                resStr = resStr + "C103CA";
            }

            if (numBlock == 1)
            {
                string identString = BasicClass.intToHex2byte(identIIK);


                resStr = resStr + " " + identString;


                string str2 = BasicClass.convertToOBIScod(OBIS, typeCod);


                resStr = resStr + " " + str2;

                resStr += BasicClass.intToHex1byte(attribut);
                resStr += "0000"; //размер всего


            }
            // For later blocks signLastBlock stands where block 1 has the second 00 of its 0000,
            // directly before the block number.
            if(numBlock >1)
                resStr += BasicClass.intToHex1byte(signLastBlock);


            resStr += BasicClass.intToHex4byte(numBlock);
            // A payload of 128 bytes or more gets the prefix 81 before its one-byte length, as in
            // BER long form: 200 bytes becomes 81 C8, and 128 bytes becomes 81 80.
            if(sall.Length/2 >=128)
                resStr = resStr+"81"+BasicClass.intToHex1byte(sall.Length/2);
            else
            resStr += BasicClass.intToHex1byte(sall.Length/2);

            // Only block 1 gets numPacket, placed between the sall length and s.
            if(numBlock == 1 )
            resStr += BasicClass.intToHex1byte(numPacket);

            resStr += s;


            // s2 is the spaceless text; the length byte written into LF is its byte count plus 2
            // for the FCS, as in the other builders.
            string s2 = resStr.Replace(" ", "");
            int s3 = s2.Length / 2;

            //подсчет длинны всего 
            string b2Length = BasicClass.intToHex1byte((s2.Length / 2) + 2);

            resStr = resStr.Replace("LF", b2Length);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));




            resStr = resStr.Replace(" ", "");
            mlistByte.Clear();
            List<Byte> mlistByte1 = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte1);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";

            resStr = resStr.Replace(" ", "");
            return resStr;
        }   
        /// <summary>
        /// блочная передача без сегментации
        /// </summary>
        /// <param name="adrClient"></param>
        /// <param name="adrServer"></param>
        /// <param name="typeFrame"></param>
        /// <param name="identIIK"></param>
        /// <param name="OBIS"></param>
        /// <param name="attribut"></param>
        /// <param name="typeCod"></param>
        /// <param name="s"></param>
        /// <param name="typePacket"></param>
        /// <returns></returns>
        public static string setRequestTransferWhithuotSegmentBlock(Int32 adrClient, Int32 adrServer, Byte typeFrame,
                                                         int identIIK, string OBIS, int attribut, int typeCod, string s, string typePacket, int numPacket, string sall, int numBlock, int signLastBlock)
        {
            // Builds a block-transfer write in an unsegmented A0 frame. Block 1 writes C102C1, the
            // identifier, OBIS, attribute, 0000, the block number, the sall length, then 01 and
            // numPacket; later blocks write C103C1, a last-block byte, the block number and the
            // sall length. Unlike setRequestTransferSegmentBlock, the sall length never gets the
            // 81 prefix, and block 1 puts 01 before numPacket.
            string resStr = string.Empty;
            string str2toCalculateLength = string.Empty;

            resStr = resStr + "A0";

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            resStr = resStr + " E6E600";
            if (numBlock == 1)
            {
                resStr = resStr + "C102C1"; //без сегментции

            }

            if (numBlock > 1)
            {
                resStr = resStr + "C103C1"; //без секментации

            }

            if (numBlock == 1)
            {
                string identString = BasicClass.intToHex2byte(identIIK);


                resStr = resStr + " " + identString;


                string str2 = BasicClass.convertToOBIScod(OBIS, typeCod);


                resStr = resStr + " " + str2;

                resStr += BasicClass.intToHex1byte(attribut);


                resStr += "0000"; //размер всего 


                resStr += BasicClass.intToHex4byte(numBlock);

                resStr += BasicClass.intToHex1byte(sall.Length / 2);

                resStr = resStr + "01" + BasicClass.intToHex1byte(numPacket);
            }
            if (numBlock > 1)
            {
                // signLastBlock 1 is written as 01; every other value, such as 2 or -1, becomes
                // 00.
                if (signLastBlock == 1)
                    resStr += BasicClass.intToHex1byte(signLastBlock);
                else
                    resStr += "00";

                resStr += BasicClass.intToHex4byte(numBlock);

                resStr += BasicClass.intToHex1byte(sall.Length / 2);
            }
            resStr += s;


            //подсчет длинны после L присваиваем ее переменной lenghtSec
            string lenghtSea = BasicClass.uanByteToString((Byte)((resStr.Replace(" ", "").Length / 2) + 2));

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));




            resStr = resStr.Replace(" ", "");
            mlistByte.Clear();
            List<Byte> mlistByte1 = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte1);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";

            resStr = resStr.Replace(" ", "");
            return resStr;
        }

        /// <summary>
        /// сегментированная передача 
        /// </summary>
        /// <param name="adrClient"></param>
        /// <param name="adrServer"></param>
        /// <param name="typeFrame"></param>
        /// <param name="identIIK"></param>
        /// <param name="OBIS"></param>
        /// <param name="attribut"></param>
        /// <param name="typeCod"></param>
        /// <param name="s"></param>
        /// <param name="typePacket"></param>
        /// <returns></returns>
        public static string setRequestUanTransferSegmentPart2(Int32 adrClient, Int32 adrServer, Byte typeFrame,
                                                         int identIIK,
                                                         string OBIS, int attribut, int typeCod, string s, string typePacket)
        {
            // Builds a frame that continues a segmented message: typePacket is the format byte,
            // and s follows the header check directly, with no E6E600 bytes and no request header.
            // typePacket must be exactly two hex digits, because the length count includes it as
            // one byte.
            string resStr = string.Empty;
            string str2toCalculateLength = string.Empty;


            resStr = resStr + typePacket;

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";


            resStr += s;


            //подсчет длинны после L присваиваем ее переменной lenghtSec
            string lenghtSea = BasicClass.uanByteToString((Byte)((resStr.Replace(" ", "").Length / 2) + 2));

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));




            resStr = resStr.Replace(" ", "");
            mlistByte.Clear();
            List<Byte> mlistByte1 = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte1);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";

            resStr = resStr.Replace(" ", "");
            return resStr;
        }
        
        
        /// <summary>
        /// Builds a block-transfer write that also takes listAllCommnad. Block 1 always writes
        /// singleAttributeWithBlockTransfer with 0000 and the block number, and later blocks write
        /// singleAttributeWithNextBlockTransfer with a last-block flag. Unlike the twelve-argument
        /// overload, a "00" entry in listCommand is appended as it is, and for class 20, attribute
        /// 9 the count after 01 comes from listAllCommnad.
        /// </summary>
        public static string setRequestWithBlockTransfer(Int32 adrClient, Int32 adrServer, Byte typeFrame, int identIIK, string OBIS, int attribut, int typeCod, List<string> listCommand, int numberBlock, int allCounterCommand, int identPassisDayRasp, int numLastBlock, List<string> listAllCommnad)
        {
            string resStr = string.Empty;
            string str2toCalculateLength = string.Empty;

            resStr = resStr + "A0";

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            resStr = resStr + " E6E600";


            //длина commandов
            int lenghtCommands = 0;
            foreach (string str3 in listCommand)
            {
                lenghtCommands += (str3.Length / 2);
            }


            //для единичного сообщения в блочной передаче

            if (numberBlock == 1)
            {

                // Both branches write the same bytes; the class 20, attribute 9 case differs only
                // further down, where the count after 01 is chosen.
                if ((identIIK == 20) && (attribut == 9))
                {
                    resStr = resStr + " " + BasicClass.singleAttributeWithBlockTransfer;
                    string identString = BasicClass.intToHex2byte(identIIK);


                    resStr = resStr + " " + identString;


                    string str2 = BasicClass.convertToOBIScod(OBIS, typeCod);


                    resStr = resStr + " " + str2;

                    resStr += BasicClass.intToHex1byte(attribut);
                    lenghtCommands += 2;

                    resStr = resStr + "0000";

                    resStr += BasicClass.intToHex4byte(numberBlock);
                }
                else
                {
                    resStr = resStr + " " + BasicClass.singleAttributeWithBlockTransfer;
                    string identString = BasicClass.intToHex2byte(identIIK);


                    resStr = resStr + " " + identString;
                    string str2 = BasicClass.convertToOBIScod(OBIS, typeCod);


                    resStr = resStr + " " + str2;

                    resStr += BasicClass.intToHex1byte(attribut);
                    lenghtCommands += 2;

                    resStr = resStr + "0000";

                    resStr += BasicClass.intToHex4byte(numberBlock);
                }

                resStr += BasicClass.intToHex1byte(lenghtCommands);

                //длина всего после блока
                if ((identIIK == 20) && (attribut == 9))
                {
                    // numberDifferentIdentifiers takes the count byte from the whole list, not
                    // just this block. ersteIdentifiers runs on the same list only after that
                    // count is taken, so the count reflects the list as passed in.
                    string NumI = BasicClass.numberDifferentIdentifiers(listAllCommnad);
                    BasicClass.ersteIdentifiers(listAllCommnad);
                    resStr = resStr + "01" + NumI;
                }
                else
                    resStr = resStr + "01" + BasicClass.intToHex1byte(allCounterCommand);

            }

            //для последовательного сообщения в блочной передаче
            if (numberBlock > 1)
            {
                resStr += BasicClass.singleAttributeWithNextBlockTransfer;
                // With numberBlock above 1 this header is written even when numLastBlock is 0,
                // whereas the twelve-argument overload then writes no header. numLastBlock here
                // only decides the flag.
                if (numberBlock == numLastBlock)
                {
                    resStr += "01";
                }
                else
                {
                    resStr += "00"; //признак последнего блока
                }

                resStr += BasicClass.intToHex4byte(numberBlock); //номер блока
                resStr += BasicClass.intToHex1byte(lenghtCommands); // длина пакета
            }

            foreach (string s in listCommand)
            {
                resStr += s;
            }


            //подсчет длинны после L присваиваем ее переменной lenghtSec
            string lenghtSea = BasicClass.uanByteToString((Byte)((resStr.Replace(" ", "").Length / 2) + 2));

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));




            resStr = resStr.Replace(" ", "");
            mlistByte.Clear();
            List<Byte> mlistByte1 = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte1);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";
            return resStr;
        }


        /// <summary>
        /// Builds a request from raw OBIS text: commas and dots are removed and the rest follows
        /// BasicClass.signMetodWhithParameters without conversion, so "01.00.02" becomes "010002".
        /// OBIS must therefore be hex digits between those separators, and Parameters, appended
        /// right after, must be hex as well.
        /// </summary>
        public static string getNormaltMeodParameters(Int32 adrClient, Int32 adrServer, Byte typeFrame, string OBIS, int typeCod, string Parameters)
        {
            string resStr = string.Empty;

            string str2 = OBIS.Replace(",", "");
            str2 = str2.Replace(".", "");

            string str2toCalculateLength = string.Empty;

            resStr = resStr + "A0";

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            resStr = resStr + " E6E600";

            resStr = resStr + " " + BasicClass.signMetodWhithParameters;

            resStr = resStr + " " + str2;

            resStr += Parameters;

            //подсчет длинны после L присваиваем ее переменной lenghtSec
            string lenghtSea = BasicClass.uanByteToString((Byte)((resStr.Replace(" ", "").Length / 2) + 2));

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));



            resStr = resStr.Replace(" ", "");
            mlistByte.Clear();
            List<Byte> mlistByte1 = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte1);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";
            return resStr;
        }
        
        
        /// <summary>
        /// запрос данных для выборочного доступа только для даты времени(метода 2/3)
        /// </summary>
        /// <param name="adrClient"></param>
        /// <param name="adrServer"></param>
        /// <param name="typeFrame"></param>
        /// <param name="identIIK"></param>
        /// <param name="OBIS"></param>
        /// <param name="attribut"></param>
        /// <param name="typeCod"></param>
        /// <param name="selectiveStruct"></param>
        /// <returns></returns>
        public static string getNormalRequestSelectiveAccessDateTime(Int32 adrClient, Int32 adrServer, Byte typeFrame, int identIIK, string OBIS, int attribut, int typeCod, string selectiveStruct)
        {
            // Builds a read request where selectiveStruct follows the attribute byte directly,
            // with neither the 00 of getNormalRequest nor the 0102 of
            // getNormalRequestSelectiveAccess, so the caller supplies the whole access-selection
            // part.
            string resStr = string.Empty;
            string str2toCalculateLength = string.Empty;

            resStr = resStr + "A0";

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            resStr = resStr + " E6E600";

            resStr = resStr + " " + BasicClass.getNormalRequest;

            string identString = convertIndexIIK(identIIK);

            resStr = resStr + " " + identString;


            string str2 = BasicClass.convertToOBIScod(OBIS, typeCod);


            resStr = resStr + " " + str2;

            resStr = resStr + " " + BasicClass.uanByteToString((Byte)attribut);



            resStr = resStr + selectiveStruct;

            //подсчет длинны после L присваиваем ее переменной lenghtSec
            string lenghtSea = BasicClass.uanByteToString((Byte)((resStr.Replace(" ", "").Length / 2) + 2));

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));


            resStr = resStr.Replace(" ", "");
            mlistByte.Clear();
            List<Byte> mlistByte1 = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte1);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";
            return resStr;
        }


        /// <summary>
        /// Builds a frame whose body is BasicClass.afterNumberBlockAnswer followed by the OBIS
        /// argument exactly as given, so OBIS must already be hex text; typeFrame is the control
        /// byte. createCommandForConfirmationBlock passes each entry's sCommand here.
        /// </summary>
        public static string confirmationBlock(Int32 adrClient, Int32 adrServer, Byte typeFrame, string OBIS, int typeCod)
        {
            string resStr = string.Empty;
            string str2toCalculateLength = string.Empty;

            resStr = resStr + "A0";

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            resStr = resStr + " E6E600";

            // There is no space between afterNumberBlockAnswer and OBIS; spaces are removed before
            // any count or checksum, so this does not change the length or checks.
            resStr = resStr + " " + BasicClass.afterNumberBlockAnswer + OBIS;


            //подсчет длинны после L присваиваем ее переменной lenghtSec
            string lenghtSea = BasicClass.uanByteToString((Byte)((resStr.Replace(" ", "").Length / 2) + 2));

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));



            resStr = resStr.Replace(" ", "");
            mlistByte.Clear();
            List<Byte> mlistByte1 = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte1);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";
            return resStr;
        }
        
        /// <summary>
        /// подтверждения получения сегмента сообщения
        /// </summary>
        /// <param name="adrClient">адрес клиента</param>
        /// <param name="adrServer"></param>
        /// <param name="informationByte"></param>
        /// <returns></returns>
        public static string confirmationSegment(Int32 adrClient, Int32 adrServer, Byte informationByte)
        {
            // Builds a frame with no information field that still carries both a header check and
            // an FCS. Its control byte is derived from informationByte, and the result has spaces
            // only around the flags and FCS.
            string resStr = string.Empty;

            resStr = resStr + "A0";

            string str = convertAdrServer(adrServer);

            //младшие 4 бита информационного байта плюс 1

            Byte tempByte = (Byte)(((informationByte & 0x0F)) + 1);


            // The control byte is the low nibble of informationByte plus 1, so 0x32 gives 0x03 and
            // 0x1F gives 0x10. With a one-byte server address the length is A0, length, address,
            // client, control and H1H2, 7 bytes, plus 2 for the FCS, which gives 09.
            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(tempByte);

            resStr = resStr + " H1H2";

            //подсчет длинны после L присваиваем ее переменной lenghtSec
            string lenghtSea = BasicClass.uanByteToString((Byte)((resStr.Replace(" ", "").Length / 2) + 2));

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));



            resStr = resStr.Replace(" ", "");
            mlistByte.Clear();
            List<Byte> mlistByte1 = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte1);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";
            return resStr;
        }

        /// <summary>
        /// Формирует нормальный запрос действия (метод)
        /// </summary>
        /// <param name="adrClient"></param>
        /// <param name="adrServer"></param>
        /// <param name="typeFrame"></param>
        /// <param name="identIIK"> тип класса идентификатора (15 - профиль,8 - часы,демонстрационные данные -3)</param>
        /// <param name="OBIS">если нулю то 0000000000FF паренсы обрезаем если не ноль так есть</param>
        /// <param name="attribut"> указываем 1</param>
        /// <param name="parametersMetod">если не указывать ошибка 06 необходимо указать ноль нет параметров</param>
        /// <returns></returns>
        public static string getNormalActionRequest(Int32 adrClient, Int32 adrServer, Byte typeFrame, int identIIK, string OBIS, int attribut, string parametersMetod, int typeCod)
        {
            // Builds an action request: getNormalActionRequest, the identifier from
            // convertIndexIIK, the OBIS from convertToOBIScod, the method number passed as
            // attribut, 00, and parametersMetod as given. A null parametersMetod adds nothing, and
            // the text must have an even number of hex digits because the length counts two digits
            // per byte.
            string resStr = string.Empty;
            string str2toCalculateLength = string.Empty;


            resStr = resStr + "A0";

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            resStr = resStr + " E6E600";

            resStr = resStr + " " + BasicClass.getNormalActionRequest;
            
            string identString = convertIndexIIK(identIIK);

            resStr = resStr + " " + identString;

            string str2 = BasicClass.convertToOBIScod(OBIS, typeCod);
            

            resStr = resStr + " " + str2;

            resStr = resStr + " " + BasicClass.uanByteToString((Byte)attribut);
            // 00 sits between the method number and the parameters here; setlActionNormalRequest
            // writes 01 in the same place.
            resStr = resStr + "00";
            resStr = resStr + parametersMetod;

            //подсчет длинны после L присваиваем ее переменной lenghtSec
            string lenghtSea = BasicClass.uanByteToString((Byte)((resStr.Replace(" ", "").Length / 2) + 2));

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));



            resStr = resStr.Replace(" ", "");
            mlistByte.Clear();
            List<Byte> mlistByte1 = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte1);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";
            return resStr;
        }
        
        /// <summary>
        /// для вызова запроса 
        /// </summary>
        /// <param name="adrClient"></param>
        /// <param name="adrServer"></param>
        /// <param name="typeFrame"></param>
        /// <param name="identIIK"></param>
        /// <param name="OBIS"></param>
        /// <param name="attribut"></param>
        /// <param name="parametersMetod"></param>
        /// <param name="typeCod"></param>
        /// <returns></returns>
        public static string setlActionNormalRequest(Int32 adrClient, Int32 adrServer, Byte typeFrame, int identIIK, string OBIS, int attribut, string parametersMetod, int typeCod)
        {
            // Builds an action request with BasicClass.signActionNormalRequest as its tag, a
            // two-byte identifier from intToHex2byte, and 01 before parametersMetod.
            // createCommandForConnection uses it for entries with typeCommand 0 and
            // signSetParameters 3.
            string resStr = string.Empty;
            string str2toCalculateLength = string.Empty;


            resStr = resStr + "A0";

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            resStr = resStr + " E6E600";

            resStr = resStr + " " + BasicClass.signActionNormalRequest;

            string identString = BasicClass.intToHex2byte(identIIK);

            resStr = resStr + " " + identString;

            string str2 = BasicClass.convertToOBIScod(OBIS, typeCod);


            resStr = resStr + " " + str2;

            resStr = resStr + " " + BasicClass.uanByteToString((Byte)attribut);
            resStr = resStr + "01";
            resStr = resStr + parametersMetod;


            //подсчет длинны после L присваиваем ее переменной lenghtSec
            string lenghtSea = BasicClass.uanByteToString((Byte)((resStr.Replace(" ", "").Length / 2) + 2));

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));



            resStr = resStr.Replace(" ", "");
            mlistByte.Clear();
            List<Byte> mlistByte1 = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte1);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";
            return resStr;
        }

        /// <summary>
        /// для установки  параметра (попавшая под действия th) параметры анию
        /// </summary>
        /// <param name="adrClient"></param>
        /// <param name="adrServer"></param>
        /// <param name="typeFrame"></param>
        /// <param name="identIIK"></param>
        /// <param name="OBIS"></param>
        /// <param name="attribut"></param>
        /// <param name="parametersMetod"></param>
        /// <param name="typeCod"></param>
        /// <returns></returns>
        public static string setNormalParameters(Int32 adrClient, Int32 adrServer, Byte typeFrame, int identIIK, string OBIS, int attribut, string parametersMetod, int typeCod)
        {
            // Builds a write request with BasicClass.setNormalActionRequest as its tag, a two-byte
            // identifier, the OBIS and the attribute, then 00 and the value text.
            // createCommandForConnection passes valueUanParameters as parametersMetod for
            // signSetParameters 1.
            string resStr = string.Empty;
            string str2toCalculateLength = string.Empty;

            resStr = resStr + "A0";

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            resStr = resStr + " E6E600";

            resStr = resStr + " " + BasicClass.setNormalActionRequest;

            string identString = BasicClass.intToHex2byte(identIIK);

            resStr = resStr + " " + identString;

            string str2 = BasicClass.convertToOBIScod(OBIS,typeCod);
            

            resStr = resStr + " " + str2;

            resStr = resStr + " " + BasicClass.uanByteToString((Byte)attribut);
            resStr = resStr + "00" + parametersMetod;

            //подсчет длинны после L присваиваем ее переменной lenghtSec
            string lenghtSea = BasicClass.uanByteToString((Byte)((resStr.Replace(" ", "").Length / 2) + 2));

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));



            resStr = resStr.Replace(" ", "");
            mlistByte.Clear();
            List<Byte> mlistByte1 = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte1);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";
            return resStr;
        }
        
        /// <summary>
        ///  для установки  параметров метода типа 4(60 00 00 00
        /// </summary>
        /// <param name="adrClient"></param>
        /// <param name="adrServer"></param>
        /// <param name="typeFrame"></param>
        /// <param name="identIIK"></param>
        /// <param name="OBIS"></param>
        /// <param name="attribut"></param>
        /// <param name="parametersMetod"></param>
        /// <param name="typeCod"></param>
        /// <returns></returns>
        public static string setNormalMetodParameters(Int32 adrClient, Int32 adrServer, Byte typeFrame, int identIIK, string OBIS, int attribut, string parametersMetod, int typeCod)
        {
            // Same as setNormalParameters but with BasicClass.signMetodWritteParameters as tag and
            // 01 instead of 00 before parametersMetod; createCommandForConnection calls it for
            // signSetParameters 2.
            string resStr = string.Empty;
            string str2toCalculateLength = string.Empty;

            resStr = resStr + "A0";

            string str = convertAdrServer(adrServer);

            resStr = resStr + " LF";
            resStr = resStr + " " + str + " " + BasicClass.uanByteToString((Byte)adrClient) +
                      " " + BasicClass.uanByteToString(typeFrame);

            resStr = resStr + " H1H2";

            resStr = resStr + " E6E600";

            resStr = resStr + " " + BasicClass.signMetodWritteParameters;

            string identString = BasicClass.intToHex2byte(identIIK);

            resStr = resStr + " " + identString;

            string str2 = BasicClass.convertToOBIScod(OBIS, typeCod);
            

            resStr = resStr + " " + str2;

            resStr = resStr + " " + BasicClass.uanByteToString((Byte)attribut);
            resStr = resStr + "01" + parametersMetod;

            //подсчет длинны после L присваиваем ее переменной lenghtSec
            string lenghtSea = BasicClass.uanByteToString((Byte)((resStr.Replace(" ", "").Length / 2) + 2));

            resStr = resStr.Replace("LF", lenghtSea);

            //подсчет и вставка crc для первой части и вставка в первую полD
            string resToCalculateCRC = resStr.Replace(" ", "");
            int inDexOfH = resToCalculateCRC.IndexOf('H');
            List<Byte> mlistByte = BasicClass.str_To_Byte(resToCalculateCRC.Substring(0, inDexOfH));
            Byte[] mByte = BasicClass.convertListbyteToMassiv(mlistByte);
            Byte[] crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = resStr.Replace("H1", BasicClass.uanByteToString(crcV[0]));
            resStr = resStr.Replace("H2", BasicClass.uanByteToString(crcV[1]));



            resStr = resStr.Replace(" ", "");
            mlistByte.Clear();
            List<Byte> mlistByte1 = BasicClass.str_To_Byte(resStr);
            mByte = null;
            mByte = BasicClass.convertListbyteToMassiv(mlistByte1);
            crcV = BasicClass.calulateCrc(BasicClass.pppfcs16(mByte, 0, mByte.Length));

            resStr = "7E " + resStr + " " + BasicClass.uanByteToString(crcV[0]) + " " +
                       BasicClass.uanByteToString(crcV[1]) + " 7E";
            return resStr;
        }

        /// <summary>
        /// строковое представление даты нормальное для считывания счетчиков
        /// </summary>
        /// <param name="dt">дата</param>
        /// <returns></returns>
        public static string convertDateTimeMeter(DateTime dt)
        {
            // Encodes dt as hex text with no frame around it: 09, 0C, then twelve bytes. Those are
            // two for the year, one each for month, day, weekday, hour, minute and second, and the
            // four bytes of 00800000. dt's Kind is not consulted; the fields are written as dt
            // holds them.
            string resStr = string.Empty;


            resStr = resStr + "09" + "0C";

            int year = dt.Year;
           
            // IntToHexLength with 4 gives the year two bytes and with 2 gives each other field one
            // byte; these widths must add up to the twelve bytes announced by 0C.
            resStr = resStr + BasicClass.IntToHexLength(year, 4);
            resStr = resStr + BasicClass.IntToHexLength(dt.Month, 2);
            resStr = resStr + BasicClass.IntToHexLength(dt.Day, 2);
            // Monday is 1 and Saturday is 6 as .NET numbers them; Sunday is written as 7.
            resStr = resStr + BasicClass.IntToHexLength(dt.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)dt.DayOfWeek, 2);
            resStr = resStr + BasicClass.IntToHexLength(dt.Hour, 2);
            resStr = resStr + BasicClass.IntToHexLength(dt.Minute, 2);
            resStr = resStr + BasicClass.IntToHexLength(dt.Second, 2);



            // The last four of the twelve bytes are constants with nothing taken from dt, so
            // milliseconds are dropped.
            resStr = resStr + "00800000"; //конец даты
            return resStr;
        }
        
        


        /// <summary>
        /// метод создания команды подтверждения блока
        /// </summary>
        /// <param name="fCommand"></param>
        /// <param name="clientAdress"></param>
        /// <param name="serverAdress"></param>
        /// <param name="lastInfPacket"></param>
        /// <returns></returns>

        public static List<Command> createCommandForConfirmationBlock(List<stCommand> fCommand, Int32 clientAdress, Int32 serverAdress, byte lastInfPacket)
        {
            // Builds one confirmationBlock frame for each stCommand with typeCommand 1 and skips
            // the rest. Every frame uses the same lastInfPacket as control byte and sCommand in
            // the OBIS position, appended verbatim. Unlike createCommandForConnection, no shared
            // BasicClass state is read or advanced here.
            List<Command> resCommmnd = new List<Command>();



            // numCommand stays 1 and lands in confirmationBlock's typeCod parameter.
            int numCommand = 1;

            //обработака списока с командами 
            foreach (stCommand com in fCommand)
            {
                string com2 = com.sCommand;

                string finishCom = string.Empty;


                Command tCommand = null;

                // стандартный запрос 
                if (com.typeCommand == 1)
                    tCommand = Command.createCommand(
                           confirmationBlock(clientAdress, serverAdress, lastInfPacket, com2,
                                         numCommand), com.sCommand, 1);

               
                if (tCommand != null)
                {
                    resCommmnd.Add(tCommand);
                }


               
            }





            return resCommmnd;
        }
        
        
        /// <summary>
        /// метод создания команды для подтверждения получения сегментов сообщения
        /// </summary>
        /// <param name="fCommand"></param>
        /// <param name="clientAdress"></param>
        /// <param name="serverAdress"></param>
        /// <param name="lastInfPacket"></param>
        /// <returns></returns>

        public static List<Command> createCommandForConfirmationSegment(List<stCommand> fCommand, Int32 clientAdress, Int32 serverAdress, byte lastInfPacket)
        {
            // Builds one confirmationSegment frame for each typeCommand 1 entry. Each frame
            // depends only on the addresses and lastInfPacket, so all returned commands hold the
            // same frame string and differ only in the sCommand given to Command.createCommand.
            List<Command> resCommmnd = new List<Command>();



            //обработака списока с командами 
            foreach (stCommand com in fCommand)
            {
                string finishCom = string.Empty;


                Command tCommand = null;

                // стандартный запрос 
                if (com.typeCommand == 1)
                    tCommand = Command.createCommand(
                           confirmationSegment(clientAdress, serverAdress, lastInfPacket), com.sCommand, 1);

               
                if (tCommand != null)
                {
                    resCommmnd.Add(tCommand);
                }


               
            }





            return resCommmnd;
        }
        
        


    }
}
