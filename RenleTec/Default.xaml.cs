/*
 * The constructor wires the serialize, next, prev and return2 buttons to four async loaders. Each
 * loader fetches one node's message list and puts a single message's data string into test3. The
 * loaders differ in their query and in which of next and prev they enable, which gives a two-page
 * toggle: next shows item 13 of the first 15 messages, and prev shows item 0 at offset 15. A
 * failed request shows an alert and leaves the label unchanged.
 */
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenleTec
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Default : ContentPage
    {
        /// <summary>
        /// This is read once, when the type is initialized. If the variable is unset, the public
        /// host is used, and setting it later in the run has no effect.
        /// </summary>
        static readonly string TtnApiUrl = Environment.GetEnvironmentVariable("TTN_API_URL") ?? "https://api.thingsnetwork.org";

        public Default()
        {
            InitializeComponent();
            
            serialize.Clicked += (object sender, EventArgs e) =>
            {
                ShowMessages();
            };
            
            // Only prev starts disabled, so the first page move that is possible is next.
            prev.IsEnabled = false;

            next.Clicked += (object sender, EventArgs e) =>
            {
                ShowNextPage();
            };

            prev.Clicked += (object sender, EventArgs e) =>
            {
                ShowPreviousPage();
            };

            return2.Clicked += (object sender, EventArgs e) =>
            {
                ReturnToMessages();
                // ReturnToMessages is async void, so these buttons are hidden before its request
                // finishes. The IsEnabled changes it makes later still apply to the hidden
                // buttons.
                return2.IsVisible = false;
                prev.IsVisible = false;
                next.IsVisible = false;
            };
        }

        private async void ShowMessages()
        {
            string json;
            using (var client = new HttpClient())
            {
                try
                {
                    json = await client.GetStringAsync(TtnApiUrl + "/api/v2/nodes/DCETest1/messages");
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Error", ex.Message, "OK");
                    return;
                }
            }
            var messages = DeserializeString.FromJson(json);
            // Index 13 is the fourteenth message. With 13 or fewer messages, the label is cleared
            // instead of throwing.
            test3.Text = messages.Data.Count > 13 ? messages.Data[13].Data : "";
            return2.IsVisible = true;
            next.IsEnabled = false;
        }

        private async void ShowPreviousPage()
        {
            string json;
            using (var client = new HttpClient())
            {
                try
                {
                    json = await client.GetStringAsync(TtnApiUrl + "/api/v2/nodes/DCETest1/messages?count=15&offset=15");
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Error", ex.Message, "OK");
                    return;
                }
            }
            var messages = DeserializeString.FromJson(json);
            // Offset 15 starts the second page, and its first entry is shown. An empty page clears
            // the label.
            test3.Text = messages.Data.Count > 0 ? messages.Data[0].Data : "";
            next.IsEnabled = true;
            prev.IsEnabled = false;
        }

        private async void ShowNextPage()
        {
            string json;
            using (var client = new HttpClient())
            {
                try
                {
                    json = await client.GetStringAsync(TtnApiUrl + "/api/v2/nodes/DCETest1/messages?count=15");
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Error", ex.Message, "OK");
                    return;
                }
            }
            var messages = DeserializeString.FromJson(json);
            test3.Text = messages.Data.Count > 13 ? messages.Data[13].Data : "";
            next.IsEnabled = false;
            prev.IsEnabled = true;
        }

        private async void ReturnToMessages()
        {

            string json;
            using (var client = new HttpClient())
            {
                try
                {
                    json = await client.GetStringAsync(TtnApiUrl + "/api/v2/nodes/DCETest1/messages");
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Error", ex.Message, "OK");
                    return;
                }
            }
            var messages = DeserializeString.FromJson(json);
            test3.Text = messages.Data.Count > 13 ? messages.Data[13].Data : "";
            next.IsEnabled = true;
            prev.IsEnabled = false;

        }
    }
}
