/*
 * Request payload that names one size of one product, for the size lookup.
 */
using Newtonsoft.Json;

namespace IconMobileApp.Models
{
    public class ProductSize
    {
        [JsonProperty(PropertyName = "size_id")]
        public string SizeID { get; set; }
        [JsonProperty(PropertyName = "product_id")]
        public string ProductID { get; set; }
    }
}
