/*
 * Drives the app end to end: each test serves a JSON list of device messages through Phone.Serve,
 * replays taps with Phone.Run and reads labels or buttons off the page left behind. Serve and Run
 * share static state (the messages file and Screen), so each Serve must come before the Run that
 * should see it, and the tests run one at a time.
 */
using System;
using System.Linq;
using RenleTec;
using Xamarin.Forms;
using Xunit;
using static Phone;

public class ReadoutTests
{
    /// <summary>
    /// Returns label texts in the order of the names given, so they compare directly with an
    /// expected array.
    /// </summary>
    static string[] Labels(Page page, params string[] names) =>
        names.Select(name => page.FindByName<Label>(name).Text).ToArray();

    [Fact]
    public void CountryButtonShowsNewestMessageOfItsDevice()
    {
        // The button picks a device, not a decoded country: SK shows 36E3A2, whose payload starts
        // with 3 (Czech republic). Its newest message has time 1600000000999, which shows as
        // 1600000000 seconds.
        Serve(Message("36E3A2", 1500000000000, "105A3C01F40FA02450010203"),
            Message("36E3A2", 1600000000999, "315A3C01F40FA02450010203"),
            Message("36BD0D", 1600000000000, "005B3C01F40FA02450010203"));

        // Traced from the payload: 5A=90 gives 90/2-40=5° C, 3C=60 %, 01F4=500 Lux, 0FA0=4000
        // gives 44435+4000 Pa, 24=36 gives 3.6 V, 50=80 %.
        Assert.Equal(new[]
        {
            "Country: Czech republic", "Device ID: 36E3A2",
            "Time of measuring: " + DateTimeOffset.FromUnixTimeSeconds(1600000000).LocalDateTime,
            "Temperature: 5° C", "Humidity:60 %", "Illuminance: 500 Lux", "Air pressure: 48435 Pa",
            $"Battery voltage: {3.6} V", "Battery charge: 80 %",
        }, Labels(Run("SK"), "lblCountry", "lblDeviceID", "lblTimeOfMeasuring", "lblTemperature", "lblHumidity",
            "lblIlluminance", "lblAirPressure", "lblBatteryVoltage", "lblBatteryCharge"));
        // 36BD0D's payload starts with 0, so it shows Slovakia.
        Assert.Equal(new[] { "Country: Slovakia", "Device ID: 36BD0D" }, Labels(Run("CZ"), "lblCountry", "lblDeviceID"));

        Run("UA");
        // With no message served for the tapped device, the error dialog is written to Screen.
        Assert.Contains("== Error ==\nThe device has sent no messages yet.\n[OK]", Screen.ToString());
        Serve("not a message"); // the server fails
        Run("HU");
        Assert.Contains("== Error ==\nResponse status code does not indicate success: 500", Screen.ToString());
    }

    [Fact]
    public void PayloadDecodingRules()
    {
        // country, day or night, temperature, humidity, illuminance, air pressure, voltage, charge, counts
        string Payload(string country, string temperature, string airPressure, string voltage) =>
            country + "0" + temperature + "3C" + "01F4" + airPressure + voltage + "50" + "010203";
        // Temperature is byte/2-40 (4F=79 gives -0.5), pressure is 44435 plus the two bytes (FFFF
        // gives 109970), and voltage is byte/10 (2F gives 4.7). An unknown country nibble such as
        // A leaves the name empty.
        var cases = new[]
        {
            (Payload("0", "5A", "0000", "00"), new[] { "Country: Slovakia", "Temperature: 5° C", "Air pressure: 44435 Pa", "Battery voltage: 0 V" }),
            (Payload("1", "4F", "FFFF", "2F"), new[] { "Country: Ukraine", $"Temperature: {-0.5}° C", "Air pressure: 109970 Pa", $"Battery voltage: {4.7} V" }),
            (Payload("2", "4E", "0001", "01"), new[] { "Country: Poland", "Temperature: -1° C", "Air pressure: 44436 Pa", $"Battery voltage: {0.1} V" }),
            (Payload("3", "00", "0FA0", "24"), new[] { "Country: Czech republic", "Temperature: -40° C", "Air pressure: 48435 Pa", $"Battery voltage: {3.6} V" }),
            (Payload("4", "FF", "0FA0", "24"), new[] { "Country: Hungary", $"Temperature: {87.5}° C", "Air pressure: 48435 Pa", $"Battery voltage: {3.6} V" }),
            (Payload("A", "5B", "0FA0", "24"), new[] { "Country: ", $"Temperature: {5.5}° C", "Air pressure: 48435 Pa", $"Battery voltage: {3.6} V" }),
        };
        foreach (var (payload, shown) in cases)
        {
            // Each case is served alone, so the PL button shows only that payload.
            Serve(Message("36E747", 1600000000000, payload));
            Assert.Equal(shown, Labels(Run("PL"), "lblCountry", "lblTemperature", "lblAirPressure", "lblBatteryVoltage"));
        }
    }

    [Fact]
    public void MessageListPagesThroughDCETest1()
    {
        // Thirty messages with times 1 to 30, each carrying its own number in its text.
        Serve(Enumerable.Range(1, 30).Select(n => Message("DCETest1", n, "message " + n)).ToArray());
        string State(params string[] taps)
        {
            var page = Run(taps);
            // Reports hidden when not visible and on or off for enabled.
            string Button(string name) => name + (page.FindByName<Button>(name).IsVisible ? "" : " hidden")
                + (page.FindByName<Button>(name).IsEnabled ? " on" : " off");
            return $"{page.FindByName<Label>("test3").Text} | {Button("prev")}, {Button("next")}, {Button("return2")}";
        }

        Assert.Equal(" | prev off, next on, return2 hidden on", State("prev"));
        Assert.Equal("message 17 | prev on, next off, return2 hidden on", State("next"));
        Assert.Equal("message 15 | prev off, next on, return2 hidden on", State("next", "prev"));
        // After serialize, both paging buttons are disabled and return2 appears.
        Assert.Equal("message 17 | prev off, next off, return2 on", State("next", "prev", "serialize"));
        Assert.Equal("message 17 | prev hidden off, next hidden on, return2 hidden on",
            State("next", "prev", "serialize", "return2"));

        Serve(Enumerable.Range(1, 13).Select(n => Message("DCETest1", n, "message " + n)).ToArray());
        // With only 13 messages, the same taps leave the label empty.
        Assert.Equal(" | prev hidden off, next hidden on, return2 hidden on", State("next", "prev", "serialize", "return2"));
        Serve("not a message"); // the server fails
        Assert.Equal(" | prev off, next on, return2 hidden on", State("serialize"));
        Assert.Contains("== Error ==\nResponse status code does not indicate success: 500", Screen.ToString());
    }
}
