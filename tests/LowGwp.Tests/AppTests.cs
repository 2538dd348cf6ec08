using Android;
using Newtonsoft.Json.Linq;
using RALNEZOInstaller.Mobile.Core;
using SQLite;
using System;
using System.IO;
using System.Linq;
using TelvoNix.LowGwp;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LowGwp.Tests {
  public class AppTests {
    static AppTests() {
      // Runs once, before the first test. On Unix, .NET reads LocalApplicationData from
      // XDG_DATA_HOME, so App.GetIOScope puts store.json and local-data.db in a fresh temporary
      // directory.
      Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
    }

    private static readonly string[] Phone = { }, Tablet = { "--tablet" };

    // Starts the app on the stand-in device; it prints the start line, then one line an input line.
    private static string[] Start(string[] device, params string[] lines) {
      var output = new StringWriter();
      Console.SetIn(new StringReader(string.Join("\n", lines)));
      Console.SetOut(output);
      try { Device.Main(device); } finally { Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true }); }
      // RemoveEmptyEntries drops the empty piece after the final newline, so element 0 is the
      // start line and each later element is the answer to one input line.
      return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    private static JToken Ask(string url) => JToken.Parse(Start(Phone, url)[1]);

    [Fact]
    public void PhoneRotatesFreelyAndShowsTheWebApp() {
      Assert.Equal("FullSensor https://localhost/", Start(Phone)[0]);
    }

    [Fact]
    public void TabletKeepsPortrait() {
      Assert.StartsWith("Portrait ", Start(Tablet)[0]);
    }

    [Fact]
    public void ModuleDebugOutputIsTaggedWithItsScope() {
      object output = null;
      // The hook receives a factory rather than a value; calling it here builds the object that is
      // then compared as compact JSON.
      App.OnDebugOutput = value => output = value();
      LowGwpModule.DebugOutput("ready");
      Assert.Equal("{\"scope\":\"low-gwp\",\"value\":\"ready\"}", JObject.FromObject(output).ToString(Newtonsoft.Json.Formatting.None));
    }

    [Fact]
    public void MissingHandlerRouteOrParameterAnswersAnError() {
      // The host http and the first path part other form the key http/other, which no handler is
      // registered under, so App.Request throws and the activity answers with an error object.
      Assert.Contains("no handler", (string)Ask("app://http/other/ui")["error"]);
      // The path is split only at its first slash, giving scope low-gwp and route ui/nothing,
      // which no method carries.
      Assert.Contains("no route", (string)Ask("app://http/low-gwp/ui/nothing")["error"]);
      Assert.Contains("valveId", (string)Ask("app://http/low-gwp/ui/old-refs")["error"]);
      Assert.Contains("name", (string)Ask("app://analytics/low-gwp/event?k=v")["error"]);
    }

    [Fact]
    public void ValvesComeInNameOrder() {
      var valves = Ask("app://http/low-gwp/ui")["valves"];
      Assert.Equal(new[] { "Valve A", "Valve B" }, valves.Children<JProperty>().Select(p => (string)p.Value["name"]));
      Assert.Equal(0, (int)valves["v2"]["sortOrder"]);
      Assert.Equal(1, (int)valves["v1"]["sortOrder"]);
      Assert.Equal(valves, Ask("app://http/low-gwp/ui/valves"));
    }

    [Fact]
    public void RefrigerantsFollowTheValveAndTheOldRefrigerant() {
      Assert.Equal(new[] { "r134a", "r404a" }, Ask("app://http/low-gwp/ui/old-refs?valveId=v1").Children<JProperty>().Select(p => p.Name));
      Assert.Equal(new[] { "r448a", "r449a" }, Ask("app://http/low-gwp/ui/new-refs?valveId=v1&oldRefId=r404a").Children<JProperty>().Select(p => p.Name));
    }

    [Fact]
    public void DataIsFilteredAndCapacitiesRounded() {
      var row = Assert.Single(Ask("app://http/low-gwp/ui/data?valveId=v1&oldRefId=r404a&newRefId=r448a"));
      Assert.Equal(1.235, (double)row["capLow"]);
      Assert.Equal(2, Ask("app://http/low-gwp/ui/data?valveId=v1&oldRefId=r404a&newRefId=%20").Count());
    }

    [Fact]
    public void EmptiedTableIsFilledAgainAtTheNextStart() {
      Ask("app://http/low-gwp/ui/valves");
      using (var db = new SQLiteConnection(LowGwpModule.GetFilePath("local-data.db"))) db.Execute("DELETE FROM valves_refs");
      Assert.Equal(2, Ask("app://http/low-gwp/ui/valves").Count());
    }

    [Fact]
    public void EventReachesAnalyticsWithItsValues() {
      var output = Start(Phone, "app://analytics/low-gwp/event?name=open&screen=valves");
      // name is taken out of the values, so only screen=valves reaches the Bundle. The handler's
      // null result prints as the JSON literal null.
      Assert.Equal(new[] { "analytics: open {\"screen\":\"valves\"}", "null" }, output.Skip(1));
    }

    [Fact]
    public void StoredValueOutlastsARestart() {
      Start(Phone, "app://store/low-gwp/set?key=unit&value=bar");
      // Each Start is a new run, so bar must come from store.json on disk. A key that was never
      // set reads as a null JToken, which prints as null.
      Assert.Equal(new[] { "\"bar\"", "null" }, Start(Phone, "app://store/low-gwp/get?key=unit", "app://store/low-gwp/get?key=never").Skip(1));
    }
  }
}
