/*
 * Error entry carried in an API response. Its JSON keys are in snake_case. The message constructor
 * falls back to a fixed default title when the title is null or empty.
 */
using Newtonsoft.Json;

namespace IconMobileApp.Models
{
    [JsonObject()]
    public class ApiError
    {
        [JsonProperty(PropertyName = "code")]
        public int Code { get; set; }
        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }
        /// <summary>
        /// When serializing, a null value drops this key entirely.
        /// </summary>
        [JsonProperty(PropertyName = "supported_version", NullValueHandling = NullValueHandling.Ignore)]
        public bool? SupportedVersion { get; set; }

        public ApiError()
        {
        }

        public ApiError(string message, string title = "")
        {
            title = string.IsNullOrEmpty(title) ? "Notification Message" : title;

            this.Title = title;
            this.Message = message;
        }
    }
}
