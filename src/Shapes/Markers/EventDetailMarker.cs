/*
 * Draws the detail glyph inside a BPMN event marker. Render reads the event's detail collection:
 * Trigger for start and intermediate events, Result for end events. It then picks a GraphicsPath
 * builder by detail type. The path is built in marker-local coordinates with its origin at 0,0,
 * and is cached in detailPath. The cache is dropped when BpmnEvent is set or the size changes.
 * renderDetail always outlines the path. It also fills the path when IsThrow is true, and IsThrow
 * depends on the event kind, the detail type and the hosting shape.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using PrireNor.PM.BPMN;

namespace PrireNor.PM.UI.Shapes.Markers
{
    public class EventDetailMarker : BaseMarker
    {
        #region Instance Variables

        /// <summary>
        /// The event whose details choose the glyph. While it is null, Render draws nothing and
        /// EventDetailType reports None.
        /// </summary>
        private Event bpmnEvent;
        /// <summary>
        /// The shape hosting the marker. IsThrow reads its outgoing connectors for link events. For
        /// intermediate events, IsThrow returns false while this is null.
        /// </summary>
        private EventShape eventShape;
        /// <summary>
        /// The cached glyph, null until the first Render. It is disposed when BpmnEvent is set or
        /// when the size changes.
        /// </summary>
        private GraphicsPath detailPath;

        #endregion

        #region Constructors

        /// <summary>
        /// Basic constructor. Initiates component
        /// </summary>
        public EventDetailMarker()
        {   
        }

        /// <summary>
        /// Constructor receiving the <see cref="PrireNor.PM.BPMN.Event"/>
        /// </summary>
        public EventDetailMarker(Event bpmnEvent)
        {
            this.bpmnEvent = bpmnEvent;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the event associated to the marker
        /// </summary>
        public Event BpmnEvent
        {
            get 
            { 
                return bpmnEvent; 
            }
            set 
            {
                bpmnEvent = value;

                // Disposing the old glyph and nulling the field makes the next Render build a path
                // for the new event's detail type.
                if (detailPath != null)
                {
                    //Clear the path
                    detailPath.Dispose();
                    detailPath = null;
                }
            }
        }

        /// <summary>
        /// Gets the event detail type of the marker's event
        /// </summary>
        public EventDetailType EventDetailType
        {
            get 
            {
                EventDetailCollection eventDetails = this.getEventDetails();
                if(eventDetails != null)
                    return eventDetails.EventDetailType;

                return EventDetailType.None;
            }
        }

        public EventShape EventShape
        {
            get { return eventShape; }
            set { eventShape = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the marker is of type 'throw'.
        /// </summary>
        public bool IsThrow
        {
            get
            {
                // getEventType reports Start both for a null event and for any event that is
                // neither intermediate nor end, so both cases give false here.
                EventType eventType = this.getEventType();
                switch (eventType)
                {
                    case EventType.Start:
                        return false;

                    case EventType.Intermediate:
                        IntermediateEvent evt = this.bpmnEvent as IntermediateEvent;
                        if (evt != null && this.eventShape != null)
                        {
                            // An attached intermediate event is never treated as throwing,
                            // whatever its detail type.
                            if (evt.IsAttached)
                                return false;

                            switch (this.EventDetailType)
                            {
                                // Timer, Error and Conditional details break out to the final
                                // false, so they are always drawn unfilled.
                                case EventDetailType.Timer:
                                case EventDetailType.Error:
                                case EventDetailType.Conditional:
                                    break;

                                case EventDetailType.Message:

                                    // Only the first trigger entry is checked. If it is not a
                                    // MessageEventDetail, the result is false.
                                    MessageEventDetail messageDetail = evt.Trigger[0] as MessageEventDetail;
                                    if (messageDetail != null)
                                        return messageDetail.IsThrow;
                                    break;

                                case EventDetailType.Compensate:
                                    return true;

                                case EventDetailType.Link:
                                    // A link event with no outgoing connectors is treated as
                                    // throwing. With any outgoing connector it breaks to false.
                                    if (this.eventShape.OutConnectors.Count == 0)
                                        return true;

                                    break;

                                case EventDetailType.Signal:

                                    SignalEventDetail signalDetail = evt.Trigger[0] as SignalEventDetail;
                                    if (signalDetail != null)
                                        return signalDetail.IsThrow;
                                    break;

                                case EventDetailType.Multiple:
                                    return evt.IsThrow;
                            }
                        }

                        break;

                    case EventType.End:
                        return true;
                }

                return false;
            }
        }
    
        #endregion
    
        #region Methods

        /// <summary>
        /// The size of the marker has changed. Invalidate the detail path.
        /// </summary>
        protected override void OnSizeChanged()
        {
            // The base handler runs first, then the cached glyph is dropped so its coordinates are
            // rebuilt for the new Width and Height.
            base.OnSizeChanged();

            if (detailPath != null)
            {
                //Clear the path
                detailPath.Dispose();
                detailPath = null;
            }
        }

        /// <summary>
        /// <see cref="BaseMarker.Render(Graphics)"/>
        /// </summary>
        public override void Render(System.Drawing.Graphics graphics)
        {
            EventDetailCollection eventDetails = this.getEventDetails();
            if (eventDetails == null)
                return;

            // getEventDetails is called a second time here. It gives the same collection as the
            // check above.
            EventDetailType evtDetailType = this.getEventDetails().EventDetailType;
            if (evtDetailType != EventDetailType.None)
                this.renderDetail(graphics, this.getDetailPath(evtDetailType));
        }

        private GraphicsPath createCancelPath()
        {
            GraphicsPath path = new GraphicsPath();
            // The cancel cross is a "+" drawn in Arial with an em size equal to Height. It is laid
            // out centered in the full marker rectangle.
            FontFamily fntFamily = new FontFamily("Arial");
            Rectangle rectangle = new Rectangle(0, 0, (int)this.Width, (int)this.Height);

            StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
            format.Alignment = StringAlignment.Center;

            path.AddString("+", fntFamily, 1, this.Height, rectangle, format);
            
            // Matrix operations prepend by default, so points are rotated 45 degrees about the
            // marker's top-left corner first and shifted afterwards. For a 20x20 marker the shift
            // is 11 right and 5 up, which brings the rotated cross back over the marker.
            Matrix mtrx = new Matrix();
            mtrx.Translate(this.Width * 0.55f, -this.Height / 4);
            mtrx.Rotate(45);
            path.Transform(mtrx);

            return path;
        }

        private GraphicsPath createCompensatePath()
        {
            PointF center = new PointF(this.Width / 2, this.Height / 2);
            GraphicsPath path = new GraphicsPath();

            // Two closed triangles both point left. For a 20x20 marker, the left triangle is
            // (5,10),(9,6),(9,14) and the right one is (10,10),(15,6),(15,14). The 1-unit offset
            // leaves a gap between them.
            path.AddLine(center.X - this.Width * 0.25f, center.Y,
                        center.X - 1, center.Y - this.Height * 0.2f);
            path.AddLine(center.X - 1f, center.Y + this.Height * 0.2f,
                        center.X - this.Width * 0.25f, center.Y);

            path.CloseFigure();

            path.AddLine(center.X, center.Y, center.X + this.Width * 0.25f, center.Y - this.Height * 0.2f);
            path.AddLine(center.X + this.Width * 0.25f, center.Y + this.Height * 0.2f,
                        center.X, center.Y);

            path.CloseFigure();

            return path;
        }

        private GraphicsPath createConditionalPath()
        {
            PointF center = new PointF(this.Width / 2, this.Height / 2);
            GraphicsPath path = new GraphicsPath();
            
            //Draw the rectangle
            path.AddRectangle(new RectangleF(center.X - this.Width * 0.22f, center.Y - this.Height * 0.25f, 
                                                                this.Width * 0.44f, this.Height * 0.5f));

            path.CloseFigure();

            //Draw the lines
            float stepSize = this.Height * 0.5f / 4;
            float startY = center.Y - this.Height * 0.25f + stepSize * 0.5f;

            for (int i = 0; i < 4; i++)
            {
                path.AddLine(center.X - this.Width * 0.15f, startY, center.X + this.Width * 0.15f, startY);
                // Closing the figure after each line keeps the four lines separate instead of
                // joining them end to end.
                path.CloseFigure();

                startY += stepSize;
            }

            return path;
        }

        private GraphicsPath createErrorPath()
        {
            GraphicsPath path = new GraphicsPath();
            path.FillMode = FillMode.Winding;

            PointF center = new PointF(this.Width / 2, this.Height / 2);

            //Assuming the shape is circular, making a line of lenght
            //2 * radius is the "maximum" line that can be drawn inside the circle
            //Then, checking the Pythagorean theorem h^2 = a^2 + b^2 we fin that the height
            // of the lightning is:
            //2 * radius * cos(45)
            //To get the horizontal lines we get the sine
            float radius = (this.Width + this.Height) * 0.2f;
            // For a 20x20 marker, radius is 8 and both offsets are about 5.66. The zigzag then
            // runs (15.66,4.34), (12.5,15), (7.5,10), (4.34,15.66), (7.5,5), (12.5,10) and closes.
            // Winding fill fills the overlapping parts of the bolt.
            float alpha45 = radius * (float)Math.Sin(Math.PI / 4.0);
            float beta45 = radius * (float)Math.Cos(Math.PI / 4.0);

            path.AddLine(center.X + alpha45, center.Y - beta45, 
                                center.X + this.Width / 8.0f, center.Y + this.Height / 4.0f);
            path.AddLine(center.X - this.Width / 8.0f, center.Y,
                                center.X - alpha45, center.Y + beta45);

            path.AddLine(center.X - this.Width / 8.0f, center.Y - this.Height / 4.0f,
                               center.X + this.Width / 8.0f, center.Y);
            
            path.CloseFigure();

            return path;
        }

        private GraphicsPath createLinkPath()
        {
            GraphicsPath path = new GraphicsPath();

            // A right-pointing arrow. For a 16x16 marker it runs (4,6), (8,6), (8,4), (12,8),
            // (8,12), (8,10), (4,10) and closes back to (4,6).
            path.AddLine(this.Width * 0.25f, this.Height * 0.375f,
                                this.Width * 0.5f, this.Height * 0.375f);

            path.AddLine(this.Width * 0.5f, this.Height * 0.25f,
                                this.Width * 0.75f, this.Height * 0.5f);

            path.AddLine(this.Width * 0.5f, this.Height * 0.75f,
                                this.Width * 0.5f, this.Height * 0.625f);

            path.AddLine(this.Width * 0.25f, this.Height * 0.625f,
                                this.Width * 0.25f, this.Height * 0.375f);

            path.CloseFigure();

            return path;
        }

        private GraphicsPath createMessagePath()
        {
            GraphicsPath path = new GraphicsPath();
            path.FillMode = FillMode.Winding;

            //Use ints instead of floats since it's a square
            int x = (int) (this.Width * 0.25f);
            int y = (int)(this.Height * 0.3f);

            // Corner values are truncated to ints. For a 20x20 marker, x is 5 and y is 6, so this
            // flap triangle is (5,6), (15,6), (10,10).
            path.AddLine(x, y, (int)this.Width - x, y);
            path.AddLine((int)this.Width - x, y, (int)this.Width / 2, (int)this.Height / 2);
            path.CloseFigure();

            //Make the 'V' shape
            path.AddLine(x, y + 3, x, (int)this.Height - y);
            path.AddLine((int)this.Width - x, (int)this.Height - y, (int)this.Width - x, y + 3);
            path.AddLine((int)this.Width / 2, (int)this.Height / 2 + 3, x, y + 3);

            path.CloseFigure();

            return path;
        }

        private GraphicsPath createMultiplePath()
        {
            GraphicsPath path = new GraphicsPath();
            
            //Assume a square marker
            PointF center = new PointF(this.Width / 2, this.Height / 2);

            // The radius is 0.3 of the width. The five corners lie on that circle: one straight
            // above center, two 8 degrees above the horizontal, and two 64 degrees below it, which
            // forms a pentagon.
            float size = this.Width * 0.6f / 2f;

            float startX = center.X;
            float startY = center.Y - size;

            float endX = center.X + size * (float)Math.Cos(Math.PI * 8.0 / 180.0);
            float endY = center.Y - size * (float)Math.Sin(Math.PI * 8.0 / 180.0);

            path.AddLine(startX, startY, endX, endY);

            startX = endX;
            startY = endY;

            endX = center.X + size * (float)Math.Cos(Math.PI * 64.0 / 180.0);
            endY = center.Y + size * (float)Math.Sin(Math.PI * 64.0 / 180.0);

            path.AddLine(startX, startY, endX, endY);

            startX = endX;
            startY = endY;

            endX = center.X - size * (float)Math.Cos(Math.PI * 64.0 / 180.0);
            endY = center.Y + size * (float)Math.Sin(Math.PI * 64.0 / 180.0);

            path.AddLine(startX, startY, endX, endY);

            startX = endX;
            startY = endY;

            endX = center.X - size * (float)Math.Cos(Math.PI * 8.0 / 180.0);
            endY = center.Y - size * (float)Math.Sin(Math.PI * 8.0 / 180.0);

            path.AddLine(startX, startY, endX, endY);

            startX = endX;
            startY = endY;

            endX = center.X;
            endY = center.Y - size;

            path.AddLine(startX, startY, endX, endY);

            path.CloseFigure();

            return path;
        }

        private GraphicsPath createSignalPath()
        {
            GraphicsPath path = new GraphicsPath();
            PointF center = new PointF(this.Width / 2, this.Height / 2);

            //Keep ratio
            float trianglePaddingX = this.Width * 0.22f;
            float trianglePaddingY = this.Height * 0.2f;
            float trianglePointLenght = this.Height * 0.25f;

            // A triangle whose apex is 0.25 of the height above center. Its base is 0.2 of the
            // height below center, with a half-width of 0.22 of the width.
            path.AddLine(center.X, center.Y - trianglePointLenght,
                                center.X + trianglePaddingX, center.Y + trianglePaddingY);
            path.AddLine(center.X - trianglePaddingX, center.Y + trianglePaddingY,
                                center.X, center.Y - trianglePointLenght);

            path.CloseFigure();

            return path;
        }

        private GraphicsPath createTerminatePath()
        {
            GraphicsPath path = new GraphicsPath();

            // A circle inset 3/16 of the size on each side, with a diameter of 5/8. A 16x16 marker
            // gives an ellipse at (3,3) sized 10x10.
            path.AddEllipse(this.Width * 3/16, this.Height * 3 / 16, this.Width * 5 / 8, this.Height * 5/ 8);

            return path;
        }

        private GraphicsPath createTimerPath()
        {
            GraphicsPath path = new GraphicsPath();
            
            //This is a circle. Use the width
            int clockPadding = (int)(this.Width * 0.2);
            path.AddEllipse(clockPadding, clockPadding, this.Width - 2 * clockPadding, this.Height - 2 * clockPadding);

            //The clock separation will be 30 degrees,
            //using the cosine to get the truncated size
            float size = (this.Width - 2 * clockPadding) / 2;
            float minuteSize = (this.Width - 2.8f * clockPadding) / 2;

            int x;
            int y;
            int sizeX;
            int sizeY;

            // Twelve ticks, one every 30 degrees, run from the face rim inward. Each value is
            // truncated to an int. At 0 degrees with W=20 the tick runs from (4,10) to (6,10).
            for (int i = 0; i <= 330; i += 30)
            {
                x = (int)(Math.Cos(i * Math.PI / 180) * size);
                y = (int)(Math.Sin(i * Math.PI / 180) * size);
                sizeX = (int)(Math.Cos(i * Math.PI / 180) * minuteSize);
                sizeY = (int)(Math.Sin(i * Math.PI / 180) * minuteSize);

                path.AddLine(this.Width / 2 - x, this.Width / 2 - y, this.Width / 2 - sizeX, this.Width / 2 - sizeY);
                path.CloseFigure();
            }

            //Draw the clock steady hand
            //use the width to get the highest point to ensure it falls short
            //(It'd be impossible to draw the same size as the width)
            minuteSize = (this.Width * 0.35f) / 2;
            // The fixed hand points 60 degrees up and slightly right. For W=20, the length is 3.5,
            // which truncates to sizeX -1 and sizeY 3, so the hand ends at (11,7).
            sizeX = (int)(-Math.Cos(Math.PI / 3) * minuteSize);
            sizeY = (int)(Math.Sin(Math.PI / 3) * minuteSize);

            path.AddLine(this.Width / 2, this.Width / 2, this.Width / 2 - sizeX, this.Width / 2 - sizeY);
            path.CloseFigure();

            //Draw the clock floating hand
            minuteSize = (this.Width * 0.4f) / 2;
            // The other hand points horizontally right by 0.2 of the width. For W=20 it ends at
            // (14,10).
            sizeX = (int)(minuteSize * -1f);
            path.AddLine(this.Width / 2, this.Width / 2, this.Width / 2 - sizeX, this.Width / 2);
            path.CloseFigure();

            return path;
        }

        private GraphicsPath getDetailPath(EventDetailType detailType)
        {
            // The cache is not tied to a detail type. Once built, the same path is returned until
            // BpmnEvent is set or the size changes, even if the requested type differs. None and
            // types without a case leave the field null.
            if (this.detailPath == null)
            {
                switch (detailType)
                {
                    case EventDetailType.None:
                        break;

                    case EventDetailType.Message:
                        this.detailPath = this.createMessagePath();
                        break;

                    case EventDetailType.Timer:
                        this.detailPath = this.createTimerPath();
                        break;

                    case EventDetailType.Error:
                        this.detailPath = this.createErrorPath();
                        break;

                    case EventDetailType.Conditional:
                        this.detailPath = this.createConditionalPath();
                        break;

                    case EventDetailType.Link:
                        this.detailPath = this.createLinkPath();
                        break;

                    case EventDetailType.Signal:
                        this.detailPath = this.createSignalPath();
                        break;

                    case EventDetailType.Compensate:
                        this.detailPath = this.createCompensatePath();
                        break;

                    case EventDetailType.Cancel:
                        this.detailPath = this.createCancelPath();
                        break;

                    case EventDetailType.Terminate:
                        this.detailPath = this.createTerminatePath();
                        break;

                    case EventDetailType.Multiple:
                        this.detailPath = this.createMultiplePath();
                        break;
                }
            }

            return this.detailPath;
        }

        private EventDetailCollection getEventDetails()
        {
            if (this.bpmnEvent != null)
            {
                EventType eventType = this.getEventType();
                switch (eventType)
                {
                    // Each cast relies on getEventType. An event that is neither intermediate nor
                    // end is cast to StartEvent here.
                    case EventType.Start:
                        return ((StartEvent)this.bpmnEvent).Trigger;

                    case EventType.Intermediate:
                        return ((IntermediateEvent)this.bpmnEvent).Trigger;

                    case EventType.End:
                        return ((EndEvent)this.bpmnEvent).Result;
                }
            }

            return null;
        }

        private EventType getEventType()
        {
            EventType eventType = EventType.Start;

            if (this.bpmnEvent != null)
            {
                if (this.bpmnEvent is IntermediateEvent)
                    eventType = EventType.Intermediate;
                else if (this.bpmnEvent is EndEvent)
                    eventType = EventType.End;
            }

            return eventType;
        }

        private void renderDetail(Graphics graphics, GraphicsPath path)
        {
            //Save state to be able to restore it later
            GraphicsState state = graphics.Save();

            // The path is in marker-local coordinates, so the graphics origin is moved to the
            // marker position. The state saved above restores the original transform afterwards.
            graphics.TranslateTransform(this.X, this.Y);
            graphics.DrawPath(this.DefaultPen, path);
            // Throwing glyphs are filled solid in BorderColor. Catching glyphs are left as
            // outlines.
            if (this.IsThrow)
            {
                using (SolidBrush fillBrush = new SolidBrush(this.BorderColor))
                {
                    graphics.FillPath(fillBrush, path);
                }
            }

            graphics.Restore(state);
        }

        #endregion
    }
}
