// Stand-in for the maker's mobile core library: the config, the handler container, debug output and IO scopes.
using Autofac;
using RALNEZOInstaller.Mobile.Core.Handlers;
using RALNEZOInstaller.Mobile.Core.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace RALNEZOInstaller.Mobile.Core {
  public class AppConfig {
    public string DcsInstallerWebAppBaseUrl { get; set; }
    public string DcsInstallerApiHost { get; set; }
    public string DcsInstallerInstabugToken { get; set; }
  }

  public interface IHost {
    void LogEvent(string name, IDictionary<string, string> values);
  }

  public static class App {
    public static Action<Func<object>> OnDebugOutput;
    public static AppConfig Config { get; private set; }
    public static IContainer Container { get; private set; }

    public static void Initialize<THost>(AppConfig config, Action<ContainerBuilder> register, params Assembly[] modules) where THost : IHost {
      Config = config;
      var builder = new ContainerBuilder();
      builder.RegisterType<THost>().As<IHost>();
      foreach (var type in modules.SelectMany(m => m.GetTypes())) {
        var handler = type.GetCustomAttribute<HandlerAttribute>();
        if (handler != null) builder.RegisterType(type).Keyed<BaseHandler>(handler.Type + "/" + handler.Scope).SingleInstance();
      }
      register?.Invoke(builder);
      Container = builder.Build();
    }

    public static Task<JToken> Request(string type, string scope, HttpRequestDataModel request) {
      var handler = Container.ResolveOptionalKeyed<BaseHandler>(type + "/" + scope) ?? throw new InvalidOperationException($"no handler {type}/{scope}");
      return handler.Call(request);
    }

    public static void DebugOutput(Func<object> value) {
      OnDebugOutput?.Invoke(value);
    }

    public static string GetIOScope(string scope) {
      return Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), scope)).FullName;
    }

    public static string GetFilePath(string ioScope, string fileName) {
      return Path.Combine(ioScope, fileName);
    }
  }
}
