/*
 * Holds the GLSL sources for the screensaver: one shared vertex shader and one fragment shader per
 * theme. The fragment shaders draw animated patterns from the uRes and uTime uniforms alone,
 * except FLUID, which also reads colour uniforms and a uLsd switch. ThemeFromExeName turns the
 * executable's file name into a theme string. ThemeLabel and FragmentFor map that same string to a
 * display label and to a shader source. Prepare rewrites a source for desktop GLSL 1.20 by adding
 * a version line and dropping precision statements.
 */
using System;

namespace AxiomScreensaver {
    /// <summary>
    /// Each fragment shader computes uv = gl_FragCoord / uRes. Most then centre it as p = (uv −
    /// 0.5) × (aspect, 1), so the screen centre is 0 and the height spans −0.5 to 0.5. Glow terms
    /// of the form w / (d + w) give 1 on a curve and 0.5 at distance w; in PI's rose, w = 0.0024. A
    /// vignette smoothstep(outer, inner, r) with its edges swapped gives 1 near the centre and 0
    /// past the outer radius.
    /// </summary>
    static class Shaders {
        /// <summary>
        /// The vertex shader passes the 2D attribute aPos straight through as a clip-space position
        /// with z = 0 and w = 1. The fragment shaders take no varyings from it, so they only colour
        /// the pixels that the drawn geometry covers.
        /// </summary>
        public const string VERT = @"
    attribute vec2 aPos;
    void main() { gl_Position = vec4(aPos, 0.0, 1.0); }
";

        // --- Pi-variant ---
        public const string PI = @"
    #ifdef GL_FRAGMENT_PRECISION_HIGH
    precision highp float;
    #else
    precision mediump float;
    #endif
    uniform vec2 uRes; uniform float uTime;
    // Eén ""rozetring"": rc = baseR + amp*cos(k*a + ph); dunne scherpe gloeilijn.
    float rose(float r, float a, float br, float amp, float k, float ph){
        float rc = br + amp * cos(k * a + ph);
        return 0.0024 / (abs(r - rc) + 0.0024);
    }
    void main(){
        vec2 uv = gl_FragCoord.xy / uRes.xy;
        float aspect = uRes.x / uRes.y;
        vec2 p = (uv - 0.5) * vec2(aspect, 1.0);
        p.y += 0.01; // net gecentreerd/iets lager -> onderkant met ademruimte, top licht in de header
        p /= 1.2;    // 20% groter, center blijft -> reikt dichter naar onder en iets hoger
        float t = uTime;
        float r = length(p);
        float a = atan(p.y, p.x);

        vec3 base = vec3(0.022, 0.028, 0.105);
        vec3 gold = vec3(1.0, 0.80, 0.34);
        vec3 cyan = vec3(0.32, 0.70, 1.0);
        vec3 col = base;

        float br = 0.30 + 0.018 * sin(t * 0.5);
        float g = 0.0, c = 0.0;
        g += rose(r, a, br * 0.52, 0.030,  6.0,  t * 0.34);
        g += rose(r, a, br * 0.78, 0.042, 11.0, -t * 0.27);
        g += rose(r, a, br * 1.02, 0.052, 16.0,  t * 0.21);
        c += rose(r, a, br * 0.65, 0.036,  8.0, -t * 0.40);
        c += rose(r, a, br * 0.90, 0.046, 13.0,  t * 0.30);
        c += rose(r, a, br * 1.14, 0.056, 21.0, -t * 0.19);
        col += gold * g * 0.5;
        col += cyan * c * 0.42;

        col += mix(gold, cyan, 0.5) * (0.0032 / (abs(r - br * 1.30) + 0.0032)) * 0.45;
        col += gold * (0.012 / (r + 0.012)) * 0.5 * (0.7 + 0.3 * sin(t * 2.0));

        float vig = smoothstep(1.25, 0.16, r);
        col *= mix(0.7, 1.0, vig);
        gl_FragColor = vec4(clamp(col, 0.0, 1.0), 1.0);
    }
";

