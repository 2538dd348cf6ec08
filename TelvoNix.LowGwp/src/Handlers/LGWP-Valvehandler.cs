/*
 * Serves the low-GWP valve data from a local SQLite table of LowGWPRow rows. The option routes
 * form a cascade: valves, then old refs for one valve, then new refs for a valve and old ref. Each
 * option list comes back as UI choices keyed by Id. The data route returns full rows, narrowed by
 * whichever ids are given. Every query initialises local data first if the base class reports it
 * is not ready, and opens its own connection.
 */
using RALNEZOInstaller.Mobile.Core.Extensions;
using RALNEZOInstaller.Mobile.Core.Handlers;
using RALNEZOInstaller.Mobile.Core.Handlers.Http;
using RALNEZOInstaller.Mobile.Core.Models;
using RALNEZOInstaller.Mobile.Core.Models.UI;
using RALNEZOInstaller.Mobile.Core.Providers;
using TelvoNix.LowGwp.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SQLite;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace TelvoNix.LowGwp.Handlers {
  [Handler("http", LowGwpModule.Scope)]
  public class LowGwpHttpHanlder : HttpWithLocalDataHandler {

    public override string Scope => LowGwpModule.Scope;
    public override EmbeddedResourceProvider Providers {
      get { return LowGwpModule.Providers; }
    }

    /// <summary>
    /// Query-string keys shared by the routes. GetData reads all three; each option route reads
    /// only the keys its filter needs.
    /// </summary>
    public class ReqParamKeys {
      public const string ValveId = "valveId";
      public const string OldRefId = "oldRefId";
      public const string NewRefId = "newRefId";
    }

    /// <summary>
    /// The first payload holds the valve list under "valves", so the first choice list can be
    /// filled without a separate request.
    /// </summary>
    public override async Task<JToken> UI(HttpRequestDataModel request) {
      return JObject.FromObject(new {
        valves = await GetValves()
      });
    }

    [Route("ui/valves", "get", "post")]
    public Task<JToken> GetValves(HttpRequestDataModel request) => GetValves();

    [Route("ui/old-refs", "get", "post")]
    public Task<JToken> GetOldRefs(HttpRequestDataModel request) => GetOldRefs(request.QueryParams[ReqParamKeys.ValveId]);

    [Route("ui/new-refs", "get", "post")]
    public Task<JToken> GetNewRefs(HttpRequestDataModel request) => GetNewRefs(request.QueryParams[ReqParamKeys.ValveId], request.QueryParams[ReqParamKeys.OldRefId]);

    [Route("ui/data")]
    public Task<JToken> GetData(HttpRequestDataModel request) {
      // A missing key becomes null, which GetData below treats as no filter.
      string valveId = request.QueryParams.GetOrDefault(ReqParamKeys.ValveId, null);
      string oldRefId = request.QueryParams.GetOrDefault(ReqParamKeys.OldRefId, null);
      string newRefId = request.QueryParams.GetOrDefault(ReqParamKeys.NewRefId, null);
      return GetData(valveId, oldRefId, newRefId);
    }

    public Task<JToken> GetValves() {
      // GROUP BY gives one option per distinct id and name pair. The aliases match UIChoiceModel's
      // Id and Name so Query can map the columns.
      return QueryRowsAsUiOptions(@"SELECT ValveId as [Id], Valve as [Name] From valves_refs GROUP BY ValveId, Valve ORDER BY Valve");
    }

    public Task<JToken> GetOldRefs(string valveId) {
      return QueryRowsAsUiOptions(@"SELECT OldRefId as [Id], OldRef as [Name] From valves_refs Where ValveId = ? GROUP BY OldRefId, OldRef ORDER BY OldRef", valveId);
    }

    public Task<JToken> GetNewRefs(string valveId, string oldRefId) {
      // The ? placeholders are bound in order from the params array, so valveId must come before
      // oldRefId.
      return QueryRowsAsUiOptions(@"SELECT NewRefId as [Id], NewRef as [Name] From valves_refs Where ValveId = ? and OldRefId = ? GROUP BY NewRefId, NewRef ORDER BY NewRef", valveId, oldRefId);
    }

    private async Task<JToken> QueryRowsAsUiOptions(string query, params object[] args) {
      if (!IsDbInit) Init();
      using (var db = GetDbConnection()) {
        // Rows returned in the order "R1","R2" get SortOrder 0 and 1. The dictionary serialises as
        // a JSON object keyed by Id, so SortOrder is what carries the SQL order. Each Id must come
        // back once, since ToDictionary throws on a duplicate key.
        var results = db.Query<UIChoiceModel>(query, args)
          .ToList().Select((x, i) => { x.SortOrder = i; return x; })
          .ToDictionary(x => x.Id);
        // The query runs synchronously; Task.FromResult only wraps the result for the async
        // signature.
        return await Task.FromResult(JToken.FromObject(results));
      }
    }

    public async Task<JToken> GetData(string valveId = null, string oldRefId = null, string newRefId = null) {
      if (!IsDbInit) Init();
      using (var db = GetDbConnection()) {
        var q = db.Table<LowGWPRow>();
        // Each non-blank id adds an equality filter. Null, empty or whitespace ids are skipped, so
        // a call with no ids returns every row.
        if (!string.IsNullOrWhiteSpace(valveId)) q = q.Where(x => x.ValveId == valveId);
        if (!string.IsNullOrWhiteSpace(oldRefId)) q = q.Where(x => x.OldRefId == oldRefId);
        if (!string.IsNullOrWhiteSpace(newRefId)) q = q.Where(x => x.NewRefId == newRefId);
        // Sorting by display names gives the same order the option lists use.
        return await Task.FromResult(JToken.FromObject(q.OrderBy(x => x.Valve).ThenBy(x => x.OldRef).ThenBy(x => x.NewRef).ToList()));
      }
    }


    /// <summary>
    /// A table with no rows counts as invalid, which leads the base class to reload the
    /// local data.
    /// </summary>
    protected override bool ValidateDb(SQLiteConnection db) {
      return db.Table<LowGWPRow>().Count() > 0;
    }

  }

  /// <summary>
  /// Binds the shared analytics handler to this module's scope and resources without adding
  /// behaviour.
  /// </summary>
  [Handler("analytics", LowGwpModule.Scope)]
  public class LowGwpFirebaseEventHandler : FirebaseEventHandler {
    public override string Scope => LowGwpModule.Scope;
    public override EmbeddedResourceProvider Providers {
      get { return LowGwpModule.Providers; }
    }
  }

  /// <summary>
  /// Binds the shared store handler to this module's scope and resources in the same way.
  /// </summary>
  [Handler("store", LowGwpModule.Scope)]
  public class LowGwpStoreHandler : StoreHandler {
    public override string Scope => LowGwpModule.Scope;
    public override EmbeddedResourceProvider Providers {
      get { return LowGwpModule.Providers; }
    }
  }

}
