/*
 * Logs in by posting the user with no session token. When the reply payload is non-null, it stores
 * the returned token, full name and user ID in settings and replaces the main page with the menu.
 * These settings must be saved before MenuPage is built, because its constructor reads the full
 * name.
 */
using IconMobileApp.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace IconMobileApp.Services
{
    class UserServices
    {
        public async Task<object> Login(User user)
        {
            RestClient.RestClient<String> restClient = new RestClient.RestClient<String>();

            ApiRequest apiRequest = new ApiRequest() { ApplicationCode = IconMobileApp.Helpers.Settings.ApplicationCode, SessionToken = null, Data = user };

            var response = await restClient.PostAsync(apiRequest, "user/login");

            if (response != null)
            {
                var json = response as JObject;

                IconMobileApp.Helpers.Settings.SessionToken = json.Value<String>("SessionToken");

                IconMobileApp.Helpers.Settings.UserFullname = json.Value<JObject>("User")?.Value<string>("fullname");

                IconMobileApp.Helpers.Settings.UserID = Int32.Parse(json.Value<JObject>("User")?.Value<string>("user_id"));

                // The page swap is marshalled onto the UI thread, because the code after the await
                // may run on another thread.
                Device.BeginInvokeOnMainThread(() => {
                Application.Current.MainPage = new NavigationPage(new Views.MenuPage());
                });
            }

            return response;
        }

    }
}
