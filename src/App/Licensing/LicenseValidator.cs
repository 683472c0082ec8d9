/*
 * Implements a component license provider whose GetLicense call funnels into ResolveLicense,
 * either inline or on a BackgroundWorker, and then calls Application2.LicenseRuntime.zls under the
 * shared SyncRoot lock. A static isLicensing flag makes nested GetLicense calls return a
 * placeholder LicenseInstance instead of resolving again. Helper methods build messages naming the
 * directory the assembly was loaded from, and turn strings into hex digests. Each instance also
 * carries its own xorshift random generator, which must be seeded through SeedRandom before any of
 * the draw methods are used.
 */
using HidSharp;
using Metadata;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.IO.Pipes;
using System.Management;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Timers;
using System.Web;
using System.Web.Services.Protocols;
using System.Windows.Forms;

namespace App.Licensing {
	[DesignTimeVisible(false)]
	internal partial class LicenseValidator : LicenseProvider {
		#region synchronization

		/// <summary>
		/// Serializes every ResolveLicense call and the zls call that follows it, across the
		/// background worker, its completion handler and EnsureInitialized.
		/// </summary>
		internal static System.Object SyncRoot;
		internal static System.Object ConfigLock;

		#endregion

		#region field declarations

		private static SortedList pendingRecords;
		private static SortedList licenseCache;
		private static bool isLicensing;

		/// <summary>
		/// GetMagicKey returns this constant, and GetLicense compares the two before choosing
		/// between the background and inline paths.
		/// </summary>
		private const Int32 MagicKey = 1718264361;
		private static bool isInitialized;

		/// <summary>
		/// Starts as an empty array, while KeyMaterial and LicenseKey start as zero-filled buffers
		/// of 32 and 16 bytes.
		/// </summary>
		internal static Byte[] SeedBytes;
		/// <summary>
		/// 1/2^31 maps a 31-bit value to [0,1); UnitScale, 1/2^32, does the same for a full 32-bit
		/// value.
		/// </summary>
		private const Double RandomScale = 1.0 / 2147483648.0;
		private const Double UnitScale = 1.0 / 4294967296.0;
		/// <summary>
		/// Fixed starting values for three of the four generator words; SeedRandom supplies only
		/// the first word.
		/// </summary>
		private const UInt32 SeedY = 842502087;
		private const UInt32 SeedZ = 3579807591;
		private const UInt32 SeedW = 273326509;

		/// <summary>
		/// Per-instance xorshift state, unlike the static fields; each draw shifts the words down
		/// one place (x takes y, y takes z, z takes w) and computes a new w.
		/// </summary>
		private UInt32 rngX;
		private UInt32 rngY;
		private UInt32 rngZ;
		private UInt32 rngW;
		private UInt32 rngSpare;

		internal static byte[] KeyMaterial;
		internal static byte[] LicenseKey;
		internal static String KeyPrefix;
		internal static String LicenseeOwner;
		private static System.Timers.Timer validationTimer;
		private static System.DateTime lastCheckedAt;
		private static byte[] cachedSignature;
		private static bool hasCustomer;
		private static String CachedKeyPrimary;
		private static String CachedKeySecondary;
		private static String CachedKeyTertiary;
		private static String CachedMachineId;
		private static bool isLocked;
		private static bool isPrimed;
		private static object stateLock;
		private static bool isDirty;
		private static bool isReady;

		private static List<DriveInfo> driveList;
		internal static bool IsPrivileged;
		/// <summary>
		/// Starts at -1, so any code reading it can test for "nothing selected yet".
		/// </summary>
		internal static Int32 SelectedIndex;
		internal static LicenseBlobVerifier CurrentSession;
		private static String ExecutablePath;
		internal static String Hostname;
		internal static String Domain;

		/// <summary>
		/// These constants use the standard Win32 CreateFile access values
		/// (GENERIC_READ/GENERIC_WRITE), share flags and creation dispositions.
		/// </summary>
		private const UInt32 GenericWriteAccess = 0x40000000;
		private const UInt32 GenericReadAccess = 0x80000000;
		private const uint ShareRead = 1;
		private const uint ShareWrite = 2;
		private const uint CreateNewDisposition = 1;
		private const uint CreateAlwaysDisposition = 2;
		private const uint OpenExistingDisposition = 3;
		private const uint OpenAlwaysDisposition = 4;

