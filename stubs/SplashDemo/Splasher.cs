// Stand-in for the SplashDemo splash helper (not served by any registry): shows the splash window
// it is given and closes it.
using System.Windows;

namespace SplashDemo
{
    public static class Splasher
    {
        public static Window Splash { get; set; }

        public static void ShowSplash()
        {
            if (Splash != null)
                Splash.Show();
        }

        public static void CloseSplash()
        {
            if (Splash != null)
            {
                Splash.Close();
                Splash = null;
            }
        }
    }
}
