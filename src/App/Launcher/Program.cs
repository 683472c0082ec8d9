/*
 * Starts the Windows Forms application as a single instance. Main checks a startup flag, sets DPI
 * awareness, loads settings and may pass a command-line value to a program in the system folder
 * and quit. Otherwise it loads strings, validates the license and takes a named mutex; the first
 * process to create it runs MainForm, while a later one broadcasts a registered window message and
 * exits.
 */
using Configuration;
using App.Licensing;
using App.Strings;
using DeviceMonitor;
using Metadata;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace App.Launcher
{
	[LicenseProvider(typeof(LicenseValidator))]
	internal static class StartupLauncher
	{

		public const string RestoreWindowMessageName = "MSIB_MultiSIBControl_Do_Restore_Window";
		private static Mutex instanceMutex;

		public static uint RestoreMessageId;
		[DllImport("user32.dll", EntryPoint = "SetProcessDPIAware")]
		private static extern bool SetProcessDPIAware();

		[DllImport("user32.dll", EntryPoint = "RegisterWindowMessage")]
		public static extern uint RegisterWindowMessage(string messageName);

		[DllImport("user32.dll", EntryPoint = "PostMessage")]
		private static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

		static StartupLauncher()
		{
			// Runs before any static member is used; if LicenseManager.Validate finds no valid
			// license it throws, so the type cannot initialise.
			LicenseManager.Validate(Type.GetTypeFromHandle(MetadataResolver.GetTypeHandleFromToken(33554478)));
		}

		private static bool CreateInstanceMutex()
		{
			var assembly = Assembly.GetExecutingAssembly();
			string name = Utilities.ResourceStrings.GetString(18416) + assembly.GetName().Name;
			bool createdNew = false;
			// createdNew is true only when no mutex of this name existed yet; the static field
			// keeps the mutex referenced while the process runs.
			StartupLauncher.instanceMutex = new Mutex(false, name, out createdNew);
			return createdNew;
		}

		private static void SendRestoreMessage()
		{
			// 65535 is HWND_BROADCAST, so every top-level window receives the message and the
			// running copy can react to it. PostMessage only queues it, so a window that is not
			// responding cannot hold this copy up.
			IntPtr hWnd = (IntPtr)65535;
			// Zero means not yet registered, so the id is registered once and reused on later
			// calls.
			if (StartupLauncher.RestoreMessageId == 0u)
			{
				StartupLauncher.RestoreMessageId = StartupLauncher.RegisterWindowMessage(Utilities.ResourceStrings.GetString(13476));
			}
			StartupLauncher.PostMessage(hWnd, StartupLauncher.RestoreMessageId, IntPtr.Zero, IntPtr.Zero);
		}


		[STAThread]
		private static void Main()
		{
			if (!Utilities.ResourceStrings.GetFlag(612))
				return;
			string[] commandLineArgs = Environment.GetCommandLineArgs();
			string moduleName = Process.GetCurrentProcess().MainModule.ModuleName;
			try
			{
				// Runs only on Windows Vista and later (major version 6 or more); any exception is
				// swallowed so startup goes on.
				if (Environment.OSVersion.Version.Major >= 6 && !moduleName.ToLower().Contains(Utilities.ResourceStrings.GetString(18420)))
					StartupLauncher.SetProcessDPIAware();
			}
			catch (Exception)
			{
			}
			AppSettings.Load();
			for (int index = 0; index < commandLineArgs.Length; ++index)
			{
				// A count of 2 keeps any later '=' in the value: "k=a=b" gives "k" and "a=b".
				string[] strArray = commandLineArgs[index].Split(new char[] { '=' }, 2);
				if (strArray.Length > 1 && strArray[0].ToLower() == Utilities.ResourceStrings.GetString(18424))
				{
					string str = strArray[1];
					// A matching key starts a program from the system folder with the value
					// appended, and Main returns without showing any form.
					Process.Start(new ProcessStartInfo(Environment.GetFolderPath(Environment.SpecialFolder.System) + Utilities.ResourceStrings.GetString(18428), Utilities.ResourceStrings.GetString(18432) + str));
					Application.Exit();
					return;
				}
			}
			AppSettings.Load();
			StringTable.LoadTable();
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			LicenseManager.Validate(Type.GetTypeFromHandle(MetadataResolver.GetTypeHandleFromToken(33554478)));
			if (!StartupLauncher.CreateInstanceMutex())
			{
				StartupLauncher.SendRestoreMessage();
			}
			else
			{
				Application.Run(new MainForm());
			}
		}
	}
}
