using System.Drawing;

namespace SQLTool
{
    /// <summary>
    /// 屏幕取色
    /// </summary>
    public static class ColorPickerManager
    {
        /// <summary>
        /// Returns the colour of the screen pixel at (x, y).
        /// </summary>
        public static Color GetColor(int x, int y)
        {
            using (var bmp = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.CopyFromScreen(x, y, 0, 0, new Size(1, 1));
                }
                return bmp.GetPixel(0, 0);
            }
        }
    }
}
