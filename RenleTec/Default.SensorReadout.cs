/*
 * Reads the latest uplink message of one of five fixed devices from the Sigfox REST API and shows
 * its decoded sensor values on the page. Each button handler builds an authenticated HttpClient,
 * requests the newest message for its own device path, and reports a failed request or an empty
 * result with an alert. On success it takes the device id, the timestamp and the hex payload of
 * the first message and passes them to DisplayData. DisplayData cuts the payload into fixed-width
 * hex fields, scales them into readings and writes each one to its label.
 */
using Newtonsoft.Json;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace RenleTec
{
    public partial class Default : ContentPage
    {
        /// <summary>
        /// Read once, when the class is first used; if the SIGFOX_API_URL environment variable is
        /// unset the public API host is used, and every handler appends its own device path to this
        /// base.
        /// </summary>
        static readonly string SigfoxApiUrl = Environment.GetEnvironmentVariable("SIGFOX_API_URL") ?? "https://api.sigfox.com";

        /// <summary>
        /// Fetches the newest message of the device named in its URL, turns its millisecond
        /// timestamp into local time text and hands the payload to DisplayData; the other four
        /// handlers repeat these steps with only the device path changed.
        /// </summary>
        private async void btnSK_Clicked(object sender, EventArgs e)
        {
            System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();
            client.DefaultRequestHeaders.Add("Authorization", "Basic <SIGFOX_API_CREDENTIALS>"); // first userID and second password
            // With limit=1 only the newest message comes back, and none if the device has sent none yet.
            string response;
            try
            {
                // GetStringAsync throws on a network failure or a non-success status code; the
                // catch turns that into an alert and returns, so nothing below runs without a
                // response.
                response = await client.GetStringAsync(SigfoxApiUrl + "/v2/devices/36E3A2/messages?limit=1");
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
                return;
            }
            // Only the first element of Data is read below, so with limit=1 that element is the
            // newest message.
            DeserializeString dataFromSigfox = JsonConvert.DeserializeObject<DeserializeString>(response);
            if (dataFromSigfox.Data.Count == 0)
            {
                await DisplayAlert("Error", "The device has sent no messages yet.", "OK");
                return;
            }
            
            string deviceID = dataFromSigfox.Data[0].Device.Id;
            // Time is in milliseconds since the Unix epoch, and integer division drops the
            // millisecond part: 1600000000123 becomes 1600000000, the unit FromUnixTimeSeconds
            // expects.
            long lastTimeOfPayload = dataFromSigfox.Data[0].Time / 1000;
            DateTimeOffset dateTimeOfLastPayload = DateTimeOffset.FromUnixTimeSeconds(lastTimeOfPayload);
            // LocalDateTime shifts the instant into the phone's time zone, and ToString formats it
            // with the current culture, so the same message can read differently on different
            // devices.
            string lastDateOfPayloadFromSigfox = dateTimeOfLastPayload.LocalDateTime.ToString();
            string data = dataFromSigfox.Data[0].Data;
            DisplayData(data, deviceID, lastDateOfPayloadFromSigfox);
        }
        /// <summary>
        /// Same sequence as btnSK_Clicked, for the device path in this URL.
        /// </summary>
        private async void btnCZ_Clicked(object sender, EventArgs e)
        {
            System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();
            client.DefaultRequestHeaders.Add("Authorization", "Basic <SIGFOX_API_CREDENTIALS>"); // first userID and second password
            string response;
            try
            {
                response = await client.GetStringAsync(SigfoxApiUrl + "/v2/devices/36BD0D/messages?limit=1");
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
                return;
            }
            DeserializeString dataFromSigfox = JsonConvert.DeserializeObject<DeserializeString>(response);
            if (dataFromSigfox.Data.Count == 0)
            {
                await DisplayAlert("Error", "The device has sent no messages yet.", "OK");
                return;
            }
            
            string deviceID = dataFromSigfox.Data[0].Device.Id;
            long lastTimeOfPayload = dataFromSigfox.Data[0].Time / 1000;
            DateTimeOffset dateTimeOfLastPayload = DateTimeOffset.FromUnixTimeSeconds(lastTimeOfPayload);
            string lastDateOfPayloadFromSigfox = dateTimeOfLastPayload.LocalDateTime.ToString();
            string data = dataFromSigfox.Data[0].Data;
            DisplayData(data, deviceID, lastDateOfPayloadFromSigfox);
        }
        /// <summary>
        /// Same sequence as btnSK_Clicked, for the device path in this URL.
        /// </summary>
        private async void btnPL_Clicked(object sender, EventArgs e)
        {
            System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();
            client.DefaultRequestHeaders.Add("Authorization", "Basic <SIGFOX_API_CREDENTIALS>"); // first userID and second password
            string response;
            try
            {
                response = await client.GetStringAsync(SigfoxApiUrl + "/v2/devices/36E747/messages?limit=1");
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
                return;
            }
            DeserializeString dataFromSigfox = JsonConvert.DeserializeObject<DeserializeString>(response);
            if (dataFromSigfox.Data.Count == 0)
            {
                await DisplayAlert("Error", "The device has sent no messages yet.", "OK");
                return;
            }
            
            string deviceID = dataFromSigfox.Data[0].Device.Id;
            long lastTimeOfPayload = dataFromSigfox.Data[0].Time / 1000;
            DateTimeOffset dateTimeOfLastPayload = DateTimeOffset.FromUnixTimeSeconds(lastTimeOfPayload);
            string lastDateOfPayloadFromSigfox = dateTimeOfLastPayload.LocalDateTime.ToString();
            string data = dataFromSigfox.Data[0].Data;
            DisplayData(data, deviceID, lastDateOfPayloadFromSigfox);
        }
        /// <summary>
        /// Same sequence as btnSK_Clicked, for the device path in this URL.
        /// </summary>
        private async void btnUA_Clicked(object sender, EventArgs e)
        {
            System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();
            client.DefaultRequestHeaders.Add("Authorization", "Basic <SIGFOX_API_CREDENTIALS>"); // first userID and second password
            string response;
            try
            {
                response = await client.GetStringAsync(SigfoxApiUrl + "/v2/devices/36E7EC/messages?limit=1");
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
                return;
            }
            DeserializeString dataFromSigfox = JsonConvert.DeserializeObject<DeserializeString>(response);
            if (dataFromSigfox.Data.Count == 0)
            {
                await DisplayAlert("Error", "The device has sent no messages yet.", "OK");
                return;
            }
            
            string deviceID = dataFromSigfox.Data[0].Device.Id;
            long lastTimeOfPayload = dataFromSigfox.Data[0].Time / 1000;
            DateTimeOffset dateTimeOfLastPayload = DateTimeOffset.FromUnixTimeSeconds(lastTimeOfPayload);
            string lastDateOfPayloadFromSigfox = dateTimeOfLastPayload.LocalDateTime.ToString();
            string data = dataFromSigfox.Data[0].Data;
            DisplayData(data, deviceID, lastDateOfPayloadFromSigfox);
        }
        /// <summary>
        /// Same sequence as btnSK_Clicked, for the device path in this URL.
        /// </summary>
        private async void btnHU_Clicked(object sender, EventArgs e)
        {
            System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();
            client.DefaultRequestHeaders.Add("Authorization", "Basic <SIGFOX_API_CREDENTIALS>"); // first userID and second password
            string response;
            try
            {
                response = await client.GetStringAsync(SigfoxApiUrl + "/v2/devices/36E455/messages?limit=1");
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
                return;
            }
            DeserializeString dataFromSigfox = JsonConvert.DeserializeObject<DeserializeString>(response);
            if (dataFromSigfox.Data.Count == 0)
            {
                await DisplayAlert("Error", "The device has sent no messages yet.", "OK");
                return;
            }
            
            string deviceID = dataFromSigfox.Data[0].Device.Id;
            long lastTimeOfPayload = dataFromSigfox.Data[0].Time / 1000;
            DateTimeOffset dateTimeOfLastPayload = DateTimeOffset.FromUnixTimeSeconds(lastTimeOfPayload);
            string lastDateOfPayloadFromSigfox = dateTimeOfLastPayload.LocalDateTime.ToString();
            string data = dataFromSigfox.Data[0].Data;
            DisplayData(data, deviceID, lastDateOfPayloadFromSigfox);
        }
        /// <summary>
        /// Treats the payload as a fixed-layout hex string and overwrites every label on each call.
        /// A payload shorter than 24 characters makes Substring throw ArgumentOutOfRangeException,
        /// and a non-hex character in a parsed field makes int.Parse throw FormatException.
        /// </summary>
        private void DisplayData(String data, String deviceID, String lastDateOfPayloadFromSigfox)
        {
            // Layout by character offset: 0 country (1 char), 1 day or night (1), 2 temperature
            // (2), 4 humidity (2), 6 illuminance (4), 10 air pressure (4), 14 battery voltage (2),
            // 16 battery charge (2), then three 2-char count fields at 18, 20 and 22.
            String country = data.Substring(0, 1);
            String itWasDayOrNight = data.Substring(1, 1);
            String temperature = data.Substring(2, 2);
            String humidity = data.Substring(4, 2);
            String illuminance = data.Substring(6, 4);
            String airPressure = data.Substring(10, 4);
            String batteryVoltage = data.Substring(14, 2);
            String batteryCharge = data.Substring(16, 2);
            String totalCountOfMeasureTemperature = data.Substring(18, 2);
            String totalCountOfMeasureHumidity = data.Substring(20, 2);
            String totalCountOfMeasureIlluminance = data.Substring(22, 2);

            // HexNumber parses unsigned hex digits with no prefix, so a 1-char field gives 0–15, a
            // 2-char field 0–255 and a 4-char field 0–65535.
            int iCountry = int.Parse(country, NumberStyles.HexNumber);
            int iItWasDayOrNight = int.Parse(itWasDayOrNight, NumberStyles.HexNumber);
            int iTemperature = int.Parse(temperature, NumberStyles.HexNumber);
            int iHumidity = int.Parse(humidity, NumberStyles.HexNumber);
            int iIlluminance = int.Parse(illuminance, NumberStyles.HexNumber);
            int iAirPressure = int.Parse(airPressure, NumberStyles.HexNumber);
            int iBatteryVoltage = int.Parse(batteryVoltage, NumberStyles.HexNumber);
            int iBatteryCharge = int.Parse(batteryCharge, NumberStyles.HexNumber);

            // Only codes 0 through 4 have a name; any other code leaves the label reading just
            // "Country: ".
            lblCountry.Text = "Country: ";
            if (iCountry == 0)
            {
                lblCountry.Text += "Slovakia";
            }
            else if (iCountry == 1)
            {
                lblCountry.Text += "Ukraine";
            }
            else if (iCountry == 2)
            {
                lblCountry.Text += "Poland";
            }
            else if (iCountry == 3)
            {
                lblCountry.Text += "Czech republic";
            }
            else if (iCountry == 4)
            {
                lblCountry.Text += "Hungary";
            }
            lblDeviceID.Text = "Device ID: ";
            lblDeviceID.Text += deviceID;
            lblTimeOfMeasuring.Text = "Time of measuring: ";
            lblTimeOfMeasuring.Text += lastDateOfPayloadFromSigfox;

            lblTemperature.Text = "Temperature: ";
            String res = String.Empty;
            // The raw value is offset by 80 and halved. An even value divides exactly in integers,
            // while an odd value uses double division to keep the half degree: 0x7C = 124 gives
            // 22, 0x7B = 123 gives 21.5, 0x4F = 79 gives -0.5. The 0–255 range therefore covers
            // -40 to 87.5 °C.
            if ((iTemperature % 2) == 0)
            {
                res = ((iTemperature - 80) / 2).ToString();
            }
            else
            {
                res = ((iTemperature - 80) / 2.0).ToString();
            }
            lblTemperature.Text += res + "° C";

            lblHumidity.Text = "Humidity:";
            // Humidity is shown as the raw decimal value with no scaling.
            String resHumidity = iHumidity.ToString();
            lblHumidity.Text += resHumidity + " %";

            lblIlluminance.Text = "Illuminance: ";
            // Illuminance uses all four hex digits unscaled, so it spans 0–65535 lux.
            String resIlluminance = iIlluminance.ToString();
            lblIlluminance.Text += resIlluminance + " Lux";

            lblAirPressure.Text = "Air pressure: ";
            // The 0–65535 raw range is shifted up by 44435, giving 44435–109970 Pa; for example
            // 0xE000 = 57344 becomes 101779.
            String resAirPressure = (iAirPressure + 44435).ToString();
            lblAirPressure.Text += resAirPressure + " Pa";

            lblBatteryVoltage.Text = "Battery voltage: ";
            // Converting to float before dividing keeps the tenth of a volt: 0x21 = 33 gives 3.3,
            // where integer division would give 3.
            float fBatteryVoltage = iBatteryVoltage;
            String resBatteryVoltage = (fBatteryVoltage/10).ToString();
            lblBatteryVoltage.Text += resBatteryVoltage + " V";

            lblBatteryCharge.Text = "Battery charge: ";
            // Battery charge is shown as the raw decimal value, 0–255, with no clamping to 100.
            String resBatteryCharge = iBatteryCharge.ToString();
            lblBatteryCharge.Text += resBatteryCharge + " %";
        }
    }
}
