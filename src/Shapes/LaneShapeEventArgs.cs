/*
 * Event data that carries one lane shape, set through the constructor or the property; the
 * parameterless constructor leaves it null.
 */
using System;

namespace PrireNor.PM.UI.Shapes
{
	public class LaneShapeEventArgs : EventArgs
	{
		private LaneShape laneShape ;

		public LaneShapeEventArgs()
		{}

		public LaneShapeEventArgs(LaneShape laneShape)
		{
			this.laneShape = laneShape;
		}

		public LaneShape LaneShape
		{
			get {return laneShape;}
			set {laneShape = value;}
		}
	}
}
