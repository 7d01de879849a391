using System;
using System.Drawing;
using System.Windows.Forms;

namespace AxiomScreensaver {
    // --- Schermbeveiligingsvenster --------------------------------------
    // Randloos, schermvullend en bovenop, met een eigen GL-context; tekent
    // ~60x per seconde het thema met het watermerk erover en sluit alles
    // bij een toets, een muisknop of een muisbeweging van meer dan 4 px.
    internal sealed class SaverForm : System.Windows.Forms.Form {
        private readonly GlContext _gl;
        private readonly uint _program;
        private readonly int _uRes;
        private readonly int _uTime;
        private readonly Watermark _watermark;
        private readonly System.Diagnostics.Stopwatch _clock = System.Diagnostics.Stopwatch.StartNew();
        private readonly System.Drawing.Point _mouseStart = System.Windows.Forms.Cursor.Position;
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();

        public SaverForm(System.Drawing.Rectangle bounds, string theme) {
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Bounds = bounds;
            TopMost = true;
            ShowInTaskbar = false;
            // GL tekent alles; WinForms wist of schildert niets.
            SetStyle(ControlStyles.Opaque | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);

            _gl = new GlContext(Handle);
            Gl.Load(GlContext.GetProcAddress);
            _program = BuildProgram(Shaders.Prepare(Shaders.VERT), Shaders.Prepare(Shaders.FragmentFor(theme)));
            _uRes = Gl.GetUniformLocation(_program, "uRes");
            _uTime = Gl.GetUniformLocation(_program, "uTime");
            // Fluid RGB is de LSD-variant: een palet van diep naar helder (uC3 het helderst) met draaiende tint.
            if (theme == "dark-fluid-rgb") {
                Gl.UseProgram(_program);
                Gl.Uniform3f(Gl.GetUniformLocation(_program, "uDark"), 0.015f, 0.012f, 0.03f);
                Gl.Uniform3f(Gl.GetUniformLocation(_program, "uC1"), 0.05f, 0.10f, 0.45f);
                Gl.Uniform3f(Gl.GetUniformLocation(_program, "uC2"), 0.05f, 0.55f, 0.35f);
                Gl.Uniform3f(Gl.GetUniformLocation(_program, "uC3"), 1.0f, 0.80f, 0.55f);
                Gl.Uniform3f(Gl.GetUniformLocation(_program, "uC4"), 0.90f, 0.20f, 0.30f);
                Gl.Uniform1f(Gl.GetUniformLocation(_program, "uLsd"), 1f);
            }
            _watermark = new Watermark(theme);

            KeyDown += delegate { Application.Exit(); };
            MouseDown += delegate { Application.Exit(); };
            MouseMove += delegate {
                System.Drawing.Point p = System.Windows.Forms.Cursor.Position;
                if (Math.Abs(p.X - _mouseStart.X) > 4 || Math.Abs(p.Y - _mouseStart.Y) > 4) Application.Exit();
            };
            _timer.Interval = 16;
            _timer.Tick += delegate { Render(); };
            _timer.Start();
        }

        // Windows: een eigen DC per venster (CS_OWNDC), zodat de DC van de GL-context geldig blijft.
        protected override CreateParams CreateParams {
            get {
                CreateParams cp = base.CreateParams;
                cp.ClassStyle |= 0x20;
                return cp;
            }
        }

        private void Render() {
            _gl.MakeCurrent();
            int w = ClientSize.Width, h = ClientSize.Height;
            float time = (float)_clock.Elapsed.TotalSeconds;
            Gl.glViewport(0, 0, w, h);
            Gl.UseProgram(_program);
            Gl.Uniform2f(_uRes, w, h);
            Gl.Uniform1f(_uTime, time);
            // aPos is attribuut 0, en dat zet glVertex2f.
            Gl.glBegin(7u); // GL_QUADS
            Gl.glVertex2f(-1f, -1f); Gl.glVertex2f(1f, -1f); Gl.glVertex2f(1f, 1f); Gl.glVertex2f(-1f, 1f);
            Gl.glEnd();
            _watermark.Draw(w, h, time);
            _gl.SwapBuffers();
        }

        private static uint BuildProgram(string vertex, string fragment) {
            uint program = Gl.CreateProgram();
            Gl.AttachShader(program, Compile(35633u, vertex));   // GL_VERTEX_SHADER
            Gl.AttachShader(program, Compile(35632u, fragment)); // GL_FRAGMENT_SHADER
            Gl.BindAttribLocation(program, 0u, "aPos");
            Gl.LinkProgram(program);
            int ok;
            Gl.GetProgramiv(program, 35714u, out ok); // GL_LINK_STATUS
            if (ok == 0) Fail(Gl.GetProgramInfoLog, program);
            return program;
        }

        private static uint Compile(uint type, string source) {
            uint shader = Gl.CreateShader(type);
            Gl.ShaderSource(shader, 1, new string[] { source }, null);
            Gl.CompileShader(shader);
            int ok;
            Gl.GetShaderiv(shader, 35713u, out ok); // GL_COMPILE_STATUS
            if (ok == 0) Fail(Gl.GetShaderInfoLog, shader);
            return shader;
        }

        // Een fout bij compileren of linken toont de infolog en stopt het programma.
        private static void Fail(Gl.GetInfoLogFn getLog, uint name) {
            System.Text.StringBuilder log = new System.Text.StringBuilder(8192);
            int length;
            getLog(name, log.Capacity, out length, log);
            MessageBox.Show(log.ToString(), "AxiomScreensaver", MessageBoxButtons.OK, MessageBoxIcon.Error);
            Environment.Exit(1);
        }
    }
}
