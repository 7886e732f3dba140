using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using PrireNor.PM.BPMN;
using PrireNor.PM.Resources.General;

namespace PrireNor.PM.UI.Controls.Stencil
{
    /// <summary>
    /// Palette of the BPMN elements a user drags onto a diagram. Each item shows an icon beside
    /// its name; pressing it raises <see cref="ItemMouseDown"/> with the element's descriptor.
    /// </summary>
    public class BpmnStencil : UserControl
    {
        #region Constants

        private const int IconSize = 24;
        private const int ItemHeight = 32;
        private const int HorizontalItemWidth = 110;

        #endregion

        #region Fields

        private static readonly Image BlankIcon = new Bitmap(IconSize, IconSize);

        private readonly List<StencilItem> items = new List<StencilItem>();
        private bool horizontal;
        private bool advancedMode = true;
        private bool layingOut;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the left mouse button is pressed on an item; carries the descriptor of
        /// the element the item creates.
        /// </summary>
        public event EventHandler<StencilItemEventArgs> ItemMouseDown;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the stencil with every item, laid out vertically, in advanced mode.
        /// </summary>
        public BpmnStencil()
        {
            this.AutoScroll = true;
            this.DoubleBuffered = true;

            // Basic mode shows the BPMN core element set: swimlanes, the activities, the three
            // events, the data-based exclusive and the parallel gateways, the three connectors
            // and the artifacts. Advanced mode adds the milestone (an extension of this program)
            // and the event-based, inclusive and complex gateways.
            addItem("Pool", null, false, () => swimlane(SwimlaneType.Pool));
            addItem(ShapeTypeStrings.Lane, null, false, () => swimlane(SwimlaneType.Lane));
            addItem("Milestone", null, true, () => swimlane(SwimlaneType.Milestone));
            addItem("Task", ShapeTypeImages.Task_None_24, false, task);
            addItem("Sub-process", ShapeTypeImages.SubProcess_24, false, subProcess);
            addItem("Start event", ShapeTypeImages.Start_24, false, () => flowEvent(EventType.Start));
            addItem("Intermediate event", ShapeTypeImages.Intermediate_Event_24, false, () => flowEvent(EventType.Intermediate));
            addItem("End event", ShapeTypeImages.End_24, false, () => flowEvent(EventType.End));
            addItem(ShapeTypeStrings.Gateway_DataBased, ShapeTypeImages.Gateway_Data_Based_Marker_24, false, () => gateway(GatewayType.Exclusive, ExclusiveType.DataBased));
            addItem(ShapeTypeStrings.Gateway_EventBased, ShapeTypeImages.Gateway_Event_Based_24, true, () => gateway(GatewayType.Exclusive, ExclusiveType.EventBased));
            addItem(ShapeTypeStrings.Gateway_Inclusive, ShapeTypeImages.Gateway_Inclusive_24, true, () => gateway(GatewayType.Inclusive, ExclusiveType.DataBased));
            addItem(ShapeTypeStrings.Gateway_Complex, ShapeTypeImages.Gateway_Complex_24, true, () => gateway(GatewayType.Complex, ExclusiveType.DataBased));
            addItem(ShapeTypeStrings.Gateway_Parallell, ShapeTypeImages.Gateway_Parallel_24, false, () => gateway(GatewayType.Parallel, ExclusiveType.DataBased));
            addItem("Sequence flow", null, false, () => connector(ConnectingObjectType.SequenceFlow));
            addItem("Message flow", null, false, () => connector(ConnectingObjectType.MessageFlow));
            addItem("Association", null, false, () => connector(ConnectingObjectType.Association));
            addItem("Data object", ShapeTypeImages.Data_Object_48, false, () => artifact(ArtifactType.DataObject));
            addItem("Annotation", ShapeTypeImages.Annotation_24, false, () => artifact(ArtifactType.Annotation));
            addItem(ShapeTypeStrings.Group, null, false, () => artifact(ArtifactType.Group));
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Shows only the basic (core) items.
        /// </summary>
        public void SetBasicMode()
        {
            setMode(false);
        }

        /// <summary>
        /// Shows every item, the advanced ones included.
        /// </summary>
        public void SetAdvancedMode()
        {
            setMode(true);
        }

        /// <summary>
        /// Lays the items out in a column when docked left or right, in a row when docked top or
        /// bottom; other sides keep the column.
        /// </summary>
        /// <param name="dockSide">Side the stencil's bar is docked to.</param>
        public void OrientateByDock(eDockSide dockSide)
        {
            this.horizontal = dockSide == eDockSide.Top || dockSide == eDockSide.Bottom;
            PerformLayout();
            Invalidate(true);
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Places the visible items one after the other in the current orientation.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            if (!this.layingOut)
            {
                this.layingOut = true;
                try
                {
                    layoutItems();
                }
                finally
                {
                    this.layingOut = false;
                }
            }
            base.OnLayout(e);
        }

        /// <summary>
        /// Lays the items out again for the new size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            PerformLayout();
        }

        #endregion

        #region Private methods

        private void addItem(string text, Image icon, bool advanced, Func<GraphicalElementDescriptor> descriptor)
        {
            StencilItem item = new StencilItem(text, icon ?? BlankIcon, advanced, descriptor);
            item.MouseDown += onItemMouseDown;
            this.items.Add(item);
            this.Controls.Add(item);
        }

        private void setMode(bool advanced)
        {
            this.advancedMode = advanced;
            SuspendLayout();
            foreach (StencilItem item in this.items)
            {
                item.Visible = advanced || !item.Advanced;
            }
            ResumeLayout(true);
        }

