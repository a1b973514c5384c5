/*
 * Drawing helpers for the custom controls. One call switches a Graphics to anti-aliased,
 * high-quality rendering. Two Rectangle extensions shrink bounds for borders or padding. A
 * StringFormat extension turns a ContentAlignment into horizontal and vertical string alignment.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Pin.Controls
{
    /// <summary>
    /// 绘制辅助
    /// </summary>
    public static class PinUI
    {
        /// <summary>
        /// 设置高质量绘制
        /// </summary>
        public static void SetHighQuality(Graphics g)
        {
            // These settings only affect drawing done after this call, so call it before any fill,
            // path or text.
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
        }

        /// <summary>
        /// 可绘制区域：宽高各减一，使边框落在区域之内
        /// </summary>
        public static Rectangle GetIntersectionRectangle(this Rectangle rect)
        {
            // For 100×50 bounds this gives 99×49, so a pen outline reaching X+Width and Y+Height
            // still lands inside the control.
            return new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
        }

        /// <summary>
        /// 四边各缩进 size
        /// </summary>
        public static Rectangle Deflate(this Rectangle rect, Size size)
        {
            // Inflate with negated sizes moves each edge inward: (0,0,100,50) with Size(4,2)
            // becomes (4,2,92,46).
            return Rectangle.Inflate(rect, -size.Width, -size.Height);
        }

        /// <summary>
        /// 按 ContentAlignment 设置文本的水平与垂直对齐
        /// </summary>
        public static StringFormat SetContent(this StringFormat format, ContentAlignment alignment, Brush brush, float width, float height)
        {
            // Example MiddleRight (0x40): 0x40 & 0x111 and 0x40 & 0x222 are both zero, so Far;
            // 0x40 is below 0x100, so Center. The passed format is changed in place and returned
            // for chaining.
            int value = (int)alignment;
            // ContentAlignment 每行三个值：左、中、右
            format.Alignment = (value & 0x111) != 0 ? StringAlignment.Near : (value & 0x222) != 0 ? StringAlignment.Center : StringAlignment.Far;
            format.LineAlignment = value < 0x010 ? StringAlignment.Near : value < 0x100 ? StringAlignment.Center : StringAlignment.Far;
            return format;
        }
    }
}
