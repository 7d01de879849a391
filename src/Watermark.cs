/*
 * Renders a text watermark into a bitmap once, uploads that bitmap as an OpenGL texture, and then
 * draws it every frame as a textured quad in the bottom-right corner. The constructor runs
 * Palette, then BuildBitmap, then Upload, and keeps only the texture handle and the bitmap size.
 * Because construction issues GL calls, a GL context must already be current when it runs. Draw
 * needs only the screen size and elapsed time. It switches to the fixed-function pipeline and
 * returns early from 12 s onward.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace AxiomScreensaver {
    // --- Watermerk ------------------------------------------------------
    // Tekstwatermerk rechtsonder in beeld: de tekst wordt eenmalig met
    // System.Drawing naar een bitmap getekend (gevulde glyphs met een
    // donkere omtreklijn op een transparante achtergrond), als textuur
    // geladen en per frame met fixed-function GL als quad getekend.
    internal sealed class Watermark {
        private const string Text = "screensaver.example";
        /// <summary>
        /// This is the pen width in bitmap pixels. It also sets the padding in BuildBitmap: ceil(7)
        /// + 6 = 13 px on each side.
        /// </summary>
        private const float OutlineWidth = 7f;
        /// <summary>
        /// This is the texture name returned by Upload. Draw binds it on every call.
        /// </summary>
        private readonly uint _tex;
        // Bitmapafmetingen, voor de beeldverhouding van de quad.
        private readonly int _texW;
        private readonly int _texH;

        /// <summary>
        /// A theme string that Palette does not list, including null, falls through to the default
        /// colours.
        /// </summary>
        public Watermark(string theme) {
            System.Drawing.Color fill, outline;
            Palette(theme, out fill, out outline);
            // The bitmap is disposed right after the upload. Only its width and height stay, so
            // Draw can keep the quad at the bitmap's aspect ratio.
            using (System.Drawing.Bitmap bmp = BuildBitmap(fill, outline)) {
                _texW = bmp.Width;
                _texH = bmp.Height;
                _tex = Upload(bmp);
            }
        }

        // Rechtsonder, met een lichte puls in grootte en een kleine
        // verticale deining; vanaf t=10.5 fadet het uit, vanaf t=12 niets meer.
        public void Draw(int screenW, int screenH, float time) {
            // This guard keeps the later divisions by screenW and screenH on real, non-degenerate
            // sizes.
            if (screenW < 2 || screenH < 2) return;
            if (time >= 12f) return;

            float wave = (float)Math.Sin(time * 0.85);
            float bob = (float)Math.Sin(time * 0.55);
            // Hoogte volgt de schermhoogte; breedte volgt de bitmapverhouding.
            float h = Clamp(screenH * 0.03f, 20f, 46f) * (1f + 0.035f * wave);
            float w = h * ((float)_texW / _texH);
            // At 1080 px the margin is 30.24 px. The bob then shifts the bottom edge by up to ±6%
            // of h.
            float margin = Clamp(screenH * 0.028f, 14f, 40f);
            float right = screenW - margin;
            float bottom = screenH - margin + bob * (h * 0.06f);
            float left = right - w;
            float top = bottom - h;
            // Schermpixels (y omlaag) naar GL-NDC (y omhoog).
            float x0 = left / screenW * 2f - 1f;
            float x1 = right / screenW * 2f - 1f;
            float y0 = 1f - top / screenH * 2f;
            float y1 = 1f - bottom / screenH * 2f;
            // Uitfaden over de laatste 1.5 s.
            float fade = time > 10.5f ? (12f - time) / 1.5f : 1f;
            // The wave term keeps alphaMul between 0.37 and 0.63 before the fade is applied.
            float alphaMul = (0.5f + 0.13f * wave) * fade;

            // Program 0 unbinds any shader, so the fixed-function texture and colour state set
            // below applies to this quad.
            Gl.UseProgram(0u);
            Gl.glEnable(3042u);
            Gl.glBlendFunc(770u, 771u);
            Gl.glEnable(3553u);
            Gl.glBindTexture(3553u, _tex);
            Gl.glTexEnvi(8960u, 8704u, 8448);
            // White with alphaMul as alpha. This colour carries the pulse and fade into the drawn
            // texels through the texture environment set just above.
            Gl.glColor4f(1f, 1f, 1f, alphaMul);

            Gl.glBegin(7u);
            // The first bitmap row sits at texture coordinate t = 0 and is mapped to the top edge
            // y0, so the text shows upright without flipping the rows.
            Gl.glTexCoord2f(0f, 0f); Gl.glVertex2f(x0, y0);
            Gl.glTexCoord2f(1f, 0f); Gl.glVertex2f(x1, y0);
            Gl.glTexCoord2f(1f, 1f); Gl.glVertex2f(x1, y1);
            Gl.glTexCoord2f(0f, 1f); Gl.glVertex2f(x0, y1);
            Gl.glEnd();

            // Texturing and blending are switched off again so the rest of the frame is drawn
            // without this quad's state.
            Gl.glDisable(3553u);
            Gl.glDisable(3042u);
        }

        private static float Clamp(float v, float lo, float hi) {
            return v < lo ? lo : (v > hi ? hi : v);
        }

        // Heldere vulling + donkere omtreklijn per thema, in dezelfde tint.
        private static void Palette(string theme, out System.Drawing.Color fill, out System.Drawing.Color outline) {
            // A null theme also reaches the default branch here.
            switch (theme) {
                case "axiom-root":     // Wortel: turquoise/mint
                    fill    = System.Drawing.Color.FromArgb(235, 120, 235, 200);
                    outline = System.Drawing.Color.FromArgb(215,   4,  30,  26);
                    break;
                case "axiom-fractal":  // Fractal: lila/violet
                    fill    = System.Drawing.Color.FromArgb(235, 222, 150, 255);
                    outline = System.Drawing.Color.FromArgb(215,  28,   6,  44);
                    break;
                case "axiom-vector":   // Vector: ijsblauw/cyaan
                    fill    = System.Drawing.Color.FromArgb(235, 150, 212, 255);
                    outline = System.Drawing.Color.FromArgb(215,  10,  14,  22);
                    break;
                case "axiom-topology": // Topology: amber/goud
                    fill    = System.Drawing.Color.FromArgb(235, 250, 200, 120);
                    outline = System.Drawing.Color.FromArgb(215,  10,  20,  18);
                    break;
                case "axiom-tensor":   // Tensor: ijsblauw
                    fill    = System.Drawing.Color.FromArgb(235, 150, 224, 255);
                    outline = System.Drawing.Color.FromArgb(215,  12,  14,  46);
                    break;
                // This branch also covers "axiom-pi" and "dark-fluid-rgb", which have no case of
                // their own.
                default:               // Pi: goud/amber
                    fill    = System.Drawing.Color.FromArgb(235, 255, 208, 120);
                    outline = System.Drawing.Color.FromArgb(215,  10,  12,  40);
                    break;
            }
        }

        // Tekent de tekst als pad: eerst de omtreklijn, daarna de vulling erover.
        private static System.Drawing.Bitmap BuildBitmap(System.Drawing.Color fill, System.Drawing.Color outline) {
            // AddString takes the same style and pixel size, so the measured size fits the path
            // drawn later.
            using (System.Drawing.Font font = new System.Drawing.Font("Segoe UI", 72f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel)) {
                System.Drawing.SizeF glyphSize;
                using (System.Drawing.Bitmap tmp = new System.Drawing.Bitmap(1, 1))
                using (System.Drawing.Graphics tg = System.Drawing.Graphics.FromImage(tmp)) {
                    tg.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                    // The 1×1 bitmap exists only to get a Graphics object for measuring.
                    // GenericTypographic leaves out the extra layout padding, so the size fits the
                    // path tightly.
                    glyphSize = tg.MeasureString(Text, font, System.Drawing.PointF.Empty, System.Drawing.StringFormat.GenericTypographic);
                }

                // Ruimte rond de tekst voor de omtreklijn.
                int pad = (int)Math.Ceiling(OutlineWidth) + 6;
                // Example: a measured width of 700.2 px gives ceil(700.2) + 26 = 727 px.
                int W = (int)Math.Ceiling(glyphSize.Width) + pad * 2;
                int H = (int)Math.Ceiling(glyphSize.Height) + pad * 2;

                System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(W, H, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
                using (System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath())
                using (System.Drawing.Pen outlinePen = new System.Drawing.Pen(outline, OutlineWidth)) {
                    outlinePen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
                    using (System.Drawing.SolidBrush glyphBrush = new System.Drawing.SolidBrush(fill)) {
                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        // The clear gives a fully transparent background, so only the outline and
                        // glyphs carry alpha.
                        g.Clear(System.Drawing.Color.Transparent);

                        gp.AddString(Text, font.FontFamily, (int)font.Style, font.Size, new System.Drawing.PointF(pad, pad), System.Drawing.StringFormat.GenericTypographic);
                        // The pen stroke straddles the path. Filling afterwards covers the inner
                        // half of the stroke and leaves about 3.5 px of outline outside each
                        // glyph.
                        g.DrawPath(outlinePen, gp);
                        g.FillPath(glyphBrush, gp);
                    }
                }
                // The caller owns the returned bitmap and must dispose it. The constructor does
                // this with its using block.
                return bmp;
            }
        }

        private static uint Upload(System.Drawing.Bitmap bmp) {
            int W = bmp.Width, H = bmp.Height;
            // Locking as Format32bppArgb gives 4 bytes per pixel. For this format each row is W ×
            // 4 bytes, so one copy of W × H × 4 bytes reads the whole image.
            System.Drawing.Imaging.BitmapData data = bmp.LockBits(
                new System.Drawing.Rectangle(0, 0, W, H),
                System.Drawing.Imaging.ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            byte[] bytes = new byte[W * H * 4];
            Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
            // The pixels are already copied into the array, so the bitmap can be unlocked before
            // the GL calls.
            bmp.UnlockBits(data);

            uint tex = Gl.GenTexture();
            Gl.glBindTexture(3553u, tex);
            // Sampling and wrap parameters are set on the bound texture before its image is
            // supplied.
            Gl.glTexParameteri(3553u, 10241u, 9729);
            Gl.glTexParameteri(3553u, 10240u, 9729);
            Gl.glTexParameteri(3553u, 10242u, 33071);
            Gl.glTexParameteri(3553u, 10243u, 33071);
            // GDI+ levert BGRA; dat gaat direct als GL_BGRA naar de textuur.
            Gl.glTexImage2D(3553u, 0, 6408, W, H, 0, 32993u, 5121u, bytes);
            return tex;
        }
    }
}