        private void layoutItems()
        {
            Point origin = this.AutoScrollPosition;
            int offset = 0;

            // The column takes the control's width less the vertical scroll bar when the items
            // overflow (the width rather than ClientSize: Mono keeps the bars inside ClientSize).
            int visibleCount = 0;
            foreach (StencilItem item in this.items)
            {
                if (this.advancedMode || !item.Advanced)
                {
                    visibleCount++;
                }
            }
            int columnWidth = this.Width;
            if (visibleCount * ItemHeight > this.Height)
            {
                columnWidth -= SystemInformation.VerticalScrollBarWidth;
            }

            foreach (StencilItem item in this.items)
            {
                if (!this.advancedMode && item.Advanced)
                {
                    continue;
                }
                if (this.horizontal)
                {
                    item.SetBounds(origin.X + offset, origin.Y, HorizontalItemWidth, ItemHeight);
                    offset += HorizontalItemWidth;
                }
                else
                {
                    item.SetBounds(origin.X, origin.Y + offset, Math.Max(columnWidth, IconSize), ItemHeight);
                    offset += ItemHeight;
                }
            }
        }

        private void onItemMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && this.ItemMouseDown != null)
            {
                // A new descriptor for every press: the shape built from it keeps it.
                this.ItemMouseDown(this, new StencilItemEventArgs(((StencilItem)sender).CreateDescriptor()));
            }
        }

        #endregion

        #region Descriptors

        private static GraphicalElementDescriptor swimlane(SwimlaneType type)
        {
            GraphicalElementDescriptor descriptor = new GraphicalElementDescriptor();
            descriptor.Type = GraphicalElementType.Swimlane;
            descriptor.SwimlaneDescription = type;
            return descriptor;
        }

        private static GraphicalElementDescriptor artifact(ArtifactType type)
        {
            GraphicalElementDescriptor descriptor = new GraphicalElementDescriptor();
            descriptor.Type = GraphicalElementType.Artifact;
            descriptor.ArtifactDescription = type;
            return descriptor;
        }

        private static GraphicalElementDescriptor connector(ConnectingObjectType type)
        {
            GraphicalElementDescriptor descriptor = new GraphicalElementDescriptor();
            descriptor.Type = GraphicalElementType.ConnectingObjects;
            descriptor.ConnectingObjectDescription = type;
            return descriptor;
        }

        private static GraphicalElementDescriptor flowObject(FlowObjectType type)
        {
            GraphicalElementDescriptor descriptor = new GraphicalElementDescriptor();
            descriptor.Type = GraphicalElementType.FlowObject;
            descriptor.FlowObjectDescription.Type = type;
            return descriptor;
        }

        private static GraphicalElementDescriptor task()
        {
            GraphicalElementDescriptor descriptor = flowObject(FlowObjectType.Activity);
            descriptor.FlowObjectDescription.ActivityDescription.Type = ActivityType.Task;
            descriptor.FlowObjectDescription.ActivityDescription.TaskType = TaskType.None;
            return descriptor;
        }

        private static GraphicalElementDescriptor subProcess()
        {
            GraphicalElementDescriptor descriptor = flowObject(FlowObjectType.Activity);
            descriptor.FlowObjectDescription.ActivityDescription.Type = ActivityType.SubProcess;
            descriptor.FlowObjectDescription.ActivityDescription.SubProcessType = SubProcessType.Embedded;
            return descriptor;
        }

        private static GraphicalElementDescriptor flowEvent(EventType type)
        {
            GraphicalElementDescriptor descriptor = flowObject(FlowObjectType.Event);
            descriptor.FlowObjectDescription.EventDescription.Type = type;
            descriptor.FlowObjectDescription.EventDescription.EventDetailType = EventDetailType.None;
            return descriptor;
        }

        private static GraphicalElementDescriptor gateway(GatewayType type, ExclusiveType exclusiveType)
        {
            GraphicalElementDescriptor descriptor = flowObject(FlowObjectType.Gateway);
            descriptor.FlowObjectDescription.GatewayDescription.Type = type;
            descriptor.FlowObjectDescription.GatewayDescription.ExclusiveType = exclusiveType;
            return descriptor;
        }

        #endregion

        #region StencilItem

        /// <summary>
        /// One item of the stencil: the icon beside the element's name.
        /// </summary>
        private class StencilItem : Control
        {
            private readonly Image icon;
            private readonly bool advanced;
            private readonly Func<GraphicalElementDescriptor> descriptor;

            public StencilItem(string text, Image icon, bool advanced, Func<GraphicalElementDescriptor> descriptor)
            {
                this.Text = text;
                this.icon = icon;
                this.advanced = advanced;
                this.descriptor = descriptor;
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            }

            /// <summary>Gets whether the item shows in advanced mode only.</summary>
            public bool Advanced
            {
                get { return this.advanced; }
            }

            /// <summary>Builds a new descriptor of the item's element.</summary>
            public GraphicalElementDescriptor CreateDescriptor()
            {
                return this.descriptor();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                int top = (this.Height - IconSize) / 2;
                e.Graphics.DrawImage(this.icon, new Rectangle(4, top, IconSize, IconSize));
                Rectangle textBounds = new Rectangle(IconSize + 8, 0, Math.Max(0, this.Width - IconSize - 10), this.Height);
                TextRenderer.DrawText(e.Graphics, this.Text, this.Font, textBounds, this.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
            }
        }

        #endregion
    }
}
