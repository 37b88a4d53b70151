// Stand-in for the multi-channel step attenuator (a device these machines don't have): a console
// program that answers the device's TCP commands (CHA, ATT, ASAV, rn, sn, VERSION) from its own
// state, on 127.0.0.1 only. One reply line per command, ending in CRLF, written in one send.
// Arguments: port (5000), channel count (4), maximum in steps (180), step exponent (1).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace AttenuatorDevice
{
    public class AttenuatorDevice
    {
        private const string SyntaxError = "SYNTAX ERROR";
        private const string Mac = "02-00-00-00-00-01";
        private readonly TcpListener listener;
        private readonly int maximum;
        private readonly int exponent;
        private readonly int[] steps;
        private readonly int[] defaults;
        private string ip = "127.0.0.1", netmask = "255.0.0.0", gateway = "127.0.0.1";

        public AttenuatorDevice(int port, int channels, int maximum, int exponent)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            this.maximum = maximum;
            this.exponent = exponent;
            // Every channel starts at the maximum.
            steps = Enumerable.Repeat(maximum, channels).ToArray();
            defaults = (int[])steps.Clone();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // Stop() ends the wait.
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                using (NetworkStream stream = client.GetStream())
                using (StreamReader reader = new StreamReader(stream, Encoding.ASCII))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        byte[] reply = Encoding.ASCII.GetBytes(Answer(line) + "\r\n");
                        stream.Write(reply, 0, reply.Length);
                    }
                }
            }
            catch (IOException)
            {
                // The program closed the connection.
            }
        }

        private string Answer(string command)
        {
            string[] words = command.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return SyntaxError;
            }
            lock (steps)
            {
                switch (words[0].ToUpperInvariant())
                {
                    case "CHA":
                        return string.Format("CHA {0} {1} {2}", steps.Length, maximum, exponent);
                    case "ATT":
                        return SetChannels(words);
                    case "ASAV":
                        steps.CopyTo(defaults, 0);
                        return "ASAV OK";
                    case "RN":
                        return Network();
                    case "SN":
                        if (words.Length != 4)
                        {
                            return SyntaxError;
                        }
                        ip = words[1];
                        netmask = words[2];
                        gateway = words[3];
                        return Network();
                    case "VERSION":
                        return "VERSION 1.0";
                    default:
                        return SyntaxError;
                }
            }
        }

        /// <summary>
        /// ATT alone reads; ATT c v [c v ...] sets channel c to v dB first, rounded to whole steps
        /// and held within 0..maximum. Either way the reply holds every channel in steps.
        /// </summary>
        private string SetChannels(string[] words)
        {
            if (words.Length % 2 == 0)
            {
                return SyntaxError;
            }
            int[] next = (int[])steps.Clone();
            for (int i = 1; i < words.Length; i += 2)
            {
                int channel;
                double decibel;
                if (!int.TryParse(words[i], out channel) || channel < 1 || channel > steps.Length
                    || !double.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out decibel))
                {
                    return SyntaxError;
                }
                int step = (int)Math.Round(decibel * Math.Pow(2, exponent));
                next[channel - 1] = Math.Max(0, Math.Min(maximum, step));
            }
            next.CopyTo(steps, 0);
            return string.Join(";", steps.Select((step, i) => string.Format("ATT {0} {1}", i + 1, step)));
        }

        private string Network()
        {
            return string.Format("IP:{0};MAC:{1};NETMASK:{2};GATEWAY:{3}", ip, Mac, netmask, gateway);
        }

        public static void Main(string[] args)
        {
            int[] values = { 5000, 4, 180, 1 };
            for (int i = 0; i < args.Length && i < values.Length; i++)
            {
                values[i] = int.Parse(args[i]);
            }
            AttenuatorDevice device = new AttenuatorDevice(values[0], values[1], values[2], values[3]);
            device.Start();
            Console.WriteLine("Attenuator stand-in: {0} channels on 127.0.0.1:{1}", values[1], device.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
