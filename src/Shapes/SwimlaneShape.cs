/*
 * Passes each constructor through to BaseShape. When the shape is configured for a Swimlane model,
 * it makes sure a label exists and copies the model name onto it.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Drawing.Drawing2D;
using Crainiate.ERM4;
using PrireNor.PM.BPMN;

using PrireNor.PM.UI.Controls;


namespace PrireNor.PM.UI.Shapes
{
	/// <summary>
	/// Class that represents a base shape from the Pool and Lane shape hierarchy.
	/// </summary>
	[Serializable] 
	public abstract class SwimlaneShape : BaseShape, ISerializable
	{
    public SwimlaneShape (Swimlane bpmnElement) 
			: base (bpmnElement)
		{
		}

		public SwimlaneShape (GraphicalElementDescriptor bpmnElementType) 
			: base (bpmnElementType)
		{
		}


    public SwimlaneShape (SerializationInfo info, StreamingContext context) 
			: base (info, context)
		{
    }

    public SwimlaneShape(SwimlaneShape prototype)
      : base(prototype)
    {

    }


		#region Critical Interaction Methods.

    protected override void OnConfigureElement ()
    {
      base.OnConfigureElement ();

      Swimlane swimlane = this.BpmnElement as Swimlane;

      if (swimlane != null)
      {
        // A label is created only when none exists, so an existing one is kept; a null model name
        // leaves the current text unchanged.
        if (this.Label == null)
        {
          this.Label = new TextLabel ();
        }

        if (swimlane.Name != null)
        {
          this.Label.Text = swimlane.Name;
        }
      }
    }

		#endregion Critical Interaction Methods.

    #region ISerializable Members

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
    }

    #endregion
	}
}
