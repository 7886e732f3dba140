/*
 * Draws a BPMN pool as a header strip TEXT_WIDTH wide, with the pool name rotated inside it,
 * beside a work area of lane and milestone child shapes. Child shapes are created through
 * ShapeFactory at the model's own list index, given this pool as container, and subscribed so
 * their text changes come back out as pool events. Resizes and removals re-sort the children, copy
 * model geometry onto them and recompute a minimum size. That minimum covers the last lane, the
 * last milestone and every graphical element of the referenced process. Rendering draws the
 * children in translated coordinates, then draws the border lines on top.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

using Crainiate.ERM4;
using PrireNor.PM.BPMN;

using PrireNor.PM.UI.Shapes.Markers;
using PrireNor.PM.Routing;
using PrireNor.PM.UI.Controls;

namespace PrireNor.PM.UI.Shapes
{
	/// <summary>
	/// Defines the base shape of a Pool element.
	/// </summary>
	[Serializable] 
	public class PoolShape : SwimlaneShape, ISerializable, ICloneable, ILabelContainer, IRoutingPool
	{
    /// <summary>
    /// Width of the left header strip. DrawingRectangle, UpdatePath, Render, RenderText and the
    /// label geometry all measure from it.
    /// </summary>
    public const int TEXT_WIDTH = 50;

    private Pool bpmnElement;

    /// <summary>
    /// Each shape is inserted at its model index, and the lists are re-sorted by the comparers in
    /// UpdateLanes and UpdateMilestones.
    /// </summary>
    private List<LaneShape> lanes = new List<LaneShape> ();
    private List<MilestoneShape> milestones = new List<MilestoneShape>();

		/// <summary>
		/// Default constructor that creates the pool shape and assigns its BPMN element.
		/// </summary>
		/// <param name="bpmnElement">The BPMN element.</param>
	  public PoolShape (Pool bpmnElement) 
			: base (bpmnElement) 
		{
      // The label is hidden because RenderText draws its text itself, rotated inside the header
      // strip.
      this.Label.Visible = false;
      this.Label.Text = this.bpmnElement.Name;
    }


		/// <summary>
		/// Class constructor that creates the shape with no attached BPMN element in BPM designer.
		/// </summary>
		/// <param name="bpmnElementType">The element type that represents the category of the shape.</param>
		public PoolShape (GraphicalElementDescriptor bpmnElementType) 
			: base(bpmnElementType) 
		{
		}

		/// <summary>
		/// Constructor that deserializes a new Pool shape.
		/// </summary>
    public PoolShape (SerializationInfo info, StreamingContext context) 
			: base (info, context) 
		{
    }

    public PoolShape(PoolShape prototype)
      : base(prototype)
    {
      // The field initialiser has already run, so lanes.Count is the next free index. Each clone
      // is appended in the prototype's order and wired to this pool rather than to the prototype.
      foreach (LaneShape lane in prototype.lanes)
      {
        this.insertLane(lanes.Count, (LaneShape)lane.Clone());
      }

      foreach (MilestoneShape milestone in prototype.milestones)
      {
        this.insertMilestone(milestones.Count, (MilestoneShape)milestone.Clone());
      }
    }

		#region Critical Interaction Methods.

    public override GraphicalElement BpmnElement
    {
      get
      {
        return bpmnElement;
      }

      set
      {
        if (value is Pool)
        {
          this.bpmnElement = (value as Pool);
        }
        else
        {
          throw new ArgumentException("The value for PoolShape.BpmnElement must be a valid BPMN.Pool element.", "value");
        }
      }
    }

    public RectangleF DrawingRectangle
    {
      get
      {
        // The work area to the right of the header: a pool at X 100 and 600 wide gives a rectangle
        // starting at X 150 that is 550 wide.
        return new RectangleF (this.X + PoolShape.TEXT_WIDTH, this.Y, this.Width - PoolShape.TEXT_WIDTH, this.Height);
      }
    }

    public override SizeF MinimumSize
    {
      get
      {
        // Recomputed on every read, so the value reflects the current children and process
        // elements.
        this.setMinimumSize ();
        return base.MinimumSize;
      }
      set
      {
        // The assigned value is ignored; the minimum is always derived by setMinimumSize.
        this.setMinimumSize ();
      }
    }

    public override SizeF MaximumSize
    {
      get
      {
        // Both the getter and the setter pin the maximum to 10000 by 10000, whatever is assigned.
        return new SizeF (10000, 10000);
      }
      set
      {
        base.MaximumSize = new SizeF (10000, 10000);
      }
    }

    public override TextLabel TextLabel
    {
      get
      {
        // Removing before adding keeps exactly one onLabelInvalid subscription, however many times
        // the getter runs.
        this.Label.LabelInvalid -= new System.EventHandler(this.onLabelInvalid);
        this.Label.LabelInvalid += new System.EventHandler(this.onLabelInvalid);

        return base.Label;
      }
    }

    public override string Text
    {
      get
      {
        if (this.Label != null)
        {
          return this.Label.Text;
        }
        else
        {
          return string.Empty;
        }
      }
      set
      {
        if (this.Label != null)
        {
          this.Label.Text = value;
        }
      }
    }


    public List<LaneShape> Lanes
    {
      get
      {
        return lanes;
      }
      // Assigning a list does not set PoolContainer or subscribe text handlers on its items; only
      // insertLane does that.
      set
      {
        lanes = value;
      }
    }

    public List<MilestoneShape> Milestones
    {
      get
      {
        return milestones;
      }
      set
      {
        milestones = value;
      }
    }


    public event EventHandler<LaneShapeEventArgs> LaneTextChanged;
    protected void OnLaneTextChanged (LaneShapeEventArgs e)
    {
      if (LaneTextChanged != null) 
      	LaneTextChanged(this, e);
    }
    
    public void AddLane (Lane lane)
    {
      // A shape is created only when the lane already belongs to the pool model. Its model index
      // becomes the insert position, so both lists stay parallel, and a lane not in the model is
      // ignored.
      int index = this.bpmnElement.Lanes.IndexOf (lane);

      if (index >= 0) 
      { 
        LaneShape shape = ShapeFactory.Default.Create (lane) as LaneShape;

        this.insertLane (index, shape);

        // The pool height is then taken from the model rather than computed here.
        this.Height = bpmnElement.GraphicalProperties.Height;
      }
    }

    public LaneShape GetLaneForResize (PointF point)
    {
      foreach (LaneShape lane in lanes)
      {
        // A 3-pixel grab band that starts 1 pixel above the lane's bottom edge. A lane at Y 100
        // that is 80 high matches Y from 179 up to but not including 182, and the first lane in
        // list order wins.
        RectangleF ur = new RectangleF(lane.X, lane.Y + lane.Height - 1, lane.Width, 3);

        if (ur.Contains(point))
        {
          return lane;
        }
      }

      return null;
    }

    public LaneShape GetLaneFromLabel (PointF point)
    {
      foreach (LaneShape lane in lanes)
      {
        // Only the lane's own header strip, LaneShape.TEXT_WIDTH wide, is hit.
        RectangleF r = new RectangleF (lane.X, lane.Y, LaneShape.TEXT_WIDTH, lane.Height);

        if (r.Contains(point))
        {
          return lane;
        }
      }

      return null;
    }

    public LaneShape GetLaneFromPoint (PointF point)
    {
      foreach (LaneShape lane in lanes)
      {
        // The band spans the full pool width from X 0, so in pool-local coordinates only the
        // point's Y picks the lane.
        RectangleF r = new RectangleF (0, lane.Y, this.Width, lane.Height);

        if (r.Contains(point))
        {
          return lane;
        }
      }

      return null;
    }

    public LaneShape GetLaneShape (PrireNor.PM.BPMN.Object laneId)
    {
      foreach (LaneShape lane in lanes)
      {
        if (lane.BpmnElement.Id.CompareTo(laneId) == 0)
        {
          return lane;
        }
      }

      return null;
    }

    public void RemoveLane (Lane lane)
    {
      // The shape is looked up by Id; a lane that has no shape leaves the pool unchanged.
      LaneShape shape = this.GetLaneShape(lane.Id);

      if (shape != null)
      {
        // Fixing the parent and handlers for the removed shape.

        shape.PoolContainer = null;

        // The shape is detached from its container and handler before removal, so it no longer
        // raises LaneTextChanged through this pool.
        shape.TextChanged -= this.onLaneTextChanged;

        // Removes the lane and update.
        
        lanes.Remove(shape);
        // The remaining lanes are re-sorted and re-read from their models, the milestones are
        // refreshed as well, and the height is then read from the model.
        this.UpdateLanes();

        this.UpdateMilestones();

        this.Height = this.BpmnElement.GraphicalProperties.Height;
      }
    }

    public void UpdateLaneProperties (Lane lane)
    {
      LaneShape shape = this.GetLaneShape (lane.Id);

      if (shape != null)
      {
        // Unhooked while the model values are copied in, so a TextChanged raised by these
        // assignments is not passed on as LaneTextChanged.
        shape.TextChanged -= this.onLaneTextChanged;

        shape.Text = lane.Name;
        shape.Location = lane.GraphicalProperties.Location;
        // The lane's minimum is refreshed before the model size is assigned.
        shape.UpdateMinimumSize ();
        shape.Size = lane.GraphicalProperties.Size;
        shape.TextChanged += this.onLaneTextChanged;
      }                                          
    }
      
    public void UpdateLanes ()
    {
      if (lanes.Count > 0)  // Sanity first.
      {
        // Sorting first means setMinimumSize later reads the last lane in comparer order. With no
        // lanes nothing runs, including the minimum-size update.
        lanes.Sort(new LaneShapeComparer());  // Sort the lanes at this point.
      
        foreach (LaneShape shape in lanes)
        {
          this.UpdateLaneProperties ((Lane)shape.BpmnElement);
        }

        this.setMinimumSize();  // After the update, check the pool minimum size.
      }
    }


    /// <summary>
		/// Inserts a new Lane in the container.
		/// </summary>
		/// <param name="index">The index where the lane will be inserted.</param>
		/// <param name="laneShape">The lane to be inserted.</param>
    private void insertLane (int index, LaneShape laneShape)
    {
      laneShape.PoolContainer = this;
      // Pairs with the unsubscribe in RemoveLane; each insert adds one subscription.
      laneShape.TextChanged += this.onLaneTextChanged;

      this.lanes.Insert (index, laneShape);
    }

    // Milestones.
    
    public event EventHandler<MilestoneShapeEventArgs> MilestoneTextChanged;
    /// <summary>
    /// An overload of OnLaneTextChanged that raises MilestoneTextChanged; onMilestoneTextChanged
    /// reaches it through the argument type.
    /// </summary>
    protected void OnLaneTextChanged(MilestoneShapeEventArgs e)
    {
      if (MilestoneTextChanged != null)
        MilestoneTextChanged(this, e);
    }
    
    public void AddMilestone(Milestone milestone)
    {
      // As with lanes, a milestone is added only if it is in the model, at its model index, and
      // the pool width then comes from the model.
      int index = this.bpmnElement.Milestones.IndexOf(milestone);

      if (index >= 0)
      {
        MilestoneShape shape = ShapeFactory.Default.Create(milestone) as MilestoneShape;

        this.insertMilestone(index, shape);

        this.Width = bpmnElement.GraphicalProperties.Width;
      }
    }

    public MilestoneShape GetMilestoneForResize(PointF point)
    {
      foreach (MilestoneShape milestone in milestones)
      {
        // A 15-pixel band just right of the milestone's right edge. A milestone at X 200 that is
        // 120 wide matches X from 320 up to but not including 335.
        RectangleF ur = new RectangleF(milestone.X + milestone.Width, milestone.Y, 15, milestone.Height);

        if (ur.Contains(point))
        {
          return milestone;
        }
      }

      return null;
    }

    public MilestoneShape GetMilestoneFromLabel(PointF point)
    {
      foreach (MilestoneShape milestone in milestones)
      {
        // Only the top strip, MilestoneShape.TEXT_HEIGHT high, holds the milestone label.
        RectangleF r = new RectangleF(milestone.X, milestone.Y, milestone.Width, MilestoneShape.TEXT_HEIGHT);

        if (r.Contains(point))
        {
          return milestone;
        }
      }

      return null;
    }

    public MilestoneShape GetMilestoneFromPoint(PointF point)
    {
      foreach (MilestoneShape milestone in milestones)
      {
        if (milestone.Rectangle.Contains(point))
        {
          return milestone;
        }
      }

      return null;
    }

    public MilestoneShape GetMilestoneShape(PrireNor.PM.BPMN.Object milestoneId)
    {
      foreach (MilestoneShape mend in milestones)
      {
        if (mend.BpmnElement.Id.CompareTo(milestoneId) == 0)
        {
          return mend;
        }
      }

      return null;
    }

    public void RemoveMilestone(Milestone milestone)
    {
      MilestoneShape shape = this.GetMilestoneShape(milestone.Id);

      if (shape != null)
      {
        // Fixing the pool and handlers for the removed shape.

        shape.PoolContainer = null;

        // Detached first so the removed milestone raises no more pool events. Milestones and lanes
        // are then refreshed, and the width is re-read from the model.
        shape.TextChanged -= this.onMilestoneTextChanged;

        // Removes the milestone and update.

        milestones.Remove(shape);
        this.UpdateMilestones();

        this.UpdateLanes();

        this.Width = this.BpmnElement.GraphicalProperties.Width;
      }
    }

    public void UpdateMilestoneProperties(Milestone milestone)
    {
      MilestoneShape shape = this.GetMilestoneShape(milestone.Id);

      if (shape != null)
      {
        // Unhooked during the copy so that text set from the model is not re-raised as a milestone
        // text change.
        shape.TextChanged -= this.onMilestoneTextChanged;

        shape.Text = milestone.Name;
        shape.Location = milestone.GraphicalProperties.Location;
        shape.UpdateMinimumSize();
        shape.Size = milestone.GraphicalProperties.Size;

        shape.TextChanged += this.onMilestoneTextChanged;
      }
    }

    public void UpdateMilestones()
    {
      if (milestones.Count > 0)  // Sanity first.
      {
        // As for lanes, an empty list skips both the sorting and the minimum-size update.
        milestones.Sort(new MilestoneShapeComparer());  // Sort the milestones at this point.

        foreach (MilestoneShape shape in milestones)
        {
          this.UpdateMilestoneProperties((Milestone)shape.BpmnElement);
        }

        this.setMinimumSize();  // After the update, check the pool minimum size.
      }
    }


    /// <summary>
		/// Inserts a new Milestone in the container.
		/// </summary>
		/// <param name="index">The index where the milestone will be inserted.</param>
		/// <param name="milestoneShape">The milestone to be inserted.</param>
    private void insertMilestone(int index, MilestoneShape milestoneShape)
    {
      milestoneShape.PoolContainer = this;
      milestoneShape.TextChanged += this.onMilestoneTextChanged;

      this.milestones.Insert(index, milestoneShape);
    }
		
		/// <summary>
		/// Gets the <see cref="GraphicalProperties"/> class for this instance.
		/// </summary>
		/// <value><see cref="GraphicalProperties"/> class for this instance.</value>
		public override GraphicalProperties GraphicalProperties 
		{
		  get
		  {
        GraphicalProperties properties = base.GraphicalProperties;

        // Each read sets bold and a 10-point font on the properties returned by the base.
        properties.Formatting.Bold = true;
        properties.Formatting.SizeFont = 10;

		    return properties;
		  }
		}
		
		/// <summary>
		/// Called when this shape needs to be configured.
		/// </summary>
    protected override void OnConfigureElement()
    {
      base.OnConfigureElement ();

      this.KeepAspect = false;
      this.BorderWidth = 1;

      this.DrawBackground = false;
      this.DrawShadow = false;

      Pool pool = this.BpmnElement as Pool;

      if (pool != null)
      {
        if (pool.Name != null)
        {
          this.Text = pool.Name;
        }

        // Adding lanes.

        for (int i = 0; i < pool.Lanes.Count; i++)
        {
          // Child shapes are built in model order, so index i in each list matches index i in the
          // model.
          Lane lane = pool.Lanes[i];

          LaneShape shape = ShapeFactory.Default.Create(lane) as LaneShape;

          this.insertLane (i, shape);
        }

        // Adding milestones.

        for (int i = 0; i < pool.Milestones.Count; i++)
        {
          Milestone milestone = pool.Milestones[i];

          MilestoneShape shape = ShapeFactory.Default.Create(milestone) as MilestoneShape;

          this.insertMilestone(i, shape);
        }
      }


      // Adding specific pool ports.
      float percent = 10;

      // Keys 5 to 39 give 35 right-side ports and keys 40 to 74 give 35 left-side ports, so no key
      // repeats. Percent runs 10, 12.5 up to 47.5, then jumps from 50 to 52.5 and ends at 97.5, so
      // no port sits at 50.
      for (int i = 5; i < 40; i++)
      {

        this.Ports.Add (i.ToString (), new Port (PortOrientation.Right, percent));
          percent += 2.5f;

          // Sums of 2.5 starting from 10 are exact in float, so this equality test does reach 50.
          if (percent == 50)
          {
            percent += 2.5f;
          }
      }

      percent = 10;

      for (int i = 40; i < 75; i++)
      {

        this.Ports.Add (i.ToString (), new Port (PortOrientation.Left, percent));
          percent += 2.5f;

          if (percent == 50)
          {
            percent += 2.5f;
          }
      }

    }

    /// <summary>
    /// Invoked when the size of this instance has changed.
    /// </summary>
    /// <param name="rect">The rectangle.</param>
    protected override void OnSizeChanged (RectangleF rect)
    {
      base.OnSizeChanged (rect);

      // Children follow a resize: they are re-sorted, re-read from the model, and the minimum is
      // recomputed.
      this.UpdateLanes ();
      this.UpdateMilestones();
    }


    /// <summary>
    /// Arranges the pool shape.
    /// </summary>
    protected override void UpdatePath ()
    {
      GraphicsPath path = new GraphicsPath ();
      
      // Two adjacent rectangles share the edge at TEXT_WIDTH, forming the header strip and the
      // work area as one path.
      path.AddRectangle(new RectangleF (0, 0, PoolShape.TEXT_WIDTH, this.Height));
      path.AddRectangle(new RectangleF (PoolShape.TEXT_WIDTH, 0, this.Width - PoolShape.TEXT_WIDTH, this.Height));

      this.SetPath(path);
    }


		/// <summary>
		/// Validates the GraphicalElement type needed to create this shape.
		/// </summary>
		/// <param name="bpnmElementType">BPM element type.</param>
		/// <returns>True if the GraphicalElementType is valid, false otherwise.</returns>
		protected override bool ValidateBpmnElementType (GraphicalElementDescriptor bpnmElementType)
		{
		  if (bpnmElementType.Type == GraphicalElementType.Swimlane
		    && bpnmElementType.SwimlaneDescription == SwimlaneType.Pool)
		  {
		    return true;
		  }

		  return false;
		}


		/// <summary>
		/// This method is called when rendering is required.
		/// </summary>
		/// <param name="graphics">A <see cref="System.Drawing.Graphics"/> object that will do the rendering.</param>
		/// <param name="render">An IRender object that describes the type of rendering required.</param>
		protected override void Render (Graphics graphics, IRender render)
		{
      base.Render(graphics, render);

      // Lanes and milestones draw over the base, and the border lines below draw last so the
      // children cannot cover them.
      this.RenderLanes(graphics, render);
      this.RenderMilestones(graphics, render);

      this.RenderText(graphics, render);

      // Drawing solid lines.

      using (Pen bp = new Pen (this.BorderColor, this.BorderWidth))
      {
        // Text-Work area solid lines.

        graphics.DrawLine (bp, (this.Width), 0, PoolShape.TEXT_WIDTH, 0);
        graphics.DrawLine (bp, PoolShape.TEXT_WIDTH, 0, PoolShape.TEXT_WIDTH, this.Height);
        graphics.DrawLine (bp, PoolShape.TEXT_WIDTH, this.Height, (this.Width), this.Height);

        if (this.milestones.Count > 0)
        {
          // With milestones, the right edge stops at MilestoneShape.TEXT_HEIGHT, leaving the top
          // for the pointed tab drawn by RenderMilestones.
          graphics.DrawLine(bp, (this.Width), this.Height, this.Width, MilestoneShape.TEXT_HEIGHT);
        }
        else
        {
          graphics.DrawLine(bp, (this.Width), this.Height, this.Width, 0);
        }
      }
		}

    /// <summary>
		/// Renders the Lanes to the specified graphics object.
		/// </summary>
		/// <param name="graphics">A <see cref="System.Drawing.Graphics"/> object that will do the rendering.</param>
		/// <param name="render">The render type to apply.</param>
    protected virtual void RenderLanes(Graphics graphics, IRender render)
    {
      foreach (LaneShape lane in this.lanes)
      {
        // Each lane draws at its own origin. Restoring the saved transform stops translations from
        // piling up, so a lane at Y 100 drawn after one at Y 50 still lands at 100, not 150.
        Matrix transform = graphics.Transform.Clone ();

        graphics.TranslateTransform (lane.X, lane.Y);

        lane.InternalRender (graphics, render);

        graphics.Transform = transform;
      }
    }

    /// <summary>
    /// Renders the milestones to the specified graphics object.
    /// </summary>
    /// <param name="graphics">A <see cref="System.Drawing.Graphics"/> object that will do the rendering.</param>
    /// <param name="render">The render type to apply.</param>
    protected virtual void RenderMilestones(Graphics graphics, IRender render)
    {
      if (this.milestones.Count > 0)
      {
        using (Brush sb = new SolidBrush(Color.White))
        {
          // Paints over the top of the right border before the tab is drawn. The tab reaches 15
          // beyond the right edge at Y 15 and returns to the edge at MilestoneShape.TEXT_HEIGHT.
          graphics.FillRectangle(sb, this.Width - 2, 1, this.BorderWidth + 4, 28);
        }

        using (Pen bp = new Pen(this.Label.Color, this.BorderWidth))
        {
          float z = 15;

          graphics.DrawLine(bp, this.Width, 0, this.Width + z, z);
          graphics.DrawLine(bp, this.Width + z, z, this.Width, MilestoneShape.TEXT_HEIGHT);
        }

        foreach (MilestoneShape milestone in this.milestones)
        {
          Matrix transform = graphics.Transform.Clone();

          graphics.TranslateTransform(milestone.X, milestone.Y);
          milestone.InternalRender(graphics, render);

          graphics.Transform = transform;
        }
      }
    }

    /// <summary>
    /// Renders the pool text to the specified graphics object.
    /// </summary>
    /// <param name="graphics">A <see cref="System.Drawing.Graphics"/> object that will do the rendering.</param>
    /// <param name="render">The render type to apply.</param>
    protected virtual void RenderText(Graphics graphics, IRender render)
    {
      Brush textBrush = new SolidBrush (this.Label.Color);
      Pen textPen = new Pen (textBrush, this.BorderWidth);

      StringFormat format = new StringFormat ();
      format.Alignment = StringAlignment.Center;
      format.LineAlignment = StringAlignment.Center;

      // Width and height are swapped because the text is drawn rotated: a pool 200 high gets a 200
      // by 50 text box.
      RectangleF _rect = new RectangleF (0, 0, this.Height, PoolShape.TEXT_WIDTH);
      
      // Both centres are in device space, built from the current offsets and ScaleFactor. With
      // scale 1 and height 200, the box centre is the offset plus (100, 25) and the header centre
      // is the offset plus (25, 100).
      PointF oldCenterPoint = new PointF (graphics.Transform.OffsetX + (_rect.Width * render.ScaleFactor) / 2, graphics.Transform.OffsetY + (_rect.Height * render.ScaleFactor) / 2);
      PointF centerPoint = new PointF (graphics.Transform.OffsetX + (_rect.Height * render.ScaleFactor) / 2, graphics.Transform.OffsetY + (_rect.Width * render.ScaleFactor) / 2);
      
      Matrix transform = graphics.Transform.Clone();

      // These appended steps move the box centre to the device origin, turn it 270 degrees and
      // move it onto the header centre. The 200 by 50 box then fills the 50 by 200 strip, with
      // text reading upwards.
      graphics.TranslateTransform (-oldCenterPoint.X, -oldCenterPoint.Y, MatrixOrder.Append);
      graphics.RotateTransform (270, MatrixOrder.Append);

      graphics.TranslateTransform (centerPoint.X, centerPoint.Y, MatrixOrder.Append);
      graphics.DrawString (this.Label.Text, this.Label.Font, textBrush, _rect, format);

      // The saved transform is restored so later drawing is not rotated.
      graphics.Transform = transform;
      textPen.Dispose();
      textBrush.Dispose();
    }

    private void onLabelInvalid (object sender, System.EventArgs e)
    {
      // A label invalidation is surfaced as a text change of the pool.
      this.OnTextChanged();
    }

    private void onLaneTextChanged (object sender, System.EventArgs e)
    {
      LaneShape lane = sender as LaneShape;

      if (lane != null)
      {
        this.OnLaneTextChanged (new LaneShapeEventArgs (lane));
      }
    }

    private void onMilestoneTextChanged(object sender, System.EventArgs e)
    {
      MilestoneShape tempMilestone = sender as MilestoneShape;

      if (tempMilestone != null)
      {
        // Resolves to the MilestoneShapeEventArgs overload, so this raises MilestoneTextChanged.
        this.OnLaneTextChanged(new MilestoneShapeEventArgs(tempMilestone));
      }
    }

    /// <summary>
    /// Sets the minimum size for this instance.
    /// </summary>
    private void setMinimumSize ()
    {
      SizeF size;

      // With zero or one lane the minimum is 250 by 50. Otherwise it reaches the bottom of the
      // last lane's minimum, so a last lane at Y 150 with a minimum height of 60 gives 210.
      if (this.lanes.Count <= 1)
      {
        size = new SizeF (250, 50);
      }
      else
      {
        LaneShape lane = this.lanes[lanes.Count - 1];

        size = new SizeF (250, lane.Y + lane.MinimumSize.Height);
      }

      // Only with two or more milestones does the last one set the width, and it replaces 250 even
      // when smaller.
      if (this.milestones.Count > 1)
      {
        MilestoneShape milestone = this.milestones[milestones.Count - 1];

        size.Width = milestone.X + milestone.MinimumSize.Width;
      }

      // Validate if some graphical element is contained in the container.

      if (this.bpmnElement != null && this.bpmnElement.ProcessRef.GraphicalElements.Count > 0)
      {
        PointF poolLocation = this.bpmnElement.GraphicalProperties.Location;
        SizeF poolSize = this.bpmnElement.GraphicalProperties.Size;

        foreach (GraphicalElement element in this.bpmnElement.ProcessRef.GraphicalElements)
        {
          // The size grows so every process element fits, measured from the model's pool location.
          // Pool X 100, width 250 and an element Right of 420 give a width of 320.
          if (poolLocation.X + size.Width < element.GraphicalProperties.Right)
          {
            size.Width = (element.GraphicalProperties.Right - poolLocation.X);
          }

          if (poolLocation.Y + size.Height < element.GraphicalProperties.Bottom)
          {
            size.Height = (element.GraphicalProperties.Bottom - poolLocation.Y);
          }
        }
      }


      // Written to the base so the MinimumSize getter returns it.
      base.MinimumSize = size;
    }

    #endregion

    #region ISerializable Members

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // Adds no pool-specific data; lanes and milestones are not written here.
      base.GetObjectData(info, context);
    }

    #endregion

    #region ICloneable Members

    public override object Clone()
    {
      // Goes through the copy constructor, which clones each lane and milestone.
      return new PoolShape(this);
    }


    public override PointF GetLabelLocation()
    {
      return new PointF (1, 1);
    }

    
    public override SizeF GetLabelSize()
    {
      // Together with GetLabelLocation, this insets the label by 1 pixel inside the header strip:
      // a pool 200 high gets a 48 by 198 label at (1, 1).
      return new SizeF (PoolShape.TEXT_WIDTH - 2, this.Height - 2);
    }
		#endregion
	}
}