		/// <summary>
		/// Each cached string starts empty and is paired with a bool flag, so a lookup can be
		/// recorded apart from whether it yielded text.
		/// </summary>
		private static String cachedBiosSerial;
		private static bool hasRegistrationName;
		private static String cachedBoardId;
		private static bool boardLoaded;
		private static String cachedDiskId;
		private static bool diskLoaded;
		private static String cachedMacAddress;
		private static bool hasRegistrationCode;

		private static Hashtable knownMacHashes;

		private static String cachedSystemId;
		private static bool hasTrialMessage;
		private static String cachedUuid;
		private static bool hasExpiryMessage;
		private static String cachedMacAddress2;
		private static bool hasUpgradeMessage;
		private static Hashtable licensedKeys;
		private static String cachedNetworkKey;
		private static bool hasSupportUrl;
		private static String cachedDiskId2;
		private static bool diskIdLookedUp;

		#endregion

		#region static constructor

		/// <summary>
		/// Creates every lock object and collection before first use, so later lock statements and
		/// SortedList/Hashtable accesses never meet null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static LicenseValidator() {
			SyncRoot = new System.Object();
			ConfigLock = new System.Object();
			pendingRecords = new System.Collections.SortedList();
			licenseCache = new System.Collections.SortedList();
			isLicensing = false;
			isInitialized = false;
			SeedBytes = new System.Byte[0];

			KeyMaterial = new System.Byte[32];

			LicenseKey = new System.Byte[16];
			KeyPrefix = "";
			LicenseeOwner = "";
			cachedSignature = new System.Byte[] { };

			hasCustomer = false;
			CachedKeyPrimary = string.Empty;
			CachedKeySecondary = string.Empty;
			CachedKeyTertiary = string.Empty;
			CachedMachineId = string.Empty;
			isLocked = false;
			isPrimed = false;
			stateLock = new System.Object();
			isDirty = false;
			isReady = false;
			driveList = new List<DriveInfo>();
			IsPrivileged = false;
			SelectedIndex = -1;
			CurrentSession = null;
			ExecutablePath = null;
			Hostname = "";

			Domain = "";
			cachedBiosSerial = "";
			hasRegistrationName = false;
			cachedBoardId = "";
			boardLoaded = false;
			cachedDiskId = "";
			diskLoaded = false;
			cachedMacAddress = "";
			hasRegistrationCode = false;
			knownMacHashes = new System.Collections.Hashtable();

			cachedSystemId = "";
			hasTrialMessage = false;
			cachedUuid = "";
			hasExpiryMessage = false;
			cachedMacAddress2 = "";
			hasUpgradeMessage = false;
			licensedKeys = new System.Collections.Hashtable();
			cachedNetworkKey = "";
			hasSupportUrl = false;
			cachedDiskId2 = "";
			diskIdLookedUp = false;

		}

		#endregion

		#region import declarations

