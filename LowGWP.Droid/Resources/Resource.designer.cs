// Resource ids of Resources/, as Xamarin generates this file; written by hand, since no Android build runs here.
namespace LowGWP.Droid
{
    public partial class Resource
    {
        public partial class Boolean
        {
            public const int is_tablet = 2130837504;
        }

        public partial class String
        {
            public const int app_name = 2130903040;
            public const int DcsInstallerApiHost = 2130903041;
            public const int DcsInstallerInstabugToken = 2130903042;
            public const int DcsInstallerWebAppBaseUrl = 2130903043;
        }
    }
}
