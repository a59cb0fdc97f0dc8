/*
 * Posts an ApiRequest as JSON to the fixed base address plus a method path. It returns only the
 * Response part of the decoded reply. All instances share the one static HttpClient.
 */
using IconMobileApp.Models;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace IconMobileApp.RestClient
{
    public class RestClient<T>
    {
        private const string WebServiceUrl = "http://api.inventory.example/";
        private static readonly HttpClient client = new HttpClient();
        public async Task<object> PostAsync(ApiRequest apiRequest, string methodName)
        {
            var requestMessage = JsonConvert.SerializeObject(apiRequest, Formatting.Indented);

            var content = new StringContent(requestMessage);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var response = await client.PostAsync(WebServiceUrl + methodName, content);
            // The status code is not checked. An object payload comes back as a JObject, which
            // callers cast.
            return JsonConvert.DeserializeObject<ApiResponse>(response.Content.ReadAsStringAsync().Result).Response;
        }

    }
}
