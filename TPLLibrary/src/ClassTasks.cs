/*
 * Turns each command into one request/answer exchange with a meter and returns the answers in
 * order; a command is either a description string or a prebuilt frame. Each early stop, on
 * cancellation or on the first unanswered command, ends the list. String descriptions go through
 * createCommand first. Every frame then goes through exchange, which holds a lock shared by all
 * instances and calls sendAndCollect; that follows segment and block continuations, calling
 * transfer once per frame, and transfer retries write plus readFrame. The I-frame send and receive
 * numbers are static and shared by every instance, as is BasicClass.lastByteTypeFrame, which each
 * completed exchange sets to the next I-frame control byte. Numbering restarts at zero only after
 * an SNRM or DISC request passes through sendAndCollect.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using DefinitionLibrary;

namespace TPLLibrary
{
    /// <summary>
    /// Канал связи со счетчиком: отправляет команды списка по сокету или последовательному порту,
    /// принимает ответные кадры HDLC (с сегментами и блоками DLMS) и возвращает по одному
    /// AnswerResult на команду, в порядке списка.
    /// Команды задаются строкой "класс,OBIS,атрибут"; "класс,OBIS,метод$параметры" — вызов метода;
    /// "класс,OBIS,атрибут$01$выборка" и "...$02$выборка" — чтение с выборкой по диапазону и по записям.
    /// </summary>
    public class ClassTasks
    {
        /// <summary>Ожидание ответа на обычную команду, мс.</summary>
        private const int answerTimeout = 1500;
        /// <summary>Наибольшая длина данных одного блока записи, байт.</summary>
        private const int maxBlockLength = 100;

        /// <summary>Номера передачи и приема кадров I текущего соединения (общие для всех задач канала).</summary>
        private static int sendSequence;
        private static int receiveSequence;
        /// <summary>
        /// Static, so exchanges from all instances, on any channel, run one at a time and never
        /// interleave their sequence-number updates.
        /// </summary>
        private static readonly object linkLock = new object();

        private readonly Socket socket;
        private readonly SerialPort serialPort;
        private readonly dgaddItemListBox addItem;
        private readonly dgaddItemListBox addAllItem;
        private readonly int clientAdress;
        private readonly int serverAdress;
        private readonly int numberOfAttempts;
        private readonly ushort nextReading;
        /// <summary>
        /// Counts every received frame, segments included. It is never reset, so the reported value
        /// keeps growing across calls until maxRecord clamps it.
        /// </summary>
        private int progress;

        /// <summary>
        /// Called with (frames so far, maxRecord), and only when maxRecord is positive.
        /// </summary>
        public dgToCircularProgressBar CircularProgress;
        public int maxRecord;
        public dgReconnectProfil TestConnectionProfil;
        /// <summary>
        /// Called by exchange after all attempts fail. A return of 0 counts as a restored
        /// association and allows one more full round of attempts.
        /// </summary>
        public dgReconnectProfil ReconnectProfil;
        public dgaddItemListBox addItemListBoxCommand;

        public ClassTasks(Socket socket, SerialPort serialPort, dgaddItemListBox addItem, int clientAdress, int serverAdress,
            dgaddItemListBox addAllItem, int numberOfAttempts, ushort nextReading)
        {
            this.socket = socket;
            this.serialPort = serialPort;
            this.addItem = addItem;
            this.addAllItem = addAllItem;
            this.clientAdress = clientAdress;
            this.serverAdress = serverAdress;
            // Zero or negative counts become 1, so transfer always sends at least once.
            this.numberOfAttempts = Math.Max(1, numberOfAttempts);
            this.nextReading = nextReading;
        }

        #region Потоки команд
        public List<AnswerResult> executeFlowCmmand(List<string> commands)
        {
            return executeFlowCmmand(commands, CancellationToken.None);
        }

        public List<AnswerResult> executeFlowCmmand(List<string> commands, CancellationToken token)
        {
            return executeStrings(commands, token, answerTimeout);
        }

        public List<AnswerResult> executeFlowCmmand(List<Command> commands)
        {
            return executeFlowCmmand(commands, CancellationToken.None);
        }

        /// <summary>Отправляет готовые кадры (например, SNRM, AARQ, DISC или кадры createCommandForConnection).</summary>
        public List<AnswerResult> executeFlowCmmand(List<Command> commands, CancellationToken token)
        {
            // Nothing is logged on cancellation here. The result may hold fewer answers than
            // commands, but its i-th answer still matches the i-th command.
            List<AnswerResult> result = new List<AnswerResult>();
            foreach (Command command in commands)
            {
                if (token.IsCancellationRequested)
                    break;
                AnswerResult answer = exchange(command, answerTimeout);
                if (answer == null)
                    break;
                result.Add(answer);
            }
            return result;
        }

        public Task<List<AnswerResult>> executeFlowCmmandAsync(List<string> commands)
        {
            return Task.Run(() => executeFlowCmmand(commands));
        }

        public Task<List<AnswerResult>> executeFlowCmmandAsync(List<string> commands, CancellationToken token)
        {
            return Task.Run(() => executeFlowCmmand(commands, token));
        }

        public Task<List<AnswerResult>> executeFlowCmmandAsync(List<Command> commands)
        {
            return Task.Run(() => executeFlowCmmand(commands));
        }

        public Task<List<AnswerResult>> executeFlowCmmandAsync(List<Command> commands, CancellationToken token)
        {
            return Task.Run(() => executeFlowCmmand(commands, token));
        }

        /// <summary>Чтение профиля: ответ ждется дольше, nextReading мс.</summary>
        public List<AnswerResult> executeFlowCmmandProfil(List<string> commands, CancellationToken token)
        {
            return executeStrings(commands, token, profileTimeout());
        }

        public Task<List<AnswerResult>> executeFlowCmmandProfilAsync(List<string> commands, CancellationToken token)
        {
            return Task.Run(() => executeFlowCmmandProfil(commands, token));
        }

        /// <summary>
        /// Чтение профиля тремя списками (буфер, масштабы, захватываемые объекты — в любом порядке):
        /// ответы всех трех списков подряд; вызывающий отбирает их по описанию команды.
        /// </summary>
        public List<AnswerResult> executeFlowCmmandProfil3Argumenta(List<string> first, List<string> second, List<string> third,
            CancellationToken token)
        {
            return executeFlowCmmandProfil(first.Concat(second).Concat(third).ToList(), token);
        }

        public Task<List<AnswerResult>> executeFlowCmmandProfil3ArgumentaAsync(List<string> first, List<string> second,
            List<string> third, CancellationToken token)
        {
            return Task.Run(() => executeFlowCmmandProfil3Argumenta(first, second, third, token));
        }

        /// <summary>
        /// Записывает массив data в атрибут "класс,OBIS,атрибут" целиком (без идентификатора суточного профиля):
        /// одним кадром, если помещается, иначе блоками.
        /// </summary>
        public List<AnswerResult> executeFlowWritteBlock(List<string> data, string obis)
        {
            // obis has the form "class,OBIS,attribute". param[1] goes to the frame builders as is.
            string[] param = obis.Split(',');
            int classId = Convert.ToInt32(param[0]);
            int attribute = Convert.ToInt32(param[2]);
            // Starts with one empty block, so data that is empty after filtering still sends a
            // single frame with no elements.
            List<List<string>> blocks = new List<List<string>> { new List<string>() };
            int length = 0;
            // Пустой элемент (пустая таблица записывается как [""]) элементом массива не считается.
            data = data.Where(element => element.Length > 0).ToList();
            foreach (string element in data)
            {
                // Lengths are in bytes, two hex characters each. An element opens a new block only
                // if it would push the current block past maxBlockLength and that block already
                // holds something. An element over 100 bytes therefore gets a block of its own.
                // Example: elements of 40, 40 and 30 bytes give blocks of 80 and 30 bytes.
                if (length + element.Length / 2 > maxBlockLength && blocks.Last().Count > 0)
                {
                    blocks.Add(new List<string>());
                    length = 0;
                }
                blocks.Last().Add(element);
                length += element.Length / 2;
            }
            List<AnswerResult> result = new List<AnswerResult>();
            for (int i = 0; i < blocks.Count; i++)
            {
                // A single block goes as a normal set request. Otherwise each frame carries block
                // number i+1, the total element count and the block count.
                string frame = blocks.Count == 1
                    ? CreateCommnadHDLC.setRequestUanTransfer(clientAdress, serverAdress, BasicClass.lastByteTypeFrame,
                        classId, param[1], attribute, 1, blocks[i], string.Empty)
                    : CreateCommnadHDLC.setRequestWithBlockTransfer(clientAdress, serverAdress, BasicClass.lastByteTypeFrame,
                        classId, param[1], attribute, 1, blocks[i], i + 1, data.Count, -1, blocks.Count);
                // Writes use the profile timeout. The first unanswered block ends the loop, so
                // later blocks are not sent.
                AnswerResult answer = exchange(Command.createCommand(frame, obis, 0), profileTimeout());
                if (answer == null)
                    break;
                result.Add(answer);
            }
            return result;
        }
        #endregion

        private int profileTimeout()
        {
            // nextReading is unsigned, so only 0 falls back to answerTimeout.
            return nextReading > 0 ? nextReading : answerTimeout;
        }

        /// <summary>
        /// Same stop rules as the Command overload, but a cancellation is logged.
        /// </summary>
        private List<AnswerResult> executeStrings(List<string> commands, CancellationToken token, int timeout)
        {
            List<AnswerResult> result = new List<AnswerResult>();
            foreach (string describ in commands)
            {
                if (token.IsCancellationRequested)
                {
                    log("Чтение прервано");
                    break;
                }
                AnswerResult answer = exchange(createCommand(describ), timeout);
                if (answer == null)
                    break;
                result.Add(answer);
            }
            return result;
        }

        /// <summary>
        /// Кадр по описанию команды: чтение, чтение с выборкой ($01$ — диапазон, $02$ — записи) или вызов метода ($параметры).
        /// </summary>
        private Command createCommand(string describ)
        {
            // The parts after '$' pick the request. Three or more parts with "01" select by range;
            // three or more with any other second part select by entries. Exactly two parts call a
            // method with the second part as parameters, and a single part is a plain read.
            string[] parts = describ.Split('$');
            string[] param = parts[0].Split(',');
            int classId = Convert.ToInt32(param[0]);
            string obis = param[1];
            int attribute = Convert.ToInt32(param[2]);
            byte control = BasicClass.lastByteTypeFrame;
            // A dotted OBIS such as 01.00.12.07.00.255 gives format code 1; any other form gives
            // 0.
            int typeCod = obis.Contains(".") ? 1 : 0;
            string frame;
            if (parts.Length >= 3 && parts[1] == "01")
            {
                frame = CreateCommnadHDLC.getNormalRequestSelectiveAccessDateTime(clientAdress, serverAdress, control, classId, obis,
                    attribute, typeCod, parts[2].Replace(" ", ""));
            }
            else if (parts.Length >= 3)
            {
                frame = CreateCommnadHDLC.getNormalRequestSelectiveAccess(clientAdress, serverAdress, control, classId, obis,
                    attribute, typeCod, parts[2].Replace(" ", ""));
            }
            else if (parts.Length == 2)
            {
                frame = CreateCommnadHDLC.setlActionNormalRequest(clientAdress, serverAdress, control, classId, obis, attribute,
                    parts[1].Replace(" ", ""), typeCod);
                // Method calls are marked with request type 0, reads with 1.
                return Command.createCommand(frame, describ, 0);
            }
            else
            {
                frame = CreateCommnadHDLC.getNormalRequest(clientAdress, serverAdress, control, classId, obis, attribute, typeCod);
            }
            return Command.createCommand(frame, describ, 1);
        }

        #region Обмен
        /// <summary>
        /// Отправляет кадр и собирает ответ со всеми сегментами и блоками. Без ответа после всех попыток
        /// (и восстановления ассоциации через ReconnectProfil) возвращает null.
        /// </summary>
        private AnswerResult exchange(Command command, int timeout)
        {
            // This is announced before the lock is taken, so the shown command can appear while
            // another exchange is still in progress.
            addItemListBoxCommand?.Invoke(command.describCommand);
            lock (linkLock)
            {
                List<byte> answer = sendAndCollect(command.commnad, timeout);
                // Only one reconnect is tried. If ReconnectProfil returns 0, the frame is sent
                // once more, with all its attempts.
                if (answer == null && ReconnectProfil != null && ReconnectProfil(addItem, addAllItem) == 0)
                {
                    answer = sendAndCollect(command.commnad, timeout);
                }
                if (answer == null)
                {
                    log("Нет ответа на команду " + command.describCommand + " после " + numberOfAttempts + " попыток");
                    return null;
                }
                // The answer holds every received frame byte for byte, flags and checksums
                // included, concatenated in arrival order.
                AnswerResult result = AnswerResult.createAnswerResult(answer.ToArray(), command);
                logAll(command.describCommand + " <- " + BasicClass.massivByteToString(result.ReadAnswer));
                return result;
            }
        }

        private List<byte> sendAndCollect(string frameHex, int timeout)
        {
            // The request's own control byte is read before transfer rewrites it, so SNRM and DISC
            // are recognised from what the caller asked for.
            byte[] request = BasicClass.str_To_Byte(frameHex).ToArray();
            byte control = controlByte(request);
            List<byte> answer = new List<byte>();
            byte[] frame = transfer(request, timeout);
            // head is the first frame of the current DLMS block. Segments after it are appended,
            // but the block check below looks only at head.
            byte[] head = frame;
            while (frame != null)
            {
                answer.AddRange(frame);
                reportProgress();
                if ((controlByte(frame) & 0x01) == 0)
                {
                    receiveSequence = (receiveSequence + 1) & 0x07;
                }
                // Сегментированный кадр: подтверждаем прием и ждем следующий сегмент.
                if ((frame[1] & 0x08) != 0)
                {
                    // Bit 0x08 of the first format byte marks a segment. The RR control byte is
                    // receiveSequence << 5 | 0x11, for example 0x51 when receiveSequence is 2.
                    string rr = CreateCommnadHDLC.CreateCommandConfirmsEGMENT(clientAdress, serverAdress, (byte)((receiveSequence << 5) | 0x11));
                    frame = transfer(BasicClass.str_To_Byte(rr).ToArray(), timeout);
                    continue;
                }
                // Блок DLMS не последний: запрашиваем следующий по номеру.
                string apdu = BasicClass.massivByteToString(head);
                // The eight hex characters (four bytes) starting 14 characters after the match are
                // the number echoed in the next-block request.
                int block = apdu.IndexOf("E6E700" + BasicClass.signBlockAnswer + "00");
                if (block > 0)
                {
                    string number = apdu.Substring(block + 14, 8);
                    string next = CreateCommnadHDLC.confirmationBlock(clientAdress, serverAdress, BasicClass.lastByteTypeFrame, number, 0);
                    frame = transfer(BasicClass.str_To_Byte(next).ToArray(), timeout);
                    head = frame;
                    continue;
                }
                break;
            }
            // A missing frame at any point, even mid-sequence, discards everything collected so
            // far.
            if (frame == null)
                return null;
            // Masking with 0xEF clears the poll/final bit, so 0x93 and 0x83 both match SNRM, and
            // 0x53 and 0x43 both match DISC.
            if ((control & 0xEF) == 0x83 || (control & 0xEF) == 0x43)
            {
                // После SNRM и DISC нумерация кадров начинается заново.
                sendSequence = 0;
                receiveSequence = 0;
            }
            BasicClass.lastByteTypeFrame = (byte)((receiveSequence << 5) | 0x10 | (sendSequence << 1));
            return answer;
        }

        /// <summary>
        /// Одна попытка за другой: кадр I получает текущие номера передачи и приема, затем ждется
        /// один проверенный ответный кадр. null — ответа нет.
        /// </summary>
        private byte[] transfer(byte[] request, int timeout)
        {
            // Канал не открыт: как канал, не получивший ответа.
            if (socket == null && serialPort == null)
                return null;
            bool information = (controlByte(request) & 0x01) == 0;
            if (information)
            {
                setControlByte(request, (byte)((receiveSequence << 5) | 0x10 | (sendSequence << 1)));
            }
            else if ((controlByte(request) & 0x0F) == 0x01)
            {
                // A frame whose low nibble is 0x01, such as RR, gets the current receive number
                // with poll set. Other unnumbered frames, such as SNRM and DISC, are sent
                // unchanged.
                setControlByte(request, (byte)((receiveSequence << 5) | 0x11));
            }
            for (int attempt = 1; attempt <= numberOfAttempts; attempt++)
            {
                // Only the listed I/O exceptions count as a failed attempt; any other exception
                // leaves transfer.
                try
                {
                    // Stale bytes are dropped first, so a late reply to an earlier attempt is not
                    // read as this attempt's answer.
                    discardInput();
                    write(request);
                    byte[] answer = readFrame(timeout);
                    if (answer != null)
                    {
                        if (information)
                            sendSequence = (sendSequence + 1) & 0x07;
                        return answer;
                    }
                    log("Попытка " + attempt + ": нет ответа");
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException || e is System.IO.IOException)
                {
                    log("Попытка " + attempt + ": " + e.Message);
                }
            }
            return null;
        }

        private void reportProgress()
        {
            progress++;
            if (CircularProgress != null && maxRecord > 0)
            {
                // Progress is clamped: with maxRecord 10, the 14th frame reports 10 of 10.
                CircularProgress(Math.Min(progress, maxRecord), maxRecord);
            }
        }
        #endregion

        #region Кадры HDLC
        /// <summary>Позиция управляющего байта: после флага, двух байтов формата и двух адресов.</summary>
        private static int controlIndex(byte[] frame)
        {
            // Each address ends at the first byte with bit 0 set, first the destination and then
            // the source. Example: for 7E A0 07 03 41 93 the result is 5, where 0x93 sits.
            int i = 3;
            while (i < frame.Length && (frame[i] & 0x01) == 0) i++;
            i++;
            while (i < frame.Length && (frame[i] & 0x01) == 0) i++;
            return i + 1;
        }

        private static byte controlByte(byte[] frame)
        {
            int i = controlIndex(frame);
            // A frame too short to hold a control byte yields 0.
            return i < frame.Length ? frame[i] : (byte)0;
        }

        /// <summary>Заменяет управляющий байт и пересчитывает контрольные суммы заголовка и кадра.</summary>
        private static void setControlByte(byte[] frame, byte control)
        {
            int i = controlIndex(frame);
            frame[i] = control;
            // length is the index of the second FCS byte; the FCS takes the two bytes before the
            // closing flag.
            int length = frame.Length - 2;
            // A header check sequence exists only when an information field follows. A bare frame
            // 7E A0 07 03 41 93 xx xx 7E has i 5 and length 7, which is not above 8, so it keeps
            // only the FCS.
            if (length > i + 3)
            {
                // It covers the format field through the control byte and is stored right after
                // the control byte.
                byte[] hcs = BasicClass.calulateCrc(BasicClass.pppfcs16(frame, 1, i));
                frame[i + 1] = hcs[0];
                frame[i + 2] = hcs[1];
            }
            byte[] fcs = BasicClass.calulateCrc(BasicClass.pppfcs16(frame, 1, length - 2));
            frame[length - 1] = fcs[0];
            frame[length] = fcs[1];
        }

        /// <summary>Читает кадр от флага до флага и проверяет его контрольную сумму; null — нет кадра за timeout мс.</summary>
        private byte[] readFrame(int timeout)
        {
            Stopwatch watch = Stopwatch.StartNew();
            List<byte> frame = new List<byte>();
            int total = -1;
            while (watch.ElapsedMilliseconds < timeout)
            {
                // Each byte read gets only the time left, so the whole frame stays within timeout.
                int value = readByte(timeout - (int)watch.ElapsedMilliseconds);
                if (value < 0)
                    continue;
                // Bytes before an opening flag are skipped, and a second flag right after the
                // first is dropped. Back-to-back flags between frames therefore do not start an
                // empty frame.
                if (frame.Count == 0 && value != 0x7E)
                    continue;
                if (frame.Count == 1 && value == 0x7E)
                    continue;
                frame.Add((byte)value);
                if (frame.Count == 3)
                    total = (((frame[1] & 0x07) << 8) | frame[2]) + 2;
                if (total > 0 && frame.Count == total)
                {
                    byte[] result = frame.ToArray();
                    byte[] fcs = BasicClass.calulateCrc(BasicClass.pppfcs16(result, 1, total - 4));
                    // Both the closing flag and the FCS before it must match. A bad frame is
                    // dropped, and reading resumes for the rest of the timeout.
                    if (result[total - 1] == 0x7E && result[total - 3] == fcs[0] && result[total - 2] == fcs[1])
                        return result;
                    log("Ответ отброшен: ошибка контрольной суммы");
                    frame.Clear();
                    total = -1;
                }
            }
            return null;
        }

        private int readByte(int timeout)
        {
            if (timeout <= 0)
                return -1;
            if (socket != null)
            {
                // Poll takes microseconds. A receive of zero bytes, as after the peer closes, also
                // counts as no byte.
                if (!socket.Poll(timeout * 1000, SelectMode.SelectRead))
                    return -1;
                byte[] one = new byte[1];
                return socket.Receive(one) == 1 ? one[0] : -1;
            }
            // The serial read timeout is reset for each byte to the time left.
            serialPort.ReadTimeout = timeout;
            try
            {
                return serialPort.ReadByte();
            }
            catch (TimeoutException)
            {
                return -1;
            }
        }

        private void write(byte[] data)
        {
            // When both channels are given, the socket is used and the serial port is ignored.
            if (socket != null)
                socket.Send(data);
            else
                serialPort.Write(data, 0, data.Length);
        }

        private void discardInput()
        {
            if (socket != null)
            {
                byte[] buffer = new byte[1024];
                // Available counts only bytes already buffered, so this drains what has arrived
                // without waiting.
                while (socket.Available > 0)
                    socket.Receive(buffer);
            }
            else
            {
                serialPort.DiscardInBuffer();
            }
        }
        #endregion

        /// <summary>Сообщение в журнал; addItem программы сам передает его и в полный журнал.</summary>
        private void log(string text)
        {
            // Falls back to the full log when there is no short-log callback.
            if (addItem != null)
                addItem(text);
            else
                logAll(text);
        }

        private void logAll(string text)
        {
            addAllItem?.Invoke(text);
        }
    }
}
