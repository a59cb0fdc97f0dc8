/*
 * Request envelope sent on every API call: the application code, the session token, and any
 * payload under "data".
 */
using Newtonsoft.Json;


namespace IconMobileApp.Models
{
    public class ApiRequest
    {
        [JsonProperty(PropertyName = "application_code")]
        public string ApplicationCode { get; set; }
        [JsonProperty(PropertyName = "session_token")]
        public string SessionToken { get; set; }
        [JsonProperty(PropertyName = "data")]
        public object Data { get; set; }
    }
}
