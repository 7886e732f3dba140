/*
 * Draws the symbol inside a BPMN gateway shape according to the gateway's type. Render asks
 * getMarkerPath for a GraphicsPath, which one of the create methods builds from the marker's
 * current Width and Height and which is then kept in markerPath. Setting BpmnGateway, or a size
 * change, disposes and clears that path so the next Render rebuilds it. Render then passes the
 * path to the matching render method, which strokes it with DefaultPen and, for most types, fills
 * it in BorderColor. With no gateway, or when no path is built, nothing is drawn.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using PrireNor.PM.BPMN;

namespace PrireNor.PM.UI.Shapes.Markers
{
    public class GatewayMarker : BaseMarker
    {
        private Gateway bpmnGateway;
        /// <summary>
        /// Cached marker outline shared by getMarkerPath and the render methods, where null means
        /// it must be rebuilt. Its coordinates are computed from Width and Height, so it is only
        /// valid for the size it was built at.
        /// </summary>
        private GraphicsPath markerPath;

        public GatewayMarker()
        {
            
        }

        public GatewayMarker(Gateway bpmnGateway)
        {
            // The gateway is stored without touching markerPath, which is still null for a new
            // marker.
            this.bpmnGateway = bpmnGateway;
        }

        public Gateway BpmnGateway
        {
            get { return bpmnGateway; }
            set
            {
                bpmnGateway = value;

                // invalidate cahced path
                if(markerPath != null)
                {
                    markerPath.Dispose();
                    markerPath = null;
                }
            }
        }

        protected override void OnSizeChanged()
        {
            base.OnSizeChanged();

            // Every create method scales with Width and Height, so a path built at the old size
            // would draw at the wrong scale.
            if (markerPath != null)
            {
                markerPath.Dispose();
                markerPath = null;
            }
                      
        }

        public override void Render(Graphics graphics)
        {   
            // for gateway, marker rendering 
            // depends on marker updating that occurs outside the method

            if (bpmnGateway != null)
            {
                // create a path for the Marker Type              

                GatewayType gatewayType = bpmnGateway.GatewayType;
                
                // The path comes back null for an exclusive data-based gateway with MarkerVisible
                // false, and for an exclusive gateway that is neither data-based nor event-based.
                // In those cases Render stops at the next check.
                GraphicsPath path = getMarkerPath(gatewayType);

                // check whether the path was created, else leave the default icon (for data based for example that shouldnt draw marker
                if (path == null) return;
                
                switch (gatewayType)
                {
                    case GatewayType.Exclusive:
                        // if it´s exclusive, it could be data based (x) or event based (⌂ ⌑), use this sample         
                        if (bpmnGateway is DataBasedGateway)
                        {
                            // MarkerVisible is tested again here because a path may already be
                            // cached from an earlier build. This test hides the marker even when
                            // such a path exists.
                            DataBasedGateway dataBasedGateway = bpmnGateway as DataBasedGateway;

                            // let's don't draw any marker if this has maker visible is false, it could be created by maker, but
                            // the context shouldnt show a marker
                            if (!(dataBasedGateway.MarkerVisible))
                            {
                                return;
                            }

                            renderDataBased(graphics, path);
                        }
                        else
                        {
                            // An exclusive gateway that is not data-based draws the event-based
                            // outline, stroked without a fill.
                            renderEventBased(graphics, path);
                        }
                        break;

                    case GatewayType.Inclusive:
                        // it is an inclusive gateway, use this else        
                        renderInclusive(graphics, path);
                        break;

                    case GatewayType.Complex:
                        // it is an complex gateway
                        renderComplex(graphics, path);
                        break;

                    case GatewayType.Parallel:
                        //it is an parallel gateway
                        renderParallel(graphics, path);
                        break;
                }
            }
        }

        private GraphicsPath createComplexPath()
        {
            // The complex marker is a bar centred on the origin, not on the shape, because
            // renderComplex moves it to the centre and rotates it. Both sizes come from Width, and
            // the int casts truncate toward zero. For Width 40, pathWidth is 3.2 and pathHeight
            // 10.4, which gives Rectangle(-1, -10, 3, 20).
            double pathWidth = Width * 0.08;
            double pathHeight = Width * 0.26f;


            Rectangle shapeRectangle = new Rectangle(
                (int)((-1.0 * pathWidth) / 2),
                (int)(-1.0 * pathHeight),
                (int)(pathWidth),
                (int)(2 * pathHeight));

            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(shapeRectangle);

            return path;
        }

        private GraphicsPath createDataBasedPath()
        {
            // draw a X inside the shape          
            double pathWidth = Width * 0.10;
            // This is the same bar as the complex marker but slightly wider. renderDataBased draws
            // it at plus and minus 45 degrees to form an X. For Width 40 it gives Rectangle(-2,
            // -10, 4, 20).
            double pathHeight = Width * 0.26f;


            Rectangle shapeRectangle = new Rectangle(
                (int)((-1.0 * pathWidth) / 2),
                (int)(-1.0 * pathHeight),
                (int)(pathWidth),
                (int)(2 * pathHeight));

            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(shapeRectangle);

            return path;
        }
        
        private GraphicsPath createEventBasedPath()
        {
            // Two concentric circles. The outer box starts at 7/32 of the size and spans 18/32,
            // and the inner box starts at 9/32 and spans 14/32, so both centres land at 16/32, the
            // middle of the shape.
            GraphicsPath path = new GraphicsPath(FillMode.Winding);
            path.AddEllipse(7.0f * Width / 32, 7.0f * Height / 32,
              18.0f * Width / 32, 18.0f * Height / 32);
            path.CloseFigure();
            path.AddEllipse(9.0f * Width / 32, 9.0f * Height / 32,
                14.0f * Width / 32, 14.0f * Height / 32);
            path.CloseFigure();

            PointF center = new PointF(this.Width / 2.0f, this.Height / 2.0f);
            // Five points on a circle of radius 5.5/32 of Width around the centre are joined in
            // turn, starting and ending at the top point. The left-hand points mirror the
            // right-hand ones by negating the cosine term. CloseFigure after each segment stores
            // every edge as a separate figure rather than as one polygon.
            float auxRad = 5.5f * Width / 32;
            float newX = center.X;
            float newY = center.Y - auxRad;
            float currX = center.X + auxRad * (float)Math.Cos(0.13962634015954636);
            float currY = center.Y - auxRad * (float)Math.Sin(0.13962634015954636);

            path.AddLine(newX, newY, currX, currY);
            path.CloseFigure();
            newX = currX;
            newY = currY;

            currX = center.X + auxRad * (float)Math.Cos(1.117010721276371);
            currY = center.Y + auxRad * (float)Math.Sin(1.117010721276371);

            path.AddLine(newX, newY, currX, currY);
            path.CloseFigure();
            newX = currX;
            newY = currY;

            currX = center.X - auxRad * (float)Math.Cos(1.117010721276371);
            currY = center.Y + auxRad * (float)Math.Sin(1.117010721276371);

            path.AddLine(newX, newY, currX, currY);
            path.CloseFigure();
            newX = currX;
            newY = currY;

            currX = center.X - auxRad * (float)Math.Cos(0.13962634015954636);
            currY = center.Y - auxRad * (float)Math.Sin(0.13962634015954636);

            path.AddLine(newX, newY, currX, currY);
            path.CloseFigure();
            newX = currX;
            newY = currY;

            currX = center.X;
            currY = center.Y - auxRad;

            path.AddLine(newX, newY, currX, currY);
            path.CloseFigure();

            return path;
        }

        private GraphicsPath createInclusivePath()
        {
            GraphicsPath path = new GraphicsPath();
            // A single circle with the same 7/32 offset and 18/32 span as the event-based outer
            // circle. renderInclusive strokes it with a 2-pixel pen in BorderColor.
            path.AddEllipse(7.0f * Width / 32, 7.0f * Height / 32,
                18.0f * Width / 32, 18.0f * Height / 32);
            path.CloseFigure();
            return path;
        }

        private GraphicsPath createParallelPath()
        {
            GraphicsPath path = new GraphicsPath();
            FontFamily fontFamily = new FontFamily("Arial");
            Rectangle shapeRectangle = new Rectangle(0, 0, (int)Width, (int)Height);
            StringFormat stringFormat = new StringFormat(StringFormatFlags.NoWrap);
            stringFormat.Alignment = StringAlignment.Center;
            // The plus sign is built from Arial glyph outlines. Style value 1 is bold and the em
            // size is 90% of Height. The string is centred horizontally in a rectangle the size of
            // the shape, while its vertical placement stays at the top.
            path.AddString("+", fontFamily, 1, Height*0.9f, shapeRectangle, stringFormat);
            return path;
        }

        private GraphicsPath getMarkerPath(GatewayType gatewayType)
        {
            // A path is built only when nothing is cached. Once markerPath holds a path it is
            // returned unchanged whatever gatewayType is passed, so a change of gateway type needs
            // the cache cleared through the BpmnGateway setter or a resize.
            if (this.markerPath == null && bpmnGateway != null)
            {
                switch (gatewayType)
                {
                    case GatewayType.Exclusive:
                        // if it´s exclusive, it could be data based (x) or event based (⌂ ⌑), use this sample         
                        if (bpmnGateway is DataBasedGateway)
                        {
                            DataBasedGateway dataBasedGateway = bpmnGateway as DataBasedGateway;
                            // let's don't draw any marker if this has maker visible is false, it could be created by maker, but
                            // the context shouldnt show a marker
                            if (!(dataBasedGateway.MarkerVisible))
                            {
                                // Leaving markerPath null makes Render return without drawing
                                // anything.
                                break;
                            }
                            markerPath = createDataBasedPath();
                        }
                        else if (bpmnGateway is EventBasedGateway)
                        {
                            this.markerPath = createEventBasedPath();
                        }
                        break;

                    case GatewayType.Inclusive:
                        // it is an inclusive gateway, use this else        
                        this.markerPath = createInclusivePath();
                        break;

                    case GatewayType.Complex:
                        // it is an complex gateway                     
                        this.markerPath = createComplexPath();
                        break;

                    case GatewayType.Parallel:
                        //it is an parallel gateway
                        this.markerPath = createParallelPath();
                        break;
                }
            }

            return markerPath;
        }

        private void renderDataBased(Graphics graphics, GraphicsPath path)
        {
            
            if (path != null)
            {
                using (Brush brush = new SolidBrush(this.BorderColor))
                {
                    GraphicsState gState = graphics.Save();
                    // The bar is centred on the origin, so translating to the shape's centre and
                    // rotating by 45 degrees places one stroke of the X. Save and Restore undo
                    // that transform, so the second stroke starts from the caller's state instead
                    // of adding to the first rotation.
                    graphics.TranslateTransform(Width / 2.0f, Height / 2.0f);
                    graphics.RotateTransform(45.0f);
                    
                    graphics.DrawPath(base.DefaultPen, path);
                    graphics.FillPath(brush, path);
  
                    
                    graphics.Restore(gState);
                    
                    gState = graphics.Save();
                    graphics.TranslateTransform(Width / 2.0f, Height / 2.0f);
                    graphics.RotateTransform(-45.0f);
                    graphics.DrawPath(DefaultPen, path);
                    graphics.FillPath(brush, path);
                    graphics.Restore(gState);
                }
            }
        }

        private void renderEventBased(Graphics graphics, GraphicsPath path)
        {           
            // The event-based marker is only stroked, never filled.
            graphics.DrawPath(base.DefaultPen, path);
        }

        private void renderInclusive(Graphics graphics, GraphicsPath path)
        {                  
            using (Pen pen = new Pen(this.BorderColor, 2.0f))
            {
                graphics.DrawPath(pen, path);
            }
        }

        private void renderComplex(Graphics graphics, GraphicsPath path)
        {
            using (Brush brush = new SolidBrush(this.BorderColor))
            {
                // this is a path showing an "x" , it repeates twice for 90° ,  and twice for 45°          
                Matrix matrix = new Matrix();
                // Unlike renderDataBased, this method transforms the cached path itself. After
                // each draw it applies the inverse matrix to move the path back to the origin
                // before the next rotation. Without these inversions the offsets would pile up
                // between bars, and the next Render would start from a moved path. The four passes
                // at 0, 45, 90 and -45 degrees give four bars crossing at the centre.
                matrix.Translate(Width / 2.0f, Height / 2.0f);

                path.Transform(matrix);

                graphics.DrawPath(base.DefaultPen, path);
                graphics.FillPath(brush, path);
   

                matrix.Invert();
                path.Transform(matrix);
                matrix = new Matrix();
                matrix.Translate(Width / 2.0f, Height / 2.0f);
                matrix.Rotate(45);

                path.Transform(matrix);
                graphics.DrawPath(DefaultPen, path);
                graphics.FillPath(brush, path);
                matrix.Invert();
                path.Transform(matrix);
                matrix = new Matrix();          
                matrix.Translate(Width / 2.0f, Height / 2.0f);
                matrix.Rotate(90);
                path.Transform(matrix);
                graphics.DrawPath(DefaultPen, path);
                graphics.FillPath(brush, path);

                matrix.Invert();
                path.Transform(matrix);
                matrix = new Matrix();
                matrix.Translate(Width / 2.0f, Height / 2.0f);
                matrix.Rotate(-45);

                path.Transform(matrix);
                graphics.DrawPath(DefaultPen, path);
                graphics.FillPath(brush, path);
                matrix.Invert();
                path.Transform(matrix);
            }
        }

        private void renderParallel(Graphics graphics, GraphicsPath path)
        {
            // The plus glyph is stroked with DefaultPen and then filled with a BorderColor brush,
            // so it appears solid.
            graphics.DrawPath(DefaultPen, path);
            using (Brush brush = new SolidBrush(BorderColor))
            {
                graphics.FillPath(brush, path);
            }               
        }
    }
}
