/*
 * Renders a string into a new bitmap with a soft colored glow behind it. The font family, size,
 * style, the two colors and the blur spread live in fields with defaults, and properties set them
 * before GetText is called. GetText measures the text and paints it faintly in the back color onto
 * a scratch bitmap. It then stamps that bitmap many times at small offsets onto a slightly larger
 * image to build the halo, and draws the text once more in the fore color on top.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace SQLTool
{
    public class FontLightEffect
    {
        string familyName = "宋体"; //设置字体 
        int fontSize = 10; //设置大小
        System.Drawing.FontStyle eFontStyle = FontStyle.Regular; //设置字体样式
        string text = ""; //要写的字
        Color colorFore = Color.Black; //主前景色
        Color colorBack = Color.Blue; //辅前景色
        int blurConsideration = 2; //模糊度，一般字体取2、图标取6

        #region 属性 
        /// <summary>
        /// 字体名
        /// </summary>
        public string FamilyName
        {
            get { return familyName; }
            set { familyName = value; }
        }

        /// <summary>
        /// 字体大小
        /// </summary>
        public int FontSize
        {
            get { return fontSize; }
            set { fontSize = value; }
        }

        /// <summary>
        /// 字体样式
        /// </summary>
        public System.Drawing.FontStyle EFontStyle
        {
            get { return eFontStyle; }
            set { eFontStyle = value; }
        }

        /// <summary>
        /// 文本值
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// 设置前景色
        /// </summary>
        public Color ColorFore
        {
            get { return colorFore; }
            set { colorFore = value; }
        }

        /// <summary>
        /// 设置背景色
        /// </summary>
        public Color ColorBack
        {
            get { return colorBack; }
            set { colorBack = value; }
        }

        /// <summary>
        /// 模糊度
        /// </summary>
        public int BlurConsideration
        {
            get { return blurConsideration; }
            set { blurConsideration = value; }
        } 
        #endregion
        /// <summary>
        /// 获取带高亮字体
        /// </summary>
        /// <param name="str">要写的文字</param>
        /// <returns>Image</returns>
        public Image GetText(string str)
        {
            // The argument also overwrites the Text property, so Text always reflects the string
            // rendered last.
            text = str;

            Bitmap lightMap=null ;
            using (Font font = new Font(familyName, fontSize, eFontStyle))
            using (Graphics g = Graphics.FromHwnd(System.IntPtr.Zero))
            {
                // A Graphics on the desktop handle is used only to measure; the width and height
                // are truncated to whole pixels when the source bitmap is created.
                SizeF fSize = g.MeasureString(text, font);
                using (Bitmap lightSourceMap = new Bitmap((int)fSize.Width, (int)fSize.Height))
                {
                    using (Graphics gr = Graphics.FromImage(lightSourceMap))
                    {
                        // Alpha 16 of 255 makes each glow stamp faint; where stamps overlap, their
                        // opacity adds up.
                        using (SolidBrush lightsourceBrush = new SolidBrush(Color.FromArgb(16, colorBack.R, colorBack.G, colorBack.B)))
                        {
                            using (SolidBrush mainBrush = new SolidBrush(colorFore))
                            {
                                gr.SmoothingMode = SmoothingMode.HighQuality;
                                gr.InterpolationMode = InterpolationMode.HighQualityBilinear;
                                gr.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;

                                gr.DrawString(text, font, lightsourceBrush, 0, 0);
                                // Grows by blurConsideration in each direction so the shifted
                                // stamps fit. With 2, a 50×14 source gives a 52×16 result.
                                lightMap = new Bitmap(lightSourceMap.Width + blurConsideration, lightSourceMap.Height + blurConsideration);
                                using (Graphics g2 = Graphics.FromImage(lightMap))
                                {
                                    g2.SmoothingMode = SmoothingMode.HighQuality;
                                    g2.InterpolationMode = InterpolationMode.HighQualityBilinear;
                                    g2.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;

                                    // Stamps the faint text (blur+1)² times, at every offset from
                                    // 0 to blur on both axes. With 2 that is nine copies; pixels
                                    // hit by all nine reach about 1−(1−16/255)^9 ≈ 44% opacity,
                                    // and coverage thins toward the edges.
                                    for (int i = 0; i <= blurConsideration; ++i)
                                    {
                                        for (int j = 0; j <= blurConsideration; ++j)
                                        {
                                            g2.DrawImageUnscaled(lightSourceMap, i, j);
                                        }
                                    }
                                    // Draws the sharp text last, centered in the halo by integer
                                    // halving: blur 2 puts it at (1,1), and blur 3 also gives
                                    // (1,1).
                                    g2.DrawString(text, font, mainBrush, blurConsideration / 2, blurConsideration / 2);
                                }
                            }
                        }
                    }
                }
            }
            // The caller receives and owns this bitmap; the scratch bitmap, font, brushes and
            // Graphics objects are disposed by the using blocks.
            return lightMap;
        }                            

    }
}
