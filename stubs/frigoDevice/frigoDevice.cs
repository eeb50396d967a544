// STAND-IN: this program stands in for the refrigerator controller, a device that is not
// rebuilt here. It is a plain Modbus TCP slave on 127.0.0.1:502 with 65536 holding registers
// (all 0 at start) that answers function 3 (read holding registers) and function 16 (write
// multiple registers), so that modbus_lib and the panels have something real to talk to.
//
// Registers are set with ADDR=VALUE items (ADDR in hex, as in frigobusDictionary): a number is
// stored as one 16-bit value, any other text as ASCII, two characters a register, zero-padded
// to 8 registers (ch[16]). Items come from the command line and from lines on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace frigoDevice
{
    /// <summary>
    /// Il frigo finto: registri, ascolto e risposte Modbus TCP.
    /// </summary>
    public class frigoSlave
    {
        public readonly ushort[] registers = new ushort[65536];
        private TcpListener listener;
        private List<TcpClient> clients = new List<TcpClient>();

        /// <summary>
        /// Starts listening on 127.0.0.1:502 at once; every connection is served on its own thread.
        /// </summary>
        public frigoSlave()
        {
            listener = new TcpListener(IPAddress.Loopback, 502);
            listener.Start();
            new Thread(acceptLoop) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Sets registers from one ADDR=VALUE item, e.g. "0104=-185" or "0300=FR-0042".
        /// </summary>
        public void set(String item)
        {
            int eq = item.IndexOf('=');
            if (eq < 1) throw new FormatException("expected ADDR=VALUE: " + item);
            int addr = ushort.Parse(item.Substring(0, eq), NumberStyles.HexNumber);
            String value = item.Substring(eq + 1);
            int number;
            lock (registers)
            {
                if (int.TryParse(value, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number)
                    && number >= short.MinValue && number <= ushort.MaxValue)
                {
                    registers[addr] = (ushort)number;
                    return;
                }
                byte[] text = Encoding.ASCII.GetBytes(value);
                int count = Math.Max(8, (text.Length + 1) / 2);
                for (int i = 0; i < count; i++)
                {
                    int hi = 2 * i < text.Length ? text[2 * i] : 0;
                    int lo = 2 * i + 1 < text.Length ? text[2 * i + 1] : 0;
                    registers[addr + i] = (ushort)((hi << 8) | lo);
                }
            }
        }

        /// <summary>
        /// Stops listening and drops every open connection, as a device that is switched off.
        /// </summary>
        public void stop()
        {
            listener.Stop();
            lock (clients)
            {
                foreach (TcpClient c in clients) c.Close();
                clients.Clear();
            }
        }

        private void acceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient c = listener.AcceptTcpClient();
                    lock (clients) clients.Add(c);
                    new Thread(() => serve(c)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        // One request a loop: MBAP header (transaction, protocol, length, unit), then the PDU.
        private void serve(TcpClient c)
        {
            try
            {
                NetworkStream st = c.GetStream();
                byte[] head = new byte[7];
                while (readAll(st, head))
                {
                    byte[] pdu = new byte[((head[4] << 8) | head[5]) - 1];
                    if (!readAll(st, pdu)) break;
                    byte[] answer = process(pdu);
                    byte[] frame = new byte[7 + answer.Length];
                    Buffer.BlockCopy(head, 0, frame, 0, 4);
                    frame[4] = (byte)((answer.Length + 1) >> 8);
                    frame[5] = (byte)(answer.Length + 1);
                    frame[6] = head[6];
                    Buffer.BlockCopy(answer, 0, frame, 7, answer.Length);
                    st.Write(frame, 0, frame.Length);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                lock (clients) clients.Remove(c);
                c.Close();
            }
        }

        private static bool readAll(Stream st, byte[] buf)
        {
            int got = 0;
            while (got < buf.Length)
            {
                int n = st.Read(buf, got, buf.Length - got);
                if (n <= 0) return false;
                got += n;
            }
            return true;
        }

        private byte[] process(byte[] pdu)
        {
            byte function = pdu[0];
            int addr = (pdu[1] << 8) | pdu[2];
            int count = (pdu[3] << 8) | pdu[4];
            lock (registers)
            {
                if (function == 3)
                {
                    byte[] answer = new byte[2 + 2 * count];
                    answer[0] = function;
                    answer[1] = (byte)(2 * count);
                    for (int i = 0; i < count; i++)
                    {
                        answer[2 + 2 * i] = (byte)(registers[addr + i] >> 8);
                        answer[3 + 2 * i] = (byte)registers[addr + i];
                    }
                    return answer;
                }
                for (int i = 0; i < count; i++)
                    registers[addr + i] = (ushort)((pdu[6 + 2 * i] << 8) | pdu[7 + 2 * i]);
                byte[] echo = new byte[5];
                Buffer.BlockCopy(pdu, 0, echo, 0, 5);
                return echo;
            }
        }
    }

    class Program
    {
        static void Main(string[] args)
        {
            frigoSlave device = new frigoSlave();
            foreach (String item in args) device.set(item);
            Console.WriteLine("Refrigerator stand-in listening on 127.0.0.1:502; type ADDR=VALUE items to set registers.");
            String line;
            while ((line = Console.ReadLine()) != null)
            {
                foreach (String item in line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    try { device.set(item); }
                    catch (Exception e) { Console.WriteLine(e.Message); }
                }
            }
            // Without standard input the device keeps answering until it is killed.
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
