/*
 * Binds the OpenGL calls the saver uses. The GL 1.1 entry points are imported statically. The
 * shader and uniform calls are delegate fields, and they stay null until Load fills them. Load has
 * to run after a context is current, because the addresses come from that context's driver.
 * Callers then compile and link through the delegate fields and draw with the immediate-mode
 * imports.
 */
using System;
using System.Runtime.InteropServices;

namespace AxiomScreensaver {
    // --- OpenGL-binding -------------------------------------------------
    // GL 1.1 staat in opengl32.dll (buiten Windows via de dllmap in App.config
    // libGL.so.1). De GL 2.0-functies exporteert opengl32.dll niet: Load zoekt
    // ze op bij de driver zodra er een context actief is.
    static class Gl {
        [DllImport("opengl32.dll")] public static extern void glEnable(uint cap);
        [DllImport("opengl32.dll")] public static extern void glDisable(uint cap);
        [DllImport("opengl32.dll")] public static extern void glBlendFunc(uint sfactor, uint dfactor);
        /// <summary>
        /// Writes n new texture names into the caller's array, so the array needs at least n slots.
        /// </summary>
        [DllImport("opengl32.dll")] public static extern void glGenTextures(int n, uint[] textures);
        [DllImport("opengl32.dll")] public static extern void glBindTexture(uint target, uint texture);
        [DllImport("opengl32.dll")] public static extern void glTexEnvi(uint target, uint pname, int param);
        [DllImport("opengl32.dll")] public static extern void glTexParameteri(uint target, uint pname, int param);
        [DllImport("opengl32.dll")] public static extern void glTexImage2D(uint target, int level, int internalFormat,
            int width, int height, int border, uint format, uint type, byte[] pixels);
        [DllImport("opengl32.dll")] public static extern void glColor4f(float r, float g, float b, float a);
        [DllImport("opengl32.dll")] public static extern void glBegin(uint mode);
        [DllImport("opengl32.dll")] public static extern void glEnd();
        [DllImport("opengl32.dll")] public static extern void glTexCoord2f(float s, float t);
        [DllImport("opengl32.dll")] public static extern void glVertex2f(float x, float y);
        [DllImport("opengl32.dll")] public static extern void glViewport(int x, int y, int width, int height);

        /// <summary>
        /// Returns one fresh texture name by passing a one-element array to glGenTextures and
        /// reading back its single slot.
        /// </summary>
        public static uint GenTexture() {
            uint[] names = new uint[1];
            glGenTextures(1, names);
            return names[0];
        }

        /// <summary>
        /// These delegate types mirror the C prototypes of the GL 2.0 functions. NameFn serves
        /// every call that takes just one object name, such as CompileShader, LinkProgram and
        /// UseProgram.
        /// </summary>
        public delegate uint CreateShaderFn(uint type);
        public delegate uint CreateProgramFn();
        public delegate void NameFn(uint name);
        public delegate void AttachShaderFn(uint program, uint shader);
        public delegate void ShaderSourceFn(uint shader, int count, string[] sources, int[] lengths);
        /// <summary>
        /// The shader and program variants share GetivFn and GetInfoLogFn, so one routine can read
        /// either kind of status or log.
        /// </summary>
        public delegate void GetivFn(uint name, uint pname, out int param);
        public delegate void GetInfoLogFn(uint name, int maxLength, out int length, System.Text.StringBuilder log);
        public delegate void BindAttribLocationFn(uint program, uint index, string name);
        public delegate int GetUniformLocationFn(uint program, string name);
        public delegate void Uniform1fFn(int location, float x);
        public delegate void Uniform2fFn(int location, float x, float y);
        public delegate void Uniform3fFn(int location, float x, float y, float z);

        // Elk veld heet als de GL-functie zonder "gl"-voorvoegsel.
        public static CreateShaderFn CreateShader;
        public static ShaderSourceFn ShaderSource;
        public static NameFn CompileShader;
        public static GetivFn GetShaderiv;
        public static GetInfoLogFn GetShaderInfoLog;
        public static CreateProgramFn CreateProgram;
        public static AttachShaderFn AttachShader;
        public static BindAttribLocationFn BindAttribLocation;
        public static NameFn LinkProgram;
        public static GetivFn GetProgramiv;
        public static GetInfoLogFn GetProgramInfoLog;
        public static NameFn UseProgram;
        public static GetUniformLocationFn GetUniformLocation;
        public static Uniform1fFn Uniform1f;
        public static Uniform2fFn Uniform2f;
        public static Uniform3fFn Uniform3f;

        /// <summary>
        /// Fills every public field of Gl by reflection. Each field name gets the "gl" prefix, its
        /// address is looked up, and a delegate of the field's own type is built over it; for
        /// example, the field UseProgram resolves glUseProgram. The nested delegate types are not
        /// fields, so they are skipped. A zero address makes GetDelegateForFunctionPointer throw,
        /// so Load fails if the driver lacks any name. Any new public field must therefore carry
        /// the exact name of a GL function.
        /// </summary>
        public static void Load(Func<string, IntPtr> getProcAddress) {
            foreach (System.Reflection.FieldInfo f in typeof(Gl).GetFields()) {
                f.SetValue(null, Marshal.GetDelegateForFunctionPointer(getProcAddress("gl" + f.Name), f.FieldType));
            }
        }
    }
}
