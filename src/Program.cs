using System;
using System.Windows.Forms;

namespace AxiomScreensaver {
    static class Program {
        // Windows start een schermbeveiliging met /s (tonen), /c of /c:1234
        // (instellingen) en /p 1234 (voorbeeld in het instellingenvenster).
        [STAThread]
        static void Main(string[] args) {
            string mode = args.Length > 0 ? args[0].ToLowerInvariant() : "/c";
            // Geen voorbeeld: zo start het instellingenvenster de saver niet schermvullend.
            if (mode.StartsWith("/p")) return;
            string theme = Shaders.ThemeFromExeName();
            if (mode.StartsWith("/s")) {
                Run(theme);
                return;
            }
            MessageBox.Show("Theme: " + Shaders.ThemeLabel(theme) + "\nThis screensaver has no settings.", "AxiomScreensaver");
        }

        // Een venster per scherm; Application.Exit bij invoer sluit ze allemaal.
        internal static void Run(string theme) {
            Screen[] screens = Screen.AllScreens;
            for (int i = 1; i < screens.Length; i++) new SaverForm(screens[i].Bounds, theme).Show();
            Cursor.Hide();
            Application.Run(new SaverForm(screens[0].Bounds, theme));
        }
    }
}
