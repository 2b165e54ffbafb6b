/*
 * Click handlers for five buttons on the Default page. Each handler paints the button that raised
 * it red, then puts Caution, Alarm and Information back to their own text on white. None of them
 * clears an earlier red sender, so buttons tapped before stay red.
 */
using System;
using Xamarin.Forms;

namespace RenleTec
{
    public partial class Default : ContentPage
    {
        private void updateM(object sender, EventArgs e)
        {
            // The pattern both checks the type and binds button. A sender that is not a Button,
            // null included, makes the handler do nothing.
            if (!(sender is Button button))
            {
                return;
            }

            // If the sender is Caution, Alarm or Information itself, the lines below overwrite
            // this red with white at once, so those three never stay red.
            button.BackgroundColor = Color.Red;
            Button_Caution.Text = "Caution";
            Button_Caution.BackgroundColor = Color.White;
            Button_Alarm.Text = "Alarm";
            Button_Alarm.BackgroundColor = Color.White;
            Button_Information.Text = "Information";
            Button_Information.BackgroundColor = Color.White;

        }

        private void updateE(object sender, EventArgs e)
        {
            if (!(sender is Button button))
            {
                return;
            }

            button.BackgroundColor = Color.Red;
            Button_Caution.Text = "Caution";
            Button_Caution.BackgroundColor = Color.White;
            Button_Alarm.Text = "Alarm";
            Button_Alarm.BackgroundColor = Color.White;
            Button_Information.Text = "Information";
            Button_Information.BackgroundColor = Color.White;

        }

        private void updateD(object sender, EventArgs e)
        {
            if (!(sender is Button button))
            {
                return;
            }

            button.BackgroundColor = Color.Red;
            Button_Caution.Text = "Caution";
            Button_Caution.BackgroundColor = Color.White;
            Button_Alarm.Text = "Alarm";
            Button_Alarm.BackgroundColor = Color.White;
            Button_Information.Text = "Information";
            Button_Information.BackgroundColor = Color.White;

        }

        private void updateA(object sender, EventArgs e)
        {
            if (!(sender is Button button))
            {
                return;
            }

            button.BackgroundColor = Color.Red;
            Button_Caution.Text = "Caution";
            Button_Caution.BackgroundColor = Color.White;
            Button_Alarm.Text = "Alarm";
            Button_Alarm.BackgroundColor = Color.White;
            Button_Information.Text = "Information";
            Button_Information.BackgroundColor = Color.White;
        }

        /// <summary>
        /// The five handlers have identical bodies, so a change to the colors or texts has to be
        /// repeated in each one.
        /// </summary>
        private void updateH(object sender, EventArgs e)
        {
            if (!(sender is Button button))
            {
                return;
            }

            button.BackgroundColor = Color.Red;
            Button_Caution.Text = "Caution";
            Button_Caution.BackgroundColor = Color.White;
            Button_Alarm.Text = "Alarm";
            Button_Alarm.BackgroundColor = Color.White;
            Button_Information.Text = "Information";
            Button_Information.BackgroundColor = Color.White;
        }

    }
}
