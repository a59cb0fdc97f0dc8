/*
 * Edits the voice assistant settings: an on/off toggle and a Slow/Medium/Fast speed picker. Picker
 * index 0, 1 and 2 maps to stored speeds 8, 9 and 10, and back again. OnAppearing and the picker
 * handler must therefore change together.
 */
using System;
using Xamarin.Forms;

namespace IconMobileApp.Views
{
    public partial class SettingsPage : ContentPage
    {
        public SettingsPage()
        {
            this.Title = "Settings";
            InitializeComponent();

            // The order of these items sets the indexes that both speed mappings rely on.
            VoiceSpeedPicker.Items.Add("Slow");
            VoiceSpeedPicker.Items.Add("Medium");
            VoiceSpeedPicker.Items.Add("Fast");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // This only switches the toggle on; a stored false leaves the toggle as it was.
            if (IconMobileApp.Helpers.Settings.VoiceAssistant)
            {
                VoiceAssistant.IsToggled = true;
            }

            // Example: a stored 9 selects index 1, Medium. Any value other than 8, 9 or 10 leaves
            // the selection unchanged.
            if (IconMobileApp.Helpers.Settings.VoiceAssistantSpeed == 8)
            {
                VoiceSpeedPicker.SelectedIndex = 0;
            }
            if (IconMobileApp.Helpers.Settings.VoiceAssistantSpeed == 9)
            {
                VoiceSpeedPicker.SelectedIndex = 1;
            }
            if (IconMobileApp.Helpers.Settings.VoiceAssistantSpeed == 10)
            {
                VoiceSpeedPicker.SelectedIndex = 2;
            }

        }
        private void VoiceAssistantToggled(object sender, ToggledEventArgs e)
        {
            if (e.Value == true)
            {
                IconMobileApp.Helpers.Settings.VoiceAssistant = true;
            }
            else
            {
                IconMobileApp.Helpers.Settings.VoiceAssistant = false;
            }
        }

        public void VoiceSpeed_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1, meaning nothing is selected, matches no branch and keeps the stored speed.
            if (VoiceSpeedPicker.SelectedIndex == 0)
            {
                IconMobileApp.Helpers.Settings.VoiceAssistantSpeed = 8;
            }
            if (VoiceSpeedPicker.SelectedIndex == 1)
            {
                IconMobileApp.Helpers.Settings.VoiceAssistantSpeed = 9;
            }
            if (VoiceSpeedPicker.SelectedIndex == 2)
            {
                IconMobileApp.Helpers.Settings.VoiceAssistantSpeed = 10;
            }
        }

    }
}
