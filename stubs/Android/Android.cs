// Stand-in for the Android API members the app uses; resources come from the app's Resources/values*/ files.
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Webkit;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Android.Runtime {
  public enum JniHandleOwnership { DoNotTransfer }
}

namespace Android.OS {
  /// <summary>
  /// Unlike Android's Bundle, this one is a string dictionary, so Json.NET writes it as a plain
  /// JSON object of its pairs.
  /// </summary>
  public class Bundle : Dictionary<string, string> {
    public void PutString(string key, string value) => this[key] = value;
  }
}

namespace Android.Content.PM {
  public enum ScreenOrientation { Portrait = 1, FullSensor = 10 }

  [Flags]
  public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }
}

namespace Android.Content.Res {
  public class Resources {
    public bool GetBoolean(int id) => bool.Parse(Get(id, "bool"));

    public string GetString(int id) => Get(id, "string");

    /// <summary>
    /// A missing id or resource name throws InvalidOperationException from First here, whereas
    /// Android throws Resources.NotFoundException.
    /// </summary>
    private string Get(int id, string kind) {
      var name = GetType().Assembly.GetTypes().Where(t => t.DeclaringType?.Name == "Resource")
        .SelectMany(t => t.GetFields()).First(f => (int)f.GetValue(null) == id).Name;
      return (Device.Tablet ? new[] { "values-sw600dp", "values" } : new[] { "values" })
        .SelectMany(d => Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", d), "*.xml"))
        .SelectMany(f => XDocument.Load(f).Root.Elements(kind)).First(e => (string)e.Attribute("name") == name).Value;
    }
  }
}

namespace Android.Content {
  public class Context {
    public Resources Resources { get; } = new Resources();

    public string GetString(int resId) => Resources.GetString(resId);
  }
}

namespace Android.App {
  public class ApplicationAttribute : Attribute {
    public bool Debuggable, UsesCleartextTraffic;
  }

  public class ActivityAttribute : Attribute {
    public string Label, Theme;
    public bool MainLauncher, NoHistory, HardwareAccelerated;
    public ScreenOrientation ScreenOrientation;
    public ConfigChanges ConfigurationChanges;
  }

  public class Application : Content.Context {
    protected Application(IntPtr javaReference, JniHandleOwnership transfer) { }

    public virtual void OnCreate() { }
  }

  public class Activity : Content.Context {
    internal WebView ContentView;
    public ScreenOrientation RequestedOrientation { get; set; }

    protected virtual void OnCreate(Bundle savedInstanceState) { }

    public void SetContentView(WebView view) => ContentView = view;
  }
}

namespace Android.Webkit {
  public class WebView {
    private WebViewClient client;

    public WebView(Content.Context context) { }

    public string Url { get; private set; }

    public void SetWebViewClient(WebViewClient client) => this.client = client;

    /// <summary>
    /// Only records the URL. Unlike Android, this loads nothing.
    /// </summary>
    public void LoadUrl(string url) => Url = url;

    internal string Request(string url) {
      var response = client.ShouldInterceptRequest(this, url);
      return response == null ? "" : new StreamReader(response.Data).ReadToEnd();
    }
  }

  public class WebViewClient {
    public virtual WebResourceResponse ShouldInterceptRequest(WebView view, string url) => null;
  }

  public class WebResourceResponse {
    public WebResourceResponse(string mimeType, string encoding, Stream data) => Data = data;

    public Stream Data { get; }
  }
}
