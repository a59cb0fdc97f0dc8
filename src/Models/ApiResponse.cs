/*
 * Reply envelope parsed by RestClient. RestClient returns only Response and discards Errors and
 * HasError.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace IconMobileApp.Models
{
    public class ApiResponse
    {
        [JsonProperty(PropertyName = "errors")]
        public List<ApiError> Errors { get; set; }
        [JsonProperty(PropertyName = "has_error")]
        public bool HasError { get; set; }
        [JsonProperty(PropertyName = "response")]
        public object Response { get; set; }
    }
}
