using System.Drawing;
using PrireNor.PM.BPMN;

namespace PrireNor.PM.UI.Aura
{
	/// <summary>
	/// Aura icon with a BPMN element type assigned.
	/// </summary>
	internal class BpmnElementAuraIcon : AuraIcon
	{
		/// <summary>
		/// Descriptor of the element that this icon stands for; it may be replaced after
		/// construction.
		/// </summary>
		private GraphicalElementDescriptor bpmnElementType;

		/// <summary>
		/// Initialize a new instance.
		/// </summary>
		/// <param name="bpmnElementType">The aura icon.</param>
		public BpmnElementAuraIcon(GraphicalElementDescriptor bpmnElementType)
			: this(bpmnElementType, null)
		{
		 
		}

		/// <summary>
		/// Initialize a new instance.
		/// </summary>
		/// <param name="bpmnElementType">The aura icon.</param>
		/// <param name="image">The image.</param>
		public BpmnElementAuraIcon(GraphicalElementDescriptor bpmnElementType, Image image)
			: base(image)
		{
			this.bpmnElementType = bpmnElementType;
		}

		/// <summary>
		/// The aura icon.
		/// </summary>
		public virtual GraphicalElementDescriptor BpmnElementType
		{
			get
			{
				return this.bpmnElementType;
			}
			set
			{
				this.bpmnElementType = value;
			}
		}	
	}
}
