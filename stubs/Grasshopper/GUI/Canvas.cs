// Stand-in for the Grasshopper host: the canvas, capsule, palette, skin and mouse types that custom
// attributes use. They keep their values; nothing is drawn.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Grasshopper.GUI.Canvas
{
    public enum GH_ObjectResponse
    {
        Ignore,
        Capture,
        Release,
        Handled
    }

    public enum GH_CanvasChannel
    {
        First,
        Groups,
        Wires,
        Objects,
        Overlay,
        Last
    }

    public enum GH_PickBox
    {
        Window,
        Crossing
    }

    public enum GH_Palette
    {
        Normal,
        Hidden,
        Locked,
        Warning,
        Error,
        Black,
        White,
        Grey,
        Transparent
    }

    /// <summary>Fill, edge and text colours of a palette.</summary>
    public class GH_PaletteStyle
    {
        public GH_PaletteStyle(Color fill, Color edge, Color text)
        {
            Fill = fill;
            Edge = edge;
            Text = text;
        }
        public Color Fill { get; set; }
        public Color Edge { get; set; }
        public Color Text { get; set; }
    }

    public static class GH_Skin
    {
        public static GH_PaletteStyle palette_normal_standard { get; set; } = new GH_PaletteStyle(Color.FromArgb(200, 200, 200), Color.Black, Color.Black);
        public static GH_PaletteStyle palette_black_standard { get; set; } = new GH_PaletteStyle(Color.FromArgb(50, 50, 50), Color.Black, Color.White);
        public static GH_PaletteStyle palette_grey_standard { get; set; } = new GH_PaletteStyle(Color.FromArgb(128, 128, 128), Color.Black, Color.White);
    }

    /// <summary>The visible part of the canvas.</summary>
    public class GH_Viewport
    {
        public float Zoom { get; set; } = 1f;
        /// <summary>Whether the rectangle, grown by the margin, is in view; the stand-in shows everything.</summary>
        public bool IsVisible(ref RectangleF rec, float margin) { return true; }
    }

    /// <summary>The canvas that shows a document.</summary>
    public class GH_Canvas
    {
        public GH_Viewport Viewport { get; } = new GH_Viewport();
        public Graphics Graphics { get; set; }
        public static int ZoomFadeLow { get { return 255; } }
        /// <summary>
        /// Refresh does nothing in this stub, whereas Grasshopper's canvas redraws itself when it
        /// is called.
        /// </summary>
        public void Refresh() { }
        public void SetSmartTextRenderingHint() { }
    }

    /// <summary>Draws the parts of a capsule (nothing in the stand-in).</summary>
    public class GH_CapsuleRenderEngine
    {
        /// <summary>
        /// This stub looks only at the Black and Grey palettes and the locked flag, and ignores the
        /// selected and warnings flags. Hidden, Warning and Error fall through to the normal style,
        /// whereas Grasshopper gives selected, hidden, warning and error capsules styles of their
        /// own.
        /// </summary>
        public static GH_PaletteStyle GetImpliedStyle(GH_Palette palette, bool selected, bool locked, bool warnings)
        {
            if (palette == GH_Palette.Black)
                return GH_Skin.palette_black_standard;
            if (palette == GH_Palette.Grey || locked)
                return GH_Skin.palette_grey_standard;
            return GH_Skin.palette_normal_standard;
        }
        public void RenderBackground(Graphics g, float zoom, GH_PaletteStyle style) { }
        public void RenderGrips(Graphics g) { }
        public void RenderHighlight(Graphics g) { }
        public void RenderOutlines(Graphics g, float zoom, GH_PaletteStyle style) { }
    }

    /// <summary>A rounded box with optional text and grips.</summary>
    public class GH_Capsule : IDisposable
    {
        private GraphicsPath m_outline;

        private GH_Capsule(RectangleF box, GH_Palette palette, string text)
        {
            Box = Rectangle.Round(box);
            Palette = palette;
            Text = text;
            RenderEngine = new GH_CapsuleRenderEngine();
        }

        public static GH_Capsule CreateCapsule(RectangleF box, GH_Palette palette) { return new GH_Capsule(box, palette, null); }
        /// <summary>
        /// The radius and highlight arguments are ignored here, and so is the textbox in the
        /// text-capsule factories below. In Grasshopper they set the corner rounding, the highlight
        /// and where the text goes.
        /// </summary>
        public static GH_Capsule CreateCapsule(RectangleF box, GH_Palette palette, int radius, int highlight) { return new GH_Capsule(box, palette, null); }
        public static GH_Capsule CreateTextCapsule(RectangleF box, RectangleF textbox, GH_Palette palette, string text)
        {
            return new GH_Capsule(box, palette, text);
        }
        public static GH_Capsule CreateTextCapsule(RectangleF box, RectangleF textbox, GH_Palette palette, string text, int radius, int highlight)
        {
            return new GH_Capsule(box, palette, text);
        }

        public Rectangle Box { get; }
        public GH_Palette Palette { get; }
        public string Text { get; }
        public Font Font { get; set; }
        public GH_CapsuleRenderEngine RenderEngine { get; }
        /// <summary>
        /// The outline here is the plain rounded-off rectangle of Box, with square corners, while
        /// Grasshopper's capsule outline follows its rounded shape.
        /// </summary>
        public GraphicsPath OutlineShape
        {
            get
            {
                if (m_outline == null)
                {
                    m_outline = new GraphicsPath();
                    m_outline.AddRectangle(Box);
                }
                return m_outline;
            }
        }

        /// <summary>
        /// In this stub the grips, and Render below, draw nothing. In Grasshopper the capsule
        /// paints its fill, edge, text and grips.
        /// </summary>
        public void AddInputGrip(float y) { }
        public void AddOutputGrip(float y) { }
        public void Render(Graphics g, bool selected, bool locked, bool hidden) { }
        public void Dispose()
        {
            if (m_outline != null)
                m_outline.Dispose();
            m_outline = null;
        }
    }
}

