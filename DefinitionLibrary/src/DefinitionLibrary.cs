/*
 * Declares the library's shared vocabulary: enumerations for serial-port capabilities, settings,
 * line states, error bits and escape codes, a struct laid out as an overlapped I/O record, and
 * delegate types for callbacks between components. Nothing here runs on its own. Enums marked
 * Flags use distinct bits, so several members can be OR-ed into one number and tested with
 * HasFlag. The plain enums each hold exactly one choice.
 */
using NLog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace DefinitionLibrary
{
    #region ПЕРЕЧИСЛЕНИЯ

    /// <summary>
    /// Plain enum with non-contiguous values in three groups (1 to 6, 33 to 34, 256 to 259), so
    /// values must be compared to members, not used as indexes; an unlisted number still casts
    /// without error.
    /// </summary>
    public enum PST
    {
        PST_UNSPECIFIED      = 0,
        PST_RS232            = 1,
        PST_PARALLELPORT     = 2,
        PST_RS422            = 3,
        PST_RS423            = 4,
        PST_RS449            = 5,
        PST_MODEM            = 6,
        PST_FAX              = 33,
        PST_SCANNER          = 34,
        PST_NETWORK_BRIDGE   = 256,
        PST_LAT              = 257,
        PST_TCPIP_TELNET     = 258,
        PST_X25              = 259,
    }
    /// <summary>
    /// Members are numbered implicitly from zero, so none is 0 and DsrDtr is 3; reordering them
    /// changes every stored or cast value.
    /// </summary>
    public enum Handshake
    { none,XonXoff,CtsRts,DsrDtr}

    [Flags]
    public enum SEP:int
    {
        SEP_SERIALCOMM = 0x00000001
    }
    [Flags()]
    public enum nPurge
    {
        TXABORT = 0x0001,
        RXABORT = 0x0002,
        TXCLEAR = 0x0004,
        RXCLEAR = 0x0008
    }

    /// <summary>
    /// Each speed is its own bit, so a set of supported speeds fits in one int, e.g. BAUD_9600 |
    /// BAUD_19200 gives 0x2800.
    /// </summary>
    [Flags()]
    public enum nBaud
    {
        BAUD_075   = 0x00000001,
        BAUD_110   = 0x00000002,
        BAUD_134_5 = 0x00000004,
        BAUD_150   = 0x00000008,
        BAUD_300   = 0x00000010,
        BAUD_600   = 0x00000020,
        BAUD_1200  = 0x00000040,
        BAUD_1800  = 0x00000080,
        BAUD_2400  = 0x00000100,
        BAUD_4800  = 0x00000200,
        BAUD_7200  = 0x00000400,
        BAUD_9600  = 0x00000800,
        BAUD_14400 = 0x00001000,
        BAUD_19200 = 0x00002000,
        BAUD_38400 = 0x00004000,
        BAUD_56K   = 0x00008000,
        BAUD_128K  = 0x00010000,
        /// <summary>
        /// Bit order does not follow speed: 115200 sits above 128K and 57600 above both, so
        /// comparing raw values does not rank speeds.
        /// </summary>
        BAUD_115200 = 0x00020000,

        BAUD_57600 = 0x00040000,
        BAUD_USER  = 0x10000000
    }
    [Flags()]
    internal enum DB
    {
        DATABITS_5 = 0x0001,
        DATABITS_6 = 0x0002,
        DATABITS_7 = 0x0004,
        DATABITS_8 = 0x0008,
        DATABITS_16 = 0x0010,
        DATABITS_16X  = 0x0020
    }
    /// <summary>
    /// Stop-bit members use bits 16 to 18 and parity members bits 24 to 28, so one value can carry
    /// one of each without overlap, e.g. STOPBITS_10 | PARITY_NONE gives 0x01010000.
    /// </summary>
    [Flags()]
    internal enum SB
    {
        STOPBITS_10 = 0x00010000,
        STOPBITS_15 = 0x00020000,
        STOPBITS_20 = 0x00040000,

        PARITY_NONE  = 0x01000000,
        PARITY_ODD   = 0x02000000,
        PARITY_EVEN  = 0x04000000,
        PARITY_MARK  = 0x08000000,
        PARITY_SPACE = 0x10000000
    }
    /// <summary>
    /// Ordinal choices from zero, unlike the bit values in SB, so casting between this enum and SB
    /// yields unrelated members.
    /// </summary>
    public enum nStopBits
    {
        one,
        onePointFive,
        two
    }
    public enum nParity
    {
        none,
        odd,
        even,
        mark,
        space
    }
    public enum RTSControlFlows
    {
        disable,
        enable,
        handshake,
        toggle
    }
    /// <summary>
    /// Same first three members and values as RTSControlFlows but without toggle, so a value of 3
    /// cast here has no name.
    /// </summary>
    public enum DTRControlFlows
    {
        disable,
        enable,
        handshake
    }
    [Flags()]
    public enum CommModemStatusFlags
    {        
        MS_CTS_ON = 0x0010,
        MS_DSR_ON = 0x0020,
        MS_RING_ON = 0x0040,
        MS_RLSD_ON = 0x0080
    }


    /// <summary>
    /// Bits are sparse, with gaps such as 0x0020 to 0x0080 and 0x0200; a value containing an
    /// unnamed bit makes ToString print the whole number instead of member names.
    /// </summary>
    [Flags()]
    public enum CommErrorFlags
    {
        RXOVER = 0x0001,       
        OVERRUN = 0x0002,        
        RXPARITY = 0x0004,        
        FRAME = 0x0008,        
        BREAK = 0x0010,        
        TXFULL = 0x0100,        
        IOE = 0x0400,        
        MODE = 0x8000        
    }
    /// <summary>
    /// Backed by uint; 7 is not defined, so the codes cannot be produced by counting up from
    /// SETXOFF.
    /// </summary>
    internal enum CommEscapes : uint
    {
        SETXOFF = 1,
        SETXON = 2,
        SETRTS = 3,
        CLRRTS = 4,
        SETDTR = 5,
        CLRDTR = 6,
        SETBREAK = 8,
        CLRBREAK = 9,
        SETIR = 10,
        CLRIR = 11
    }

    [Flags()]
    internal enum PCF
    {        
        PCF_DTRDSR = 0x0001,
        PCF_RTSCTS = 0x0002,
        PCF_RLSD = 0x0004,
        PCF_PARITY_CHECK = 0x0008,
        PCF_XONXOFF = 0x0010,
        PCF_SETXCHAR = 0x0020,
        PCF_TOTALTIMEOUTS = 0x0040,
        PCF_INTTIMEOUTS = 0x0080,
        PCF_SPECIALCHARS = 0x0100,
        PCF_16BITMODE = 0x0200
    }

    [Flags()]
    internal enum SP
    {
        SP_PARITY = 0x0001,
        SP_BAUD = 0x0002,
        SP_DATABITS = 0x0004,
        SP_STOPBITS = 0x0008,
        SP_HANDSHAKING = 0x0010,
        SP_PARITY_CHECK = 0x0020,
        SP_RLSD = 0x0040
    }

    /// <summary>
    /// Backed by UInt32 because 0xE73CF52E is above int.MaxValue and would not fit an int-backed
    /// enum.
    /// </summary>
    [Flags()]
    internal enum CPS : UInt32
    {

        COMMPROP_INITIALIZED = 0xE73CF52E
    }



    /// <summary>
    /// Starts at 1, so default(EventFlags) is 0 and matches no member.
    /// </summary>
    internal enum EventFlags
    {
        EVENT_PULSE = 1,
        EVENT_RESET = 2,
        EVENT_SET = 3
    }

    /// <summary>
    /// Default sequential layout keeps fields in declaration order; the two UIntPtr fields follow
    /// pointer width, so the struct is larger in a 64-bit process.
    /// </summary>
    internal struct OVERLAPPED
    {
        internal UIntPtr Internal;
        internal UIntPtr InternalHigh;
        internal uint Offset;
        internal uint OffsetHigh;
        internal IntPtr hEvent;
    }
    #endregion
    #region ДЕЛЕГЕТЫ
    public delegate void dgaddItemListBox(string x);
    public delegate void dgaddItemListBox_array(string[] x);
    public delegate string dgParametersConfigFile(string nameParameter);

    public delegate void dgSetParametersConfig(string nameParameter, string value);
    public delegate void dgSelectedRow(int value);
    public delegate void dgSelectedRowNameReort(string value);
    public delegate void dgClearListBox();
    public delegate void dgconfigForm();
    /// <summary>
    /// Asynchronous form of dgReconnectProfil, taking the same two dgaddItemListBox callbacks and
    /// returning Task&lt;int&gt; in place of int.
    /// </summary>
    public delegate Task<int> dgReconnectProfilAsync(dgaddItemListBox metodaddItemListBox, dgaddItemListBox metodaddItemAllListBox);
    public delegate void dgtestCommand();

    public delegate void dgaddRecord(string x);
    
    
    public delegate void dgConnectDisconnectParameters(string x);
    public delegate void dgProgress(double value);
    public delegate void dgConnectDisconnect();
    public delegate void dgManagmentColorButton(string nameButton);
    public delegate void dgToCircularProgressBar(int i,int max);

    public delegate void dgSetPhysicalAdress(string physicalAdress);
    public delegate List<string> dgCommandListJournal();

    public delegate int dgReconnectProfil(dgaddItemListBox metodaddItemListBox, dgaddItemListBox metodaddItemAllListBox);
    public delegate int dgSupportCoonection();

    public delegate void dgManagmentScrollViewer();
    public delegate void dgScrolViewerMangment();

    public delegate void dgReConnect();
    public delegate AnswerResult dgsendMessageAndReciveAnswer(Command sendMessage);
    public delegate List<string> dgListCommandProfil();
    public delegate ResultEvent dgresultEventForStringData(string data);
    public delegate string dgDecoderMetod(string x);      
    public delegate void dgnotConnextExpander();
    public delegate string dgNametEventForObis(int numCode);
    public delegate void dgreadResultClassid8(List<resultRead> lrr);
    #endregion
    /// <summary>
    /// Implicit values: hex is 0 and integer is 1, so an unset field of this type reads as hex.
    /// </summary>
    public enum typeObisX
    {        
        hex,
        integer
    }

    
}
