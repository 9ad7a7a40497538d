/*
 * Manages game mods for three stored profiles from a borderless window that fades in on startup
 * and fades out on close. Each fade uses a timer that changes opacity by 0.05 per tick. The mod
 * list shows the .asi files in the folder of the profile chosen through Storage.SelectedProfile,
 * and ticked items are the enabled mods. Switch renames files to add or remove the ".disabled"
 * suffix so the folder matches the ticks. Mod states store the ticked names under a chosen name
 * and can tick them again later.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace GTAModSwitcher2
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Kept as a field so the close handler can stop a fade-in that is still running.
        /// </summary>
        private readonly DispatcherTimer openWindow = new DispatcherTimer();
        public MainWindow()
        {
            InitializeComponent();
            Opacity = 0;
            // Each tick raises opacity by 0.05, so the window needs about twenty ticks to become
            // fully visible.
            openWindow.Interval = new TimeSpan(0, 0, 0, 0, 1);
            openWindow.Tick += delegate (object sender, EventArgs e)
            {
                if (Opacity < 1)
                {
                    Opacity += 0.05;
                }
                else
                {
                    openWindow.Stop();

                }
            };
            openWindow.Start();
            // ModState.Save writes into this folder and does not create it.
            Directory.CreateDirectory("ModStates");
            // Profile labels come first. LoadMods then lists the folder of whatever profile number
            // Storage already holds, and the list stays empty if that number is not 1 to 3.
            LoadProfiles();
            LoadMods();
        }
        private void Navigation_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
        private void CloseBTN_Click(object sender, RoutedEventArgs e)
        {
            // A fade-in still running would undo each step of the fade-out.
            openWindow.Stop();
            // A new timer is made for each click and is stopped once the window is fully
            // transparent.
            var closeWindow = new DispatcherTimer();
            closeWindow.Interval = new TimeSpan(0, 0, 0, 0, 1);
            closeWindow.Tick += delegate (object timer, EventArgs args)
            {
                if (Opacity > 0)
                {
                    Opacity -= 0.05;
                }
                else
                {
                    closeWindow.Stop();
                    // The splash screen is already closed, so this last window ends the program.
                    Close();
                }
            };
            closeWindow.Start();
        }

        private void MinimizeBTN_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void LoadProfiles()
        {
            ShowProfile(Profile1Picture, Profile1Name, Storage.Profile1.Picture, Storage.Profile1.Name, 1);
            ShowProfile(Profile2Picture, Profile2Name, Storage.Profile2.Picture, Storage.Profile2.Name, 2);
            ShowProfile(Profile3Picture, Profile3Name, Storage.Profile3.Picture, Storage.Profile3.Name, 3);
        }

        /// <summary>
        /// The number only supplies the default label, so profile 2 with an empty stored name shows
        /// "Profile 2".
        /// </summary>
        private static void ShowProfile(ImageBrush picture, Label name, string storedPicture, string storedName, int number)
        {
            // The brush starts with the logo in the XAML; a saved picture is never emptied again.
            if (storedPicture != "")
            {
                picture.ImageSource = Storage.GetImagePacked(storedPicture);
            }
            name.Content = storedName != "" ? storedName : "Profile " + number;
        }

        /// <summary>
        /// Any selected number other than 1, 2 or 3 gives an empty path. LoadMods treats that path
        /// as a folder that does not exist.
        /// </summary>
        private static string SelectedPath()
        {
            if (Storage.SelectedProfile == 1)
            {
                return Storage.Profile1.Path;
            }
            if (Storage.SelectedProfile == 2)
            {
                return Storage.Profile2.Path;
            }
            return Storage.SelectedProfile == 3 ? Storage.Profile3.Path : "";
        }

        private void LoadMods()
        {
            // Cleared first, so reloading after a profile edit does not add the same names a
            // second time.
            ModList.Items.Clear();
            string path = SelectedPath();
            // A missing folder leaves the list empty rather than throwing from GetFiles.
            if (!Directory.Exists(path))
            {
                return;
            }
            // Only files directly in the folder are listed, because GetFiles does not search
            // subfolders.
            foreach (string file in Directory.GetFiles(path))
            {
                string name = Path.GetFileName(file);
                // The suffix match is case-sensitive. Enabled mods are listed and ticked. Disabled
                // ones are listed unticked without the suffix, so "x.asi.disabled" shows as
                // "x.asi" and each item is an enabled file name.
                if (name.EndsWith(".asi"))
                {
                    ModList.Items.Add(name);
                    ModList.SelectedItems.Add(name);
                }
                else if (name.EndsWith(".asi.disabled"))
                {
                    ModList.Items.Add(name.Substring(0, name.Length - ".disabled".Length));
                }
            }
        }

        /// <summary>
        /// The profile number is set before the modal editor opens. After it closes, labels and
        /// mods are rebuilt, so picking a profile also changes which folder is listed.
        /// </summary>
        private void EditProfile(int number)
        {
            Storage.SelectedProfile = number;
            new ProfileEditor().ShowDialog();
            LoadProfiles();
            LoadMods();
        }

        private void Profile1BTN_Click(object sender, RoutedEventArgs e)
        {
            EditProfile(1);
        }

        private void Profile2BTN_Click(object sender, RoutedEventArgs e)
        {
            EditProfile(2);
        }

        private void Profile3BTN_Click(object sender, RoutedEventArgs e)
        {
            EditProfile(3);
        }

        private void SettingsBTN_Click(object sender, RoutedEventArgs e)
        {
            new Settings().ShowDialog();
        }

        private void SwitchBTN_Click(object sender, RoutedEventArgs e)
        {
            // A ticked item means the mod should be enabled. A file is renamed only when it is
            // found in the opposite state, so mods already in the right state are left alone.
            string path = SelectedPath();
            foreach (string mod in ModList.Items)
            {
                string enabled = Path.Combine(path, mod);
                bool ticked = ModList.SelectedItems.Contains(mod);
                if (ticked && File.Exists(enabled + ".disabled"))
                {
                    File.Move(enabled + ".disabled", enabled);
                }
                else if (!ticked && File.Exists(enabled))
                {
                    File.Move(enabled, enabled + ".disabled");
                }
            }
        }

        private void SaveStateBTN_Click(object sender, RoutedEventArgs e)
        {
            // An empty answer saves nothing.
            string name = MessageTextBox.Show("Name of the mod state to save");
            if (name != "")
            {
                // The ticked names are saved, and these are the enabled file names shown in the
                // list.
                ModState.Save(name, ModList.SelectedItems);
            }
        }

        private void LoadStateBTN_Click(object sender, RoutedEventArgs e)
        {
            string name = MessageTextBox.Show("Name of the mod state to load");
            if (name == "")
            {
                return;
            }
            string[] mods;
            try
            {
                mods = ModState.Read(name);
            }
            catch (FileNotFoundException)
            {
                _ = MessageBox.Show("Error: There is no mod state named " + name);
                return;
            }
            // Only names present in both the state and the list are ticked, and saved names with
            // no matching file are ignored. Loading changes ticks only, and files are renamed when
            // Switch is pressed.
            ModList.SelectedItems.Clear();
            foreach (string mod in ModList.Items)
            {
                if (Array.IndexOf(mods, mod) >= 0)
                {
                    ModList.SelectedItems.Add(mod);
                }
            }
        }
    }
}
