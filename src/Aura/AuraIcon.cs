/*
 * Holds one small clickable icon: a position, a size, a visibility flag and up to two images
 * chosen by state. It draws the image for the current state, or a brown circle when that slot is
 * empty. Render draws at the origin, so the caller must translate the Graphics to Location first,
 * while Contains tests points in the caller's coordinates against Location and Size. Setting the
 * Normal image also fills the second slot and resizes the icon to fit the image.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using PrireNor.PM.UI.Shapes;

namespace PrireNor.PM.UI.Aura
{
	/// <summary>
	/// Manages the aura icons behavior and configurations.
	/// </summary>
	public class AuraIcon
	{
    PointF location = new PointF (0, 0);
    SizeF size = new SizeF (16, 16);

    bool visible;

    /// <summary>
    /// Indexed by the integer value of EAuraIconState. A state whose value lies outside 0 to 1
    /// throws IndexOutOfRangeException in the indexer and in Render.
    /// </summary>
    Image[] images = new Image[2];
    EAuraIconState state;

    Pen pen = new Pen (Color.Brown, 2);
    Brush overBrush = new SolidBrush (Color.FromArgb (230, 230, 230));

    public AuraIcon () : this((Image)null)
    {
    }


    public AuraIcon (Image image)
    {
      this[EAuraIconState.Normal] = image;
    }


    public PointF Location
    {
      get
      {
        return location;
      }
      set
      {
        location = value;
      }
    }

    public float X
    {
      get
      {
        return location.X;
      }
      set
      {
        location.X = value;
      }
    }

    public float Y
    {
      get
      {
        return location.Y;
      }
      set
      {
        location.Y = value;
      }
    }


    public SizeF Size
    {
      get
      {
        return size;
      }
      set
      {

        size = value;
      }
    }

    public float Width
    {
      get
      {
        return size.Width;
      }
      set
      {
        size.Width = value;
      }
    }

    public float Height
    {
      get
      {
        return size.Height;
      }
      set
      {
        size.Height = value;
      }
    }


    public bool Visible
    {
      get
      {
        return visible;
      }
      set
      {
        visible = value;
      }
    }

    public EAuraIconState State
    {
      get
      {
        return state;
      }
      set
      {
        state = value;
      }
    }


    public Image this[EAuraIconState imageState]
    {
      get
      {
        return images[(int)imageState];
      }

      set
      {
        images[(int)imageState] = value;

        if (imageState == EAuraIconState.Normal && value != null)  // Also update the 'Over' image and set the size.
        {
          // A non-null Normal image is copied into slot 1 and sets Size. A 24x24 image makes the
          // icon 24x24, and both states show the same picture until slot 1 is set on its own.
          images[1] = value;
          size = new SizeF (value.Width, value.Height);
        }
      }
    }


    public virtual void Render (Graphics graphics)
    {
      if (state == EAuraIconState.Over)
      {
        GraphicsPath gp = new GraphicsPath ();
        // The highlight extends 2 pixels past every edge, with width and height truncated to int
        // first: a 16.7 by 16 icon gets a 20 by 20 path at (-2, -2).
        ShapeUtil.DrawRoundedRectangle (gp, -2, -2, (int)this.Width + 4, (int)this.Height + 4, 0.1f);
        graphics.FillPath (overBrush, gp);
      }

      if (images[(int)state] != null)
      {
        graphics.DrawImage (images[(int)state], new RectangleF (new PointF (0, 0), this.Size));
      }
      else
      {
        DefaultRender (graphics);
      }
    }


    public virtual bool Contains (PointF point)
    {
      // Edges are inclusive: with X 10 and Width 16, points at X 10 and X 26 both count as inside.
      if (point.X >= this.X && point.X <= this.X + this.Width
        && point.Y >= this.Y && point.Y <= this.Y + this.Height)
      {
        return true;
      }

      return false;
    }


    protected virtual void DefaultRender (Graphics graphics)
    {
      graphics.DrawEllipse (pen, 0, 0, this.Width, this.Height);
    }
	}
}
