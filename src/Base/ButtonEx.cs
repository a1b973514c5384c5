/*
 * Paints a Windows Forms button entirely by hand, choosing background and caption colours from the
 * last mouse event and from focus. The mouse overrides record that event in mouseState and request a
 * repaint. OnPaint then picks each colour for the current state, using the public colour property
 * when it is set and a built-in fallback field when it is Color.Empty. DrawBackground fills either
 * a plain rectangle or a rounded path built by CreateRoundPath. DrawText draws the caption over
 * it.
 */
using Pin.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Pin.Base
{
    public class ButtonEx : Button
    {

        /// <summary>
        /// Fallback background for the Enter, Up and unfocused Leave states when the matching
        /// property is Color.Empty; back2 is the fallback for Down and back3 for focused Leave.
        /// </summary>
        private Color back1;

        private Color back2;

        private Color back3;

        /// <summary>
        /// Fallback text colour for the Enter, Up and Leave states; fore2 is the fallback for Down.
        /// </summary>
        private Color fore1;

        private Color fore2;

        private Color fore3;

        /// <summary>
        /// Zero gives square corners. Any other value is used as the width and height of each
        /// corner arc's bounding box in CreateRoundPath.
        /// </summary>
        private int _Radius;

        private string _AttachData;

     
        /// <summary>
        /// Inside this class this nested enum hides System.Windows.Forms.ButtonState.
        /// </summary>
        private enum ButtonState { Enter, Leave, Down, Up }

        /// <summary>
        /// Starts as Leave, so a button that has not yet seen the mouse paints with the normal or
        /// focused colours.
        /// </summary>
        private ButtonState mouseState = ButtonState.Leave;

        /// <summary>
        /// 获取或设置当鼠标悬停的时候的背景绘制颜色
        /// </summary>
        [Category("属性:"), Description("获取或设置当鼠标悬停的时候的背景绘制颜色")]
        public Color HoverBackColor
        {
            get; set;
        }

        /// <summary>
        /// 获取或设置当鼠标进入的时候的背景绘制颜色
        /// </summary>
        [Category("属性:"), Description("获取或设置当鼠标进入的时候的背景绘制颜色")]
        public Color EnterBackColor
        {
            get; set;
        }

        /// <summary>
        /// 获取或设置当鼠标按下的时候的背景绘制颜色
        /// </summary>
        [Category("属性:"), Description("获取或设置当鼠标按下的时候的背景绘制颜色")]
        public Color PressBackColor
        {
            get; set;
        }

        /// <summary>
        /// 获取或设置当鼠标悬停的时候的文本绘制颜色
        /// </summary>
        [Category("属性:"), Description("获取或设置当鼠标悬停的时候的文本绘制颜色")]
        public Color HoverForeColor
        {
            get; set;
        }

        /// <summary>
        /// 获取或设置当鼠标进入的时候的文本绘制颜色
        /// </summary>
        [Category("属性:"), Description("获取或设置当鼠标进入的时候的文本绘制颜色")]
        public Color EnterForeColor
        {
            get; set;
        }

        /// <summary>
        /// 获取或设置当鼠标按下的时候的文本绘制颜色
        /// </summary>
        [Category("属性:"), Description("获取或设置当鼠标按下的时候的文本绘制颜色")]
        public Color PressForeColor
        {
            get; set;
        }

        /// <summary>
        /// 获取或设置文本绘制时候的半径长度
        /// </summary>
        [Category("属性:"), Description("获取或设置文本绘制时候的半径长度")]
        public int Radius
        {
            get { return _Radius; }
            set { _Radius = value; }
        }
    

        /// <summary>
        /// Stored and returned unchanged; nothing in the drawing code reads it.
        /// </summary>
        public string AttachData
        {
            get { return _AttachData; }
            set { _AttachData = value; }
        }

        public ButtonEx()
        {
            SetDefaultColor();
          
            // UserPaint hands all drawing to OnPaint. ResizeRedraw repaints the control when its
            // size changes, so the background and centred text are redrawn at the new size.
            SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// 设置颜色
        /// </summary>
        public void SetDefaultColor()
        {
            // fore1 copies ForeColor as it is at call time. A later change to ForeColor does not
            // reach the fallback text colour until this method is called again.
            back1 = SystemColors.ButtonFace;
            back2 = Color.FromArgb(195, 195, 195);
            back3 = Color.FromArgb(225, 225, 225);

            fore1 = ForeColor;
            fore2 = Color.FromArgb(185, 185, 185);
            fore3 = Color.FromArgb(165, 165, 165);
        }

        /// <summary>
        /// 处理鼠标的悬停
        /// </summary>
        public void SetMouseLeave()
        {
            // Resets the state and repaints even while the control is disabled, which
            // OnEnabledChanged relies on.
            this.mouseState = ButtonState.Leave;
            this.Invalidate();
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            SmoothingMode originalMode = e.Graphics.SmoothingMode;
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            // The original SmoothingMode is saved first and restored at the end of OnPaint, so the
            // Graphics is handed back in its earlier mode.
            PinUI.SetHighQuality(e.Graphics);

            using SolidBrush b = new SolidBrush(Color.White);
            // The client area is cleared to white first, so the corners outside a rounded path
            // show white.
            e.Graphics.FillRectangle(b, this.ClientRectangle);

            if (this.Enabled)
            {
                // Up is painted like Enter: after a click the pointer is still over the button, so
                // it returns to the hover look.
                if ((mouseState == ButtonState.Enter) || (mouseState == ButtonState.Up))
                {
                    if (HoverBackColor.Equals(Color.Empty))
                    {
                        DrawBackground(this.ClientRectangle, e.Graphics, true, back1);
                    }
                    else
                    {
                        DrawBackground(this.ClientRectangle, e.Graphics, true, HoverBackColor);
                    }
                    if (HoverForeColor.Equals(Color.Empty))
                    {
                        DrawText(ClientRectangle, e.Graphics, fore1);
                    }
                    else
                    {
                        DrawText(ClientRectangle, e.Graphics, HoverForeColor);
                    }
                }
                else if (mouseState == ButtonState.Down)
                {
                    if (PressBackColor.Equals(Color.Empty))
                    {
                        DrawBackground(this.ClientRectangle, e.Graphics, true, back2);
                    }
                    else
                    {
                        DrawBackground(this.ClientRectangle, e.Graphics, true, PressBackColor);
                    }
                    if (PressForeColor.Equals(Color.Empty))
                    {
                        DrawText(ClientRectangle, e.Graphics, fore2);
                    }
                    else
                    {
                        DrawText(ClientRectangle, e.Graphics, PressForeColor);
                    }
                }
                else if (mouseState == ButtonState.Leave)
                {
                    // In the Leave state, focus decides only the background. The caption uses
                    // EnterForeColor or fore1 whether or not the button is focused.
                    if (this.Focused)
                    {
                        if (EnterBackColor.Equals(Color.Empty))
                        {
                            DrawBackground(this.ClientRectangle, e.Graphics, true, back3);
                        }
                        else
                        {
                            DrawBackground(this.ClientRectangle, e.Graphics, true, EnterBackColor);
                        }
                    }
                    else
                    {
                        if (BackColor.Equals(Color.Empty))
                        {
                            DrawBackground(this.ClientRectangle, e.Graphics, true, back1);
                        }
                        else
                        {
                            DrawBackground(this.ClientRectangle, e.Graphics, true, BackColor);
                        }
                    }

                    if (EnterForeColor.Equals(Color.Empty))
                    {
                        DrawText(ClientRectangle, e.Graphics, fore1);
                    }
                    else
                    {
                        DrawText(ClientRectangle, e.Graphics, EnterForeColor);
                    }
                }

            }
            else
            {
                // DrawBackground draws nothing for Color.Empty, so only the white fill shows.
                // DrawText forces alpha to 255 on Color.Empty, whose red, green and blue are zero,
                // so the caption is drawn black.
                DrawBackground(this.ClientRectangle, e.Graphics, true, Color.Empty);
                DrawText(ClientRectangle, e.Graphics, Color.Empty);
            }

            e.Graphics.SmoothingMode = originalMode;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // The state is set before base.OnMouseEnter runs, so anything handling the event
            // already sees the new state. The repaint is skipped while the control is disabled.
            mouseState = ButtonState.Enter;
            base.OnMouseEnter(e);
            if (this.Enabled)
                Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            mouseState = ButtonState.Leave;
            base.OnMouseLeave(e);
            if (this.Enabled)
                Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            mouseState = ButtonState.Down;
            base.OnMouseDown(mevent);
            if (this.Enabled)
                Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            mouseState = ButtonState.Up;
            base.OnMouseUp(mevent);
            if (this.Enabled)
                Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // Clears any Enter or Down state left from before the change, so the button does not
            // show a hover or pressed look when it is re-enabled.
            SetMouseLeave();
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// 绘制背景颜色
        /// </summary>
        private void DrawBackground(Rectangle iRect, Graphics iGraph, bool isLine, Color c1, Color? iColor = null)
        {
            // When c1 is Color.Empty nothing is filled or outlined.
            Rectangle rect = iRect.GetIntersectionRectangle();
            if (!Color.Empty.Equals(c1))
            {
                int radius = Radius;

                if (radius == 0)
                {
                    using (SolidBrush brush = new SolidBrush(c1)) iGraph.FillRectangle(brush, rect);
                    // The square-cornered border uses iColor if given, otherwise
                    // SystemColors.ButtonShadow. The rounded branch instead outlines the path in
                    // the fill colour c1, so it shows no contrasting edge.
                    if (isLine) using (Pen pen = new Pen(iColor ?? SystemColors.ButtonShadow)) iGraph.DrawRectangle(pen, rect);
                }
                else
                {
                    using GraphicsPath path =
                        CreateRoundPath(rect.Left, rect.Top, rect.Right, rect.Bottom, radius);

                    using (SolidBrush brush = new SolidBrush(c1)) iGraph.FillPath(brush, path);
                    if (isLine) using (Pen pen = new Pen(c1)) iGraph.DrawPath(pen, path);
                }
            }

        }

        /// <summary>
        /// 绘制文字
        /// </summary>
        private void DrawText(Rectangle rect, Graphics g, Color forecolor)
        {
            // Alpha is forced to 255, so a translucent colour is drawn opaque.
            using SolidBrush b = new SolidBrush(Color.FromArgb(255, forecolor));
            using var font = new Font(this.Font.Name, this.Font.Size, this.Font.Style);
            // Only the Size of the measured bounds is passed on here; the computed offsets are
            // not.
            SizeF betweenSize = GetTextBounds(rect, g).Size;

            using StringFormat format = new StringFormat().SetContent(this.TextAlign, b, betweenSize.Width, betweenSize.Height);
            g.DrawString(this.Text, font, b, rect.Deflate(new Size(4, 4)), format);
        }

        /// <summary>
        /// 计算文本居中显示的区域
        /// </summary>
        private RectangleF GetTextBounds(Rectangle iRectangle, Graphics g)
        {
            using var font = new Font(this.Font.Name, this.Font.Size, this.Font.Style);

            SizeF betweenSize = g.MeasureString(this.Text, font);

            //水平方向对于文本居中对齐
            float x1 = (iRectangle.Width / 2) - (betweenSize.Width / 2);

            //垂直方向对于文本居中对齐
            float y1 = (iRectangle.Height / 2) - (betweenSize.Height / 2);

            return new RectangleF(x1, y1, betweenSize.Width, betweenSize.Height);
        }

        /// <summary>
        /// 绘制按钮的中间的圆角矩形路径
        /// </summary>
        private GraphicsPath CreateRoundPath(int left, int top, int right, int bottom, int radius)
        {
            GraphicsPath path = new GraphicsPath();
            // Each corner arc fits a radius-by-radius box. With left 0, top 0, right 100, bottom
            // 30 and radius 10, the arcs sit in boxes at (0,0), (90,0), (90,20) and (0,20). The
            // lines joining them are added automatically, and CloseFigure adds the final left
            // edge.
            path.AddArc(left, top, radius, radius, 180, 90); //左上角的圆弧
            path.AddArc(right - radius, top, radius, radius, 270, 90);//右上角的圆弧
            path.AddArc(right - radius, bottom - radius, radius, radius, 0, 90);//右下角的圆弧
            path.AddArc(left, bottom - radius, radius, radius, 90, 90);//左下角的圆弧
            path.CloseFigure(); //闭合整个图形

            return path;
        }

        protected override bool ShowFocusCues
        {
            get
            {
                // Returning false tells Windows Forms not to show keyboard focus cues. Focus is
                // shown only through the focused background colour chosen in OnPaint.
                return false;
            }
        }
    }
}