        // --- Wortel-variant ---
        public const string ROOT = @"
    #ifdef GL_FRAGMENT_PRECISION_HIGH
    precision highp float;
    #else
    precision mediump float;
    #endif
    uniform vec2 uRes; uniform float uTime;
    float hash(vec2 p){ p = fract(p * vec2(123.34, 456.21)); p += dot(p, p + 45.32); return fract(p.x * p.y); }
    float noise(vec2 p){ vec2 i = floor(p), f = fract(p); vec2 u = f * f * (3.0 - 2.0 * f);
        float a = hash(i), b = hash(i + vec2(1,0)), c = hash(i + vec2(0,1)), d = hash(i + vec2(1,1));
        return mix(mix(a, b, u.x), mix(c, d, u.x), u.y); }
    float fbm(vec2 p){ float v = 0.0, a = 0.5; for (int i = 0; i < 5; i++){ v += a * noise(p); p = p * 2.0 + 1.3; a *= 0.5; } return v; }
    void main(){
        vec2 uv = gl_FragCoord.xy / uRes.xy;
        float aspect = uRes.x / uRes.y;
        vec2 p = (uv - 0.5) * vec2(aspect, 1.0);
        float t = uTime;
        float r = length(p) + 0.0009;
        float a = atan(p.y, p.x);
        float lr = log(r);

        // Rustig naar binnen stromende logaritmische spiraalarmen.
        float s1 = lr * 14.0 + a * 5.0 - t * 2.43;
        float s2 = lr * 14.0 - a * 3.0 + t * 1.71;
        // Scherpe, dunne filamenten i.p.v. zachte velden.
        float f1 = pow(0.5 + 0.5 * sin(s1), 9.0);
        float f2 = pow(0.5 + 0.5 * sin(s2), 9.0);
        float frac = fbm(p * 4.0 + t * 0.18);

        vec3 base = vec3(0.01, 0.05, 0.045);
        vec3 teal = vec3(0.15, 0.85, 0.70);
        vec3 lime = vec3(0.62, 1.0, 0.42);
        vec3 silver = vec3(0.85, 0.95, 1.0);
        vec3 col = base;
        col += teal * f1 * 0.5;
        col += lime * f2 * 0.5;
        // Felle, kraakheldere kern-vortexlijnen.
        float vortex = pow(0.5 + 0.5 * sin(lr * 14.0 + a * 5.0 - t * 2.43), 20.0);
        col += silver * vortex * 0.85;
        col += silver * (0.010 / (r + 0.010)) * 0.45;

        float vig = smoothstep(1.3, 0.12, r);
        col *= mix(0.5, 1.0, vig);
        gl_FragColor = vec4(clamp(col, 0.0, 1.0), 1.0);
    }
";

        // --- Fractal-variant: lichtgewicht Julia-lijnenfractal, GPU-only ---
        public const string FRACTAL = @"
    #ifdef GL_FRAGMENT_PRECISION_HIGH
    precision highp float;
    #else
    precision mediump float;
    #endif
    uniform vec2 uRes; uniform float uTime;
    void main(){
        vec2 uv = gl_FragCoord.xy / uRes.xy;
        float aspect = uRes.x / uRes.y;
        vec2 p = (uv - 0.5) * vec2(aspect, 1.0);
        float t = uTime * 0.16;
        p *= 1.08 + 0.030 * sin(t * 1.0);
        p += vec2(-0.18 + 0.18 * sin(t * 0.45), 0.02 + 0.12 * cos(t * 0.38));

        vec2 z = p;
        float trap = 10.0;
        float iter = 0.0;
        for (int i = 0; i < 38; i++) {
            z = vec2(z.x*z.x - z.y*z.y, 2.0*z.x*z.y) + vec2(-0.712, 0.232) + 0.010 * vec2(sin(t * 1.6), cos(t * 1.2));
            trap = min(trap, abs(length(z) - 0.58));
            if (dot(z, z) > 9.0) { iter = float(i); break; }
        }

        float edge = exp(-trap * 15.0);
        float bands = pow(0.5 + 0.5 * sin(iter * 0.34 + t * 4.2), 4.0);
        float core = smoothstep(0.0, 38.0, iter);
        vec3 base = vec3(0.035, 0.008, 0.060);
        vec3 violet = vec3(0.42, 0.16, 1.0);
        vec3 rose = vec3(1.0, 0.18, 0.78);
        vec3 ice = vec3(0.42, 0.75, 1.0);
        vec3 col = base;
        col += mix(violet, rose, bands) * edge * 0.40;
        col += ice * pow(edge, 2.4) * 0.20;
        col += mix(violet, ice, 0.45) * smoothstep(0.0, 0.85, edge) * 0.055;
        col += rose * core * 0.055;
        float vignette = smoothstep(1.34, 0.12, length((uv - 0.5) * vec2(aspect, 1.0)));
        col *= mix(0.54, 1.0, vignette);
        gl_FragColor = vec4(clamp(col, 0.0, 1.0), 1.0);
    }
";

