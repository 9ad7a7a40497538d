/*
 * Shows a borderless modal prompt that fades in, takes one line of typed text and fades out again.
 * Show clears the shared static input, blocks in ShowDialog until the window closes, then returns
 * input. OK_Click fills input from the text box just before its fade-out, so closing any other way
 * returns an empty string. The fade-in timer is a field so that both closing handlers can stop it
 * first.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace GTAModSwitcher2
{
    /// <summary>
    /// Interaction logic for MessageTextBox.xaml
    /// </summary>
    public partial class MessageTextBox : Window
    {
        /// <summary>
        /// Raises Opacity by 0.05 per tick until it reaches 1, so the fade-in takes about twenty
        /// ticks.
        /// </summary>
        private readonly DispatcherTimer openWindow = new DispatcherTimer();
        /// <summary>
        /// Static, so it carries the last answer across instances; Show resets it before each
        /// dialog so an old answer is never returned.
        /// </summary>
        public static string input = "";

        public MessageTextBox(string hint = "")
        {
            InitializeComponent();
            Opacity = 0;
            HintLabel.Content = hint;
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

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // Stored before the fade starts, so the value is already set when ShowDialog returns
            // inside Show.
            input = InputTB.Text;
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

        public static string Show(string hint = "")
        {
            input = "";
            // ShowDialog does not return until Close runs at the end of a fade-out, so input is
            // read only after the window is gone.
            new MessageTextBox(hint).ShowDialog();
            return input;
        }
    }
}
