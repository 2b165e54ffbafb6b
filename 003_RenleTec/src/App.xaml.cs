namespace RenleTec
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class App : Application
    {

        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
