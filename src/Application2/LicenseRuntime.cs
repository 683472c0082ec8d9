using Status;
using Product;
using System;

namespace Status
{
    internal enum StatusCode { i, ip, iy }
}

namespace Product
{
    internal enum InstallSource { HDD, ExternalAssembly }
}

namespace Application2
{
    /// <summary>
    /// The licence state of the running process. It starts unlicensed, and every end of a
    /// session leaves it so: nothing here grants a licence.
    /// </summary>
    internal class LicenseRuntime
    {
        private static readonly LicenseRuntime current = new LicenseRuntime();

        /// <summary>Set while a licence request is being resolved.</summary>
        internal static bool JyG;

        internal bool xlS;
        internal StatusCode ilL = StatusCode.iy;
        private StatusCode status = StatusCode.iy;
        private InstallSource source = InstallSource.HDD;
        private int daysUsed;
        private int launches;

        internal static LicenseRuntime DlF()
        {
            return current;
        }

        internal InstallSource Od8()
        {
            return source;
        }

        internal StatusCode rdx()
        {
            return status;
        }

        internal void wdW(StatusCode code)
        {
            status = code;
        }

        internal void RdS(StatusCode code)
        {
            status = code;
        }

        internal void qdE(StatusCode code)
        {
            status = code;
        }

        internal void Dd0(int days)
        {
            daysUsed = days;
        }

        internal void e1K(int count)
        {
            launches = count;
        }

        /// <summary>Ends a licence request.</summary>
        internal static void zls()
        {
            JyG = false;
        }

        /// <summary>Drops the session that the server no longer confirms.</summary>
        internal static void ola(string token)
        {
            QlY();
        }

        /// <summary>Marks the process unlicensed.</summary>
        internal static void QlY()
        {
            current.xlS = false;
            current.status = StatusCode.iy;
        }

        /// <summary>Ends the process once its licence has lapsed.</summary>
        internal static void rl2()
        {
            Shutdown();
        }

        internal static void Shutdown()
        {
            QlY();
            Environment.Exit(1);
        }
    }
}
