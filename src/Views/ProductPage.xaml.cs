/*
 * Shows one product size from a scanned QR text. The constructor starts the load and returns
 * before it finishes. The load removes a fixed link prefix, splits the rest on slashes, and sends
 * the first two parts to ProductServices. The reply's JSON fields then fill the image and labels.
 * Any exception, including one from a malformed scan, is shown as an alert.
 */
using IconMobileApp.Models;
using IconMobileApp.Services;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IconMobileApp.Views
{
    public partial class ProductPage : ContentPage
    {
        public ProductPage(string QR)
        {
            InitializeComponent();

            LoadProductSize(QR);
        }

        private async Task LoadProductSize(string QR)
        {
            try
            {
                // Example: the prefix followed by "12/34" splits into ["12","34"], so ProductID is
                // "12" and SizeID is "34". Text with no slash after the prefix leaves a single
                // element, so split[1] throws and the alert is shown.
                string[] split = QR.Replace("http://shop.example/app/inventory_item_size/", "").Split('/');

                ProductSize product_size = new ProductSize() { SizeID = split[1], ProductID = split[0] };

                var response = await new ProductServices().LoadProductSize(product_size);

                if (response != null)
                {
                    var json = response as JObject;
                    // A missing key yields null. The title then reads just "SKU: ", and the ?.
                    // calls leave those labels null instead of throwing.
                    this.Title = "SKU: " + json.Value<string>("sku");
                    ProductImage.Source = "http://shop.example/Content/ProductImages/200/" + json.Value<string>("product_image");
                    Brand.Text = json.Value<string>("brand_name")?.ToUpper();
                    Category.Text = json.Value<string>("category_name")?.ToUpper();
                    Color.Text = json.Value<string>("color_name")?.ToUpper();
                    ProductSizeLabel.Text = json.Value<string>("size")?.ToUpper();
                    Subcategory.Text = json.Value<string>("subcategory_name")?.ToUpper();
                    Gender.Text = json.Value<string>("gender_name")?.ToUpper();
                    AvailableQty.Text = json.Value<string>("available_quantity")?.ToUpper();
                    TotalQty.Text = json.Value<string>("total_quantity")?.ToUpper();
                    BlockedQty.Text = json.Value<string>("blocked_quantity")?.ToUpper();
                    TransitQty.Text = json.Value<string>("transit_quantity")?.ToUpper();
                    SoldAndShippedQty.Text = json.Value<string>("sold_and_shipped_quantity")?.ToUpper();
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }



   


    }
}
