using System;

namespace Metadata
{
    /// <summary>
    /// Maps the type tokens the code names to the types they stood for. Tokens are looked up in
    /// this table, never resolved against the module, because a rebuilt assembly numbers its rows
    /// differently.
    /// </summary>
    internal static class MetadataResolver
    {
        internal static RuntimeTypeHandle GetTypeHandleFromToken(int token)
        {
            switch (token)
            {
                case 33554478:
                    return typeof(App.Launcher.StartupLauncher).TypeHandle;
                case 33554492:
                    return typeof(App.Licensing.LicenseValidator).GetNestedType("LicenseValidator2", System.Reflection.BindingFlags.NonPublic).TypeHandle;
                default:
                    throw new ArgumentOutOfRangeException(nameof(token));
            }
        }
    }
}
