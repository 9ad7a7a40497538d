/*
 * Settings window with a dark-mode switch that recolors only this window, plus dragging,
 * minimizing and a fading close.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace GTAModSwitcher2
{
    /// <summary>
    /// Interaction logic for Settings.xaml
    /// </summary>
    public partial class Settings : Window
    {
        public Settings()
        {
            InitializeComponent();
        }
        private void Navigation_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
        private void CloseBTN_Click(object sender, RoutedEventArgs e)
        {
            // This window has no fade-in, so the fade-out starts from whatever opacity the window
            // has, lowering it by 0.05 per tick and closing once it reaches zero.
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

        private void Darkmode_Click(object sender, EventArgs e)
        {
            // IsChecked is a nullable bool, so an indeterminate switch counts as off; on gives a
            // dark grey background (75,75,75) with white text, and off restores white with black.
            if (DarkmodeSwitch.IsChecked == true)
            {
                OuterArea.Background = new SolidColorBrush(Color.FromRgb(75, 75, 75));
                Foreground = Brushes.White;
            }
            else
            {
                OuterArea.Background = Brushes.White;
                Foreground = Brushes.Black;
            }
        }
    }
}
