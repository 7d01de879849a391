/*
 * Creates a double-buffered RGBA OpenGL context on a window handle and makes it current at once,
 * using WGL on Windows and GLX elsewhere. The Windows field fixes the platform once per process,
 * and every method branches on it. Callers make the context current before drawing each frame and
 * swap buffers afterwards. The static GetProcAddress is handed to Gl.Load once a context is
 * current.
 */
using System;
using System.Runtime.InteropServices;

namespace AxiomScreensaver {
    // --- GL-context -----------------------------------------------------
    // Eigen dubbelgebufferde RGBA-context op een vensterhandle: WGL op
    // Windows, GLX op X11 (Mono, waar Handle het X-venster is).
    internal sealed class GlContext {
        /// <summary>
        /// Any platform other than Win32NT takes the X11 branch, including the glX imports below,
        /// which resolve through the mapped GL library.
        /// </summary>
        private static readonly bool Windows = Environment.OSVersion.Platform == PlatformID.Win32NT;
        // Windows: de DC van het venster; X11: het venster zelf.
        private readonly IntPtr _drawable;
        /// <summary>
        /// Set only on X11, where every GLX call needs the display connection; on Windows it stays
        /// IntPtr.Zero.
        /// </summary>
        private readonly IntPtr _display;
        private readonly IntPtr _context;

        public GlContext(IntPtr handle) {
            if (Windows) {
                _drawable = GetDC(handle);
                PixelFormatDescriptor pfd = new PixelFormatDescriptor();
                // nSize must equal the descriptor size, which the struct's Size = 40 fixes; the
                // fields left unset stay zero.
                pfd.nSize = 40;
                pfd.nVersion = 1;
                pfd.dwFlags = 0x25; // PFD_DRAW_TO_WINDOW | PFD_SUPPORT_OPENGL | PFD_DOUBLEBUFFER
                pfd.cColorBits = 32; // iPixelType 0 = PFD_TYPE_RGBA
                // ChoosePixelFormat returns the closest format index the driver offers.
                // SetPixelFormat then binds it to the DC, and this has to happen before
                // wglCreateContext, which needs a DC with a pixel format.
                SetPixelFormat(_drawable, ChoosePixelFormat(_drawable, ref pfd), ref pfd);
                _context = wglCreateContext(_drawable);
            } else {
                _drawable = handle;
                _display = XOpenDisplay(IntPtr.Zero);
                int[] attribs = { 4, 5, 0 }; // GLX_RGBA, GLX_DOUBLEBUFFER, None
                IntPtr visual = glXChooseVisual(_display, XDefaultScreen(_display), attribs);
                // The last argument requests direct rendering; IntPtr.Zero means no context is
                // shared.
                _context = glXCreateContext(_display, visual, IntPtr.Zero, true);
            }
            MakeCurrent();
        }

        public void MakeCurrent() {
            if (Windows) wglMakeCurrent(_drawable, _context);
            else glXMakeCurrent(_display, _drawable, _context);
        }

        public void SwapBuffers() {
            if (Windows) GdiSwapBuffers(_drawable);
            else glXSwapBuffers(_display, _drawable);
        }

        // Voor Gl.Load; geldig zodra een context actief is.
        public static IntPtr GetProcAddress(string name) {
            return Windows ? wglGetProcAddress(name) : glXGetProcAddress(name);
        }

        // PIXELFORMATDESCRIPTOR: 40 bytes, alleen de gebruikte velden benoemd.
        [StructLayout(LayoutKind.Sequential, Size = 40)]
        private struct PixelFormatDescriptor {
            /// <summary>
            /// These fields sit at the offsets of the native structure's first members: two
            /// ushorts, a uint, then two bytes. The rest of the 40 bytes is zero.
            /// </summary>
            public ushort nSize, nVersion;
            public uint dwFlags;
            public byte iPixelType, cColorBits;
        }

        [DllImport("user32.dll")] private static extern IntPtr GetDC(IntPtr hwnd);
        [DllImport("gdi32.dll")] private static extern int ChoosePixelFormat(IntPtr hdc, ref PixelFormatDescriptor pfd);
        [DllImport("gdi32.dll")] private static extern bool SetPixelFormat(IntPtr hdc, int format, ref PixelFormatDescriptor pfd);
        /// <summary>
        /// Renamed on import so it does not clash with the instance method SwapBuffers.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "SwapBuffers")] private static extern bool GdiSwapBuffers(IntPtr hdc);
        [DllImport("opengl32.dll")] private static extern IntPtr wglCreateContext(IntPtr hdc);
        [DllImport("opengl32.dll")] private static extern bool wglMakeCurrent(IntPtr hdc, IntPtr context);
        [DllImport("opengl32.dll")] private static extern IntPtr wglGetProcAddress(string name);

        [DllImport("libX11")] private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] private static extern int XDefaultScreen(IntPtr display);
        [DllImport("opengl32.dll")] private static extern IntPtr glXChooseVisual(IntPtr display, int screen, int[] attribs);
        [DllImport("opengl32.dll")] private static extern IntPtr glXCreateContext(IntPtr display, IntPtr visual, IntPtr share, bool direct);
        [DllImport("opengl32.dll")] private static extern bool glXMakeCurrent(IntPtr display, IntPtr drawable, IntPtr context);
        [DllImport("opengl32.dll")] private static extern void glXSwapBuffers(IntPtr display, IntPtr drawable);
        [DllImport("opengl32.dll")] private static extern IntPtr glXGetProcAddress(string name);
    }
}