namespace Grasshopper.GUI.Canvas.Interaction
{
    /// <summary>A mouse interaction in progress on the canvas.</summary>
    internal interface IGH_MouseInteraction
    {
    }
}

namespace Grasshopper.GUI
{
    using Grasshopper.GUI.Canvas;

    /// <summary>A mouse event in canvas coordinates.</summary>
    public class GH_CanvasMouseEvent
    {
        public GH_CanvasMouseEvent(MouseButtons button, PointF canvasLocation)
        {
            Button = button;
            CanvasLocation = canvasLocation;
        }
        public MouseButtons Button { get; }
        public PointF CanvasLocation { get; }
    }

    /// <summary>What a tooltip shows.</summary>
    public class GH_TooltipDisplayEventArgs : EventArgs
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
        public Bitmap Icon { get; set; }
    }

    public static class GH_TextRenderingConstants
    {
        public static StringFormat NearCenter { get { return Format(StringAlignment.Near, StringAlignment.Center); } }
        public static StringFormat CenterCenter { get { return Format(StringAlignment.Center, StringAlignment.Center); } }
        private static StringFormat Format(StringAlignment horizontal, StringAlignment vertical)
        {
            StringFormat f = new StringFormat();
            f.Alignment = horizontal;
            f.LineAlignment = vertical;
            return f;
        }
    }

    public static class GH_GraphicsUtil
    {
        /// <summary>The colour with v added to each of red, green and blue (kept within 0-255).</summary>
        public static Color OffsetColour(Color c, int v)
        {
            return Color.FromArgb(c.A, Clamp(c.R + v), Clamp(c.G + v), Clamp(c.B + v));
        }
        private static int Clamp(int v) { return Math.Max(0, Math.Min(255, v)); }
    }

    /// <summary>A control shown inside a context menu.</summary>
    public class GH_MenuCustomControl
    {
        public delegate void KeyDownEventHandler(GH_MenuCustomControl sender, KeyEventArgs e);
        public event KeyDownEventHandler KeyDown;

        /// <summary>
        /// lockOnFocus is ignored in this stub, whereas Grasshopper uses it to keep the menu open
        /// while the hosted control has focus.
        /// </summary>
        public GH_MenuCustomControl(ToolStrip menu, Control control, bool lockOnFocus, int width = -1)
        {
            Control = control;
            Item = new ToolStripControlHost(control);
            if (width > 0)
                Item.Width = width;
            control.KeyDown += (s, e) => { if (KeyDown != null) KeyDown(this, e); };
            if (menu != null)
                menu.Items.Add(Item);
        }
        public Control Control { get; }
        public ToolStripControlHost Item { get; }
    }

    /// <summary>A text box inside a context menu.</summary>
    public class GH_MenuTextBox
    {
        public delegate void KeyDownEventHandler(GH_MenuTextBox sender, KeyEventArgs e);
        public delegate void TextChangedEventHandler(GH_MenuTextBox sender, string newText);
        public event KeyDownEventHandler KeyDown;
        public event TextChangedEventHandler TextChanged;

        /// <summary>
        /// As in GH_MenuCustomControl, lockOnFocus is ignored here rather than keeping the menu
        /// open while the text box has focus.
        /// </summary>
        public GH_MenuTextBox(ToolStrip menu, string text, bool lockOnFocus)
        {
            TextBoxItem = new ToolStripTextBox();
            TextBoxItem.Text = text;
            TextBoxItem.KeyDown += (s, e) => { if (KeyDown != null) KeyDown(this, e); };
            TextBoxItem.TextChanged += (s, e) => { if (TextChanged != null) TextChanged(this, TextBoxItem.Text); };
            if (menu != null)
                menu.Items.Add(TextBoxItem);
        }
        public ToolStripTextBox TextBoxItem { get; }
        public string Text
        {
            get { return TextBoxItem.Text; }
            set { TextBoxItem.Text = value; }
        }
    }
}

