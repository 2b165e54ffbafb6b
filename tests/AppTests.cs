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
}
