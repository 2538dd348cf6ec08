/*
 * Main launcher activity that builds on the shared web activity and only sets the screen
 * orientation before that activity's own creation runs.
 */
using Android.App;
using Android.Content.PM;
using RALNEZOInstaller.Mobile.Core.Droid.WebActivity;

namespace LowGWP.Droid
{
    [Activity(Label = "@string/app_name",
        Theme = "@style/AppTheme.Splash",
        MainLauncher = true,
        NoHistory = false,
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, HardwareAccelerated = true)]
    public class MainActivity : MainWebActivity
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            // On phones, where is_tablet is false, the fixed portrait orientation from the
            // attribute becomes full sensor rotation, while tablets stay in portrait.
            if (!Resources.GetBoolean(Resource.Boolean.is_tablet))
            {
                RequestedOrientation = ScreenOrientation.FullSensor;
            }

            base.OnCreate(savedInstanceState);
        }
    }
}
