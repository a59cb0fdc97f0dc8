/*
 * Dashboard shown after login. It displays the stored full name in upper case and opens the
 * settings and history pages. On logout it clears the stored session. When a scan finishes, it
 * saves the scanned text locally and then opens the product page for that text.
 */
using IconMobileApp.Models;
using Plugin.Settings;
using System;
using Xamarin.Forms;

namespace IconMobileApp.Views
{
    public partial class MenuPage : MasterDetailPage
    {
        public MenuPage()
        {
            this.Title = "Dashboard";
            InitializeComponent();
            // Reads the name that Login stored just before creating this page.
            FullName.Text = IconMobileApp.Helpers.Settings.UserFullname.ToUpper();
        }

        private async void SettingsClicked(object sender, EventArgs e)
        {
            await this.Navigation.PushAsync(new SettingsPage());
        }

        private async void HistoryClicked(object sender, EventArgs e)
        {
            await this.Navigation.PushAsync(new ScanHistoryPage());
        }

        private void Logout(object sender, EventArgs e)
        {
            // Clearing the token, name and ID and then replacing the main page leaves no way back
            // to the menu.
            IconMobileApp.Helpers.Settings.SessionToken = string.Empty;
            IconMobileApp.Helpers.Settings.UserFullname = string.Empty;
            IconMobileApp.Helpers.Settings.UserID = 0;
            Application.Current.MainPage = new NavigationPage(new LoginPage());
        }

        private async void ScanCompleted(object sender, EventArgs e)
        {
            var text = ((Entry)sender).Text;
            await App.Database.SaveSessionScanAsync(new SessionScan { Url = text });
            await this.Navigation.PushAsync(new ProductPage(text));
        }
    }
}
