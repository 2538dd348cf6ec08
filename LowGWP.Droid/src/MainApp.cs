/*
 * Android application class that reads the app configuration from string resources at process
 * start. It then initializes the Android host and, after that, the shared app core with the same
 * config. The constructor stores the instance in a static field.
 */
using System;
using Android.App;
using Android.Runtime;
using RALNEZOInstaller.Mobile.Core;
using RALNEZOInstaller.Mobile.Core.Droid;
using TelvoNix.LowGwp;

namespace LowGWP.Droid
{
    [Application(Debuggable = false, UsesCleartextTraffic = false)]
    public class MainApp : Application
    {
        public static MainApp Current;

        protected MainApp(IntPtr javaReference, JniHandleOwnership transfer) 
            : base(javaReference, transfer)
        {
            // Because it is set in the constructor, Current is available before OnCreate runs.
            Current = this;
        }

        public override void OnCreate()
        {
            base.OnCreate();
            App.OnDebugOutput = DebugOutput;

            var config = new AppConfig
            {
              DcsInstallerWebAppBaseUrl = GetString(Resource.String.DcsInstallerWebAppBaseUrl),
              DcsInstallerApiHost = GetString(Resource.String.DcsInstallerApiHost),
              DcsInstallerInstabugToken =GetString(Resource.String.DcsInstallerInstabugToken),
            };
            
            // The Android host is set up before the App.Initialize call that names AndroidHost as
            // its host type.
            AndroidHost.Initialize(this, config);

            App.Initialize<AndroidHost>(config, null, typeof(LowGwpModule).Assembly);
        }

        public static void DebugOutput(Func<object> action)
        {
        }
    }
}
