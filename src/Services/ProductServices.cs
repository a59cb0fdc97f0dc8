/*
 * Wraps a ProductSize in an ApiRequest with the stored application code and session token. It
 * posts this to the product size method and hands back the raw reply payload.
 */
using IconMobileApp.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace IconMobileApp.Services
{
    class ProductServices
    {

        public async Task<object> LoadProductSize(ProductSize ps)
        {

            RestClient.RestClient<String> restClient = new RestClient.RestClient<String>();

            ApiRequest apiRequest = new ApiRequest()
            {
                ApplicationCode = IconMobileApp.Helpers.Settings.ApplicationCode,
                SessionToken = IconMobileApp.Helpers.Settings.SessionToken,
                Data = ps
            };


            return await restClient.PostAsync(apiRequest, "product/getproductsize");
        }


    }
}
