/*
 * Puts a press button on the Grasshopper canvas whose pressed state drives a bake: setting
 * ButtonDown to true calls bakeGWA. Presses arrive either from the canvas attributes class below
 * or from the remote control panel proxy nested in the component. The canvas attributes capture
 * the mouse on a left press inside the button rectangle, then clear ButtonDown and expire the
 * solution on release, or when a move arrives without the left button held. The component also
 * keeps a pair of text expressions for the normal and pressed states, which EvaluateExpressions
 * parses into Grasshopper values while recording any failures. Layout computes the rectangles that
 * hit tests, tooltips and rendering all rely on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.GUI;
using Grasshopper.GUI.RemotePanel;
using Grasshopper.GUI.Canvas;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Canvas object built on GH_GGBakeStructure that also implements IRcpAwareObject so it can
    /// publish a remote panel item; the canvas attributes and the panel proxy share its state only
    /// through the public properties below.
    /// </summary>
    public class GH_ButtonGWA : GH_GGBakeStructure, IRcpAwareObject
    {
        #region Members
        private bool m_buttonDown;                      //Was the button pressed?
        private string m_expNormal;                     //Text expression for normal value.
        private string m_expPressed;                    //Text expression for pressed value.
        private IGH_Goo m_valNormal;                    //Resolved value to use while not being pressed.
        private IGH_Goo m_valPressed;                   //Resolved value to use while being pressed.
        /// <summary>
        /// Cleared at the start of each EvaluateExpressions call, so it holds only the failures
        /// from the latest evaluation, at most two entries.
        /// </summary>
        private List<string> m_exceptions;              //Expression exceptions encountered.
        #endregion Members

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the GH_ButtonGWA class.
        /// </summary>
        public GH_ButtonGWA() : base(new GH_InstanceDescription(valroLix.mPref + "BakeQuickGWA", "Bake GWA",
          "Button object to set Model GWA to clipboard, can then be pasted in GSA Gateway.  Note obsolete entities won't be deleted.",
          valroLix.mGHCat, valroLix.mGHSubCat))
            {
            m_buttonDown = false;           //Buttons are initially off.
            m_expNormal = "Idle";
            m_expPressed = "SetClipboard";
            // The resolved values are preset to false and true directly; the strings "Idle" and
            // "SetClipboard" are not parsed here.
            m_valNormal = new GH_Boolean(false);
            m_valPressed = new GH_Boolean(true);
            m_exceptions = new List<string>();
            }
        /// <summary>
        /// Creates an appropriate attributes object and hooks it up to this instance.
        /// </summary>
        public override void CreateAttributes()
        {
            // Replaces the attributes with GH_ButtonGWAObjectAttributes, whose constructor runs
            // the layout at once so the button rectangle exists before any mouse event.
            m_attributes = new GH_ButtonGWAObjectAttributes(this);
        }
        #endregion Constructor

        #region Properties
        public bool ButtonDown
        {
            get { return m_buttonDown; }
            set
            {
                // The field is stored before bakeGWA runs, so anything bakeGWA reads through
                // ButtonDown already sees true. Setting false only stores the value. The old value
                // is not compared, so every assignment of true calls bakeGWA again.
                m_buttonDown = value;
                if (value)
                {
                    bakeGWA();
                }
            }
        }
        public string ExpressionNormal
        {
            get { return m_expNormal; }
            // Assigning new text drops the resolved value; it stays null until EvaluateExpressions
            // runs, as the menu handlers call it right after assigning.
            set { m_expNormal = value; m_valNormal = null; }
        }
        public string ExpressionPressed
        {
            get { return m_expPressed; }
            // Same rule as ExpressionNormal: the pressed value is null until the next
            // EvaluateExpressions.
            set { m_expPressed = value; m_valPressed = null; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Evaluates the normal and pressed expressions on this button instance,
        /// recording an exception for each expression that could not be evaluated.
        /// </summary>
        public void EvaluateExpressions()
        {
            // Both expressions are always reparsed, even when only one text changed, and the list
            // restarts empty for this pass.
            m_exceptions.Clear();
            //Parse and evaluate the normal and pressed expressions.
            m_valNormal = GH_Convert.ParseExpression(ExpressionNormal, true).ToGoo();
            m_valPressed = GH_Convert.ParseExpression(ExpressionPressed, true).ToGoo();
            if (m_valNormal == null)
                m_exceptions.Add(string.Format("Expression: \"{0}\" could not be evaluated", ExpressionNormal));
            if (m_valPressed == null)
                m_exceptions.Add(string.Format("Expression: \"{0}\" could not be evaluated", ExpressionPressed));
        }

        #endregion Methods
        #region Interface and Context Overrides

        /// <summary>
        /// Floating parameter kind with local data; IconCapableUI false keeps the object drawn by
        /// the custom attributes rather than offering an icon display.
        /// </summary>
        public override GH_ParamKind Kind => GH_ParamKind.floating;
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.BakeStructure;
        public override GH_ParamData DataType => GH_ParamData.local;
        public override GH_Exposure Exposure { get { return GH_Exposure.primary | GH_Exposure.obscure; } }
        /// <summary>
        /// Saved documents find this object by this GUID, so it must stay unchanged.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{1C904B92-5BB2-43C4-974D-E92939025C88}");
        public override bool IconCapableUI => false;
        public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
            // Adds a "GWA to Clipboard" entry whose submenu holds an editable text box seeded with
            // ExpressionPressed; Return commits the text, and TextChanged recolours it while
            // typing.
            ToolStripMenuItem gwaMenu = GH_DocumentObject.Menu_AppendItem(menu, "GWA to Clipboard");
            gwaMenu.ToolTipText = "Copy model data in GWA to clipboard";
            GH_DocumentObject.Menu_AppendTextItem(gwaMenu.DropDown, ExpressionPressed, Menu_ExpressionPressedKeyDown, Menu_ExpressionTextChanged, true);
        }
        private void Menu_ExpressionNormalKeyDown(GH_MenuTextBox sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                ExpressionNormal = sender.Text;
                EvaluateExpressions();
                ExpireSolution(true);
            }
        }
        private void Menu_ExpressionPressedKeyDown(GH_MenuTextBox sender, KeyEventArgs e)
        {
            // Only Return commits: the text is stored, which nulls the pressed value, and both
            // expressions are re-evaluated. This handler does not expire the solution.
            if (e.KeyCode == Keys.Return)
            {
                ExpressionPressed = sender.Text;
                EvaluateExpressions();
            }
        }
        private void Menu_ExpressionTextChanged(GH_MenuTextBox sender, String text)
        {
            // Live validation while typing: text whose parse result has the null variant type
            // turns red, anything else uses the normal control text colour. Nothing is stored
            // until Return.
            if (GH_Convert.ParseExpression(text, true).Type == Grasshopper.Kernel.Expressions.GH_VariantType.@null)
                sender.TextBoxItem.ForeColor = Color.Red;
            else
                sender.TextBoxItem.ForeColor = SystemColors.ControlText;
        }
        #endregion Interface and Context Overrides

        #region RCP support methods
        public Grasshopper.GUI.RemotePanel.IRcpItem PublishRcpItem()
        {
            // Each call builds a fresh proxy bound to this button, so the pressed state lives only
            // on the button and is shared by every proxy.
            return new GH_ButtonGWAClipboardProxy(this);
        }

        /// <summary>
        /// RcpProxy class to allow proper wrapping of grips.
        /// </summary>
        public class GH_ButtonGWAClipboardProxy : RcpDocumentObjectItem<GH_ButtonGWA>
        {
            /// <summary>
            /// Fixed height of the remote panel item.
            /// </summary>
            public override int DesiredHeight { get { return 20; } }

            /// <summary>
            /// Initializes a new RcpItem instance.
            /// </summary>
            /// <param name="owner"></param>
            public GH_ButtonGWAClipboardProxy(GH_ButtonGWA owner)
              : base(owner)
            {
            }

            public override void Render(Graphics G)
            {
                // Smoothing is switched off for crisp rectangle edges and set to HighQuality at
                // the end, whatever the mode was on entry.
                G.SmoothingMode = SmoothingMode.None;
                // A proxy without an owner draws an outline and the text "Button missing" in the
                // ErrorHint colour instead of the button.
                if (Owner == null)
                {
                    //Draw an error such that we'll know if something bad happens.
                    Rectangle r = ClientBounds;
                    Pen penn = new Pen(ErrorHint);
                    G.DrawRectangle(penn, r);
                    penn.Dispose();
                    SolidBrush brushB = new SolidBrush(ErrorHint);
                    G.DrawString("Button missing", GH_FontServer.StandardBold, brushB, TextBounds, GH_TextRenderingConstants.NearCenter);
                    brushB.Dispose();
                }
                else
                {
                    //Stage 1, draw the background.
                    if (Owner.ButtonDown)
                    {
                        SolidBrush br = new SolidBrush(ActiveFill);
                        G.FillRectangle(br, ClientBounds);
                        br.Dispose();
                    }
                    else
                    {
                        SolidBrush br = new SolidBrush(NormalFill);
                        G.FillRectangle(br, ClientBounds);
                        br.Dispose();
                    }

                    //Stage 2, draw the black outlines.
                    Pen pen = new Pen(System.Drawing.Color.Black, 2F);
                    G.DrawRectangle(pen, ClientBounds);
                    pen.Dispose();

                    //Stage 3, draw the nickname.
                    SolidBrush brushA = new SolidBrush(ActiveEdge);
                    G.DrawString(Owner.NickName, GH_FontServer.StandardBold, brushA, TextBounds, GH_TextRenderingConstants.NearCenter);
                    brushA.Dispose();

                }
                G.SmoothingMode = SmoothingMode.HighQuality;
            }

            public override GH_ObjectResponse MouseDown(MouseEventArgs e)
            {
                // A left press inside ClientBounds with an owner present sets ButtonDown, which
                // triggers the bake, and returns Capture so the matching release comes back here.
                // Other buttons, presses outside the bounds and a missing owner fall through to
                // the base handler.
                if (e.Button == MouseButtons.Left)
                {
                    if (ClientBounds.Contains(e.Location))
                    {
                        if (Owner != null)
                        {
                            Owner.ButtonDown = true;
                            return GH_ObjectResponse.Capture;
                        }
                    }
                }

                return base.MouseDown(e);
            }

            public override GH_ObjectResponse MouseUp(MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // The release does not check the pointer position: any left-button release
                    // while the owner is down clears it.
                    if (Owner != null && Owner.ButtonDown)
                    {
                        Owner.ButtonDown = false;
                        return GH_ObjectResponse.Release;
                    }
                }
                return base.MouseUp(e);
            }
        }
        #endregion RCP support methods
    }

    /// <summary>
    /// Canvas attributes for the button: the nickname rectangle on the left, the clickable button
    /// rectangle on the right, and a capture flag that pairs each press with its release.
    /// </summary>
    public class GH_ButtonGWAObjectAttributes : GH_Attributes<GH_ButtonGWA>
    {
        #region Members
        private RectangleF m_button;               //Active area for mouse-button presses.
        private RectangleF m_name;                 //Area for the button's NickName
        /// <summary>
        /// True from a press inside the button until release, or until a move arrives without the
        /// left button held. It lets the release path run even if ButtonDown was cleared elsewhere.
        /// </summary>
        private bool m_captured;                    //Does this object respond to mouse-button presses?
        #endregion Members

        /// <summary>
        /// No input grip; the capsule is drawn with an output grip only.
        /// </summary>
        public override bool HasInputGrip { get { return false; } }
        public override bool TooltipEnabled { get { return true; } }
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the GH_ButtonGWAObjectAttributes class.
        /// </summary>
        public GH_ButtonGWAObjectAttributes(GH_ButtonGWA owner)
          : base(owner)
        {
            PerformLayout();
            m_captured = false;
        }
        #endregion Constructor

        #region Layout
        /// <summary>
        /// Layout reflects the way the user has positioned the object and any 
        /// attributes that belong to it.
        /// Size may be updated here too.
        /// </summary>
        protected override void Layout()
        {
            // Converts the pivot to integer coordinates so the rectangles built from it sit on
            // whole pixel positions.
            Pivot = GH_Convert.ToPoint(Pivot);

            // Name width is the nickname width plus 16 padding, and the button is a fixed 50 wide;
            // both are 22 high. Example: a nickname 40 wide at pivot (100, 200) gives name (100,
            // 200, 56, 22), button (156, 200, 50, 22) and Bounds (100, 200, 106, 22).
            int namewidth = GH_FontServer.StringWidth(Owner.NickName, GH_FontServer.StandardAdjusted);
            int buttonwidth = 50;
            namewidth += 16;
            m_name = new RectangleF(Pivot, new Size(namewidth, 22));
            m_button = new RectangleF(m_name.Right, m_name.Top, buttonwidth, m_name.Height);
            // Bounds is taken before the inset, so the object keeps its full outer size while each
            // inner rectangle shrinks by 2 on every side. In the example this gives name (102,
            // 202, 52, 18) and button (158, 202, 46, 18).
            Bounds = RectangleF.Union(m_name, m_button);
            m_name.Inflate(-2, -2);
            m_button.Inflate(-2, -2);
        }
        #endregion Layout

        #region Interface Overrides
        /// <summary>
        /// Provide help for this button instance.
        /// </summary>
        /// <param name="point">Mouse location</param>
        /// <param name="e">Wrapper for ToolTip data and display settings</param>
        public override void SetupTooltip(PointF point, GH_TooltipDisplayEventArgs e)
        {
            // Only the inset button rectangle gets the custom tooltip, which shows both expression
            // texts; hovering the name area uses the base tooltip.
            if (m_button.Contains(point))
            {
                e.Icon = Owner.Icon_24x24;
                e.Title = "GWA";
                e.Text = "Click here to set the clipboard with model GWA data";
                e.Description = string.Format("Normal:  {0}", Owner.ExpressionNormal) + Environment.NewLine + string.Format("Pressed: {0}", Owner.ExpressionPressed);
            }
            else
            {
                base.SetupTooltip(point, e);
            }
        }

        /// <summary>
        /// Respond to mouse-down events coming from the canvas.
        /// </summary>
        /// <param name="sender">Canvas where the event took place.</param>
        /// <param name="e">Native mouse-down event arguments.</param>
        public override GH_ObjectResponse RespondToMouseDown(GH_Canvas sender, GH_CanvasMouseEvent e)
        {
            // Presses are ignored below half zoom (Viewport.Zoom under 0.5) and outside the inset
            // button rectangle; those go to the base handler.
            if (e.Button == MouseButtons.Left && sender.Viewport.Zoom >= 0.5f)
            {
                if (m_button.Contains(e.CanvasLocation))
                {
                    // Order of steps: the capture flag is set, then ButtonDown, which calls
                    // bakeGWA, and then the solution is expired so the document recomputes with
                    // the pressed state. Capture routes the following mouse events to these
                    // attributes.
                    m_captured = true;

                    Owner.ButtonDown = true;
                    Owner.ExpireSolution(true);

                    return GH_ObjectResponse.Capture;
                }
            }

            return base.RespondToMouseDown(sender, e);
        }

        /// <summary>
        /// Respond to mouse-up events coming from the canvas.
        /// </summary>
        /// <param name="sender">Canvas where the event took place.</param>
        /// <param name="e">Native mouse-up event arguments.</param>
        public override GH_ObjectResponse RespondToMouseUp(GH_Canvas sender, GH_CanvasMouseEvent e)
        {
            // Either flag is enough to release, and the non-short-circuit | evaluates both. Both
            // are then cleared and the solution expired again, so a normal press and release
            // expires the solution twice.
            if (Owner.ButtonDown | m_captured)
            {
                m_captured = false;

                Owner.ButtonDown = false;
                Owner.ExpireSolution(true);

                return GH_ObjectResponse.Release;
            }

            return base.RespondToMouseUp(sender, e);
        }
        public override GH_ObjectResponse RespondToMouseMove(GH_Canvas sender, GH_CanvasMouseEvent e)
        {
            // Covers the case where capture is still active but the left button is no longer held:
            // the button is reset exactly as in RespondToMouseUp.
            if (m_captured & e.Button != MouseButtons.Left)
            {
                m_captured = false;

                Owner.ButtonDown = false;
                Owner.ExpireSolution(true);

                return GH_ObjectResponse.Release;
            }

            return base.RespondToMouseMove(sender, e);
        }
        /// <summary>
        /// On the objects channel, draws the component capsule with its nickname
        /// on the left and the button on the right.
        /// </summary>
        protected override void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel)
        {
            if (channel == GH_CanvasChannel.Objects)
            {
                // IsVisible takes the bounds by reference with a 10 unit margin, and the resulting
                // rectangle is written back to Bounds.
                RectangleF bounds = Bounds;
                bool visible = canvas.Viewport.IsVisible(ref bounds, 10f);
                Bounds = bounds;
                if (visible)
                {
                    // Nickname text uses alpha ZoomFadeLow with the text colour of the normal
                    // palette, adjusted for the current selection and lock state.
                    int alpha = GH_Canvas.ZoomFadeLow;
                    GH_PaletteStyle impliedStyle = GH_CapsuleRenderEngine.GetImpliedStyle(GH_Palette.Normal, Selected, Owner.Locked, true);
                    GH_Capsule capsule = GH_Capsule.CreateCapsule(Bounds, GH_Palette.Normal);
                    capsule.Font = GH_FontServer.StandardAdjusted;
                    // The outer capsule spans both rectangles and carries a single output grip at
                    // the attributes' OutputGrip height.
                    capsule.AddOutputGrip(this.OutputGrip.Y);
                    capsule.Render(graphics, Selected, Owner.Locked, true);
                    capsule.Dispose();

                    // An empty nickname skips the text, but the button is still drawn.
                    if (Owner.NickName.Length > 0)
                    {
                        canvas.SetSmartTextRenderingHint();
                        System.Drawing.Color color = System.Drawing.Color.FromArgb(alpha, impliedStyle.Text);
                        SolidBrush solidBrush = new SolidBrush(color);
                        graphics.DrawString(Owner.NickName, GH_FontServer.StandardAdjusted, solidBrush, m_name, GH_TextRenderingConstants.CenterCenter);
                        solidBrush.Dispose();
                    }

                    GH_Capsule buttonCapsule = GH_Capsule.CreateCapsule(m_button, GH_Palette.Black, 1, 9);
                    buttonCapsule.RenderEngine.RenderGrips(graphics);
                    // From here the implied style is the black standard skin style, used for the
                    // button's fills and outlines.
                    impliedStyle = GH_Skin.palette_black_standard;
                    // Pressed: a vertical gradient between the fill colour and the fill offset by
                    // 100 replaces the normal background and highlight. Outlines are drawn over
                    // either state afterwards.
                    if (Owner.ButtonDown)
                    {
                        LinearGradientBrush brush = new LinearGradientBrush(buttonCapsule.Box, GH_GraphicsUtil.OffsetColour(impliedStyle.Fill, 0), GH_GraphicsUtil.OffsetColour(impliedStyle.Fill, 100), LinearGradientMode.Vertical);
                        graphics.FillPath(brush, buttonCapsule.OutlineShape);
                        brush.Dispose();
                    }
                    else
                    {
                        buttonCapsule.RenderEngine.RenderBackground(graphics, canvas.Viewport.Zoom, impliedStyle);

                        buttonCapsule.RenderEngine.RenderHighlight(graphics);
                    }

                    buttonCapsule.RenderEngine.RenderOutlines(graphics, canvas.Viewport.Zoom, impliedStyle);
                    buttonCapsule.Dispose();
                }
            }

        }

        #endregion Interface Overrides
    }
}