        // --- Vector: rustige vectorvelden en dunne lijnen -----------------
        public const string VECTOR = @"
    #ifdef GL_FRAGMENT_PRECISION_HIGH
    precision highp float;
    #else
    precision mediump float;
    #endif
    uniform vec2 uRes; uniform float uTime;
    float line(float v, float width){ return 1.0 - smoothstep(0.0, width, abs(v)); }
    void main(){
        vec2 uv = gl_FragCoord.xy / uRes.xy;
        float aspect = uRes.x / uRes.y;
        vec2 p = (uv - 0.5) * vec2(aspect, 1.0);
        float t = uTime * 0.22;
        float r = length(p) + 0.001;
        float a = atan(p.y, p.x);

        vec2 q = p;
        float swirl = sin(a * 5.0 + r * 8.5 - t * 2.6);
        q += 0.10 * vec2(cos(swirl + t), sin(swirl - t));
        float gridA = line(fract(q.x * 8.0 + 0.5) - 0.5, 0.018);
        float gridB = line(fract(q.y * 8.0 + 0.5) - 0.5, 0.018);
        float diag = line(sin((q.x + q.y) * 16.0 - t * 3.0), 0.06);
        float curl = pow(0.5 + 0.5 * sin(a * 9.0 + r * 14.0 - t * 4.0), 12.0);
        float node = exp(-pow(abs(r - 0.34 - 0.035 * sin(t * 2.0)) * 22.0, 1.4));

        vec3 base = vec3(0.018, 0.021, 0.024);
        vec3 coral = vec3(1.0, 0.32, 0.25);
        vec3 blue = vec3(0.28, 0.74, 1.0);
        vec3 white = vec3(0.88, 0.98, 1.0);
        vec3 col = base;
        col += blue * (gridA + gridB) * 0.10;
        col += coral * diag * 0.15;
        col += mix(coral, blue, 0.45 + 0.35 * sin(t + a)) * curl * 0.52;
        col += white * node * 0.22;
        col *= smoothstep(1.32, 0.12, r);
        gl_FragColor = vec4(clamp(col, 0.0, 1.0), 1.0);
    }
";

