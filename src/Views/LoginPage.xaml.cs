/*
 * Code behind the login page: its click handler sends the typed email and password to
 * UserServices.Login and shows any exception's message in an error alert.
 */
using IconMobileApp.Models;
using IconMobileApp.Services;
using System;
using Xamarin.Forms;

namespace IconMobileApp.Views
{
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Exceptions from an async void handler cannot reach a caller, so every failure is caught
        /// and shown here.
        /// </summary>
        private async void LoginClicked(object sender, EventArgs e)
        {
            try
            {
                await new UserServices().Login(new User { Email = Email.Text, Password = Password.Text });
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }
    }
}
