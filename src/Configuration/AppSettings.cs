using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Configuration
{
    /// <summary>
    /// The program's settings. Load and Save keep every field in one XML file, settings.xml in
    /// the data folder under the user's application data: one element per field, named as the
    /// field. A missing file or element keeps the default.
    /// </summary>
    public static class AppSettings
    {
        public static string DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DeviceMonitor");
        public static string DataPath = DataFolder + Path.DirectorySeparatorChar;
        public static string fr = DataFolder + Path.DirectorySeparatorChar;

        // Language, version and device key texts.
        public static string fw = "";
        public static string ft = "";
        public static string fu = "";
        public static byte[] hb = new byte[0];
        public static byte[] hc = new byte[1];

        // Ports and devices.
        public static string PortName = "";
        public static int BaudRate = 2400;
        public static int ConnectionMode;
        public static int Port1Type;
        public static string Port1Name = "";
        public static int Port1BaudRate = 2400;
        public static string Port1Host = "";
        public static int Port2Type;
        public static string Port2Name = "";
        public static int Port2BaudRate = 2400;
        public static string Port2Host = "";
        public static string SerialPort1 = "";
        public static string SerialPort2 = "";
        public static int PrimaryBoardMode;
        public static int SecondaryBoardMode;
        public static string AuxPort1 = "";
        public static string AuxPort2 = "";
        public static int AuxDeviceType;
        public static string SecondaryPort1 = "";
        public static string SecondaryPort2 = "";
        public static int SecondaryDeviceType;
        public static string[] DeviceSerials = { "", "", "", "", "", "", "", "", "", "" };
        public static string[] DeviceCategories = { "", "", "", "", "" };
        public static string[] ProfileCategories = { "", "", "", "", "", "", "", "", "", "" };
        public static decimal[] PrimaryFactors = new decimal[10];
        public static decimal[] SecondaryFactors = new decimal[10];
        public static int[] PowerRatings = new int[10];
        public static decimal DeductionPercent;

        // Network meters, alert rules and served readings.
        public static List<Data.Models.StyleOption> jd = new List<Data.Models.StyleOption>();
        public static List<Alerts.AlertRule> Records = new List<Alerts.AlertRule>();
        public static List<Racing.RaceEntry> Readings = new List<Racing.RaceEntry>();

        // Upload, page server and logging.
        public static bool UploadEnabled;
        public static int UploadIntervalSeconds = 30;
        public static string UploadUrl = "";
        public static string UrlSuffix = "";
        public static string MachineName = Environment.MachineName;
        public static string AccessKey = "";
        public static bool il;
        public static int im = 8080;
        public static int SaveIntervalSeconds = 30;
        public static int CurrentYear = DateTime.Now.Year;

        // Window layout, colours and fonts.
        public static int SplitterDistance = 300;
        public static int ColumnLayout;
        public static int[] ShowSeriesA = { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
        public static int[] ShowSeriesB = { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
        public static int[] hq = { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
        public static int[] hr = { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
        public static Color AccentColor = Color.DarkOrange;
        public static Color AlertColor = Color.Firebrick;
        public static Color HighlightColor = Color.ForestGreen;
        public static Color SecondaryColor = Color.RoyalBlue;
        public static Color DefaultTextColor = Color.Black;
        public static Color Color1 = Color.RoyalBlue;
        public static Color Color2 = Color.ForestGreen;
        public static Color Color3 = Color.DarkOrange;
        public static Color Color4 = Color.Firebrick;
        public static Color Color5 = Color.Purple;
        public static Color LegendStyle1 = Color.RoyalBlue;
        public static Color LegendStyle2 = Color.ForestGreen;
        public static Color LegendStyle3 = Color.DarkOrange;
        public static Color LegendStyle4 = Color.Firebrick;
        public static Color LegendStyle5 = Color.Purple;
        public static Color[] ChartColors = { Color.RoyalBlue, Color.ForestGreen, Color.DarkOrange, Color.Firebrick, Color.Purple, Color.Teal, Color.SaddleBrown };
        public static Color fy = Color.White;
        public static Color go = Color.Gray;
        public static Color gq = Color.RoyalBlue;
        public static Color gr = Color.Firebrick;
        public static Color gs = Color.ForestGreen;
        public static Color gt = Color.DarkOrange;
        public static float gb = 1f;
        public static Font gu = new Font(FontFamily.GenericSansSerif, 9f);
        public static Font gw = new Font(FontFamily.GenericSansSerif, 9f);
        public static Font gx = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold);
        public static Font gy = new Font(FontFamily.GenericSansSerif, 7f);

        private static string SettingsFile
        {
            get { return Path.Combine(DataFolder, "settings.xml"); }
        }

        private static string Database(string name)
        {
            Directory.CreateDirectory(DataFolder);
            return "Data Source=" + Path.Combine(DataFolder, name) + ";Version=3;";
        }

        /// <summary>The main database, which the logging and report code writes and reads.</summary>
        public static string MainConnectionString()
        {
            return Database("Main.db3");
        }

        /// <summary>The archive database, which LogCycle copies into once an hour.</summary>
        public static string ArchiveConnectionString()
        {
            return Database("Archive.db3");
        }

        /// <summary>The inverter history database (table InvData) that LoadHistory reads.</summary>
        public static string HistoryConnectionString()
        {
            return Database("InvData.db3");
        }

        /// <summary>
        /// A device that reported a new category gets the first unconfigured device slot (5
        /// characters or fewer), unless it already has one.
        /// </summary>
        public static void RegisterCategory(string category)
        {
            if (Array.IndexOf(DeviceSerials, category) >= 0)
                return;
            int free = Array.FindIndex(DeviceSerials, serial => serial.Length <= 5);
            if (free >= 0)
                DeviceSerials[free] = category;
        }

        private static IEnumerable<FieldInfo> Fields()
        {
            return typeof(AppSettings).GetFields(BindingFlags.Public | BindingFlags.Static);
        }

        public static void Load()
        {
            if (!File.Exists(SettingsFile))
                return;
            XElement root = XElement.Load(SettingsFile);
            foreach (FieldInfo field in Fields())
            {
                XElement element = root.Element(field.Name);
                if (element != null)
                    field.SetValue(null, FromXml(element, field.FieldType));
            }
        }

        public static void Save()
        {
            XElement root = new XElement("Settings");
            foreach (FieldInfo field in Fields())
                root.Add(ToXml(field.Name, field.GetValue(null), field.FieldType));
            Directory.CreateDirectory(DataFolder);
            root.Save(SettingsFile);
        }

        // Colours and fonts are kept as their converter's text; everything else through
        // XmlSerializer.
        private static XElement ToXml(string name, object value, Type type)
        {
            if (type == typeof(Color) || type == typeof(Font))
                return new XElement(name, TypeDescriptor.GetConverter(type).ConvertToInvariantString(value));
            if (type == typeof(Color[]))
                return new XElement(name, Array.ConvertAll((Color[])value, color => new XElement("Color", TypeDescriptor.GetConverter(typeof(Color)).ConvertToInvariantString(color))));
            StringWriter text = new StringWriter();
            new XmlSerializer(type).Serialize(text, value);
            return new XElement(name, XElement.Parse(text.ToString()));
        }

        private static object FromXml(XElement element, Type type)
        {
            if (type == typeof(Color) || type == typeof(Font))
                return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(element.Value);
            if (type == typeof(Color[]))
                return new List<XElement>(element.Elements()).ConvertAll(color => (Color)TypeDescriptor.GetConverter(typeof(Color)).ConvertFromInvariantString(color.Value)).ToArray();
            using (var reader = element.FirstNode is XElement value ? new StringReader(value.ToString()) : null)
                return new XmlSerializer(type).Deserialize(reader);
        }
    }
}
