/*
 * Constructing an ILLicenseModule only calls Placeholders.Initialize.
 */
using Stubs;

internal class ILLicenseModule
{
  public ILLicenseModule()
  {
    Placeholders.Initialize();
  }
}
