using System.IO.Ports;

namespace DefinitionLibrary
{
    /// <summary>
    /// Класс с объектом слотом для порта
    /// </summary>
    public class commPort
    {
        public SerialPort serialPort;

        private parametersCommPort x;

        private commPort(parametersCommPort x)
        {
            this.x = x;
            // Any exception from a setter, such as an empty port name or an out-of-range baud
            // rate, is passed on to the caller.
            this.serialPort = new SerialPort();
            this.serialPort.PortName = x.nameCommPort;
            this.serialPort.BaudRate = x.baudRate;
            // typePatriny 0..4 maps to None, Even, Odd, Space, Mark; any other value keeps the
            // SerialPort default parity.
            if (x.typePatriny == 0)
            {
                this.serialPort.Parity = System.IO.Ports.Parity.None;
            }
            if (x.typePatriny == 1)
            {
                this.serialPort.Parity = System.IO.Ports.Parity.Even;
            }
            if (x.typePatriny == 2)
            {
                this.serialPort.Parity = System.IO.Ports.Parity.Odd;
            }
            if (x.typePatriny == 3)
            {
                this.serialPort.Parity = System.IO.Ports.Parity.Space;
            }
            if (x.typePatriny == 4)
            {
                this.serialPort.Parity = System.IO.Ports.Parity.Mark;
            }
            // stopBit 0, 1, 2 and 5 map to None, One, Two and OnePointFive; other values keep
            // the default. StopBits.None is rejected by SerialPort and ends the setup with an
            // exception.
            if (x.stopBit == 0)
            {
                this.serialPort.StopBits = System.IO.Ports.StopBits.None;
            }
            if (x.stopBit == 1)
            {
                this.serialPort.StopBits = System.IO.Ports.StopBits.One;
            }
            if (x.stopBit == 2)
            {
                this.serialPort.StopBits = System.IO.Ports.StopBits.Two;
            }
            if (x.stopBit == 5)
            {
                this.serialPort.StopBits = System.IO.Ports.StopBits.OnePointFive;
            }
            // Timeouts are in milliseconds, so a read or write waits at most 200 ms before
            // TimeoutException.
            this.serialPort.ReadTimeout = 200;
            this.serialPort.WriteTimeout = 200;
            this.serialPort.ReadBufferSize = 4096;
            this.serialPort.WriteBufferSize = 4096;
            // RTS and DTR are raised for as long as the port is open.
            this.serialPort.RtsEnable = true;
            this.serialPort.DtrEnable = true;
        }
        /// <summary>
        /// Создать объект
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static commPort createCommPort(parametersCommPort x)
        {
            return new commPort(x);
        }
    }
}
