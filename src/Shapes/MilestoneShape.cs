using System;
using System.Collections;
using System.Collections.Generic;
using Crainiate.ERM4;
using PrireNor.PM.BPMN;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.Serialization;

namespace PrireNor.PM.UI.Shapes
{
  /// <summary>
  /// Shape for a milestone band inside a pool: an open frame whose right edge carries a chevron
  /// mark, with the name drawn in a strip TEXT_HEIGHT pixels tall at the top.
  /// </summary>
  [Serializable]
  public class MilestoneShape : SwimlaneShape, ISerializable, ICloneable, ILabelContainer
  {
      /// <summary>
      /// Height in pixels of the title strip. It is used by the path, the chevron, the label size
      /// and the text rectangle, so changing it moves all of them together.
      /// </summary>
      public const int TEXT_HEIGHT = 30;
    #region attributtes
    
    /// <summary>
    /// BPMN Element Representation
    /// </summary>
    private Milestone bpmnElement;
    /// <summary>
    /// Pool container
    /// </summary>
    private PoolShape poolContainer = null;
	#endregion

    #region methods

	/// <summary>
	/// Inicializes the graphical control indicating the specific bpmn element attached to the control.
	/// </summary>
    /// <param name="bpmnElement">BPMN Element that represents the BPMN element of the control</param>
    public MilestoneShape(Milestone bpmnElement)
	  : base(bpmnElement)
	{
	}
	
	/// <summary>
	/// Inicializes the graphical control indicating the specific graphical element description 
	/// type of the Milestone.
	/// </summary>
	/// <param name="bpmnElementType">Flow descriptor of the bpmn element</param>
	public MilestoneShape(GraphicalElementDescriptor bpmnElementType)
     : base(bpmnElementType)
	{
	}


    /// <summary>
    /// Initializes a new instance of the MilestoneShape class from serialized data.
    /// </summary>
    /// <param name="info">SerializationInfo</param>
    /// <param name="context">StreamingContext</param>
    public MilestoneShape(SerializationInfo info, StreamingContext context) 
       : base(info, context) 
    { 
    }

    /// <summary>
    /// Initializes a new instance of the MilestoneShape class from a prototype.
    /// </summary>
    /// <param name="prototype">Object to clone from</param>
    public MilestoneShape(MilestoneShape prototype)
        : base(prototype)
    {
    }

    /// <summary>
    /// Gets or sets the graphical element associated with Shape object.
    /// </summary>
    public override GraphicalElement BpmnElement
    {
      get
      {
          return this.bpmnElement;
      }

      set
      {
          if (value is Milestone)
              this.bpmnElement = value as Milestone;
          else
              throw new ArgumentException("The value for MilestoneShape.BpmnElement must be a valid BPMN.Milestone element.", "value");
      }
    }

    /// <summary>
    /// Gets the parent container
    /// </summary>
    public override Crainiate.ERM4.IContainer Container
    {
        // When the milestone sits in a pool, it reports the pool's container instead of its own.
        // This lets the milestone resolve to the same parent as the pool.
        get
        {
            if (this.poolContainer != null)
                return this.poolContainer.Container;
            else
                return base.Container;
        }
    }

    public override SizeF MinimumSize
    {
        // The minimum is recomputed on every read because child elements can move at any time.
        get
        {
            UpdateMinimumSize();
            return base.MinimumSize;
        }
        // The assigned value is ignored. The minimum is always derived from the child elements.
        set
        {
            UpdateMinimumSize();
        }
    }

    public override SizeF MaximumSize
    {
        get
        {
            // The maximum is fixed at 10000 x 10000, and whatever is assigned is replaced by that
            // value.
            return new SizeF(10000, 10000);
        }
        set
        {
            base.MaximumSize = new SizeF(10000, 10000);
        }
    }

    public PoolShape PoolContainer
    {
        get
        {
            return this.poolContainer;
        }
        set
        {
            this.poolContainer = value;
        }
    }

    public override string Text
    {
        get
        {
            // When there is no label, the text reads as empty and writes to Text are dropped.
            if (this.Label != null)
                return this.Label.Text;
            else
                return string.Empty;
        }
        set
        {
            if (this.Label != null)
                this.Label.Text = value;
        }
    }