namespace Grasshopper.GUI.RemotePanel
{
    using Grasshopper.GUI.Canvas;
    using Grasshopper.Kernel;

    /// <summary>An item of the remote control panel.</summary>
    public interface IRcpItem
    {
        int DesiredHeight { get; }
        Rectangle ClientBounds { get; set; }
        void Render(Graphics g);
        GH_ObjectResponse MouseDown(MouseEventArgs e);
        GH_ObjectResponse MouseUp(MouseEventArgs e);
    }

    /// <summary>An object that can put an item on the remote control panel.</summary>
    public interface IRcpAwareObject
    {
        IRcpItem PublishRcpItem();
    }

    /// <summary>A remote control panel item that stands for a document object.</summary>
    public abstract class RcpDocumentObjectItem<T> : IRcpItem where T : class, IGH_DocumentObject
    {
        protected RcpDocumentObjectItem(T owner) { Owner = owner; }

        public T Owner { get; }
        public virtual int DesiredHeight { get { return 20; } }
        public Rectangle ClientBounds { get; set; }
        protected Rectangle TextBounds { get { return ClientBounds; } }
        protected Color ErrorHint { get { return Color.Red; } }
        protected Color NormalFill { get { return Color.White; } }
        protected Color ActiveFill { get { return Color.LightGray; } }
        protected Color ActiveEdge { get { return Color.Black; } }

        public abstract void Render(Graphics g);
        public virtual GH_ObjectResponse MouseDown(MouseEventArgs e) { return GH_ObjectResponse.Ignore; }
        public virtual GH_ObjectResponse MouseUp(MouseEventArgs e) { return GH_ObjectResponse.Ignore; }
    }
}

namespace Grasshopper.GUI.Gradient
{
    internal sealed class GradientNamespace
    {
    }
}

namespace Grasshopper.GUI.HTML
{
    internal sealed class HtmlNamespace
    {
    }
}
