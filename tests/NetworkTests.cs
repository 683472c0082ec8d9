using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using App.Strings;
using Data.Models;
using DeviceMonitor;
using Xunit;
using Configuration;

namespace Tests
{
    /// <summary>
    /// The network loops run on their own thread as OnFormLoad starts them, for one pass. Meters
    /// and the upload receiver are a listener on 127.0.0.1 here; the daily version check's fixed
    /// host reaches the same listener as a proxy, so nothing leaves this machine.
    /// </summary>
    public class NetworkTests : IDisposable
    {
        private static readonly string[] changedSettings = { "DataFolder", "jd", "UploadEnabled", "UploadUrl", "UploadIntervalSeconds", "MachineName", "UrlSuffix", "ft" };
        private readonly object[] savedSettings = Array.ConvertAll(changedSettings, name => typeof(AppSettings).GetField(name).GetValue(null));
        private readonly IWebProxy savedProxy = WebRequest.DefaultWebProxy;
        private readonly string tempFolder = Path.Combine(Path.GetTempPath(), "NetworkTests-" + Guid.NewGuid().ToString("N"));
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Dictionary<string, string> replies = new Dictionary<string, string>();
        private readonly List<string> requests = new List<string>();
        private readonly string host;

        public NetworkTests()
        {
            AppSettings.DataFolder = tempFolder;
            AppSettings.jd = new List<StyleOption>();
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            host = "127.0.0.1:" + port;
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port) { BypassProxyOnLocal = true };
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Stop();
            WebRequest.DefaultWebProxy = savedProxy;
            for (int i = 0; i < changedSettings.Length; i++)
                typeof(AppSettings).GetField(changedSettings[i]).SetValue(null, savedSettings[i]);
            if (Directory.Exists(tempFolder))
                Directory.Delete(tempFolder, true);
        }