        // --- Topology: weven/knopenstructuur, rustig bewegend --------------
        public const string TOPOLOGY = @"
    #ifdef GL_FRAGMENT_PRECISION_HIGH
    precision highp float;
    #else
    precision mediump float;
    #endif
    uniform vec2 uRes; uniform float uTime;
    float strand(float r, float a, float br, float amp, float k, float ph, float w){
        float rc = br + amp * cos(k * a + ph);
        return w / (abs(r - rc) + w);
    }
    void main(){
        vec2 uv = gl_FragCoord.xy / uRes.xy;
        float aspect = uRes.x / uRes.y;
        vec2 p = (uv - 0.5) * vec2(aspect, 1.0);
        float t = uTime;
        float tw = t * 0.22;
        float r = length(p) + 0.001;
        float a = atan(p.y, p.x);
        float warp = 0.13 * sin(a * 3.0 + tw * 2.0) + 0.07 * cos(a * 7.0 - tw * 1.4);
        // Binnenkant rustig houden, randen behouden hun vorm; kalmtezone ademt traag.
        float calm = 0.46 + 0.05 * sin(t * 0.25);
        warp *= smoothstep(0.05, calm, r);
        vec2 q = p + warp * vec2(cos(a + tw), sin(a - tw));
        float rq = length(q) + 0.001;
        float aq = atan(q.y, q.x);

        vec3 base = vec3(0.018, 0.022, 0.020);
        vec3 amber = vec3(0.97, 0.70, 0.26);
        vec3 teal = vec3(0.18, 0.86, 0.78);
        vec3 pearl = vec3(1.0, 0.96, 0.82);
        vec3 col = base;

        float br = 0.30 + 0.020 * sin(t * 0.4);
        float gA = 0.0, gT = 0.0;
        gA += strand(rq, aq, br * 0.56, 0.044,  3.0,  t * 0.30, 0.0026);
        gA += strand(rq, aq, br * 0.84, 0.058,  5.0, -t * 0.24, 0.0026);
        gA += strand(rq, aq, br * 1.10, 0.091,  8.0,  t * 0.18, 0.0026);
        gT += strand(rq, aq, br * 0.70, 0.050,  4.0, -t * 0.27, 0.0026);
        gT += strand(rq, aq, br * 0.97, 0.062,  7.0,  t * 0.21, 0.0026);
        gT += strand(rq, aq, br * 1.22, 0.096, 11.0, -t * 0.15, 0.0026);
        col += amber * gA * 0.46;
        col += teal * gT * 0.40;

        // Knoop-accent waar de strengen elkaar lijken te kruisen.
        col += mix(amber, teal, 0.5 + 0.5 * sin(aq * 2.0 - t * 0.25)) *
               strand(rq, aq, br * 1.38, 0.039, 2.0, t * 0.2, 0.0034) * 0.30;

        // Zachte, traag driftende mist in het centrum.
        float fogMask = smoothstep(0.58, 0.0, r);
        float fogTex = 0.55 + 0.25 * sin(a * 3.0 + t * 0.30) + 0.20 * sin(r * 7.0 - t * 0.45);
        col += mix(teal, pearl, 0.45) * fogMask * fogTex * 0.16;

        float nodes = pow(0.5 + 0.5 * sin(aq * 8.0 + rq * 16.0 + t * 0.9), 22.0) * smoothstep(0.70, 0.18, rq);
        col += pearl * nodes * 0.5;
        col += pearl * (0.010 / (r + 0.010)) * 0.4 * (0.7 + 0.3 * sin(t * 1.4));

        float vig = smoothstep(1.28, 0.14, r);
        col *= mix(0.65, 1.0, vig);
        gl_FragColor = vec4(clamp(col, 0.0, 1.0), 1.0);
    }
";

        // --- Tensor: lichtgloed-ruimtegrid in diepe paars/roze tint -------
        public const string TENSOR = @"
    #ifdef GL_FRAGMENT_PRECISION_HIGH
    precision highp float;
    #else
    precision mediump float;
    #endif
    uniform vec2 uRes; uniform float uTime;
    float glowGrid(float v, float w){
        float d = abs(fract(v + 0.5) - 0.5);
        return w / (d + w);
    }
    void main(){
        vec2 uv = gl_FragCoord.xy / uRes.xy;
        float aspect = uRes.x / uRes.y;
        vec2 p = (uv - 0.5) * vec2(aspect, 1.0);
        float t = uTime;
        float r = length(p) + 0.001;
        float bend = 0.22 / (0.20 + dot(p, p));
        vec2 q = p + bend * vec2(-p.y, p.x) * (0.24 + 0.09 * sin(t * 0.5 + r * 5.0));
        q += 0.05 * vec2(sin(p.y * 8.0 + t * 0.9), cos(p.x * 7.0 - t * 0.7));

        float gx = glowGrid(q.x * 7.0 + sin(q.y * 3.0 + t * 0.4), 0.018);
        float gy = glowGrid(q.y * 7.0 + cos(q.x * 3.0 - t * 0.4), 0.018);
        float diag1 = glowGrid((q.x + q.y) * 5.2 - t * 0.34, 0.015);
        float diag2 = glowGrid((q.x - q.y) * 5.2 + t * 0.28, 0.015);
        float pulse = pow(0.5 + 0.5 * sin(atan(q.y, q.x) * 6.0 + r * 12.0 - t * 0.9), 10.0);
        float core = 0.018 / (r + 0.018);
        float corona = 0.05 / (abs(r - 0.24) + 0.05);

        vec3 base = vec3(0.012, 0.016, 0.048);
        vec3 violet = vec3(0.60, 0.46, 1.0);
        vec3 ice = vec3(0.36, 0.90, 1.0);
        vec3 white = vec3(0.96, 0.98, 1.0);
        vec3 col = base;
        col += violet * (gx + gy) * 0.34;
        col += ice * (diag1 + diag2) * 0.26;
        col += mix(violet, ice, 0.55) * pulse * 0.46;
        col += white * core * 0.55 * (0.7 + 0.3 * sin(t * 1.1));
        col += mix(ice, violet, 0.5) * corona * 0.22;

        float vig = smoothstep(1.28, 0.12, r);
        col *= mix(0.55, 1.0, vig);
        gl_FragColor = vec4(clamp(col, 0.0, 1.0), 1.0);
    }
";

