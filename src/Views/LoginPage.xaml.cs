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

        private async void LoginClicked(object sender, EventArgs e)
        {
            await new UserServices().Login(new User { Email = Email.Text, Password = Password.Text });
        }
    }
}
