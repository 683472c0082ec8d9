// Stand-in for the network meters and the upload receiver (MonitorLoop, UploadLoop): a small
// HTTP server on 127.0.0.1. Each meter path that MonitorLoop requests is answered in the shape
// its parser reads, every field it reads carrying the value given at start; any other request
// (an upload) is printed and answered "OK". Every request line is printed.
//
//   mcs -out:/tmp/MeterServer.exe stubs/MeterServer.cs
//   mono /tmp/MeterServer.exe <port> <value>
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

static class MeterServer
{
    static string value;

    static void Main(string[] args)
    {
        int port = int.Parse(args[0]);
        value = decimal.Parse(args[1], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("meter stand-in on 127.0.0.1:" + port + ", value " + value);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)).Start();
        }
    }

    static void Serve(TcpClient client)
    {
        using (client)
        {
            NetworkStream stream = client.GetStream();
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string requestLine = reader.ReadLine();
            if (requestLine == null)
                return;
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }
            string[] parts = requestLine.Split(' ');
            string target = parts.Length > 1 ? parts[1] : "";
            string body = MeterReply(target);
            Console.WriteLine((body == null ? "upload " : "meter ") + requestLine);
            if (body == null)
                body = "OK";
            byte[] bytes = Encoding.ASCII.GetBytes(body);
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }
    }

    // The reply for a meter path, or null when the path is none of them.
    static string MeterReply(string target)
    {
        string v = value;
        switch (target)
        {
            case "/status.xml":
                return "<?xml version=\"1.0\"?><status><watt>" + v + " " + v + "</watt><pulse>" + v + "</pulse></status>";
            case "/index.htm":
            case "/cm?cmnd=Status+8":
                return "<html><body><watt>" + v + " " + v + "</watt><cwatt>" + v + "</cwatt></body></html>";
            case "/inc/ping.php":
            case "/inc/ping-imatra.php":
            case "/inc/status/KamminIM.json":
                return "{\"Evac_W\":" + v + ",\"Hpump_W\":" + v + ",\"Sauna_W\":" + v + "}";
            case "/inc/mpp-get.php":
                return "mppload:" + v + ":" + v + ",pp01Power:" + v;
        }
        return null;
    }
}