		[DllImport("iphlpapi.dll", CharSet = CharSet.Ansi)]
		internal extern static Int32 GetAdaptersInfo(IntPtr pAdapterInfo, ref Int64 pOutBufLen);
		[DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		internal static extern IntPtr GetCurrentProcess();
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern Boolean TerminateProcess(IntPtr hProcess, Int32 uExitcode);
		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern uint GetModuleFileName([In] IntPtr hModule, [Out] StringBuilder lpFilename, [In][MarshalAs(UnmanagedType.U4)] int nSize);

		[DllImport("user32.dll")]
		internal static extern bool EnableWindow(IntPtr parentHandle, bool value);

		/// <summary>
		/// Returns the handle as UInt32, matching the UInt32 handle parameters of WriteFile,
		/// CloseHandle, GetFileSize and ReadFile; CreateFileRaw binds the same export but returns
		/// IntPtr.
		/// </summary>
		[DllImport("kernel32", SetLastError = true)]
		private static extern UInt32 CreateFile(String lpFileName, UInt32 dwDesiredAccess, UInt32 dwShareMode, IntPtr lpSecurityAttributes, UInt32 dwCreationDisposition, UInt32 dwFlagsAndAttributes, IntPtr hTemplateFile);

		[DllImport("kernel32.dll", EntryPoint = "CreateFile")]
		private extern static IntPtr CreateFileRaw(string lpFileName, UInt32 dwDesiredAccess, System.Int32 dwShareMode, IntPtr lpSecurityAttributes, System.Int32 dwCreationDisposition, System.Int32 dwFlagsAndAttributes, IntPtr hTemplateFile);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool WriteFile(UInt32 hFile, Byte[] lpBuffer, UInt32 nNumberOfBytesToWrite, ref UInt32 lpNumberOfBytesWritten, IntPtr lpOverlapped);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern Boolean CloseHandle(UInt32 hObject);

		[DllImport("kernel32", SetLastError = true)]
		private static extern UInt32 GetFileSize(UInt32 hFile, IntPtr lpFileSizeHigh);

		[DllImport("kernel32", SetLastError = true)]
		private static extern UInt32 ReadFile(UInt32 hFile, byte[] lpBuffer, uint nNumberOfBytesToRead, ref UInt32 lpNumberOfBytesRead, IntPtr lpOverlapped);


		#endregion

		#region private

		private static int GetMagicKey() {
			return MagicKey;
		}

		/// <summary>
		/// The argument array must keep the order GetLicense packs it in: context, type, instance,
		/// then the boxed allowExceptions.
		/// </summary>
		private void RunLicenseWork(Object sender, DoWorkEventArgs e) {
			Object[] args = (Object[])e.Argument;
			LicenseContext context = args[0] as LicenseContext;
			Type type = args[1] as Type;
			Object instance = args[2];
			Boolean allowExceptions = (Boolean)args[3];
			lock (LicenseValidator.SyncRoot) {
				e.Result = this.ResolveLicense(context, type, instance, allowExceptions, false, false, false, "", "", null, false, false, false);
			}
		}

		/// <summary>
		/// Runs zls under SyncRoot after the worker finishes, as the inline path in GetLicense does
		/// after its own ResolveLicense call.
		/// </summary>
		private void OnLicenseWorkCompleted(Object sender, RunWorkerCompletedEventArgs e) {
			lock (LicenseValidator.SyncRoot) {
				Application2.LicenseRuntime.zls();
			}
		}

		#endregion

		#region public methods

		/// <summary>
		/// Setting JyG comes before the re-entrancy check, so even a nested call that returns early
		/// still sets it.
		/// </summary>
		public override License GetLicense(LicenseContext context, Type type, Object instance, Boolean allowExceptions) {
			Application2.LicenseRuntime.JyG = true;

			// A call made while a resolution is already in progress gets an empty-keyed
			// LicenseInstance rather than starting a second ResolveLicense.
			if (LicenseValidator.isLicensing) {
				return new LicenseInstance(this, "");
			}

			LicenseValidator.isLicensing = true;

			// A null context counts as runtime; only an explicit Designtime usage mode clears the
			// flag.
			Boolean isRuntime = true;
			if (context != null && context.UsageMode == LicenseUsageMode.Designtime) {
				isRuntime = false; // Not a real runtime!
			}

			if ((LicenseValidator.GetMagicKey() != LicenseValidator.MagicKey) && isRuntime) {
				// On this path the caller gets a placeholder license at once, and the real result
				// is left in the worker's e.Result.
				System.ComponentModel.BackgroundWorker worker = new BackgroundWorker();
				worker.DoWork += new DoWorkEventHandler(RunLicenseWork);
				worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnLicenseWorkCompleted);
				worker.RunWorkerAsync(new Object[] { context, type, instance, allowExceptions });

				return new LicenseInstance(this, "");
			}

			License retLicense = ResolveLicense(context, type, instance, allowExceptions, false, false, false, "", "", null, false, false, false);
			// Cleared only after ResolveLicense returns, so anything ResolveLicense triggers that
			// reaches GetLicense again takes the early return.
			LicenseValidator.isLicensing = false;
			Application2.LicenseRuntime.zls();
			return retLicense;
		}

		#endregion

		#region internal methods

