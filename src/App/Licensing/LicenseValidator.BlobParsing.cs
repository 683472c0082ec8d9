namespace App.Licensing
{
  using System;
  using System.CodeDom.Compiler;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.IO;
  using System.Text;
  using System.Threading;
  using System.Web.Services;
  using System.Web.Services.Description;
  using System.Web.Services.Protocols;
  using System.Xml.Serialization;
  using ResourceStrings = Utilities.ResourceStrings;

  internal partial class LicenseValidator : LicenseProvider
  {
      internal partial class LicenseBlobVerifier
      {
          internal bool ParseLicenseData(byte[] data)
          {
              try
              {
                  MemoryStream stream = new MemoryStream(data);
                  BinaryReader reader = new BinaryReader(stream);
                  stream.Position = 0;
                  byte[] header = reader.ReadBytes(reader.ReadInt32());
                  byte[] body = reader.ReadBytes((int)(stream.Length - 4 - header.Length));
                  reader.Close();
                  string text = Encoding.Unicode.GetString(body, 0, body.Length);
                  Modules.Clear();
                  Overrides.Clear();
                  string[] parts = text.Split('|');
                  bool found = false;
                  for (int i = 0; i < parts.Length / 2; i++)
                  {
                      string key = parts[i * 2];
                      string value = parts[i * 2 + 1];
                      if (key == ResourceStrings.GetString(18864))
                      {
                          CheckDisk = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18868))
                      {
                          CheckBios = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18872))
                      {
                          Owner = DecodeString(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18876))
                      {
                          Company = DecodeString(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18880))
                      {
                          AllowOffline = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18884))
                      {
                          CheckSignature = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18888))
                      {
                          CheckHardware = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18892))
                      {
                          CheckNetwork = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18896))
                      {
                          AllowTrial = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18900))
                      {
                          CheckTime = ParseBool(value);
                      }
                      else if (key == ResourceStrings.GetString(18904))
                      {
                          AllowClockRollback = ParseBool(value);
                      }
                      else if (key == ResourceStrings.GetString(18908))
                      {
                          CheckDebugger = ParseBool(value);
                      }
                      else if (key == ResourceStrings.GetString(18912))
                      {
                          AllowRemoteDesktop = ParseBool(value);
                      }
                      else if (key == ResourceStrings.GetString(18916))
                      {
                          RequireActivation = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18920))
                      {
                          ShowNag = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18924))
                      {
                          Notice = DecodeString(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18928))
                      {
                          AllowVirtualMachine = ParseBool(value);
                      }
                      else if (key == ResourceStrings.GetString(18932))
                      {
                          LogEvents = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18936))
                      {
                          Telemetry = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18940))
                      {
                          AutoRenew = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18944))
                      {
                          LicenseFileName = DecodeString(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18948))
                      {
                          Encrypted = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18952))
                      {
                          ReminderDays = ParseInt(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18956))
                      {
                          StorageKeyName = DecodeString(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18960))
                      {
                          MaxRetries = ParseInt(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18964))
                      {
                          RetryDelaySeconds = ParseInt(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18968))
                      {
                          AllowProxy = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18972))
                      {
                          AllowUpgrade = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18976))
                      {
                          GraceDays = ParseInt(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18980))
                      {
                          IsFloating = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18984))
                      {
                          NextCheckTime = ParseDate(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18988))
                      {
                          EnforceSeats = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18992))
                      {
                          MaxSeats = ParseInt(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(18996))
                      {
                          AllowOverride = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19000))
                      {
                          PollIntervalMinutes = ParseInt(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19004))
                      {
                          CheckRevocation = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19008))
                      {
                          CacheMinutes = ParseInt(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19012))
                      {
                          AllowCache = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19016))
                      {
                          MinimumVersion = ParseInt(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19020))
                      {
                          StrictMode = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19024))
                      {
                          CheckIntegrity = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19028))
                      {
                          CheckFingerprint = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19032))
                      {
                          CheckHostName = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19036))
                      {
                          CheckMacAddress = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19040))
                      {
                          CheckDiskSerial = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19044))
                      {
                          CheckCpuId = ParseBool(value);
                      }
                      else if (key == ResourceStrings.GetString(19048))
                      {
                          CheckUserName = ParseBool(value);
                      }
                      else if (key == ResourceStrings.GetString(19052))
                      {
                          CheckProcessorCount = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19056))
                      {
                          CheckLocale = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19060))
                      {
                          CheckTimeZone = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19064))
                      {
                          CheckDomain = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19068))
                      {
                          AllowNetworkLoss = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19072))
                      {
                          CheckScreen = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19076))
                      {
                          CheckUptime = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19080))
                      {
                          CheckMemory = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19084))
                      {
                          CheckOsVersion = ParseBool(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19088))
                      {
                          ServerUrl = DecodeString(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19092))
                      {
                          BackupServerUrl = DecodeString(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19096))
                      {
                          PublicKey = DecodeString(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19100))
                      {
                          ProductCode = DecodeString(value);
                      }
                      else if (key == ResourceStrings.GetString(19104))
                      {
                          VendorCode = DecodeString(value);
                      }
                      else if (key == ResourceStrings.GetString(19108))
                      {
                          SupportEmail = DecodeString(value);
                      }
                      else if (key == ResourceStrings.GetString(19112))
                      {
                          WebsiteUrl = DecodeString(value);
                      }
                      else if (key == ResourceStrings.GetString(19116))
                      {
                          PurchaseUrl = DecodeString(value);
                      }
                      else if (key == ResourceStrings.GetString(19120))
                      {
                          ActivationUrl = DecodeString(value);
                      }
                      else if (key == ResourceStrings.GetString(19124))
                      {
                          RenewalUrl = DecodeString(value);
                      }
                      else if (key == ResourceStrings.GetString(19128))
                      {
                          SupportPhone = DecodeString(value);
                      }
                      else if (key == ResourceStrings.GetString(19132))
                      {
                          AllowExport = ParseBool(value);
                      }
                      else if (key == ResourceStrings.GetString(19136))
                      {
                          RenewalWindowDays = ParseInt(value);
                      }
                      else if (key == ResourceStrings.GetString(19140))
                      {
                          Signature = DecodeString(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19144))
                      {
                          StorePath = DecodeString(value);
                          found = true;
                      }
                      else if (key == ResourceStrings.GetString(19148))
                      {
                          found = true;
                          string[] pairs = DecodeString(value).Split('|');
                          for (int j = 0; j < pairs.Length / 2; j++)
                          {
                              Overrides.Add(
                                  pairs[j * 2].Replace(ResourceStrings.GetString(19152), ResourceStrings.GetString(556)),
                                  pairs[j * 2 + 1].Replace(ResourceStrings.GetString(19152), ResourceStrings.GetString(556)));
                          }
                      }
                  }

                  if (!found)
                  {
                      return false;
                  }

                  if (AllowUpgrade | IsFloating | EnforceSeats | AllowOverride | CheckRevocation | AllowCache)
                  {
                      StrictMode = false;
                  }

                  if (AllowOffline)
                  {
                      Owner = Company;
                  }
              }
              catch
              {
                  return false;
              }

              return true;
          }

          internal bool ParseBool(string value)
          {
              if (value == ResourceStrings.GetString(312))
              {
                  return true;
              }

              return false;
          }

          internal int ParseInt(string value)
          {
              return Convert.ToInt32(value);
          }

          internal string DecodeString(string value)
          {
              if (value.Length != 0)
              {
                  byte[] bytes = Convert.FromBase64String(value);
                  return Encoding.Unicode.GetString(bytes, 0, bytes.Length).Trim();
              }

              return "";
          }

          internal DateTime ParseDate(string value)
          {
              string year = value.Substring(0, 4);
              string month = value.Substring(4, 2);
              string day = value.Substring(6, 2);
              string hour = ResourceStrings.GetString(544);
              string minute = ResourceStrings.GetString(312);
              if (value.Length > 8)
              {
                  hour = value.Substring(8, 2);
                  minute = value.Substring(10, 2);
              }

              if (value.EndsWith(ResourceStrings.GetString(18792)))
              {
                  return new DateTime(Convert.ToInt32(year), Convert.ToInt32(month), Convert.ToInt32(day), Convert.ToInt32(hour), Convert.ToInt32(minute), 0, DateTimeKind.Utc).ToLocalTime();
              }
              else
              {
                  return new DateTime(Convert.ToInt32(year), Convert.ToInt32(month), Convert.ToInt32(day), Convert.ToInt32(hour), Convert.ToInt32(minute), 0);
              }
          }

          internal static bool AlwaysTrue()
          {
              return true;
          }

          internal static bool AlwaysFalse()
          {
              return false;
          }
      }

      internal class LicenseEncryptor
      {
          private object activationService;

          public LicenseEncryptor(string url)
          {
              activationService = new LicenseValidator.ActivationService(url);
          }

          public byte[] Activate2(byte[] license)
          {
              return ((LicenseValidator.ActivationService)activationService).Activate(license);
          }
      }

      [DesignerCategory("code")]
      [GeneratedCode("wsdl", "2.0.50727.42")]
      [WebServiceBinding(Name = "ActivationServiceSoap", Namespace = "http://tempuri.org/")]
      [DebuggerStepThrough]
      internal class ActivationService : SoapHttpClientProtocol
      {
          private SendOrPostCallback completedCallback;

          public ActivationService(string url)
          {
              this.Url = url;
          }

          public event LicenseValidator.ActivateCompletedEventHandler ActivateCompleted;

          [SoapDocumentMethod("http://tempuri.org/Activate", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
          [return: XmlElement(DataType = "base64Binary")]
          public byte[] Activate([XmlElement(DataType = "base64Binary")] byte[] license)
          {
              return (byte[])this.Invoke(ResourceStrings.GetString(19156), new object[] { license })[0];
          }

          public IAsyncResult BeginActivate(byte[] license, AsyncCallback callback, object asyncState)
          {
              return this.BeginInvoke(ResourceStrings.GetString(19156), new object[] { license }, callback, asyncState);
          }

          public byte[] EndActivate(IAsyncResult asyncResult)
          {
              return (byte[])EndInvoke(asyncResult)[0];
          }

          public void ActivateAsync(byte[] license)
          {
              ActivateAsyncWithUserState(license, null);
          }

          public void ActivateAsyncWithUserState(byte[] license, object userState)
          {
              if (completedCallback == null)
              {
                  completedCallback = new SendOrPostCallback(OnActivateCompleted);
              }

              InvokeAsync(ResourceStrings.GetString(19156), new object[] { license }, completedCallback, userState);
          }

          private void OnActivateCompleted(object arg)
          {
              if (this.ActivateCompleted != null)
              {
                  InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                  this.ActivateCompleted(this, new LicenseValidator.ActivateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
              }
          }

          public void CancelActivateAsync(object userState)
          {
              this.CancelAsync(userState);
          }
      }

      [DebuggerStepThrough]
      [DesignerCategory("code")]
      [GeneratedCode("wsdl", "2.0.50727.42")]
      internal class ActivateCompletedEventArgs : AsyncCompletedEventArgs
      {
          private object[] results;

          internal ActivateCompletedEventArgs(object[] results, Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
          {
              this.results = results;
          }

          public byte[] Result
          {
              get
              {
                  this.RaiseExceptionIfNecessary();
                  return (byte[])this.results[0];
              }
          }
      }

      private class ExpiryTimerHelper
      {
          internal static Timer ExpiryTimer;

          private static bool isHandled = false;

          private static object syncLock = new object();

          internal static void OnTimerTick(object state)
          {
              lock (syncLock)
              {
                  if (!isHandled && LicenseValidator.isDirty)
                  {
                      isHandled = true;
                      LicenseValidator.HandleExpiry(true);
                      DisposeTimer();
                  }
              }
          }

          public static void DisposeTimer()
          {
              if (ExpiryTimer != null)
              {
                  ExpiryTimer.Dispose();
              }

              ExpiryTimer = null;
          }
      }

      internal partial class HeartbeatMonitor
      {
          internal static LicenseValidator.HeartbeatMonitor Current;

          internal Timer LicenseTimer;

          private ulong licenseId;

          private byte[] extraData;

          private int intervalSeconds;

          private string licenseKey;

          private DateTime issuedAt;

          private Guid installId;

          private int productRevision;

          private LicenseValidator.LicenseBlobVerifier licenseInfo;

          internal static void ShowLicenseMessage(LicenseValidator.LicenseBlobVerifier info)
          {
              if (info.CheckMemory)
              {
                  string message = info.ActivationUrl;
                  if (info.CheckMacAddress)
                  {
                      if (LicenseValidator.IsPrivileged)
                      {
                          LicenseValidator.ExpiryWatcher.RestartTimer = new Timer(new LicenseValidator.ExpiryWatcher().OnRestartTick, null, LicenseValidator.SelectedIndex, 30000);
                      }

                      try
                      {
                          LicenseValidator.EnableWindow(Process.GetCurrentProcess().MainWindowHandle, false);
                      }
                      catch
                      {
                      }
                  }

                  LicenseValidator.ShowMessage(message);
              }

              Application2.LicenseRuntime.Shutdown();
              if (info.CheckMacAddress)
              {
                  try
                  {
                      LicenseValidator.TerminateProcess(LicenseValidator.GetCurrentProcess(), 1);
                  }
                  catch
                  {
                  }
              }
          }

          public HeartbeatMonitor(ulong licenseId, byte[] extraData, Guid installId, int intervalSeconds, string licenseKey, int productRevision, LicenseValidator.LicenseBlobVerifier licenseInfo)
          {
              this.licenseId = licenseId;
              this.extraData = extraData;
              this.installId = installId;
              this.intervalSeconds = intervalSeconds;
              this.licenseKey = licenseKey;
              this.productRevision = productRevision;
              this.licenseInfo = licenseInfo;
              this.issuedAt = DateTime.Now;
          }

          public void ReleaseTimer()
          {
              if (this.LicenseTimer != null)
              {
                  try
                  {
                      this.LicenseTimer.Change(-1, -1);
                      this.LicenseTimer.Dispose();
                      this.LicenseTimer = null;
                  }
                  catch
                  {
                  }
              }

              LicenseValidator.HeartbeatMonitor.Current = null;
          }
      }
  }
}
