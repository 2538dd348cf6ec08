// Stand-in for the Android device: starts the app as Android does, then hands each input line to the web view as a request from the page.
using Android.App;
using Android.Runtime;
using System;
using System.Linq;
using System.Reflection;

namespace Android {
  public static class Device {
    public static bool Tablet;

    public static void Main(string[] args) {
      Tablet = args.Contains("--tablet");
      var types = typeof(Device).Assembly.GetTypes();
      var app = (Application)Activator.CreateInstance(types.First(t => t.IsDefined(typeof(ApplicationAttribute))),
        BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }, null);
      app.OnCreate();
      var type = types.First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
      var activity = (Activity)Activator.CreateInstance(type);
      activity.RequestedOrientation = type.GetCustomAttribute<ActivityAttribute>().ScreenOrientation;
      type.GetMethod("OnCreate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(activity, new object[] { null });
      Console.WriteLine($"{activity.RequestedOrientation} {activity.ContentView.Url}");
      for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(activity.ContentView.Request(line));
    }
  }
}
