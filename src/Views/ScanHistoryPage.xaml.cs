/*
 * Lists the scans saved in the local database. It reloads them each time the page appears, so
 * newly saved scans show up.
 */
using System;
using Xamarin.Forms;

namespace IconMobileApp.Views
{
    public partial class ScanHistoryPage : ContentPage
    {
        public ScanHistoryPage()
        {
            InitializeComponent();
            this.Title = "Scan History";
        }

        protected override async void OnAppearing()
        {
            ScanListView.ItemsSource = await App.Database.GetSessionScansAsync();
        }


    }
}
