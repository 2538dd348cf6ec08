/*
 * Holds the module's scope name and the static helpers its handlers share. These are one
 * embedded-resource provider for this assembly, plus pass-throughs to App for the container,
 * scope-tagged debug output and scoped file paths.
 */
using Autofac;
using RALNEZOInstaller.Mobile.Core;
using RALNEZOInstaller.Mobile.Core.Providers;
using System;
using System.Reflection;

namespace TelvoNix.LowGwp {
  public class LowGwpModule {
    public const string Scope = "low-gwp";

    private static EmbeddedResourceProvider _Providers;
    public static EmbeddedResourceProvider Providers = _Providers ?? (_Providers = new EmbeddedResourceProvider(Assembly));

    public static Assembly Assembly {
      get { return typeof(LowGwpModule).Assembly; }
    }

    public static IContainer Container {
      get { return App.Container; }
    }

    public static void DebugOutput(object value) {
      DebugOutput(() => value);
    }

    /// <summary>
    /// The delegate stays wrapped, so value() runs only when App evaluates the outer lambda.
    /// </summary>
    public static void DebugOutput(Func<object> value) {
      App.DebugOutput(() => new { scope = Scope, value = value() });
    }

    public static string GetFilePath(string fileName) {
      return App.GetFilePath(App.GetIOScope(Scope), fileName);
    }

  }

  public class ModuleConstants {
    public const string SCOPE = LowGwpModule.Scope;
  }
}
