namespace Stubs
{
    /// <summary>
    /// The start-up hook that ILLicenseModule runs. There is nothing to set up.
    /// </summary>
    internal static class Placeholders
    {
        internal static void Initialize()
        {
        }
    }
}