		/// <summary>
		/// The flag is set before taking the lock and calling ResolveLicense, so a second call,
		/// even one reached from inside that resolution, returns without running it again.
		/// </summary>
		internal static void EnsureInitialized() {
			if (!LicenseValidator.isInitialized) {
				LicenseValidator.isInitialized = true;
				lock (LicenseValidator.SyncRoot) {
					// The type is resolved from a metadata token, and a boxed true is passed as
					// the instance argument.
					new LicenseValidator().ResolveLicense(null, Type.GetTypeFromHandle(MetadataResolver.GetTypeHandleFromToken(33554492)), true, true, false, false, false, "", "", null, false, false, false);
					Application2.LicenseRuntime.zls();
				}
			}
		}

		/// <summary>
		/// Fills a resource-string template with the license directory and with the assembly's
		/// simple name joined to the suffix by another resource string; BuildLicenseWarning differs
		/// only in its template.
		/// </summary>
		internal static string BuildLicenseMessage(String suffix) {
			string directory = GetLicenseDirectory(System.ComponentModel.LicenseManager.CurrentContext);
			return string.Format(Utilities.ResourceStrings.bdu(18436), directory, typeof(LicenseValidator).Assembly.GetName().Name + Utilities.ResourceStrings.bdu(16360) + suffix);
		}
		internal static string BuildLicenseWarning(String suffix) {
			string directory = GetLicenseDirectory(System.ComponentModel.LicenseManager.CurrentContext);
			return string.Format(Utilities.ResourceStrings.bdu(18440), directory, typeof(LicenseValidator).Assembly.GetName().Name + Utilities.ResourceStrings.bdu(16360) + suffix);
		}

		/// <summary>
		/// Uses the same template as BuildLicenseMessage but puts the user's temp directory in
		/// place of the assembly directory.
		/// </summary>
		internal static String BuildTempLicenseMessage(String suffix) {
			return string.Format(Utilities.ResourceStrings.bdu(18436), System.IO.Path.GetTempPath(), typeof(LicenseValidator).Assembly.GetName().Name + Utilities.ResourceStrings.bdu(16360) + suffix);
		}
		/// <summary>
		/// Null and empty input both give an empty string rather than a digest of zero bytes.
		/// </summary>
		internal static String ComputeHashString(String text) {
			if (text == null || text.Length == 0) {
				return string.Empty;
			}

			// Encoding.Default makes the bytes depend on the machine's ANSI code page;
			// BitConverter.ToString renders the returned bytes as uppercase hex pairs, and a
			// resource-string separator is then removed from that text.
			return BitConverter.ToString(Utilities.ResourceStrings.bdr(System.Text.Encoding.Default.GetBytes(text))).Replace(Utilities.ResourceStrings.bdu(11004), "");
		}

		/// <summary>
		/// At design time the host's ITypeResolutionService can report where the assembly is loaded
		/// from; that path wins whenever it is available.
		/// </summary>
		internal static String GetLicenseDirectory(System.ComponentModel.LicenseContext context) {
			string path = null;
			if (context != null) {
				System.ComponentModel.Design.ITypeResolutionService resolver = 
				(ITypeResolutionService)context.GetService(typeof(ITypeResolutionService));
				if (resolver != null) {
					path = System.IO.Path.GetDirectoryName(resolver.GetPathOfAssembly(typeof(LicenseValidator).Assembly.GetName()));
				}
			}
			if (path != null) {
				return path;
			}

			// If GetPathOfAssembly didn't return a result, then we
			// fall back to using the assembly location.
			//
			path = typeof(LicenseValidator).Assembly.CodeBase;
			// Only a CodeBase that starts with the resource prefix is used, with that prefix
			// stripped; any other form falls back to the module's fully qualified file name.
			if (path.StartsWith(Utilities.ResourceStrings.bdu(18444))) {
				path = path.Replace(Utilities.ResourceStrings.bdu(18444), "");
			} else {
				path = typeof(LicenseValidator).Module.FullyQualifiedName;
			}
			return Path.GetDirectoryName(path);
		}

		#endregion

		#region random number generation

		/// <summary>
		/// Must be called before drawing: with all four words at their default zero, every draw
		/// yields zero. Seeding with 0 is fine, since y, z and w are nonzero.
		/// </summary>
		internal void SeedRandom(Int32 value) {
			this.rngX = (UInt32)value;
			this.rngY = SeedY;
			this.rngZ = SeedZ;
			this.rngW = SeedW;
		}