    public override TextLabel TextLabel
    {
        get
        {
            // Removing the handler before adding it keeps exactly one subscription, however many
            // times this getter is read.
            this.Label.LabelInvalid -= new EventHandler(onLabelInvalid);
            this.Label.LabelInvalid += new EventHandler(onLabelInvalid);
            return this.Label;
        }
    }



    /// <summary>
    /// The width must reach past the rightmost child element. With pool X 100, milestone X 50 and a
    /// child Right of 449, x is 150 and the width becomes 449 + 1 - 150 = 300. The floor is always
    /// 200 x 50, and it is also used when there is no element or no pool.
    /// </summary>
    public void UpdateMinimumSize()
    {
        SizeF minSize = new SizeF(200, 50);
        if (this.bpmnElement != null && this.poolContainer != null)
        {
            float x = this.poolContainer.X + this.bpmnElement.GraphicalProperties.X;
            foreach (GraphicalElement element in this.bpmnElement.GetElements())
            {
                if (x + minSize.Width < element.GraphicalProperties.Right + 1)
                {
                    minSize.Width = element.GraphicalProperties.Right + 1 - x;
                }
            }
        }

        base.MinimumSize = minSize;
    }

    /// <summary>
    /// Gets the path for the flow artifact shape 
    /// contorn when the object is selected
    /// </summary>
    /// <returns>GraphicsPath object</returns>
    public override GraphicsPath GetPath()
      {
          GraphicsPath path = new GraphicsPath();

          // The path is an outline open at the top right: it runs top, left and bottom, then up
          // the right side only as far as TEXT_HEIGHT. The chevron drawn in Render fills the gap
          // above that point.
          path.AddLine(this.Width, 0f, 0f, 0f);
          path.AddLine (0f, 0f, 0f, this.Height);
          path.AddLine(0f, this.Height, this.Width, this.Height);
          path.AddLine(this.Width, this.Height, this.Width, MilestoneShape.TEXT_HEIGHT);

          return path;
      }

    /// <summary>
    /// Configures the Milestone shape control appearance defaults.
    /// </summary>
    protected override void OnConfigureElement()
    {
        base.OnConfigureElement();

        this.KeepAspect = false;
        this.AllowScale = true;
        this.BorderWidth = 1f;
        this.DrawBackground = false;
        this.DrawShadow = false;
        // The element's formatting and the three labels all get the same bold 8pt setting, so the
        // stored model and the displayed text agree.
        BpmnElement.GraphicalProperties.Formatting.Bold = true;
        BpmnElement.GraphicalProperties.Formatting.SizeFont = 8.0f;
        this.Label.FontSize = 8f;
        this.Label.Bold =  true;
        this.TextLabel.Bold = true;
        this.OutLabel.Bold = true;

        if (this.bpmnElement != null && this.bpmnElement.Name != null)
            this.Text = this.bpmnElement.Name;
    }

    protected override void OnSizeChanged(RectangleF rect)
    {
        base.OnSizeChanged(rect);
        // The label keeps a 2 px margin from the width and always spans exactly the title strip.
        this.Label.Size = new SizeF(this.Width - 2, MilestoneShape.TEXT_HEIGHT);
    }

    protected override void Render(System.Drawing.Graphics graphics, Crainiate.ERM4.IRender render)
      {

          using (Pen p = new Pen(BorderColor, BorderWidth))
          {
              float milestoneMarkWidth = 15;
              // The chevron extends 15 px beyond Width. With a 15 px mark it is symmetric: from
              // (Width,0) out to (Width+15,15), then back in to (Width,30).
              graphics.DrawLine(p, this.Width, 0, this.Width + milestoneMarkWidth, milestoneMarkWidth);
              graphics.DrawLine(p, this.Width + milestoneMarkWidth, milestoneMarkWidth, this.Width, MilestoneShape.TEXT_HEIGHT);
              graphics.DrawLine(p, this.Width, MilestoneShape.TEXT_HEIGHT, this.Width, this.Height);

              StringFormat stringFormat = new StringFormat();
              stringFormat.Alignment = this.Label.Alignment;
              stringFormat.LineAlignment = this.Label.LineAlignment;

              RectangleF rect = new RectangleF(0, 0, Width, MilestoneShape.TEXT_HEIGHT);

              // Text is drawn by this method, clipped to the title strip, using the label's font,
              // colour and alignment.
              graphics.DrawString(Text, this.Label.Font, new SolidBrush (this.Label.Color), rect, stringFormat);

          }
      }

