/*
 * Tests the shader text helpers, which need no GL context.
 */
using Xunit;

namespace AxiomScreensaver.Tests {
    public class ShadersTests {
        [Fact]
        public void PrepareWritesTheVersionLineAndDropsPrecision() {
            string src = "  #ifdef GL_FRAGMENT_PRECISION_HIGH\r\n  precision highp float;\r\n  #else\r\n"
                + "  precision mediump float;\r\n  #endif\r\nprecision highp float;\r\n    uniform vec2 uRes;";
            // The whole precision block and the loose precision line are removed. CRLF becomes LF,
            // the kept line keeps its indent, and a newline ends the output.
            Assert.Equal("#version 120\n    uniform vec2 uRes;\n", Shaders.Prepare(src));
            Assert.Equal("#version 120\n\n", Shaders.Prepare(""));
        }

        [Fact]
        public void UnknownThemeGetsPi() {
            // Unknown theme names fall back to the Pi shader, and a null theme is labelled Pi.
            Assert.Equal(Shaders.PI, Shaders.FragmentFor("nope"));
            Assert.Equal("Pi", Shaders.ThemeLabel(null));
        }
    }
}
