// Stand-in for an electricity meter (a device is not rebuilt here): it listens on a loopback TCP
// port and answers DLMS/COSEM over HDLC as far as ClassTasks and the decoders need: SNRM -> UA,
// AARQ -> AARE, get (normal and with selective access by range or by entries, in blocks and HDLC
// segments when long), set (stores the value; in datablocks, each acknowledged), action (acknowledged; a profile's method 1 clears
// it, a disconnector's methods 1 and 2 open and close its relay), get-next, DISC -> UA. Values come from the tables its caller fills.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace MeterStandIn
{
    public class MeterStandIn : IDisposable
    {
        /// <summary>Attribute values as DLMS data in hex (type tag first), by "class,OBIS,attribute", e.g. "03,01.00.12.07.00.255,02".</summary>
        public Dictionary<string, string> Objects = new Dictionary<string, string>();
        /// <summary>Profile buffers by "07,OBIS,02": one hex structure per row, its first element the date-time (090C...).</summary>
        public Dictionary<string, List<string>> Profiles = new Dictionary<string, List<string>>();
        /// <summary>Actions received, as "class,OBIS,method".</summary>
        public List<string> Actions = new List<string>();
        /// <summary>When set, the meter reads requests and never answers.</summary>
        public bool Silent;
        /// <summary>Longest data part of one DLMS block, and longest information field of one HDLC frame.</summary>
        public int MaxBlock = 400, MaxInformation = 128;

        private readonly TcpListener listener;
        private readonly Thread thread;
        private volatile bool stopped;
        private int sendSequence, receiveSequence;
        private byte client;
        private byte[] server;
        private readonly Queue<byte[]> segments = new Queue<byte[]>();
        private readonly List<byte[]> blocks = new List<byte[]>();
        private string setKey;
        private readonly List<byte> setData = new List<byte>();

        /// <summary>Listens on the loopback port given (0: any free port).</summary>
        public MeterStandIn(int port = 0)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        /// <summary>Runs a meter with empty tables on the loopback port given as the argument until Enter.</summary>
        public static void Main(string[] args)
        {
            using (MeterStandIn meter = new MeterStandIn(int.Parse(args[0])))
            {
                Console.WriteLine("Meter stand-in on 127.0.0.1:" + meter.Port + "; Enter stops it.");
                Console.ReadLine();
            }
        }

        public void Dispose()
        {
            stopped = true;
            listener.Stop();
        }

        private void Serve()
        {
            try
            {
                while (!stopped)
                {
                    using (TcpClient connection = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = connection.GetStream();
                        byte[] frame;
                        while ((frame = ReadFrame(stream)) != null)
                        {
                            if (Silent)
                                continue;
                            // A request the stand-in cannot parse goes unanswered.
                            List<byte[]> answers;
                            try { answers = Answer(frame).ToList(); }
                            catch (ArgumentException) { continue; }
                            catch (IndexOutOfRangeException) { continue; }
                            foreach (byte[] answer in answers)
                                stream.Write(answer, 0, answer.Length);
                        }
                    }
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }

        private static byte[] ReadFrame(NetworkStream stream)
        {
            List<byte> frame = new List<byte>();
            int total = -1;
            while (true)
            {
                int b;
                try { b = stream.ReadByte(); }
                catch (System.IO.IOException) { return null; }
                if (b < 0)
                    return null;
                if (frame.Count == 0 && b != 0x7E || frame.Count == 1 && b == 0x7E)
                    continue;
                frame.Add((byte)b);
                if (frame.Count == 3)
                    total = (((frame[1] & 0x07) << 8) | frame[2]) + 2;
                if (frame.Count == total)
                    return frame.ToArray();
            }
        }

        private IEnumerable<byte[]> Answer(byte[] frame)
        {
            // A frame with a wrong checksum, or an I frame out of sequence, is dropped as a meter drops it.
            byte[] fcs = Fcs(frame.Skip(1).Take(frame.Length - 4));
            if (frame[frame.Length - 3] != fcs[0] || frame[frame.Length - 2] != fcs[1])
                yield break;
            int i = 3;
            while ((frame[i] & 1) == 0) i++;
            server = frame.Skip(3).Take(i - 2).ToArray();
            client = frame[i + 1];
            byte control = frame[i + 2];
            if (control == 0x93 || control == 0x53)
            {
                sendSequence = receiveSequence = 0;
                segments.Clear();
                yield return Build(0x73, null, false);
                yield break;
            }
            if ((control & 0x0F) == 0x01)
            {
                if (segments.Count > 0)
                    yield return segments.Dequeue();
                yield break;
            }
            if ((control & 0x01) != 0 || ((control >> 1) & 0x07) != receiveSequence || (control >> 5) != sendSequence)
                yield break;
            receiveSequence = ((control >> 1) + 1) & 0x07;
            byte[] info = frame.Skip(i + 5).Take(frame.Length - i - 8).ToArray();
            byte[] apdu = Apdu(info.Skip(3).ToArray());
            byte[] llc = new byte[] { 0xE6, 0xE7, 0x00 }.Concat(apdu).ToArray();
            segments.Clear();
            for (int start = 0; start < llc.Length; start += MaxInformation)
            {
                byte[] part = llc.Skip(start).Take(MaxInformation).ToArray();
                byte next = (byte)((receiveSequence << 5) | 0x10 | (sendSequence << 1));
                sendSequence = (sendSequence + 1) & 0x07;
                segments.Enqueue(Build(next, part, start + MaxInformation < llc.Length));
            }
            yield return segments.Dequeue();
        }

        private byte[] Build(byte control, byte[] info, bool segmented)
        {
            List<byte> f = new List<byte> { 0, 0, client };
            f.AddRange(server);
            f.Add(control);
            if (info != null)
            {
                int length = f.Count + 2 + info.Length + 2;
                f[0] = (byte)((segmented ? 0xA8 : 0xA0) | (length >> 8));
                f[1] = (byte)length;
                f.AddRange(Fcs(f));
                f.AddRange(info);
            }
            else
            {
                f[0] = 0xA0;
                f[1] = (byte)(f.Count + 2);
            }
            f.AddRange(Fcs(f));
            f.Insert(0, 0x7E);
            f.Add(0x7E);
            return f.ToArray();
        }

        private static byte[] Fcs(IEnumerable<byte> data)
        {
            int fcs = 0xFFFF;
            foreach (byte b in data)
            {
                fcs ^= b;
                for (int k = 0; k < 8; k++)
                    fcs = (fcs & 1) != 0 ? (fcs >> 1) ^ 0x8408 : fcs >> 1;
            }
            fcs ^= 0xFFFF;
            return new[] { (byte)fcs, (byte)(fcs >> 8) };
        }

        private static string Key(byte[] a, int at)
        {
            int classId = (a[at] << 8) | a[at + 1];
            string obis = string.Join(".", a.Skip(at + 2).Take(6).Select(b => b.ToString("00")));
            return classId.ToString("00") + "," + obis + "," + a[at + 8].ToString("00");
        }

        private byte[] Apdu(byte[] a)
        {
            switch (a[0])
            {
                case 0x60:
                    return Hex("6129A109060760857405080101A203020100A305A103020100BE10040E0800065F1F040000181D00800007");
                case 0xC0 when a[1] == 0x01:
                    return Get(a);
                case 0xC0 when a[1] == 0x02:
                    int number = (a[3] << 24) | (a[4] << 16) | (a[5] << 8) | a[6];
                    return Block(number + 1);
                case 0xC1 when a[1] == 0x01:
                    Objects[Key(a, 3)] = Hex(a.Skip(13).ToArray());
                    return Hex("C501C100");
                case 0xC1 when a[1] == 0x02:
                    // set-request-with-first-datablock: the attribute, no selective access, then the first block.
                    setKey = Key(a, 3);
                    setData.Clear();
                    return SetBlock(a, 13);
                case 0xC1 when a[1] == 0x03:
                    return SetBlock(a, 3);
                case 0xC3:
                    string action = Key(a, 3);
                    Actions.Add(action);
                    if (action.StartsWith("07,") && action.EndsWith(",01"))
                        Profiles.Remove(action.Substring(0, action.Length - 2) + "02");
                    // A disconnector (class 70): method 1 opens the relay, method 2 closes it
                    // (output_state, attribute 2; control_state, attribute 3).
                    if (action.StartsWith("70,"))
                    {
                        string state = action.EndsWith(",01") ? "00" : "01", obj = action.Substring(0, action.Length - 2);
                        Objects[obj + "02"] = "03" + state;
                        Objects[obj + "03"] = "16" + state;
                    }
                    // action-response-normal: the request's invoke-id, result 0, no return parameters.
                    return Hex("C701" + a[2].ToString("X2") + "0000");
                default:
                    return Hex("C401C10102");
            }
        }

        private byte[] Get(byte[] a)
        {
            string key = Key(a, 3);
            string data;
            List<string> rows;
            if (Profiles.TryGetValue(key, out rows))
            {
                rows = a[12] == 0x01 ? Select(rows, a.Skip(13).ToArray()) : rows;
                data = "01" + Length(rows.Count) + string.Concat(rows);
            }
            else if (!Objects.TryGetValue(key, out data))
            {
                return Hex("C401C10104");
            }
            byte[] raw = Hex(data.Replace(" ", ""));
            if (raw.Length <= MaxBlock)
                return Hex("C401C100").Concat(raw).ToArray();
            blocks.Clear();
            for (int start = 0; start < raw.Length; start += MaxBlock)
                blocks.Add(raw.Skip(start).Take(MaxBlock).ToArray());
            return Block(1);
        }

        private byte[] Block(int number)
        {
            if (number > blocks.Count)
                return Hex("C402C101" + number.ToString("X8") + "0102");
            byte[] part = blocks[number - 1];
            string head = "C402C1" + (number == blocks.Count ? "01" : "00") + number.ToString("X8") + "00" + Length(part.Length);
            return Hex(head).Concat(part).ToArray();
        }

        /// <summary>
        /// A datablock of a set at a[at]: last-block flag, block number, raw data (BER length). Each block is
        /// acknowledged; the last stores the joined data and answers with the result.
        /// </summary>
        private byte[] SetBlock(byte[] a, int at)
        {
            string number = Hex(a.Skip(at + 1).Take(4).ToArray());
            int length = a[at + 5], data = at + 6;
            if (length > 0x80)
            {
                int bytes = length - 0x80;
                length = a.Skip(data).Take(bytes).Aggregate(0, (n, b) => (n << 8) | b);
                data += bytes;
            }
            setData.AddRange(a.Skip(data).Take(length));
            string invoke = a[2].ToString("X2");
            if (a[at] == 0)
                return Hex("C502" + invoke + number);
            Objects[setKey] = Hex(setData.ToArray());
            return Hex("C503" + invoke + "00" + number);
        }

        /// <summary>Rows chosen by a range descriptor (selector 1: from and to date-time) or an entry descriptor (selector 2).</summary>
        private static List<string> Select(List<string> rows, byte[] access)
        {
            string p = Hex(access);
            if (access[0] == 0x01)
            {
                int at = p.IndexOf("090C", 40);
                string from = p.Substring(at + 4, 16), to = p.Substring(at + 32, 16);
                return rows.Where(r =>
                {
                    string date = r.Replace(" ", "").Substring(8, 16);
                    return string.CompareOrdinal(DateKey(date), DateKey(from)) >= 0 && string.CompareOrdinal(DateKey(date), DateKey(to)) <= 0;
                }).ToList();
            }
            int first = Convert.ToInt32(p.Substring(8, 8), 16), last = Convert.ToInt32(p.Substring(18, 8), 16);
            if (last == 0) last = rows.Count;
            return rows.Skip(first - 1).Take(last - first + 1).ToList();
        }

        /// <summary>Date-time without the day of week, comparable as text: yyyyMMdd HHmmss in hex.</summary>
        private static string DateKey(string dateTime)
        {
            return dateTime.Substring(0, 8) + dateTime.Substring(10, 6);
        }

        private static string Length(int n)
        {
            return n < 0x80 ? n.ToString("X2") : n < 0x100 ? "81" + n.ToString("X2") : "82" + n.ToString("X4");
        }

        private static byte[] Hex(string s)
        {
            return Enumerable.Range(0, s.Length / 2).Select(k => Convert.ToByte(s.Substring(2 * k, 2), 16)).ToArray();
        }

        private static string Hex(byte[] b)
        {
            return string.Concat(b.Select(x => x.ToString("X2")));
        }
    }
}