		/// <summary>
		/// Keeps the low 31 bits of the new w and draws again when all of them are set, so results
		/// lie in 0 through 2147483646.
		/// </summary>
		internal Int32 NextRandomInt() {
			UInt32 t;
			t = this.rngX ^ (this.rngX << 11);
			this.rngX = this.rngY;
			this.rngY = this.rngZ;
			this.rngZ = this.rngW;
			this.rngW = this.rngW ^ (this.rngW >> 19) ^ (t ^ (t >> 8));
			UInt32 seed;
			seed = this.rngW & 0x7FFFFFFF;
			if (seed == 0x7FFFFFFF) {
				return NextRandomInt();
			}
			return (Int32)seed;
		}

		/// <summary>
		/// A negative bound throws; otherwise the 31-bit value times 1/2^31 is below 1, so the
		/// truncated product lies in [0, maxValue). For example, 2^30 with maxValue 10 gives 0.5*10
		/// = 5, and maxValue 0 always gives 0.
		/// </summary>
		internal int NextIntBelow(Int32 maxValue) {
			if (maxValue < 0) {
				throw new Exception(Utilities.ResourceStrings.bdu(18448) + maxValue.ToString() + Utilities.ResourceStrings.bdu(18452));
			}

			UInt32 t;
			t = this.rngX ^ (this.rngX << 11);
			this.rngX = this.rngY;
			this.rngY = this.rngZ;
			this.rngZ = this.rngW;
			return (Int32)(LicenseValidator.RandomScale * (0x7FFFFFFF & (Int32)(this.rngW = this.rngW ^ (this.rngW >> 19) ^
												  (t ^ (t >> 8)))) * maxValue);
		}

		/// <summary>
		/// NextIntCore returns minValue when both bounds are equal; any result outside [minValue,
		/// maxValue] is replaced by maxValue.
		/// </summary>
		internal Int32 NextIntInRange(Int32 minValue, Int32 maxValue) {
			Int32 c;
			c = this.NextIntCore(minValue, maxValue);
			if (c < minValue || c > maxValue) {
				return (maxValue);
			}

			return c;
		}

		private int NextIntCore(Int32 minValue, Int32 maxValue) {
			//=================================================================
			// Generate a random integer R such that minValue <= R < maxValue.
			//=================================================================
			if (minValue > maxValue) {
				// The high bound is less than the low bound.
				throw new Exception(Utilities.ResourceStrings.bdu(18456));
			}

			UInt32 t;
			t = this.rngX ^ (this.rngX << 11);
			this.rngX = this.rngY;
			this.rngY = this.rngZ;
			this.rngZ = this.rngW;

			// For minValue -2000000000 and maxValue 2000000000, the Int32 difference wraps
			// negative, so the span is recomputed as a long (4000000000) and scaled by the full
			// 32-bit w times 1/2^32.
			Int32 range = maxValue - minValue;
			if (range < 0) {
				// If range is <0 then an overflow has occured and must resolve
				Int64 lrange;

				lrange = (long)maxValue - (long)minValue;

				return (minValue + (Int32)(LicenseValidator.UnitScale * (this.rngW = this.rngW ^ (this.rngW >> 19) ^
					(t ^ (t >> 8))) * lrange));
			} else {
				// When no overflow occurs, the masked 31-bit w times 1/2^31 gives a fraction in
				// [0,1), which is scaled by range and added to minValue. For example, 0.25 with
				// bounds 10 and 30 gives 10+5 = 15.
				return (minValue +
	(Int32)(LicenseValidator.RandomScale * (0x7FFFFFFF &
	(Int32)(this.rngW = this.rngW ^ (this.rngW >> 19) ^
	(t ^
	(t >> 8)))) *
	range));
			}
		}


		/// <summary>
		/// The resolution is 2^-31, since only the low 31 bits of w are used; the result can be 0
		/// but never 1.
		/// </summary>
		internal Double NextDouble() {
			//=================================================================
			// Generates a random number on [0,1)-real-interval
			//=================================================================
			UInt32 t;
			t = this.rngX ^ (this.rngX << 11);
			this.rngX = this.rngY;
			this.rngY = this.rngZ;
			this.rngZ = this.rngW;
			return (RandomScale * (0x7FFFFFFF & (Int32)(this.rngW = this.rngW ^ (this.rngW >> 19) ^
												 (t ^ (t >> 8)))));
		}


		#endregion
	}
}
