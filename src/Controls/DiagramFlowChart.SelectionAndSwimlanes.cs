namespace PrireNor.PM.UI.Controls
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.IO;
  using System.Windows.Forms;
  using Crainiate.ERM4;
  using Crainiate.ERM4.Flowcharting;
  using PrireNor.PM.Resources.UI;
  using PrireNor.PM.BPMN;
  using PrireNor.PM.BusinessEntities;
  using PrireNor.PM.BusinessEntities.EventArgs;
  using PrireNor.PM.BusinessEntities.Interfaces;
  using PrireNor.PM.Resources;
  using PrireNor.PM.UI.Controls.Common;
  using PrireNor.PM.UI.Shapes;
  using PrireNor.PM.UI.Shapes.Markers;

  /// <summary>
  /// This class is the PrireNor implementation of <see cref="Crainiate.ERM4.Diagram"/>.
  /// Its purpose is to draw diagrams and manage elements of a BPMN diagram.
  /// 
  /// A DiagramFluchart helps us draw and manage elements of a BpmnDiagram.
  /// </summary>
  public partial class DiagramFlowChart : Crainiate.ERM4.Flowcharting.Flowchart, IDiagramEvents, IElementEvents, IDiagramView
  {   
    /// <summary>
    /// Position and size of the lane are set adjusting the this lane in the 
    /// pool to which it belong and respecting the limits.
    /// </summary>
    /// <param name="lane">
    /// Represent the Lane that it will set position and size
    /// </param> 
    /// <param name="diagramPoint">
    /// Represent the diagram point where the lane will put.
    /// </param> 
    private void locateLane(LaneShape lane, PointF diagramPoint)
    {
      // Center the lane on the drop point first; if no pool is under the point, this centered
      // position is kept as it is.
      lane.Location = new PointF(diagramPoint.X - lane.Width / 2f, diagramPoint.Y - lane.Height / 2f);

      PoolShape pool = getPoolFromLocation(new PointF(diagramPoint.X, diagramPoint.Y));
      if (pool != null)
      {
        // The first 50 pixels of the pool are kept free, so the lane starts 50 to the right of the
        // pool and is 50 narrower; a 400 wide pool at X 100 gives a lane from 150 with width 350.
        lane.X = pool.X + 50;
        lane.Width = pool.Width - 50;
        // The lookup point is translated into pool-relative coordinates, because the pool's lanes
        // are kept relative to the pool.
        LaneShape laneShape = pool.GetLaneFromPoint(new PointF(diagramPoint.X - pool.X, diagramPoint.Y - pool.Y));
        if (laneShape == null)
        {
            //No lane found (there are no lanes) there should be no problem
            lane.Y = pool.Y;
            lane.Height = pool.Height;
        }
        else
        {
          // A point in the upper half of the lane under the cursor puts the new lane at that
          // lane's top; a point in the lower half puts it at that lane's bottom. Lane coordinates
          // are relative to the pool, so the pool's Y is added back.
          if (diagramPoint.Y < pool.Y + laneShape.Y + laneShape.Height / 2f)
          {
            lane.Y = pool.Y + laneShape.Y;
            // Return early so the lower-half placement below is not applied over the upper-half
            // one.
            return;
          }

          lane.Y = pool.Y + laneShape.Y + laneShape.Height;
        }
      }
    }

    /// <summary>
    /// Position and size of the milestone is set according to the milestone of the pool
    /// to which it belong and respecting the limits.
    /// </summary>
    /// <param name="milestone">
    /// Represent the Milestone that it will set position and size
    /// </param> 
    /// <param name="diagramPoint">
    /// Represent the diagram point where the milestone will put.
    /// </param> 
    private void locateMilestone(MilestoneShape milestone, PointF diagramPoint)
    {
      milestone.Location = new PointF(diagramPoint.X - milestone.Width / 2f, diagramPoint.Y - milestone.Height / 2f);

      PoolShape pool = getPoolFromLocation(new PointF(diagramPoint.X, diagramPoint.Y));
      if (pool != null)
      {
        // A milestone always spans the full height of its pool.
        milestone.Y = pool.Y;
        milestone.Height = pool.Height;

        // The milestone lookup uses pool-relative coordinates, like the lanes.
        MilestoneShape milestoneShape = pool.GetMilestoneFromPoint(new PointF(diagramPoint.X - pool.X, diagramPoint.Y - pool.Y));
        if (milestoneShape == null)
        {
          // With no milestone under the point, the new one starts just after the 50 pixels kept at
          // the pool's left edge; its width is only changed when the pool has no milestones at
          // all.
          milestone.X = pool.X + 50;

          // If the pool does not have any milestone, the shape must be full width
          // minus 50 pixels, because that space is reserved for swimlanes
          if ((pool.BpmnElement as Pool).Milestones.Count == 0)
          {
            milestone.Width = pool.Width - 50;
          }

          return;
        }

        // A point in the left half of the milestone under the cursor places the new one at that
        // milestone's left edge, otherwise at its right edge, in pool-relative terms plus the
        // pool's X.
        if (diagramPoint.X < pool.X + milestoneShape.X + milestoneShape.Width / 2f)
        {
          milestone.X = pool.X + milestoneShape.X;
          return;
        }

        milestone.X = pool.X + milestoneShape.X + milestoneShape.Width;
      }
    }

    /// <summary>
    /// It opens the file associated with the active element.
    /// </summary>
    private void manageAttachments()
    {
      if (activeElement != null && project != null)
      {
        GraphicalElement bpmnElement = null;

        if (activeElement is ConnectingShape)
        {
          bpmnElement = (activeElement as ConnectingShape).BpmnConnectingObject;
        }
        else if (activeElement is BaseShape && !((activeElement as BaseShape).BpmnElement is Group) && !((activeElement as BaseShape).BpmnElement is Annotation))
        {
          bpmnElement = (activeElement as BaseShape).BpmnElement;
        }

        if (bpmnElement != null)
        {
          PrireNor.PM.CustomProperties.Element customPropertiesElement = project.CustomProperties.GetElement(EnumStrings.GetElementType(bpmnElement));
          if (customPropertiesElement != null)
          {
            if (customPropertiesElement.ExistCustomPropertyByType(PrireNor.PM.CustomProperties.CustomPropertyType.File))
            {
              // Only the first File-type property of the element type is used; if none matches,
              // the Id stays empty.
              Guid customPropertyId = Guid.Empty;
              foreach (PrireNor.PM.CustomProperties.CustomProperty item in customPropertiesElement.CustomProperties)
              {
                if (item.CustomPropertyType == PrireNor.PM.CustomProperties.CustomPropertyType.File)
                {
                  customPropertyId = item.Id;
                  break;
                }
              }

              // The values are looked up by the element's Id; an empty or missing list means no
              // file was attached yet, so the user is asked to attach one.
              List<PrireNor.PM.CustomProperties.CustomPropertyValue> customPropertiesValues = project.CustomProperties.ElementCustomProperties[bpmnElement.Id.Id] as List<PrireNor.PM.CustomProperties.CustomPropertyValue>;
              if (customPropertiesValues != null && customPropertiesValues.Count > 0)
              {
                string filePath = string.Empty;
                foreach (PrireNor.PM.CustomProperties.CustomPropertyValue item in customPropertiesValues)
                {
                  // Find the value stored for that File property; if none matches, filePath stays
                  // empty and nothing is opened.
                  if (item.CustomPropertyId.CompareTo(customPropertyId) == 0)
                  {
                    filePath = item.Content;
                    break;
                  }
                }

                // Nothing happens when the stored path is empty or the file no longer exists.
                if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                {
                  try
                  {
                    // The document opens with the program the shell links to its type. Under Mono
                    // on Unix a shell start of a document fails, so it goes through OS.OpenUrl,
                    // which hands it to xdg-open there (and to the shell on Windows).
                    PrireNor.PM.Util.OS.OpenUrl(filePath);
                  }
                  catch (Exception ex)
                  {
                    // A failure to start is shown to the user rather than thrown out of the event.
                    MessageBoxPrireNor.Show(this, ex.Message, Messages.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                  }
                }
              }
              else
              {
                attachFileToElement(customPropertyId, bpmnElement);
              }
            }
            else
            {
              // The element type has custom properties but no File property, so one is added
              // before attaching.
              PrireNor.PM.CustomProperties.CustomProperty customProperty = new PrireNor.PM.CustomProperties.CustomProperty();
              customProperty.CustomPropertyType = PrireNor.PM.CustomProperties.CustomPropertyType.File;
              customProperty.Id = Guid.NewGuid();
              customProperty.Name = Messages.AttachFile;
              customPropertiesElement.CustomProperties.Add(customProperty);
              attachFileToElement(customProperty.Id, bpmnElement);
            }
          }
          else
          {
            // The element type has no custom property entry at all, so one is created holding a
            // new File property.
            PrireNor.PM.CustomProperties.CustomProperty customProperty = new PrireNor.PM.CustomProperties.CustomProperty();
            customProperty.CustomPropertyType = PrireNor.PM.CustomProperties.CustomPropertyType.File;
            customProperty.Id = Guid.NewGuid();
            customProperty.Name = Messages.AttachFile;
            PrireNor.PM.CustomProperties.Element newElement = new PrireNor.PM.CustomProperties.Element();
            newElement.ElementType = PrireNor.PM.Resources.EnumStrings.GetElementType(bpmnElement);
            newElement.CustomProperties.Add(customProperty);
            project.CustomProperties.AddElement(newElement);
            attachFileToElement(customProperty.Id, bpmnElement);
          }
        }
      }
    }

    /// <summary>
    /// Invalidates the desing surface
    /// </summary>
    /// <param name="sender">
    /// <see cref="System.Object"/>Standar signature for events.
    /// </param>
    /// <param name="e">
    /// <see cref="System.EventArgs"/>Standar signature for events.
    /// </param>
    private void onAuraInvalidated(object sender, EventArgs e)
    {
      Invalidate();
    }
    
    /// <summary>
    /// Renders an incomplete action shape (when arrow keys are pressed).
    /// </summary>
    /// <param name="actionShape">
    /// <see cref="Crainiate.ERM4.Shape"/>Element to be rendered.
    /// </param>
    /// <param name="highlightedElements">
    /// Elements that should be highlighted. Can be null.
    /// </param>
    private void renderActionShape(Shape actionShape, Element[] highlightedElements = null)
    {
      // A new highlight list each time drops the highlights of the previous render.
      RenderDesign.Highlights = new RenderList();
      if (highlightedElements != null && highlightedElements.Length > 0)
      {
        RenderDesign.Highlights.AddRange(highlightedElements);
      }
      RenderDesign.DecorationPath = actionShape.GetPath();
      Matrix decorationPathMatrix = new Matrix();
      // The shape's path is in shape coordinates, so it is moved to the shape's location on the
      // diagram.
      decorationPathMatrix.Translate(actionShape.X, actionShape.Y);
      RenderDesign.DecorationPath.Transform(decorationPathMatrix);
      
      Invalidate();
    }

    /// <summary>
    /// It Registers the events. The BaseShape add with the HandleEvents.
    /// </summary>
    /// <param name="shape">
    /// This must be an BaseShape had been created.
    /// </param>
    private void registerEvents(BaseShape shape)
    {
      shape.LocationChanged += onShapeLocationChanged;
      shape.SizeChanged += onShapeSizeChanged;
      shape.TextChanged += onElementTextChanged;
      if (shape is PoolShape)
      {
        PoolShape pool = (PoolShape)shape;
        pool.LaneTextChanged += onLaneTextChanged;
        pool.MilestoneTextChanged += onMilestoneTextChanged;
      }
    }

    /// <summary>
    /// It Registers the events. The connectors add with the HandleEvents.
    /// </summary>
    /// <param name="connector">
    /// This must be an ConnectingShape had been created.
    /// </param>
    private void registerEvents(ConnectingShape connector)
    {
      connector.ElementInvalid += onConnectorInvalid;
      connector.TextChanged += onElementTextChanged;
    }

    /// <summary>
    /// Removes the elements that are located inside the container
    /// </summary>
    /// <param name="container">
    /// <see cref="PrireNor.PM.UI.Shapes.BaseShape"/> Represents the Pool.
    /// </param>
    /// <param name="elements">
    /// Represents the list of elements to analize.
    /// </param>
    private void removedContainedElements(BaseShape container, ArrayList elements)
    {
      for (int i = 0; i < elements.Count; i++)
      {
        Element element = (Element)elements[i];
        // The container itself lies inside its own rectangle, so it is skipped here or it would
        // remove itself from the list.
        if (element != container)
        {
          if (element is BaseShape)
          {
            BaseShape shape = element as BaseShape;
            PointF shapeCenter = shape.Center;
            RectangleF rectangle = container.Rectangle;

            // Remove the shape if it is inside the container
            if (rectangle.Contains(shapeCenter))
            {
              elements.Remove(element);
              // Step the index back after removing, because the list shifts down and the next
              // element now sits at index i; without it every element after a removed one would be
              // skipped.
              i--;
            }
          }
          else if (element is ConnectingShape)
          {
            ConnectingShape connector = element as ConnectingShape;
            PointF connectorCenter = connector.FirstPoint;
            if (container.Rectangle.Contains(connectorCenter))
            {
              elements.Remove(element);
              // Same index step-back as for shapes; only the connector's first point decides
              // whether it counts as inside the container.
              i--;
            }
          }
        }
      }
    }

    /// <summary>
    /// Apply available color in the BpmnElement (GraphicalProperties.BackgroundColor 
    /// and GraphicalProperties.BorderColor) to the shapes.
    /// </summary>
    private void restoreColor()
    {
      Cursor = Cursors.WaitCursor;
      // Suspend before changing many colours and resume after, with one refresh at the end.
      this.Suspend();
      foreach (Element element in Elements)
      {
        if (element is BaseShape)
        {
          if (element is PoolShape)
          {
            PoolShape pool = (PoolShape)element;
            pool.BackColor = pool.BpmnElement.GraphicalProperties.BackgroundColor;
            pool.BorderColor = pool.BpmnElement.GraphicalProperties.BorderColor;
            // Milestones, lanes and their markers take the pool's colours, not their own stored
            // colours.
            foreach (MilestoneShape milestone in pool.Milestones)
            {
              milestone.BackColor = pool.BackColor;
              milestone.BorderColor = pool.BorderColor;
              foreach (BaseMarker marker in milestone.Markers)
              {
                marker.BackColor = milestone.BackColor;
                marker.BorderColor = milestone.BorderColor;
              }
            }
            foreach (LaneShape lane in pool.Lanes)
            {
              lane.BackColor = pool.BackColor;
              lane.BorderColor = pool.BorderColor;
              foreach (BaseMarker marker in lane.Markers)
              {
                marker.BackColor = lane.BackColor;
                marker.BorderColor = lane.BorderColor;
              }
            }
            // Pools skip the gradient and generic marker handling used for other shapes.
            continue;
          }

          BaseShape baseShape = (BaseShape)element;
          baseShape.BackColor = baseShape.BpmnElement.GraphicalProperties.BackgroundColor;
          baseShape.BorderColor = baseShape.BpmnElement.GraphicalProperties.BorderColor;
          baseShape.GradientColor = Color.White;
          baseShape.GradientMode = LinearGradientMode.BackwardDiagonal;
          foreach (BaseMarker marker in baseShape.Markers)
          {
            marker.BackColor = baseShape.BackColor;
            marker.BorderColor = baseShape.BorderColor;
          }

          if (element is SubProcessShape)
          {
            SubProcessShape subProcess = (SubProcessShape)element;
            if (subProcess != null && subProcess.Expanded && projectManager != null)
            {
              // An expanded subprocess has its process image fetched again so that it is redrawn.
              subProcess.SubProcessImage = projectManager.GetProcessImage(editedDiagram.Id, (PrireNor.PM.BPMN.SubProcess)subProcess.BpmnElement);
            }
          }
        }
        else if (element is ConnectingEventShape)
        {
          (element as ConnectingEventShape).BorderColor = (element as ConnectingEventShape).BpmnConnectingObject.GraphicalProperties.BorderColor;
          if ((element as ConnectingEventShape).End != null && (element as ConnectingEventShape).End.Marker != null)
          {
            (element as ConnectingEventShape).End.Marker.BorderColor = (element as ConnectingEventShape).BorderColor;
            (element as ConnectingEventShape).End.Marker.BackColor = (element as ConnectingEventShape).BorderColor;
          }

          if ((element as ConnectingEventShape).Start != null && (element as ConnectingEventShape).Start.Marker != null)
          {
            (element as ConnectingEventShape).Start.Marker.BorderColor = (element as ConnectingEventShape).BorderColor;
            (element as ConnectingEventShape).Start.Marker.BackColor = (element as ConnectingEventShape).BorderColor;
          }

          if ((element as ConnectingEventShape).BpmnEvent != null && (element as ConnectingEventShape).BpmnEvent != null)
          {
            (element as ConnectingEventShape).EventDetailMarker.BorderColor = (element as ConnectingEventShape).BpmnEvent.GraphicalProperties.BorderColor;
            (element as ConnectingEventShape).EventDetailMarker.BackColor = (element as ConnectingEventShape).BpmnEvent.DefaultGraphicalProperties.BackgroundColor;
          }
        }
        else if (element is ConnectingShape)
        {
          Color borderColor = Color.Black;
          ConnectingShape conn;
          conn = (ConnectingShape)element;
          // A stored border colour whose ARGB value is zero counts as unset, and black is used
          // instead.
          if (conn.BpmnConnectingObject.GraphicalProperties.BorderColor.ToArgb() != 0)
          {
            borderColor = conn.BpmnConnectingObject.GraphicalProperties.BorderColor;
          }
          conn.BorderColor = borderColor;
          if (conn.End != null && conn.End.Marker != null)
          {
            conn.End.Marker.BorderColor = conn.BorderColor;
            conn.End.Marker.BackColor = conn.BorderColor;
          }
          if (conn.Start != null && conn.Start.Marker != null)
          {
            conn.Start.Marker.BorderColor = conn.BorderColor;
            conn.Start.Marker.BackColor = conn.BorderColor;
          }
        }
      }
      // In rendering-only mode the mode is applied again so shapes match it after the colours
      // change.
      if (mode == Modes.RenderingOnly)
      {
        ChangeMode(mode, viewMode);
      }
      this.Resume();
      Refresh();
      Cursor = Cursors.Default;
    }

    /// <summary>
    /// Restores all captured selection.
    /// </summary>
    private void restoreSelection()
    {
      // The current selection is cleared first, so only the captured elements end up selected.
      SelectElements(false);

      if (capturedSelection != null)
      {
        foreach (Element element in capturedSelection)
        {
          if (element is ISelectable)
          {
            (element as ISelectable).Selected = true;
          }
        }

        // The captured selection is used once and then dropped.
        capturedSelection = null;
      }
    }

    /// <summary>
    /// Scrolls the horizontal an X points. 
    /// </summary>
    /// <param name="cant">
    /// X points to scroll.
    /// </param>
    private void scrollHorizontal(int cant){
      // Clamp the new value to the scrollbar range; setting a value outside it throws.
      int val = this.HorizontalScroll.Value + cant;
      if (val < HorizontalScroll.Minimum)
      {
        val = HorizontalScroll.Minimum;
      }
      if (val > HorizontalScroll.Maximum)
      {
        val = HorizontalScroll.Maximum;
      }
      HorizontalScroll.Value = val;
      // HACK: to scroll correctly with the margins
      HorizontalScroll.Value = val;
    }

    /// <summary>
    /// Subroutine to select the BPMN Element shape.
    /// </summary>
    /// <param name="element">
    /// <see cref="PrireNor.PM.BPMN.GraphicalElement"/> Returns the Element.
    /// </param>
    private void selectElement(GraphicalElement element)
    {
      if (element is ConnectingObject)
      {
        ConnectingShape conn = this.getConnector(element.Id);
        if (conn != null)
        {
          conn.Selected = true;
          this.ScrollToElement(conn);
        }
      }
      else
      {
        BaseShape shape = this[element.Id];
        if (shape != null)
        {
          shape.Selected = true;
          this.ScrollToElement(shape);
        }
      }
    }

    /// <summary>
    /// Subroutine to select the selectable elements. When its return in true, it's 
    /// inverted.
    /// </summary>
    /// <param name="invert">
    /// Indicates if it to invert selection. True for invert selection, false for don't.
    /// </param>
    /// <param name="butSwimlanes">
    /// Indicates if it to invert swimlanes selection. True for don't, false for invert.
    /// also don't select swimlanes.
    /// </param>
    private void selectElements(bool invert, bool butSwimlanes)
    {
      // IT HAS TO BE BEFORE ANYTHIN IN HERE!!
      this.Suspend();
      
      // selects all shapes
      foreach (Shape shape in Shapes.Values)
      {
        if (invert)
        {
          shape.Selected = !shape.Selected;
        }
        else
        {
          shape.Selected = true;
        }

        // Swimlanes are deselected after the toggle, so with butSwimlanes set they are never left
        // selected.
        if (butSwimlanes && shape is SwimlaneShape)
        {
          shape.Selected = false;
        }
      }

      // selects all lines
      foreach (Line line in Lines.Values)
      {
        if (invert)
        {
          line.Selected = !line.Selected;
        }
        else
        {
          line.Selected = true;
        }
      }

      // IT HAS TO BE ATFTER ANYTHIN IN HERE!!
      this.Resume();
    }

    /// <summary>
    /// Subroutine to select the elements of the pool.
    /// </summary>
    /// <param name="pool">
    /// <see cref="PrireNor.PM.UI.Shapes.PoolShape"/> Represents the Pool.
    /// </param>
    private void selectElementsPool(PoolShape pool)
    {
      // IT HAS TO BE BEFORE ANYTHIN IN HERE!!
      this.Suspend();

      // selects all shapes
      foreach (Shape shape in Shapes.Values)
      {
        if (shape is SwimlaneShape)
        {
          if (shape == pool)
          {
            shape.Selected = true;
          }
        }
      }

      // IT HAS TO BE ATFTER ANYTHIN IN HERE!!
      this.Resume();
    }

    /// <summary>
    /// Limits the diagram margin to the only pool when the diagram holds only one process.
    /// </summary>
    private void setMargin()
    {
      if (editedDiagram.OnlyOneProcess)
      {
        PoolShape pool = null;

        // Gettting the first and only pool
        foreach (Element item in Shapes.Values)
        {
          // Every pool found overwrites the last, so with more than one pool the last one is used.
          if (item is PoolShape)
          {
            pool = (PoolShape)item;
          }
        }

        // If the element is a pool, then we must limit its movement
        if (pool != null)
        {
          // The margins keep the scroll area limited to the pool's bounds, one point inside the
          // diagram size.
          Margin = new Margin(
            pool.X,
            pool.GraphicalProperties.Y,
            DiagramSize.Width - pool.X - pool.GraphicalProperties.Width - 1,
            DiagramSize.Height - pool.GraphicalProperties.Y - pool.GraphicalProperties.Height - 1);
        }
      }
    }

    /// <summary>
    /// Sets the Text property of a BaseShape without raising the TextChanged event.
    /// </summary>
    /// <param name="shape">
    /// <see cref="PrireNor.PM.UI.Shapes.BaseShape"/> Represents the shape.
    /// </param>
    /// <param name="newText">
    /// The new text.
    /// </param>
    private void setShapeTextWithoutEvents(BaseShape shape, string newText)
    {
      // Unhook the handler while setting the text so no change notification is raised, then hook
      // it back.
      shape.TextChanged -= onElementTextChanged;
      shape.Text = newText;
      shape.TextChanged += onElementTextChanged;
      shape.Invalidate();
    }

    /// <summary>
    /// Sets up a connector (line). Used when a diagram is loaded.
    /// </summary>
    /// <param name="connectingObject">
    /// <see cref="PrireNor.PM.BPMN.ConnectingObject"/> It represents a Connecting Object.
    /// </param>
    /// <param name="connectingShape">
    /// <see cref="PrireNor.PM.UI.Shapes.ConnectingShape"/> It represents the Connector.
    /// </param>
    private void setUpConnector(PrireNor.PM.BPMN.ConnectingObject connectingObject, ConnectingShape connectingShape)
    {
      if (connectingObject.SourceRef != null)
      {
        if (connectingObject.SourceRef is PrireNor.PM.BPMN.ConnectingObject)
        {
          ConnectingShape beginConnector = this.getConnector(connectingObject.SourceRef.Id);
          if (beginConnector != null)
          {
            // A connector that starts on another connector is joined only through a matching port;
            // without one, its start is left unattached.
            if (connectingObject.SourcePort != null && beginConnector.Ports.Contains(connectingObject.SourcePort))
            {
              connectingShape.Start.Port = beginConnector.Ports[connectingObject.SourcePort];
            }
          }
        }
        else
        {
          BaseShape beginShape = null;
          
          // For an event connector the start shape is the event's target, not the source
          // reference.
          if (connectingShape is ConnectingEventShape)
          {
            ConnectingEventShape connectingEventShape = (ConnectingEventShape)connectingShape;
            if (connectingEventShape.BpmnEvent != null && connectingEventShape.BpmnEvent.Target != null)
            {
              beginShape = this[connectingEventShape.BpmnEvent.Target.Id];
            }
          }
          else
          {
            beginShape = this[connectingObject.SourceRef.Id];
          }

          if (beginShape != null)
          {
            if (connectingObject.SourcePort != null && beginShape.Ports.Contains(connectingObject.SourcePort))
            {
              connectingShape.Start.Port = beginShape.Ports[connectingObject.SourcePort];
            }
            else
            {
              // Without a matching port, the connector is attached to the shape itself.
              connectingShape.Start.Shape = beginShape;
            }
          }
        }
      }

      if (connectingObject.TargetRef != null)
      {
        if (connectingObject.TargetRef is PrireNor.PM.BPMN.ConnectingObject)
        {
          ConnectingShape endConnector = this.getConnector(connectingObject.TargetRef.Id);
          if (endConnector != null)
          {
            if (connectingObject.TargetPort != null && endConnector.Ports.Contains(connectingObject.TargetPort))
            {
              connectingShape.End.Port = endConnector.Ports[connectingObject.TargetPort];
            }
          }
        }
        else
        {
          BaseShape endShape = this[connectingObject.TargetRef.Id];
          if (endShape != null)
          {
            if (connectingObject.TargetPort != null && endShape.Ports.Contains(connectingObject.TargetPort))
            {
              connectingShape.End.Port = endShape.Ports[connectingObject.TargetPort];
            }
            else
            {
              connectingShape.End.Shape = endShape;
            }
          }
        }
      }

      // Route points are only set when there are at least two; otherwise the connector keeps its
      // default route.
      if (connectingObject.Points.Count > 1)
      {
        connectingShape.SetRoutePoints(new ArrayList(connectingObject.Points));
      }
    }

    /// <summary>
    /// Changes the height of the lane appliying the distance moved
    /// </summary>
    /// <param name="distMoved">
    /// The distance in diagram points to change the height.
    /// </param>
    private void sizeLane(float distMoved)
    {
      // Get a cleanable GraphicalProperties
      GraphicalProperties newGraphicalProperties = new GraphicalProperties();
      newGraphicalProperties.CopyValues(this.sizingLane.BpmnElement.GraphicalProperties);

      // Check to verify if it is beyond the lane maximum and minimum size
      if (this.sizingLane.Height + distMoved < this.sizingLane.MinimumSize.Height)
      {
        distMoved = this.sizingLane.MinimumSize.Height - this.sizingLane.Height;
      }

      if (this.sizingLane.Height + distMoved > this.sizingLane.MaximumSize.Height)
      {
        distMoved = this.sizingLane.MaximumSize.Height - this.sizingLane.Height;
      }

      // Set the new height
      newGraphicalProperties.Height += distMoved;

      // Notify change
      PrireNor.PM.BusinessEntities.EventArgs.GraphicalElementEventArgs args = this.createGraphicalElementEventArgs();
      args.GraphicalElement = this.sizingLane.BpmnElement;
      args.GraphicalProperties = newGraphicalProperties;
      // The container is the pool that holds the lane, so the handler keeps the lane within that
      // pool.
      args.NewContainerId = (this.sizingLane.PoolContainer.BpmnElement as BPMN.Pool).Id;
      this.OnChangingElementSize(args);
    }

    /// <summary>
    /// Changes the width of the milestone appliying the distance moved
    /// </summary>
    /// <param name="distMoved">
    /// The distance in diagram points to change the width.
    /// </param>
    private void sizeMilestone(float distMoved)
    {

      // Get a cleanable GraphicalProperties
      GraphicalProperties newGraphicalProperties = new GraphicalProperties();
      newGraphicalProperties.CopyValues(this.sizingMilestone.BpmnElement.GraphicalProperties);

      // Check to verify if it is beyond the milestone maximum and minimum size
      if (this.sizingMilestone.Width + distMoved < this.sizingMilestone.MinimumSize.Width)
      {
        distMoved = this.sizingMilestone.MinimumSize.Width - this.sizingMilestone.Width;
      }

      if (this.sizingMilestone.Width + distMoved > this.sizingMilestone.MaximumSize.Width)
      {
        distMoved = this.sizingMilestone.MaximumSize.Width - this.sizingMilestone.Width;
      }

      // Set the new width
      newGraphicalProperties.Width += distMoved;

      // Notify change
      PrireNor.PM.BusinessEntities.EventArgs.GraphicalElementEventArgs args = this.createGraphicalElementEventArgs();
      args.GraphicalElement = this.sizingMilestone.BpmnElement;
      args.GraphicalProperties = newGraphicalProperties;
      args.NewContainerId = (this.sizingMilestone.PoolContainer.BpmnElement as BPMN.Pool).Id;
      this.OnChangingElementSize(args);
    }   
  }
}
