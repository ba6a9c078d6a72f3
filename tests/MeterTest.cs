using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DefinitionLibrary;
using TPLLibrary;
using Xunit;

namespace Tests
{
    /// <summary>A connected link to the meter stand-in over a loopback socket, as the main window opens it.</summary>
    public abstract class MeterTest : IDisposable
    {
        internal const int Client = 0x21, Server = 0x03;
        internal readonly MeterStandIn.MeterStandIn Meter = new MeterStandIn.MeterStandIn();
        internal readonly Socket Socket;
        internal readonly List<string> Log = new List<string>();

        protected MeterTest()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            // The unit table is read from pathExecFile + "\valuesForPhysicalUnits.xml".
            string folder = Path.Combine(AppContext.BaseDirectory, "program");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "valuesForPhysicalUnits.xml"), folder + "\\valuesForPhysicalUnits.xml", true);
            BasicClass.pathExecFile = folder;
            Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            Socket.Connect(IPAddress.Loopback, Meter.Port);
        }

        public void Dispose()
        {
            Socket.Dispose();
            Meter.Dispose();
        }

        internal ClassTasks Tasks(int attempts = 2)
        {
            return new ClassTasks(Socket, null, Log.Add, Client, Server, null, attempts, 1000);
        }

        /// <summary>The connect sequence as the main window sends it: SNRM, then AARQ.</summary>
        internal List<AnswerResult> Connect()
        {
            return Tasks().executeFlowCmmand(new List<Command>
            {
                Command.createCommand(CreateCommnadHDLC.CommandSNRM(Client, Server), "SNRM", 0),
                Command.createCommand(CreateCommnadHDLC.requestAARQpublicClient(Client, Server, 0x10), "AARQ", 0)
            });
        }

        /// <summary>The answer decoded by its class's decoder, as the pages decode it.</summary>
        internal static string Decode(AnswerResult answer)
        {
            return alsaVia.DriverResults.decodeAnswers(new List<AnswerResult> { answer }, null).Single().valueParameter;
        }
    }
}
