using System.Runtime.CompilerServices;
using CrtImplementationDetails;

internal partial class Module1
{
    /// <summary>
    /// The module's start: loads the module when a caller first uses it.
    /// </summary>
    [ModuleInitializer]
    internal static unsafe void StartModule()
    {
      LanguageSupport languageSupport;
      Module1.CreateLanguageSupport(&languageSupport);
      try
      {
        Module1.LoadModuleInternal(&languageSupport);
      }
      finally
      {
        Module1.DestroyLanguageSupport(&languageSupport);
      }
    }
}
