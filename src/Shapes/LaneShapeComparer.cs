/*
 * Orders lane shapes top to bottom by the Y of their Lane element's graphical properties, ignoring
 * X. Lanes with equal Y compare as equal, and so does any pair where either shape does not hold a
 * Lane.
 */
using System.Collections.Generic;

using PrireNor.PM.BPMN;

namespace PrireNor.PM.UI.Shapes
{
    public class LaneShapeComparer : Comparer<LaneShape>
    {
        public override int Compare(LaneShape x, LaneShape y)
        {
            Lane laneX = x.BpmnElement as Lane;
            Lane laneY = y.BpmnElement as Lane;

            // Returning 0 here leaves a lane that lacks a Lane element unordered relative to the
            // other lane.
            if (laneX == null || laneY == null)
            {
                return 0;
            }
            else
            {
                // Sort only by Y
                if (laneX.GraphicalProperties.Y < laneY.GraphicalProperties.Y)
                {
                    return -1;
                }
                else if (laneX.GraphicalProperties.Y > laneY.GraphicalProperties.Y)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }
    }
}
