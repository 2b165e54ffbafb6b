using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenleTec
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Default : ContentPage
    {
        static readonly string TtnApiUrl = Environment.GetEnvironmentVariable("TTN_API_URL") ?? "https://api.thingsnetwork.org";

        public Default()
        {
            InitializeComponent();
            
            serialize.Clicked += (object sender, EventArgs e) =>
            {
                text1();
            };
            
            prev.IsEnabled = false;

            next.Clicked += (object sender, EventArgs e) =>
            {
                text3();
            };

            prev.Clicked += (object sender, EventArgs e) =>
            {
                text2();
            };

            return2.Clicked += (object sender, EventArgs e) =>
            {
                text4();
                return2.IsVisible = false;
                prev.IsVisible = false;
                next.IsVisible = false;
            };
        }

        private async void text1()
        {
            Task<string> contentTask;
            string q;
            using (var client = new HttpClient())
            {
                contentTask = client.GetStringAsync(TtnApiUrl + "/api/v2/nodes/DCETest1/messages");
                try
                {
                    q = (await contentTask);
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Error", ex.Message, "OK");
                    return;
                }
            }
            var x = DeserializeString.FromJson(q);
            test3.Text = x.Data.Count > 13 ? x.Data[13].Data : "";
            return2.IsVisible = true;
            next.IsEnabled = false;
        }

        private async void text2()
        {
            Task<string> contentTask;
            string q;
            using (var client = new HttpClient())
            {
                contentTask = client.GetStringAsync(TtnApiUrl + "/api/v2/nodes/DCETest1/messages?count=15&offset=15");
                try
                {
                    q = (await contentTask);
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Error", ex.Message, "OK");
                    return;
                }
            }
            var x = DeserializeString.FromJson(q);
            test3.Text = x.Data.Count > 0 ? x.Data[0].Data : "";
            next.IsEnabled = true;
            prev.IsEnabled = false;
        }

        private async void text3()
        {
            Task<string> contentTask;
            string q;
            using (var client = new HttpClient())
            {
                contentTask = client.GetStringAsync(TtnApiUrl + "/api/v2/nodes/DCETest1/messages?count=15");
                try
                {
                    q = (await contentTask);
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Error", ex.Message, "OK");
                    return;
                }
            }
            var x = DeserializeString.FromJson(q);
            test3.Text = x.Data.Count > 13 ? x.Data[13].Data : "";
            next.IsEnabled = false;
            prev.IsEnabled = true;
        }

        private async void text4()
        {

            Task<string> contentTask;
            string q;
            using (var client = new HttpClient())
            {
                contentTask = client.GetStringAsync(TtnApiUrl + "/api/v2/nodes/DCETest1/messages");
                try
                {
                    q = (await contentTask);
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Error", ex.Message, "OK");
                    return;
                }
            }
            var x = DeserializeString.FromJson(q);
            test3.Text = x.Data.Count > 13 ? x.Data[13].Data : "";
            next.IsEnabled = true;
            prev.IsEnabled = false;

        }
    }
}
