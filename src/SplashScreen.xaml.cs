/*
 * Startup splash that fades in with a wait cursor, loads saved profiles once it has loaded, and
 * two seconds later opens MainWindow. When the main window finishes loading, the splash fades out
 * and closes itself, so the main window is on screen before the splash goes away.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace GTAModSwitcher2
{
    /// <summary>
    /// Interaction logic for SplashScreen.xaml
    /// </summary>
    public partial class SplashScreen : Window
    {
        /// <summary>
        /// Acts as a one-shot delay: it is stopped on its first tick so MainWindow is created only
        /// once.
        /// </summary>
        private readonly DispatcherTimer SplashStartup = new DispatcherTimer();
        public SplashScreen()
        {
            InitializeComponent();
            Opacity = 0;
            var openWindow = new DispatcherTimer();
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
            Cursor = Cursors.Wait;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs first so that Storage already holds the saved slots when MainWindow is created
            // two seconds later.
            Storage.Import();

            //has to wait 2 seconds because it looks weird how fast the second window appears
            SplashStartup.Interval = new TimeSpan(0, 0, 2);
            SplashStartup.Tick += new EventHandler(SplashStartup_Tick);
            SplashStartup.Start();
        }

        private void SplashStartup_Tick(object sender, EventArgs e)
        {

            var main = new MainWindow()
            {
                ShowActivated = true
            };
            main.Loaded += mainWindowLoaded;
            main.Show();
            SplashStartup.Stop();//Stops the Timer;
        }
        /// <summary>
        /// Triggered by the main window's Loaded event; fades this splash out by 0.05 per tick and
        /// closes it at zero opacity.
        /// </summary>
        private void mainWindowLoaded(object sender, RoutedEventArgs e)
        {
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
    }
}