    protected override void UpdatePath()
      {
        GraphicsPath milestonePath = this.GetPath();
        this.SetPath(milestonePath);
        
      }

    protected override bool ValidateBpmnElementType(GraphicalElementDescriptor bpmnElementType)
      {
          if (bpmnElementType.Type == GraphicalElementType.Swimlane
              && bpmnElementType.SwimlaneDescription == SwimlaneType.Milestone)
        {
            return true;
        }
        else
        {
            return false;
        }
      }

    #region internal methods

    /// <summary>
    /// Render the UI of the graphcial milestone element.
    /// </summary>
    /// <param name="graphics">Graphics object to be used to paint the element</param>
    /// <param name="render">Crainate element to be rendered.</param>
    internal void InternalRender(System.Drawing.Graphics graphics, IRender render)
    {
        this.Render(graphics, render);
    }

	#endregion

    /// <summary>
    /// Handle the Text modified event
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event arguments</param>
    private void onLabelInvalid(object sender, EventArgs e)
    {
        OnTextChanged();
    }

    #endregion

    #region ISerializable implementation

    /// <summary>
    /// Implements the ISerializable interface and returns the data needed to serialize the 
    /// MilestoneShape instance.
    /// </summary>
    /// <param name="info">SerializationInfo</param>
    /// <param name="context">StreamingContext</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
    }

    #endregion

    #region ICloneable implementation

    /// <summary>
    /// Creates a clone of the current instance.
    /// </summary>
    /// <returns>A new MilestoneShape copied from this instance</returns>
    public override object Clone()
    {
        return new MilestoneShape(this);
    }

    #endregion

    #region ILabelContainer implementation

	public override PointF GetLabelLocation()
	{
	    if (this.poolContainer != null)
	        return new PointF(this.poolContainer.X + 2, this.poolContainer.Y + 4);
	    else
	        return new PointF(2, 4);
	}

	public override SizeF GetLabelSize()
	{
	    return new SizeF(this.Width - 2, MilestoneShape.TEXT_HEIGHT + 2); //30 + 2 px offset
	}

	#endregion
}

public class MilestoneShapeEventArgs : EventArgs
{
    private MilestoneShape milestoneShape;

    /// <summary>
    /// Constructor
    /// </summary>
    public MilestoneShapeEventArgs() : base()
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="milestoneShape">Milestone received in the event</param>
    public MilestoneShapeEventArgs(MilestoneShape milestoneShape)
        : base()
    {
        this.milestoneShape = milestoneShape;
    }

    /// <summary>
    /// Gets or sets Milestone received in the event
    /// </summary>
    public MilestoneShape MilestoneShape
    {
        get
        {
            return this.milestoneShape;
        }
        set
        {
            this.milestoneShape = value;
        }
    }
}

/// <summary>
/// Orders milestones left to right by their element X. If either shape has no Milestone element,
/// the pair compares as equal.
/// </summary>
public class MilestoneShapeComparer : Comparer<MilestoneShape>
{
    public override int Compare(MilestoneShape x, MilestoneShape y)
    {

        // If x or y is null, this throws.
        Milestone milestone1 = x.BpmnElement as Milestone;
        Milestone milestone2 = y.BpmnElement as Milestone;

        if (milestone1 == null || milestone2 == null)
        {
            return 0;
        }
        else
        {
            if (milestone1.GraphicalProperties.X < milestone2.GraphicalProperties.X)
            {
                return -1;
            }
            else if (milestone1.GraphicalProperties.X > milestone2.GraphicalProperties.X)
            {
                return 1;
            }
            else return 0;
        }
    }
}

}
