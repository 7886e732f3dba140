/*
 * Extends the diagram renderer to draw two overlays after the normal pass. The first is the flow
 * chart's aura, when it is visible. The second is an outline that marks the active element when
 * that element is a lane or a milestone. Both overlays read their state from the DiagramFlowChart
 * given to the constructor, on every render.
 */
using System.Drawing;
using Crainiate.ERM4;
using PrireNor.PM.UI.Controls;
using PrireNor.PM.UI.Shapes;


namespace PrireNor.PM.UI.Logic
{
    public class DiagramRender : Render
    {

        #region Fields
        DiagramFlowChart flowChart;
        private Brush objBrush;
        private Color fillingColor = Color.DarkGray;

        #endregion

        #region Constructor
    
        public DiagramRender(DiagramFlowChart flowChart)
        {
            this.flowChart=flowChart;
            // Selection drawing stays with the base renderer.
            this.DrawSelections = true;
            objBrush = new SolidBrush(Color.Black);

        }

        #endregion
           


        protected override void OnPostRender(Graphics graphics)
        {
            // The base drawing runs first, so the aura and then the highlight paint on top of it.
            base.OnPostRender(graphics);

            this.RenderAura(graphics);

            this.HighlightActiveElement(graphics);

        }

        protected virtual void RenderAura(Graphics graphics)
        {
            if (flowChart.Aura.Visible)
            {
                // The transform is saved and restored so that the aura's translation does not
                // shift anything drawn afterwards.
                System.Drawing.Drawing2D.Matrix orig = graphics.Transform;
                
                // The aura takes the renderer's zoom, and its position is scaled to match. For
                // example, an aura at (10, 20) with ScaleFactor 2 is translated by (20, 40),
                // appended after the existing transform.
                flowChart.Aura.ScaleFactor = ScaleFactor;

                //Aquí le hacemos un llamado al render del aura desde el Render de DF, para que le pinte.
                graphics.TranslateTransform(flowChart.Aura.X * ScaleFactor, flowChart.Aura.Y * ScaleFactor, System.Drawing.Drawing2D.MatrixOrder.Append);

                flowChart.Aura.Render(graphics);
                graphics.Transform = orig;
            }
        }



        protected virtual void HighlightActiveElement(Graphics graphics)
        {
            if (flowChart.ActiveElement is LaneShape)
            {
                LaneShape currentLane = (LaneShape)flowChart.ActiveElement;
                PointF labelLocation = currentLane.GetLabelLocation();

                using (Pen linePen = new Pen(flowChart.ActiveElement.BorderColor, 2))
                {
                    // The label location already includes the pool offset plus 1, so subtracting 2
                    // puts the left line one unit left of pool X plus lane X. For a pool at (100,
                    // 50) and a lane at (0, 40): x = 101 + 0 - 2 = 99 and y = 51 + 40 = 91.
                    float x = labelLocation.X + currentLane.X - 2;
                    float y = labelLocation.Y + currentLane.Y;
                    float height = currentLane.Height;

                    // Left line
                    graphics.DrawLine(linePen, x, y, x, y + height);

                    // Right line of the label
                    graphics.DrawLine(linePen, x + LaneShape.TEXT_WIDTH, y, x + LaneShape.TEXT_WIDTH, y + height);

                    // Bottom line
                    graphics.DrawLine(linePen, x + LaneShape.TEXT_WIDTH, y + height, x + currentLane.Width, y + height);
                }
            }
            else if (flowChart.ActiveElement is MilestoneShape) 
            {
                MilestoneShape currentMilestone = (MilestoneShape)flowChart.ActiveElement;
                using (Pen linePen = new Pen(flowChart.ActiveElement.BorderColor, 2))
                {
                    // x is the milestone's right edge, offset by its pool, so the tab is drawn
                    // outward from that edge.
                    float x = currentMilestone.PoolContainer.X + currentMilestone.X + currentMilestone.Width;
                    float y = currentMilestone.PoolContainer.Y + currentMilestone.Y;
                    float height = currentMilestone.Height;
                    // The tab is a 15-unit arrowhead that points right, drawn from the top down to
                    // TEXT_HEIGHT. After that a straight line runs to the bottom.
                    float tab = 15;

                    graphics.DrawLine(linePen, x, y, x + tab, y + tab);
                    graphics.DrawLine(linePen, x + tab, y + tab, x, y + MilestoneShape.TEXT_HEIGHT);
                    graphics.DrawLine(linePen, x , y + MilestoneShape.TEXT_HEIGHT, x, y + height);
                }
            }
        }



       
    }
}
