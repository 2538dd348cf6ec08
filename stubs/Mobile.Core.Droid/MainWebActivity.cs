// Stand-in for the core's Android layer: the host and the activity whose web view answers the web app's app:// requests.
using Android.App;
using Android.OS;
using Android.Webkit;
using Firebase.Analytics;
using RALNEZOInstaller.Mobile.Core.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;

namespace RALNEZOInstaller.Mobile.Core.Droid {
  public class AndroidHost : IHost {
    private static Application application;

    public static void Initialize(Application app, AppConfig config) {
      application = app;
    }

    public void LogEvent(string name, IDictionary<string, string> values) {
      var bundle = new Bundle();
      foreach (var value in values) bundle.PutString(value.Key, value.Value);
      FirebaseAnalytics.GetInstance(application).LogEvent(name, bundle);
    }
  }
}

namespace RALNEZOInstaller.Mobile.Core.Droid.WebActivity {
  public class MainWebActivity : Activity {
    protected override void OnCreate(Bundle savedInstanceState) {
      base.OnCreate(savedInstanceState);
      var view = new WebView(this);
      view.SetWebViewClient(new AppWebViewClient());
      SetContentView(view);
      view.LoadUrl(App.Config.DcsInstallerWebAppBaseUrl);
    }

    private class AppWebViewClient : WebViewClient {
      public override WebResourceResponse ShouldInterceptRequest(WebView view, string url) {
        if (!url.StartsWith("app://")) return null;
        string json;
        try {
          var uri = new Uri(url);
          var path = uri.AbsolutePath.Trim('/').Split('/', 2);
          var query = HttpUtility.ParseQueryString(uri.Query);
          var request = new HttpRequestDataModel { Method = "get", Path = path[1], QueryParams = query.AllKeys.ToDictionary(k => k, k => query[k]) };
          json = JsonConvert.SerializeObject(App.Request(uri.Host, path[0], request).Result);
        } catch (Exception e) {
          json = JsonConvert.SerializeObject(new { error = e.GetBaseException().Message });
        }
        return new WebResourceResponse("application/json", "utf-8", new MemoryStream(Encoding.UTF8.GetBytes(json)));
      }
    }
  }
}