        // --- Fluid / LSD Fluid: donkere vloeistof met glanzende kleuraders -
        public const string FLUID = @"
    precision highp float;
    uniform vec2  uRes;
    uniform float uTime;
    uniform vec3  uDark;
    uniform vec3  uC1;
    uniform vec3  uC2;
    uniform vec3  uC3;
    uniform vec3  uC4;
    uniform float uLsd;

    float hash(vec2 p){
        p = fract(p * vec2(123.34, 456.21));
        p += dot(p, p + 45.32);
        return fract(p.x * p.y);
    }
    float noise(vec2 p){
        vec2 i = floor(p);
        vec2 f = fract(p);
        vec2 u = f * f * (3.0 - 2.0 * f);
        float a = hash(i);
        float b = hash(i + vec2(1.0, 0.0));
        float c = hash(i + vec2(0.0, 1.0));
        float d = hash(i + vec2(1.0, 1.0));
        return mix(mix(a, b, u.x), mix(c, d, u.x), u.y);
    }
    float fbm(vec2 p){
        float v = 0.0;
        float a = 0.5;
        for (int i = 0; i < 5; i++){
            v += a * noise(p);
            p = p * 2.02 + vec2(1.7, 9.2);
            a *= 0.5;
        }
        return v;
    }
    // Roteer de tint van een kleur (voor de LSD-variant).
    vec3 hueShift(vec3 col, float a){
        vec3 k = vec3(0.57735);
        float c = cos(a), s = sin(a);
        return col * c + cross(k, col) * s + k * dot(k, col) * (1.0 - c);
    }

    void main(){
        vec2 uv = gl_FragCoord.xy / uRes.xy;
        float aspect = uRes.x / uRes.y;
        vec2 p = vec2(uv.x * aspect, uv.y) * 2.3;
        float t = uTime * 0.09;

        // Domain warping: het veld vouwt traag over zichzelf -> vloeibaar.
        vec2 q = vec2(fbm(p + 0.5 * t),
                      fbm(p + vec2(5.2, 1.3) - 0.4 * t));
        vec2 r = vec2(fbm(p + 3.0 * q + vec2(1.7, 9.2) + 0.3 * t),
                      fbm(p + 3.0 * q + vec2(8.3, 2.8) - 0.25 * t));
        float f = fbm(p + 2.4 * r + 0.2 * t);

        vec3 col = uDark;
        col = mix(col, uC1, clamp(f * 1.5, 0.0, 1.0));
        col = mix(col, uC2, clamp(dot(q, vec2(0.7)), 0.0, 1.0));
        col = mix(col, uC4, clamp(r.x * 0.9, 0.0, 1.0));
        col = mix(col, uC3, clamp(pow(f, 2.5) * 1.3, 0.0, 1.0));

        // Glanzende aders -> moderne, ""natte"" sheen (in de heldere palet-kleur).
        float vein = pow(clamp(1.0 - abs(r.y - 0.55) * 2.6, 0.0, 1.0), 3.5);
        col += mix(uC3, vec3(1.0), 0.35) * vein * 0.22;

        // Diepte: donkerder in de dalen voor contrast.
        col *= 0.55 + 0.6 * f;

        // LSD-variant: tint draait door tijd + ruimte -> trippy vloeistof.
        if (uLsd > 0.5) {
            float a = uTime * 0.5 + (q.x + r.y) * 3.5 + uv.y * 2.0;
            col = hueShift(col, a);
            col = clamp(col * 1.18, 0.0, 1.0);
        }

        // Zachte vignet zodat de content centraal leesbaar blijft.
        float vig = smoothstep(1.35, 0.25, length(uv - vec2(0.5, 0.5)));
        col *= mix(0.62, 1.0, vig);

        gl_FragColor = vec4(col, 1.0);
    }
";

