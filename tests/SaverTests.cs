/*
 * End-to-end tests that start the real saver on its own STA thread, wait for its first frame on
 * the primary screen, and then judge the output from screen captures or by sending it an X key
 * event. Saver owns the thread and stops it on dispose. Sample and WaitForFrame read a coarse
 * pixel grid from the top half of the screen.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace AxiomScreensaver.Tests {
    // Runs the saver as Main does with /s, on its own thread, and reads what it drew off the X screen.
    public class SaverTests {
        private static readonly Rectangle Screen0 = Screen.PrimaryScreen.Bounds;

        private sealed class Saver : IDisposable {
            public readonly Thread Thread;

            public Saver(string theme) {
                // Program.Run blocks inside Application.Run, so it needs a thread of its own.
                // WinForms needs that thread to be STA, and the apartment has to be set before
                // Start.
                Thread = new Thread(() => Program.Run(theme));
                Thread.SetApartmentState(ApartmentState.STA);
                Thread.Start();
            }

            public void Dispose() {
                // Application.Exit is marshalled onto the saver thread through the first open
                // form. If the thread has already ended, for example after a key press, only the
                // join runs, and it waits at most 10 seconds.
                if (Thread.IsAlive) Application.OpenForms[0].Invoke(new MethodInvoker(Application.Exit));
                Thread.Join(10000);
            }
        }

        private static Bitmap Capture(Rectangle r) {
            Bitmap bmp = new Bitmap(r.Width, r.Height);
            using (Graphics g = Graphics.FromImage(bmp)) g.CopyFromScreen(r.Location, Point.Empty, r.Size);
            return bmp;
        }

        // Every 16th pixel of the top half, away from the watermark.
        private static Color[] Sample() {
            using (Bitmap bmp = Capture(new Rectangle(Screen0.X, Screen0.Y, Screen0.Width, Screen0.Height / 2))) {
                // Takes one sample per 16-pixel cell, rounding down. For example, a 1920x1080
                // screen gives a 1920x540 capture with 120 columns and 33 rows, which is 3960
                // colours. Index i maps to x = (i % 120) * 16 and y = (i / 120) * 16.
                Color[] colors = new Color[(bmp.Width / 16) * (bmp.Height / 16)];
                for (int i = 0; i < colors.Length; i++)
                    colors[i] = bmp.GetPixel(i % (bmp.Width / 16) * 16, i / (bmp.Width / 16) * 16);
                return colors;
            }
        }

        // Waits for the first frame: the screen is no longer one flat colour.
        private static bool WaitForFrame() {
            Stopwatch waited = Stopwatch.StartNew();
            while (waited.Elapsed.TotalSeconds < 20) {
                Color[] colors = Sample();
                // A frame counts as drawn once the brightest and darkest samples differ in
                // brightness by more than 0.12.
                if (colors.Max(c => c.GetBrightness()) - colors.Min(c => c.GetBrightness()) > 0.12f) return true;
                Thread.Sleep(200);
            }
            return false;
        }

        [Theory]
        [InlineData("axiom-pi")]
        [InlineData("axiom-root")]
        [InlineData("axiom-fractal")]
        [InlineData("axiom-vector")]
        [InlineData("axiom-topology")]
        [InlineData("axiom-tensor")]
        [InlineData("dark-fluid-rgb")]
        public void EachThemeDrawsAFrame(string theme) {
            using (new Saver(theme)) Assert.True(WaitForFrame());
        }

        [Fact]
        public void FluidRgbIsColouredAndTurnsItsHues() {
            using (new Saver("dark-fluid-rgb")) {
                Assert.True(WaitForFrame());
                Color[] before = Sample();
                Thread.Sleep(2000);
                Color[] after = Sample();
                Assert.True(before.Average(c => c.GetBrightness()) > 0.15f);
                Assert.True(before.Average(c => c.GetSaturation()) > 0.15f);
                // Hue distance around the colour circle, in degrees.
                double turn = before.Zip(after, (a, b) => 180 - Math.Abs(Math.Abs(a.GetHue() - b.GetHue()) - 180)).Average();
                Assert.True(turn > 20, "hues turned " + turn);
            }
        }

        // Pixels of the watermark's fill: the Pi shader keeps this corner dark.
        private static int BrightCornerPixels() {
            int n = 0;
            // Covers a 300x90 box in the bottom-right corner of the primary screen, counting every
            // pixel with red above 60.
            using (Bitmap bmp = Capture(new Rectangle(Screen0.Right - 300, Screen0.Bottom - 90, 300, 90)))
                for (int y = 0; y < bmp.Height; y++)
                    for (int x = 0; x < bmp.Width; x++)
                        if (bmp.GetPixel(x, y).R > 60) n++;
            return n;
        }

        [Fact]
        public void WatermarkShowsBeforeTwelveSecondsOnly() {
            Stopwatch started = Stopwatch.StartNew();
            using (new Saver("axiom-pi")) {
                Assert.True(WaitForFrame());
                Assert.True(BrightCornerPixels() > 50);
                // The 14 seconds count from before the saver thread starts. The saver's own clock
                // starts later, when its form is built, so this check lands slightly before 14
                // seconds of saver time.
                Thread.Sleep(TimeSpan.FromSeconds(14) - started.Elapsed);
                Assert.Equal(0, BrightCornerPixels());
            }
        }

        [Fact]
        public void KeyPressClosesTheSaver() {
            using (Saver saver = new Saver("axiom-pi")) {
                Assert.True(WaitForFrame());
                Form form = Application.OpenForms[0];
                // The handle is read through Invoke on the form's own thread.
                IntPtr window = (IntPtr)form.Invoke(new Func<IntPtr>(() => form.Handle));
                IntPtr display = XOpenDisplay(IntPtr.Zero);
                // XKeyEvent for the key "a", laid out as the 24 longs of an XEvent.
                long[] keyPress = new long[24];
                keyPress[0] = 2; // KeyPress
                keyPress[3] = (long)display;
                keyPress[4] = (long)window;
                keyPress[5] = (long)XDefaultRootWindow(display);
                // In the 64-bit XKeyEvent layout, this long holds state in its low 32 bits and
                // keycode in its high 32 bits. The shift stores the keycode and leaves state at 0.
                keyPress[10] = (long)XKeysymToKeycode(display, (IntPtr)0x61) << 32;
                keyPress[11] = 1; // same_screen
                // XCloseDisplay flushes this queued request to the server.
                XSendEvent(display, window, false, (IntPtr)1, keyPress); // KeyPressMask
                XCloseDisplay(display);
                // The saver's KeyDown handler calls Application.Exit, so the run thread should end
                // within these 5 seconds.
                Assert.True(saver.Thread.Join(5000));
            }
        }

        [DllImport("libX11")] private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] private static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11")] private static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
        [DllImport("libX11")] private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, long[] ev);
        [DllImport("libX11")] private static extern int XCloseDisplay(IntPtr display);
    }
}