        // Answers each request with its path's reply, or the reply for its path without the query
        // (empty for any other path), HTTP/1.1 with a length, one request per connection.
        private void Serve()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() =>
                    {
                        try
                        {
                            using (client)
                            {
                                StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII);
                                string[] requestLine = (reader.ReadLine() ?? "").Split(' ');
                                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                                string target = requestLine.Length > 1 ? requestLine[1] : "";
                                lock (requests) requests.Add(target);
                                string body;
                                if (!replies.TryGetValue(target, out body)) replies.TryGetValue(target.Split('?')[0], out body);
                                byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + (body ?? "").Length + "\r\nConnection: close\r\n\r\n" + body);
                                client.GetStream().Write(reply, 0, reply.Length);
                            }
                        }
                        catch (IOException) { }
                    }) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
        }

        /// <summary>
        /// Starts the loop on its own thread and asks it to stop once a request containing
        /// lastRequest (the pass's last one) has arrived.
        /// </summary>
        private MainForm RunOnePass(string loop, string lastRequest, Action<MainForm> prepare)
        {
            MainForm form = null;
            Exception failure = Harness.RunOnUiThread(() =>
            {
                form = new MainForm();
                prepare(form);
                Thread worker = new Thread(() => typeof(MainForm).GetMethod(loop, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
                worker.Start();
                Stopwatch wait = Stopwatch.StartNew();
                while (wait.ElapsedMilliseconds < 30000 && !requests.ToArray().Any(r => r.Contains(lastRequest)))
                    Thread.Sleep(50);
                typeof(MainForm).GetField("stopRequested", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, true);
                worker.Join();
            }, 60000);
            Assert.Null(failure);
            return form;
        }

        private static StyleOption Meter(int code, string host, bool visible, long lastSeen)
        {
            StyleOption meter = new StyleOption("m" + code, "W", code, host, Color.Black);
            meter.IsVisible = visible;
            meter.Weight = lastSeen;
            AppSettings.jd.Add(meter);
            return meter;
        }

        /// <summary>
        /// Every meter kind, all on one host, stores the value its reply shape carries; the daily
        /// version check reads the version the server names, and the current one is not outdated.
        /// </summary>
        [Fact]
        public void MeterRepliesAreStoredAsTheirValues()
        {
            replies["/status.xml"] = "<status><watt>7200000 2500</watt><pulse>3</pulse></status>";
            replies["/index.htm"] = "<p><watt>3000 7</watt><cwatt>9</cwatt></p>";
            replies["/cm?cmnd=Status+8"] = "<watt>7 120</watt><cwatt>9</cwatt>";
            replies["/inc/ping.php"] = "{\"Evac_W\":11,\"Hpump_W\":12,\"Sauna_W\":13}";
            replies["/inc/ping-imatra.php"] = "{\"Evac_W\":15,\"Hpump_W\":16,\"Sauna_W\":17}";
            replies["/inc/status/KamminIM.json"] = "{\"Evac_W\":18,\"Hpump_W\":19,\"Sauna_W\":20.5}";
            replies["/inc/mpp-get.php"] = "mppload:0:21,pp01Power:22";
            replies["http://www.vendor.example/simple/login-version.php"] = "latestversion=\"23\";";
            AppSettings.ft = "23.4";
            string[] expected = { "1=2", "2=2.5", "3=3", "4=2", "11=11", "12=12", "13=13", "15=15", "16=16", "17=17", "18=18", "19=19", "20=20.5", "21=21", "22=22" };
            foreach (string meter in expected)
                Meter(int.Parse(meter.Split('=')[0]), host, false, 0);

            MainForm form = RunOnePass("MonitorLoop", "login-version", f => { });

            Assert.Equal("23", Harness.Field(form, "latestVersion"));
            Assert.False((bool)Harness.Field(form, "isUpdateAvailable"));
            Assert.Equal(expected, AppSettings.jd.Select(m => m.Code + "=" + m.Price.ToString("0.####") + (m.IsVisible ? "" : " not alive")));
            Assert.All(AppSettings.jd, m => Assert.True(m.Weight > 0));
        }

        /// <summary>
        /// A meter alive but silent for more than 2 minutes is marked lost and its host is named
        /// once in offlineMessage; a meter that answers, one silent for less, and one already
        /// lost are not.
        /// </summary>
        [Fact]
        public void SilentMetersAreReportedLostOnce()
        {
            TcpListener[] unused = { new TcpListener(IPAddress.Loopback, 0), new TcpListener(IPAddress.Loopback, 0) };
            Array.ForEach(unused, l => l.Start());
            string silentHost = "127.0.0.1:" + ((IPEndPoint)unused[0].LocalEndpoint).Port;
            string lostHost = "127.0.0.1:" + ((IPEndPoint)unused[1].LocalEndpoint).Port;
            Array.ForEach(unused, l => l.Stop());
            replies["/status.xml"] = "<watt>7200000 2500</watt><pulse>";
            StyleOption[] meters =
            {
                Meter(1, host, true, -200000),
                Meter(3, silentHost, true, -200000),
                Meter(4, silentHost, true, -200000),
                Meter(11, silentHost, true, 0),
                Meter(12, lostHost, false, -200000),
            };

            MainForm form = RunOnePass("MonitorLoop", "login-version", f => { });

            Assert.Equal(new[] { true, false, false, true, false }, meters.Select(m => m.IsVisible));
            Assert.Equal("Connection lost to \r\n" + silentHost + ".", Harness.Field(form, "offlineMessage"));
        }

        /// <summary>The upload goes to UploadUrl with the channel values as the code formats them.</summary>
        [Fact]
        public void UploadRequestCarriesTheChannelValues()
        {
            AppSettings.UploadEnabled = true;
            AppSettings.UploadUrl = "http://" + host + "/upload";
            AppSettings.UploadIntervalSeconds = 0;
            AppSettings.MachineName = "site7";
            AppSettings.UrlSuffix = "&end";

            MainForm form = RunOnePass("UploadLoop", "/upload", f =>
            {
                Racing.RaceEntry[] channels = (Racing.RaceEntry[])Harness.Field(f, "channels");
                channels[0].Metric01 = 52.75m;
                channels[1].Metric01 = 3.25m;
                channels[0].Metric02 = 12.5m;
            });

            MethodInfo formatCurrency = typeof(MainForm).GetMethod("FormatCurrency", BindingFlags.Instance | BindingFlags.NonPublic);
            Func<decimal, string> format = value => (string)formatCurrency.Invoke(form, new object[] { value });
            string request = Uri.UnescapeDataString(requests.First(r => r.StartsWith("/upload")));
            Assert.StartsWith("/upload" + Utilities.ResourceStrings.Get(11168) + StringTable.Lookup(110695) + "site7", request);
            Assert.Contains(StringTable.Lookup(111284) + format(52.75m) + StringTable.Lookup(111291) + format(3.25m), request);
            Assert.Contains(StringTable.Lookup(111463) + format(12.5m), request);
            Assert.EndsWith(StringTable.Lookup(114292) + "&end", request);
        }
    }
}