        /// <summary>
        /// Path.GetFileNameWithoutExtension strips the folder and extension, and the name is
        /// lower-cased, so matching ignores case. Example: "Axiom Fluid RGB.scr" becomes "axiom
        /// fluid rgb" and yields "dark-fluid-rgb".
        /// </summary>
        public static string ThemeFromExeName() {
            string n = System.IO.Path.GetFileNameWithoutExtension(
                System.Windows.Forms.Application.ExecutablePath).ToLowerInvariant();
            // The checks run in order and the first hit wins, so a name containing both "root" and
            // "fractal" picks "axiom-root". "wortel" is matched along with "root".
            if (n.Contains("wortel") || n.Contains("root")) return "axiom-root";
            if (n.Contains("fractal")) return "axiom-fractal";
            if (n.Contains("vector"))  return "axiom-vector";
            // The stem "topolog" matches both "topology" and "topologie".
            if (n.Contains("topolog")) return "axiom-topology";
            if (n.Contains("tensor"))  return "axiom-tensor";
            // Both words are required: a name with "fluid" but no "rgb" falls through to the Pi
            // theme.
            if (n.Contains("fluid") && n.Contains("rgb")) return "dark-fluid-rgb";
            // Every name that matches none of the checks gets the Pi theme.
            return "axiom-pi";
        }

        /// <summary>
        /// The cases use the same strings as ThemeFromExeName. Anything else, including "axiom-pi"
        /// and null, gets the label "Pi".
        /// </summary>
        public static string ThemeLabel(string theme) {
            switch (theme) {
                case "axiom-root": return "Wortel";
                case "axiom-fractal": return "Fractal";
                case "axiom-vector": return "Vector";
                case "axiom-topology": return "Topology";
                case "axiom-tensor": return "Tensor";
                case "dark-fluid-rgb": return "Fluid RGB";
                default: return "Pi";
            }
        }

        /// <summary>
        /// This switch mirrors ThemeLabel case for case, so a theme added to one also needs adding
        /// to the other. Unknown strings and null return PI. For FLUID, the caller must also supply
        /// uDark, uC1 to uC4 and uLsd, because that shader reads them.
        /// </summary>
        public static string FragmentFor(string theme) {
            switch (theme) {
                case "axiom-root": return ROOT;
                case "axiom-fractal": return FRACTAL;
                case "axiom-vector": return VECTOR;
                case "axiom-topology": return TOPOLOGY;
                case "axiom-tensor": return TENSOR;
                case "dark-fluid-rgb": return FLUID;
                default: return PI;
            }
        }

        // Desktop-GLSL 1.20 kent geen precision-qualifiers: zet #version 120
        // voorop en laat precision-regels en het GL_FRAGMENT_PRECISION_HIGH-blok weg.
        public static string Prepare(string source) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Each verbatim shader string begins with a line break right after the opening quote.
            // As a result, the added #version line stays the first line, where GLSL requires it.
            sb.Append("#version 120\n");
            // Normaliseer CRLF naar LF.
            string[] lines = source.Replace("\r\n", "\n").Split('\n');
            // This is true while lines between "#ifdef GL_FRAGMENT_PRECISION_HIGH" and the first
            // following "#endif" are being skipped.
            bool inPrecisionBlock = false;
            foreach (string rawLine in lines) {
                // Matching uses the trimmed line, so the indentation inside the verbatim strings
                // does not matter. The untrimmed rawLine is what gets copied out.
                string line = rawLine.Trim();

                if (inPrecisionBlock) {
                    // Sla het blok over tot en met de bijbehorende #endif.
                    if (line.StartsWith("#endif")) inPrecisionBlock = false;
                    // The #endif line is dropped along with the block. No line of the block
                    // reaches the output.
                    continue;
                }
                // The PI, ROOT, FRACTAL, VECTOR, TOPOLOGY and TENSOR sources open with this block.
                // FLUID has only a bare precision line, which the next check removes.
                if (line.StartsWith("#ifdef GL_FRAGMENT_PRECISION_HIGH")) {
                    inPrecisionBlock = true;
                    continue;
                }
                // Any line that starts with "precision " after trimming is dropped wherever it
                // appears, not only inside the block.
                if (line.StartsWith("precision ")) continue;

                // Kept lines are written with LF endings, whatever line endings the source had.
                sb.Append(rawLine);
                sb.Append('\n');
            }
            return sb.ToString();
        }
    }
}
