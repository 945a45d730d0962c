/*
 * Stand-in for System.IO.Ports.SerialPort on Mono, whose SerialPort never raises DataReceived.
 * Compiled into non-Windows builds only, with the members that Device calls. Port COMn is the
 * socket COMn that the board stand-in (stubs/board.py) makes in the working directory, so the
 * line settings have no effect. A thread of its own reads what arrives and raises DataReceived
 * once for each chunk, as the serial port's own thread does on Windows.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Mono.Unix;

namespace System.IO.Ports
{
    public class SerialPort : IDisposable
    {
        private Socket socket;
        private readonly List<byte> received = new List<byte>();

        public string PortName { get; set; }
        public int BaudRate { get; set; }
        public int DataBits { get; set; }
        public StopBits StopBits { get; set; }
        public Parity Parity { get; set; }
        public int ReadTimeout { get; set; }
        public int WriteTimeout { get; set; }

        public event SerialDataReceivedEventHandler DataReceived;
#pragma warning disable 67 // a socket has no line errors to report
        public event SerialErrorReceivedEventHandler ErrorReceived;
#pragma warning restore 67

        public bool IsOpen
        {
            get { return socket != null; }
        }

        public int BytesToRead
        {
            get { lock (received) { return received.Count; } }
        }

        public void Open()
        {
            Socket port = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified);
            try
            {
                port.Connect(new UnixEndPoint(PortName));
            }
            catch (SocketException e)
            {
                port.Close();
                throw new IOException("The port '" + PortName + "' does not exist.", e);
            }
            socket = port;
            Thread reader = new Thread(() => readPort(port));
            reader.IsBackground = true;
            reader.Start();
        }

        private void readPort(Socket port)
        {
            // The event arguments' constructor is internal to System.dll.
            SerialDataReceivedEventArgs chars = (SerialDataReceivedEventArgs)Activator.CreateInstance(typeof(SerialDataReceivedEventArgs),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { SerialData.Chars }, null);
            byte[] chunk = new byte[4096];
            try
            {
                int length;
                while ((length = port.Receive(chunk)) > 0)
                {
                    lock (received)
                    {
                        for (int i = 0; i < length; i++)
                        {
                            received.Add(chunk[i]);
                        }
                    }
                    SerialDataReceivedEventHandler handler = DataReceived;
                    if (handler != null)
                    {
                        handler(this, chars);
                    }
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            lock (received)
            {
                count = Math.Min(count, received.Count);
                received.CopyTo(0, buffer, offset, count);
                received.RemoveRange(0, count);
            }
            return count;
        }

        public void Write(string text)
        {
            socket.Send(Encoding.ASCII.GetBytes(text));
        }

        public void Close()
        {
            if (socket != null)
            {
                socket.Close();
                socket = null;
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
