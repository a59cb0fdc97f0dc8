/*
 * Creates the app with a navigation stack that starts on the login page, and gives every caller
 * one shared IconDatabase on the local file IconSQLite.db3.
 */
using IconMobileApp.Data;
using IconMobileApp.Views;
using Xamarin.Forms;

namespace IconMobileApp
{
    public partial class App : Application
    {
        static IconDatabase database;

        public static IconDatabase Database
        {
            get
            {
                // The database is opened at first read, so an IFileHelper must already be
                // registered with DependencyService by then.
                if (database == null)
                {
                    database = new IconDatabase(DependencyService.Get<IFileHelper>().GetLocalFilePath("IconSQLite.db3"));
                }
                return database;
            }
        }

        public App()
        {
            InitializeComponent();
            MainPage = new NavigationPage(new LoginPage());
        }
    }
}
