// Stand-in for Firebase Analytics: writes each event as one line to standard output.
using Android.Content;
using Android.OS;
using Newtonsoft.Json;
using System;

namespace Firebase.Analytics {
  public class FirebaseAnalytics {
    public static FirebaseAnalytics GetInstance(Context context) => new FirebaseAnalytics();

    public void LogEvent(string name, Bundle parameters) {
      Console.WriteLine($"analytics: {name} {JsonConvert.SerializeObject(parameters)}");
    }
  }
}
