// Stand-in for the maker's mobile core library: the handler attributes, routing and the analytics, store and local data handlers.
using RALNEZOInstaller.Mobile.Core.Models;
using RALNEZOInstaller.Mobile.Core.Providers;
using Autofac;
using Newtonsoft.Json.Linq;
using SQLite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace RALNEZOInstaller.Mobile.Core.Handlers {
  public class HandlerAttribute : Attribute {
    public HandlerAttribute(string type, string scope) { Type = type; Scope = scope; }
    public string Type { get; }
    public string Scope { get; }
  }

  public class RouteAttribute : Attribute {
    public RouteAttribute(string path, params string[] methods) { Path = path; Methods = methods; }
    public string Path { get; }
    public string[] Methods { get; }
  }

  public abstract class BaseHandler {
    public abstract string Scope { get; }
    public abstract EmbeddedResourceProvider Providers { get; }

    public Task<JToken> Call(HttpRequestDataModel request) {
      var route = GetType().GetMethods().FirstOrDefault(m => m.GetCustomAttribute<RouteAttribute>() is RouteAttribute r
        && r.Path == request.Path && (r.Methods.Length == 0 || r.Methods.Contains(request.Method)));
      if (route == null) throw new InvalidOperationException($"no route {request.Path}");
      return (Task<JToken>)route.Invoke(this, new object[] { request });
    }
  }

  public abstract class FirebaseEventHandler : BaseHandler {
    [Route("event")]
    public Task<JToken> LogEvent(HttpRequestDataModel request) {
      var values = new Dictionary<string, string>(request.QueryParams);
      if (!values.Remove("name", out var name)) throw new ArgumentException("no event name");
      App.Container.Resolve<IHost>().LogEvent(name, values);
      return Task.FromResult<JToken>(null);
    }
  }

  public abstract class StoreHandler : BaseHandler {
    private string FilePath => App.GetFilePath(App.GetIOScope(Scope), "store.json");

    private JObject Load() => File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();

    [Route("get")]
    public Task<JToken> Get(HttpRequestDataModel request) {
      return Task.FromResult(Load()[request.QueryParams["key"]]);
    }

    [Route("set")]
    public Task<JToken> Set(HttpRequestDataModel request) {
      var store = Load();
      store[request.QueryParams["key"]] = request.QueryParams["value"];
      File.WriteAllText(FilePath, store.ToString());
      return Task.FromResult<JToken>(store);
    }
  }
}

namespace RALNEZOInstaller.Mobile.Core.Handlers.Http {
  public abstract class HttpWithLocalDataHandler : BaseHandler {
    private const string LocalData = "local-data";
    public bool IsDbInit { get; private set; }

    [Route("ui")]
    public abstract Task<JToken> UI(HttpRequestDataModel request);

    protected virtual bool ValidateDb(SQLiteConnection db) => true;

    public SQLiteConnection GetDbConnection() {
      return new SQLiteConnection(App.GetFilePath(App.GetIOScope(Scope), LocalData + ".db"));
    }

    public void Init() {
      using (var db = GetDbConnection()) {
        bool valid;
        try { valid = ValidateDb(db); } catch (SQLiteException) { valid = false; }
        if (!valid && SQLitePCL.raw.sqlite3_exec(db.Handle, Providers.GetString(LocalData + ".sql"), out var error) != SQLitePCL.raw.SQLITE_OK) {
          throw new InvalidOperationException(error);
        }
      }
      IsDbInit = true;
    }
  }
}
