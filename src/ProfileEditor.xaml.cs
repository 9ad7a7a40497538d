/*
 * Edits the profile slot chosen by Storage.SelectedProfile. The constructor starts a fade-in and
 * copies the slot's picture, name and game folder into the controls, and ContinueBTN_Click writes
 * them back and saves all three slots through Storage.Export. Typing a name requests an avatar
 * image over the network for that name, shows the default logo from the XAML meanwhile, and swaps
 * in the picture when its download completes. The folder is picked by choosing the game executable
 * in a file dialog and keeping its directory. Pictures are stored as base64 PNG text made by
 * Storage.CreateImagePacked and decoded by Storage.GetImagePacked.
 */
using Microsoft.Win32;

using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace GTAModSwitcher2
{
    /// <summary>
    /// Interaction logic for ProfileEditor.xaml
    /// </summary>
    public partial class ProfileEditor : Window
    {
        /// <summary>
        /// Holds the most recent avatar request; the download handler compares against it to drop
        /// stale responses.
        /// </summary>
        private BitmapImage bitmap = new BitmapImage();
        private ImageSource logo;
        /// <summary>
        /// Fade-in timer, kept as a field so the close button can stop it.
        /// </summary>
        private readonly DispatcherTimer openWindow = new DispatcherTimer();
        public ProfileEditor()
        {
            InitializeComponent();
            Opacity = 0;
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
            // Keeps the logo that the XAML brush starts with as the fallback avatar.
            logo = PicturePreviewRounded.ImageSource;
            // Runs after logo is captured because LoadProfile uses it when the slot has no
            // picture; setting the name box here fires IngameNameTB_TextChanged while IsLoaded is
            // still false.
            LoadProfile();
        }
        private void Navigation_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
        private void CloseBTN_Click(object sender, RoutedEventArgs e)
        {
            // A fade-in still running would undo each step of the fade-out.
            openWindow.Stop();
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
                    Close();
                }
            };
            closeWindow.Start();
        }

        private void MinimizeBTN_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Starts a new image request on every text change, so typing three letters issues three
        /// requests and only the last one can update the preview.
        /// </summary>
        private void IngameNameTB_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            bitmap = new BitmapImage();
            try
            {

                bitmap.BeginInit();
                // The name is lowercased and inserted as a path segment of the request address.
                bitmap.UriSource = new Uri("https://a.rsg.sc//n/" + IngameNameTB.Text.ToLower() + "/n", UriKind.Absolute);
                bitmap.EndInit();

                // Only the download for the current text sets the preview; an older request
                // finishing later is ignored.
                bitmap.DownloadCompleted += delegate (object downloaded, EventArgs args)
                {
                    if (downloaded == bitmap)
                    {
                        PicturePreviewRounded.ImageSource = bitmap;
                    }
                };
            }
            catch
            {
            }
            // Runs right after the request starts, so the fallback shows until DownloadCompleted
            // replaces it; when LoadProfile sets the name before the window loads, the stored
            // picture stays.
            if (IsLoaded)
            {
                PicturePreviewRounded.ImageSource = logo;
            }
        }

        /// <summary>
        /// Saves only the slot matching SelectedProfile; any other value does nothing. Each branch
        /// rejects an empty or missing folder with a message box and keeps the window open.
        /// Otherwise it stores the picture as base64 PNG, the name (or "Profile N" when blank, e.g.
        /// "Profile 2" for slot 2) and the folder, writes every slot to disk, then closes without
        /// the fade-out.
        /// </summary>
        private void ContinueBTN_Click(object sender, RoutedEventArgs e)
        {
            if (Storage.SelectedProfile == 1)
            {
                if ((FolderPathTB.Text != "") && Directory.Exists(FolderPathTB.Text))
                {
                    // Falls back to the logo when no image is shown.
                    Storage.Profile1.Picture = PicturePreviewRounded.ImageSource != null
                        ? Storage.CreateImagePacked(PicturePreviewRounded.ImageSource)
                        : Storage.CreateImagePacked(logo);
                    Storage.Profile1.Name = IngameNameTB.Text != "" ? IngameNameTB.Text : "Profile 1";
                    Storage.Profile1.Path = FolderPathTB.Text;
                    Storage.Export();
                    Close();
                }
                else
                {
                    _ = MessageBox.Show("Error: You can not continue without adding a folderpath which exists");
                }
            }
            if (Storage.SelectedProfile == 2)
            {
                if ((FolderPathTB.Text != "") && Directory.Exists(FolderPathTB.Text))
                {
                    Storage.Profile2.Picture = PicturePreviewRounded.ImageSource != null
                        ? Storage.CreateImagePacked(PicturePreviewRounded.ImageSource)
                        : Storage.CreateImagePacked(logo);
                    Storage.Profile2.Name = IngameNameTB.Text != "" ? IngameNameTB.Text : "Profile 2";
                    Storage.Profile2.Path = FolderPathTB.Text;
                    Storage.Export();
                    Close();
                }
                else
                {
                    _ = MessageBox.Show("Error: You can not continue without adding a folderpath which exists");
                }
            }
            if (Storage.SelectedProfile == 3)
            {
                if ((FolderPathTB.Text != "") && Directory.Exists(FolderPathTB.Text))
                {
                    Storage.Profile3.Picture = PicturePreviewRounded.ImageSource != null
                        ? Storage.CreateImagePacked(PicturePreviewRounded.ImageSource)
                        : Storage.CreateImagePacked(logo);
                    Storage.Profile3.Name = IngameNameTB.Text != "" ? IngameNameTB.Text : "Profile 3";
                    Storage.Profile3.Path = FolderPathTB.Text;
                    Storage.Export();
                    Close();
                }
                else
                {
                    _ = MessageBox.Show("Error: You can not continue without adding a folderpath which exists");
                }
            }
        }

        /// <summary>
        /// Copies the selected slot into the controls; an empty stored picture shows the default
        /// logo instead of decoding an empty base64 string.
        /// </summary>
        private void LoadProfile()
        {
            if (Storage.SelectedProfile == 1)
            {
                PicturePreviewRounded.ImageSource = Storage.Profile1.Picture != ""
                    ? Storage.GetImagePacked(Storage.Profile1.Picture)
                    : logo;
                IngameNameTB.Text = Storage.Profile1.Name;
                FolderPathTB.Text = Storage.Profile1.Path;
            }
            if (Storage.SelectedProfile == 2)
            {
                PicturePreviewRounded.ImageSource = Storage.Profile2.Picture != ""
                    ? Storage.GetImagePacked(Storage.Profile2.Picture)
                    : logo;
                IngameNameTB.Text = Storage.Profile2.Name;
                FolderPathTB.Text = Storage.Profile2.Path;
            }
            if (Storage.SelectedProfile == 3)
            {
                PicturePreviewRounded.ImageSource = Storage.Profile3.Picture != ""
                    ? Storage.GetImagePacked(Storage.Profile3.Picture)
                    : logo;
                IngameNameTB.Text = Storage.Profile3.Name;
                FolderPathTB.Text = Storage.Profile3.Path;
            }
        }

        /// <summary>
        /// Lets the user pick only a file named GTA5.exe and returns its folder, e.g. choosing
        /// D:\Game\GTA5.exe gives D:\Game; cancelling returns an empty string.
        /// </summary>
        private string GetFolderPath()
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "GTA5.exe (GTA5.exe)|GTA5.exe";
            openFileDialog.Multiselect = false;
            openFileDialog.RestoreDirectory = true;
            return openFileDialog.ShowDialog() == true ? Path.GetDirectoryName(openFileDialog.FileName) : "";
        }

        private void ChoosePathBTN_Click(object sender, RoutedEventArgs e)
        {
            // A cancelled dialog clears the box, so ContinueBTN_Click will then refuse to save.
            FolderPathTB.Text = GetFolderPath();
        }
    }
}
