/*
 * A user control that draws its own text with ClearType, honouring padding, a nine-way alignment
 * and optional word wrap. GetPreferredSize and PaintLabel both measure through TextFormatting, so
 * the measured layout and the drawn layout agree, and OnPaint passes the control's own properties
 * into PaintLabel.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace PelvaVio.Client.Common.UI.Controls
{
  public class FancyLabel : UserControl
  {
    private bool _wordWrap = false;
    private ContentAlignment _align = ContentAlignment.TopLeft;

    public FancyLabel()
    {
        TabStop = false;
        // Word wrap starts on, overriding the field's initial false.
        _wordWrap = true;
    }

    /// <summary>
    /// With wrap off, text stays on one line and overflow ends in an ellipsis; with wrap on, the
    /// generic default format is used unchanged.
    /// </summary>
    protected StringFormat TextFormatting
    {
      get 
      {
        if (!_wordWrap)
        {
          StringFormat sf = StringFormat.GenericDefault;
          sf.Trimming = StringTrimming.EllipsisCharacter;
          sf.FormatFlags |= StringFormatFlags.NoWrap;
          return sf;
        }
        else
          return StringFormat.GenericDefault; 
      }
    }

    public override Size GetPreferredSize(Size proposedSize)
    {
      using (Graphics graphics = CreateGraphics())
      {
        // The width limit is MaximumSize.Width when one is set, and unbounded otherwise.
        int width = (MaximumSize.Width > 0) ? Math.Min(MaximumSize.Width, Int32.MaxValue) : Int32.MaxValue;

        // A positive proposed width narrows the limit once horizontal padding is removed, e.g. 200
        // with 5 on each side gives 190.
        if (proposedSize.Width > 0)
          width = Math.Min(width, proposedSize.Width - Padding.Horizontal);

        SizeF size = graphics.MeasureString(Text, Font, width, TextFormatting);

        // Measured sizes are rounded up and the padding is added back, so 150.3 by 40.2 with 10 of
        // padding each way becomes 161 by 51.
        Size returnValue = new Size((Int32)Math.Ceiling(size.Width) + Padding.Horizontal, (Int32)Math.Ceiling(size.Height) + Padding.Vertical);

        // With AutoSize on, asking for the preferred size also resizes the control.
        if (AutoSize)
          Size = returnValue;

        return returnValue;
      }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      // Disabled labels draw in a lightened gray instead of ForeColor.
      PaintLabel(e.Graphics, ClientRectangle, Padding, TextAlign, Font, (Enabled) ? ForeColor : ControlPaint.Light(Color.Gray), Text);
    }

    internal void PaintLabel(Graphics graphics, Rectangle clientArea, Padding padding, ContentAlignment alignment, Font font, Color color, string text)
    {
      graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

      Rectangle area = clientArea;
      area = new Rectangle(area.Left + padding.Left, area.Top + padding.Top, area.Width - padding.Horizontal, area.Height - padding.Vertical);

      int textX = area.Left;
      int textY = area.Top;

      SizeF textSize = graphics.MeasureString(text, font, area.Width, TextFormatting);

      // Top rows get no vertical offset. Middle rows centre the measured height, so an area of 100
      // and text of 20 give an offset of 40, and bottom rows give 80.
      switch (alignment)
      {
        case ContentAlignment.MiddleLeft:
        case ContentAlignment.MiddleCenter:
        case ContentAlignment.MiddleRight:
          {
            textY += (Int32)Math.Floor((area.Height / 2.0) - (textSize.Height / 2.0));
            break;
          }
        case ContentAlignment.BottomLeft:
        case ContentAlignment.BottomCenter:
        case ContentAlignment.BottomRight:
          {
            textY += (Int32)Math.Floor((area.Height - textSize.Height));
            break;
          }
      }

      // Left columns keep textX, while centre and right columns shift by half or all of the spare
      // width, which goes negative when the text is wider than the area.
      switch (alignment)
      {
        case ContentAlignment.TopCenter:
        case ContentAlignment.MiddleCenter:
        case ContentAlignment.BottomCenter:
          {
            textX += (Int32)Math.Floor((area.Width / 2.0) - (textSize.Width / 2.0));
            break;
          }
        case ContentAlignment.TopRight:
        case ContentAlignment.MiddleRight:
        case ContentAlignment.BottomRight:
          {
            textX += (Int32)Math.Floor((area.Width - textSize.Width));
            break;
          }
      }

      RectangleF textBounds = new RectangleF(textX, textY, textSize.Width, textSize.Height + 50);

      // The text is drawn twice in the same place, first with an alpha of 40 and then in full
      // colour.
      using (Brush faintTextColor = new SolidBrush(Color.FromArgb(40, color)))
        graphics.DrawString(text, font, faintTextColor, textBounds, TextFormatting);

      using (Brush textColor = new SolidBrush(color))
        graphics.DrawString(text, font, textColor, textBounds, TextFormatting);
    }

    [Bindable(true)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public override string Text
    {
      get
      {
        return base.Text;
      }
      set
      {
        base.Text = value;
        Invalidate();
      }
    }

    public ContentAlignment TextAlign
    {
      get
      {
        return _align;
      }
      set
      {
        _align = value;
      }
    }

    public bool WordWrap
    {
      get
      {
        return _wordWrap;
      }
      set
      {
        _wordWrap = value;
      }
    }
  }
}
