/*
 * Checks that the app starts with a NavigationPage whose current page is Default with the expected
 * title. It also checks that after the five letter buttons are tapped, each one shows red while
 * Caution, Alarm and Information are white.
 */
using System.Linq;
using RenleTec;
using Xamarin.Forms;
using Xunit;

public class AppTests
{
    [Fact]
    public void StartShowsDefaultInNavigationPage()
    {
        Phone.Run();

        var navigation = Assert.IsType<NavigationPage>(Assert.IsType<App>(Application.Current).MainPage);
        Assert.Equal("Selnevel project 2021", Assert.IsType<Default>(navigation.CurrentPage).Title);
    }

    [Fact]
    public void AlarmButtonsTurnRedAndLevelsGoWhite()
    {
        var page = Phone.Run("M", "E", "D", "A", "H");

        var buttons = page.Descendants().OfType<Button>().ToList();
        Assert.Equal(new[] { "M", "E", "D", "A", "H" },
            buttons.Where(b => b.BackgroundColor == Color.Red).Select(b => b.Text));
        Assert.Equal(new[] { "Caution", "Alarm", "Information" },
            buttons.Where(b => b.BackgroundColor == Color.White).Select(b => b.Text));
    }
}
