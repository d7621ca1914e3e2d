// Stand-in for the Grasshopper host: canvas attributes of document objects. They keep bounds, pivot and
// selection and answer the mouse with "ignore"; nothing is drawn.
using System;
using System.Drawing;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;

namespace Grasshopper.Kernel
{
    public interface IGH_Attributes
    {
        IGH_DocumentObject DocObject { get; }
        IGH_Attributes Parent { get; set; }
        RectangleF Bounds { get; set; }
        PointF Pivot { get; set; }
        bool Selected { get; set; }
        bool HasInputGrip { get; }
        bool HasOutputGrip { get; }
        PointF InputGrip { get; }
        PointF OutputGrip { get; }
        bool TooltipEnabled { get; }
        bool AllowMessageBalloon { get; }
        void PerformLayout();
        void ExpireLayout();
        void RenderToCanvas(GH_Canvas canvas, GH_CanvasChannel channel);
        bool IsPickRegion(PointF point);
        bool IsPickRegion(RectangleF box, GH_PickBox method);
        bool IsMenuRegion(PointF point);
        bool IsTooltipRegion(PointF point);
        void SetupTooltip(PointF point, GH_TooltipDisplayEventArgs e);
        GH_ObjectResponse RespondToMouseDown(GH_Canvas sender, GH_CanvasMouseEvent e);
        GH_ObjectResponse RespondToMouseUp(GH_Canvas sender, GH_CanvasMouseEvent e);
        GH_ObjectResponse RespondToMouseMove(GH_Canvas sender, GH_CanvasMouseEvent e);
        GH_ObjectResponse RespondToMouseDoubleClick(GH_Canvas sender, GH_CanvasMouseEvent e);
    }

    /// <summary>Base of attributes for an owner of type T.</summary>
    public abstract class GH_Attributes<T> : IGH_Attributes where T : class, IGH_DocumentObject
    {
        protected GH_Attributes(T owner) { Owner = owner; }

        public T Owner { get; }
        public IGH_DocumentObject DocObject { get { return Owner; } }
        public IGH_Attributes Parent { get; set; }
        public virtual RectangleF Bounds { get; set; }
        public virtual PointF Pivot { get; set; }
        public virtual bool Selected { get; set; }
        public virtual bool HasInputGrip { get { return true; } }
        public virtual bool HasOutputGrip { get { return true; } }
        public virtual PointF InputGrip { get { return new PointF(Bounds.Left, (Bounds.Top + Bounds.Bottom) / 2); } }
        public virtual PointF OutputGrip { get { return new PointF(Bounds.Right, (Bounds.Top + Bounds.Bottom) / 2); } }
        public virtual bool TooltipEnabled { get { return true; } }
        public virtual bool AllowMessageBalloon { get { return true; } }

        public void PerformLayout() { Layout(); }
        protected virtual void Layout() { }
        public virtual void ExpireLayout() { }

        protected virtual void PrepareForRender(GH_Canvas canvas) { }
        protected virtual void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel) { }
        public void RenderToCanvas(GH_Canvas canvas, GH_CanvasChannel channel)
        {
            PrepareForRender(canvas);
            Render(canvas, canvas.Graphics, channel);
        }

        public virtual bool IsPickRegion(PointF point) { return Bounds.Contains(point); }
        public virtual bool IsPickRegion(RectangleF box, GH_PickBox method)
        {
            return method == GH_PickBox.Window ? box.Contains(Bounds) : box.IntersectsWith(Bounds);
        }
        public virtual bool IsMenuRegion(PointF point) { return Bounds.Contains(point); }
        public virtual bool IsTooltipRegion(PointF point) { return Bounds.Contains(point); }
        public virtual void SetupTooltip(PointF point, GH_TooltipDisplayEventArgs e)
        {
            e.Title = Owner.Name;
            e.Text = Owner.Description;
            e.Icon = Owner.Icon_24x24;
        }

        public virtual GH_ObjectResponse RespondToMouseDown(GH_Canvas sender, GH_CanvasMouseEvent e) { return GH_ObjectResponse.Ignore; }
        public virtual GH_ObjectResponse RespondToMouseUp(GH_Canvas sender, GH_CanvasMouseEvent e) { return GH_ObjectResponse.Ignore; }
        public virtual GH_ObjectResponse RespondToMouseMove(GH_Canvas sender, GH_CanvasMouseEvent e) { return GH_ObjectResponse.Ignore; }
        public virtual GH_ObjectResponse RespondToMouseDoubleClick(GH_Canvas sender, GH_CanvasMouseEvent e) { return GH_ObjectResponse.Ignore; }
    }

    /// <summary>Plain attributes for objects that bring none of their own.</summary>
    internal sealed class GH_ObjectAttributes : GH_Attributes<IGH_DocumentObject>
    {
        public GH_ObjectAttributes(IGH_DocumentObject owner) : base(owner) { }
    }

    /// <summary>Fonts of the canvas, and text measurement.</summary>
    public static class GH_FontServer
    {
        private static Font s_standard;
        private static Font s_bold;

        public static Font Standard { get { return s_standard ?? (s_standard = new Font(FontFamily.GenericSansSerif, 8f)); } }
        public static Font StandardBold { get { return s_bold ?? (s_bold = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold)); } }
        public static Font StandardAdjusted { get { return Standard; } }

        public static Size MeasureString(string text, Font font)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                return Size.Ceiling(g.MeasureString(text ?? string.Empty, font));
            }
        }
        public static int StringWidth(string text, Font font) { return MeasureString(text, font).Width; }
    }
}

namespace Grasshopper.Kernel.Attributes
{
    using Grasshopper.Kernel;

    /// <summary>Attributes of a component: a box sized from its parameter counts.</summary>
    public class GH_ComponentAttributes : GH_Attributes<IGH_Component>
    {
        public GH_ComponentAttributes(IGH_Component owner) : base(owner) { }

        /// <summary>
        /// The stub sizes the box at a fixed 80 wide and 20 per row of the larger parameter count,
        /// with at least one row, instead of measuring names and icons as Grasshopper does. For
        /// example, 3 inputs and 2 outputs give 80 by 60 at the pivot, and no parameters give 80 by
        /// 20.
        /// </summary>
        protected override void Layout()
        {
            int rows = Math.Max(1, Math.Max(Owner.Params.Input.Count, Owner.Params.Output.Count));
            Bounds = new RectangleF(Pivot, new SizeF(80f, 20f * rows));
        }
    }
}
