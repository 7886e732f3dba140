using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Crainiate.ERM4;
using Crainiate.ERM4.Flowcharting;

using PrireNor.PM.UI.Shapes;
using PrireNor.PM.UI.Controls;
using PrireNor.PM.UI.Logic;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BPMN;

using PrireNor.PM.Resources.UI;
using PrireNor.PM.BusinessEntities.Interfaces;
using PrireNor.PM.BusinessEntities.Actions;
using PrireNor.PM.UI.Controls.Editing;
using PrireNor.PM.UI.Aura;
using PrireNor.PM.UI.Controls.Common;
using DevComponents.DotNetBar;

namespace PrireNor.PM.UI.Controls
{
	/// <summary>
	/// Custom flowchart which handles all use of the editor flowchart defining how shapes
	/// are drawn and connected.
	/// </summary>
	public partial class DiagramFlowChart : Flowchart, IDiagramEvents, IElementEvents, IDiagramView
	{
		#region Constants
		public const int SMART_ALIGN_MAXDIFFERENCE = 16;
		#endregion

        #region Fields
        private bool existTooltip = false;
        private DevComponents.DotNetBar.Balloon balloonOld = null;

		/// <summary>
		/// Link to the project manager that invoked this diagram view
		/// </summary>
        private PrireNor.PM.BusinessEntities.Project project;

		/// <summary>
		/// Edited diagram.
		/// </summary>
		private BusinessProcessDiagram editedDiagram;

		/// <summary>
		/// Edited sub process.
		/// </summary>
		private EmbeddedSubProcess editedSubProcess;

		/// <summary>
		/// BPMSuite application root shape (Process Animation).
		/// </summary>
		private Aura.Aura aura;

		/// <summary>
		/// Menu manager.
		/// </summary>
		private DiagramMenuManager menuManager;

		/// <summary>
		/// Parent project
		/// </summary>
		private IProjectManager projectManager;

		/// <summary>
		/// Identifies wether the diagram is in black and white or not
		/// </summary>
		private bool isBlackAndWhite;

		/// <summary>
		/// Identifies wether the diagram displays or not the prirenor logo
		/// on the lower rigth corner of the screen
		/// </summary>
		private bool usePrireNorLogo;

		/// <summary>
		/// Identifies wether use or not smart align when moving objects
		/// </summary>
		private bool useSmartAlign;

		/// <summary>
		/// Active element.
		/// </summary>
		private Element activeElement;

		/// <summary>
		/// Old element.
		/// </summary>
		private Element oldElement;

		/// <summary>
		/// Lane which is being modified (resized).
		/// </summary>
		private LaneShape sizingLane;

		/// <summary>
		/// Milestone which is being modified (resize).
		/// </summary>
		private MilestoneShape sizingMilestone;

		/// <summary>
		/// Point captured when a right click is perform.
		/// </summary>
		private PointF lastClickedPoint;

		/// <summary>
		/// Selected shapes (captured).
		/// </summary>
		/// <remarks>
		/// This is useful when we are going to undo something.
		/// </remarks>
		private List<Element> capturedSelection;

		/// <summary>
		/// Default font name and size for name font
		/// </summary>
		private string defaulNameFont;

		/// <summary>
		/// Global mode.
		/// </summary>
		private Modes mode;

		/// <summary>
		/// Global view.
		/// </summary>
		private ViewMode viewMode;

		#endregion

		#region Public events

		#region SubProcessEdit

		public event ElementEventHandler SubProcessEdit;

		/// <summary>
		/// Raises the <see cref="SubProcessEdit"/> event.
		/// </summary>
		/// <param name="e">Event args.</param>
		protected virtual void OnSubProcessEdit(ElementEventArgs e)
		{
			if (SubProcessEdit != null)
			{
				SubProcessEdit(this, e);
			}
		}

		#endregion SubProcessEdit

		#endregion

		#region Constructors

		public DiagramFlowChart()
		{
            
			this.Enabled = false;
			this.AllowDrop = true;

			// Initialize control.
			OnInitialize();
           
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="bpDiagram"></param>
		public DiagramFlowChart(BusinessProcessDiagram bpDiagram)
		{
			// A missing diagram leaves the control disabled, but initialization still runs.
			if (bpDiagram == null)
				this.Enabled = false;

			editedDiagram = bpDiagram;
			editedSubProcess = null;

			// Initialize control.
			OnInitialize();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="bpDiagram"></param>
		/// <param name="embeddedSubProcess"></param>
		public DiagramFlowChart(BusinessProcessDiagram bpDiagram, EmbeddedSubProcess embeddedSubProcess)
		{
			if ((bpDiagram == null) || (embeddedSubProcess == null))
				this.Enabled = false;

			editedDiagram = bpDiagram;
			editedSubProcess = embeddedSubProcess;

			// Initialize control.
			OnInitialize();
		}

		#endregion Constructors

		#region Properties

		public Element ActiveElement
		{
			get { return activeElement; }
		}

        /// <summary>
        /// Allows access to handler the Aura
        /// </summary>
        public Aura.Aura Aura
        {
            get { return aura; }
        }

		/// <summary>
		/// Edited diagram reference
		/// </summary>
		public BusinessProcessDiagram EditedDiagram
		{
			get { return editedDiagram; }
		}

		/// <summary>
		/// Edited sub process referece
		/// </summary>
		public EmbeddedSubProcess EditedSubProcess
		{
			get { return editedSubProcess; }
		}

		/// <summary>
		/// Gets all elements contained in the diagram regardless of diagram level.
		/// </summary>
		public List<Element> Elements
		{
			// A new list is built on each access, with shapes first and lines after. Changing the
			// list does not change the diagram.
			get
			{
				List<Element> elements = new List<Element>();

				foreach (Element element in Shapes.Values)
				{
					elements.Add(element);
				}

				foreach (Element element in Lines.Values)
				{
					elements.Add(element);
				}

				return elements;
			}
		}

		/// <summary>
		/// Observes if the diagram is in black and white
		/// </summary>
		public bool IsBlackAndWhite
		{
			set
			{
				// Colours are recomputed only when the value actually changes.
				if (isBlackAndWhite != value)
				{
					isBlackAndWhite = value;

					// Update the colors
					if (isBlackAndWhite)
						changeColorBlackWhite();
					else
						restoreColor();
				}
			}
		}

		/// <summary>
		/// Identifies if the diagram is editing any object
		/// </summary>
		public bool IsLabelEditing
		{
			get
			{
				EditableLabelEdit edit = getEditingLabel();

				return (edit != null);
			}
		}

		/// <summary>
		/// Current project
		/// </summary>
		public Project Project
		{
			get { return project; }
			set { project = value; }
		}

		public IProjectManager ProjectManager
		{
            get { return projectManager; }
            set { projectManager = value; }
		}

		/// <summary>
		/// Indicates if the diagram displays
		/// or not the Prirenor logo on the lower right corner
		/// </summary>
		public bool UsePrireNorLogo
		{
			get { return usePrireNorLogo; }
			set { usePrireNorLogo = value; }
		}

		/// <summary>
		/// Specifies whether to consider or not the smart align
		/// on the object which the user is moving
		/// </summary>
		public bool UseSmartAlign
		{
			get { return useSmartAlign; }
			set { useSmartAlign = value; }
		}

		/// <summary>
		/// This is a linear search over the shapes by BPMN id. It returns null when no shape
		/// matches, and shapes without a BpmnElement are ignored.
		/// </summary>
		public BaseShape this[PrireNor.PM.BPMN.Object bpmnElementId]
		{
			get
			{
				foreach (BaseShape shape in Shapes.Values)
				{
					if (shape.BpmnElement != null && shape.BpmnElement.Id.CompareTo(bpmnElementId) == 0)
						return shape;
				}

				return null;
			}
		}

		public string DefaultNameFont
		{
			get { return defaulNameFont; }
			set { defaulNameFont = value; }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Aligns selected shapes.
		/// </summary>
		/// <param name="alignType">Align type.</param>
		public void AlignSelectedShapes(EAlignType alignType)
		{
			Elements selection = SelectedShapes();
			List<BaseShape> selectedShapeList = new List<BaseShape>();
			float left = 0;
			float top = 0;
			float right = 0;
			float bottom = 0;

			// Pools and groups are left out of both the bounding box and the alignment because
			// they enclose other shapes. Example: shapes at X 10 (width 50) and X 100 (width 30)
			// give left 10 and right 130, so the vertical centre is 70.
			foreach (BaseShape shape in selection.Values)
			{
				if (!(shape is PoolShape) && !(shape is GroupShape))
				{
					// The first qualifying shape seeds the bounds. This avoids starting the
					// minimum at 0, which would wrongly pull left or top to the origin.
					if (selectedShapeList.Count == 0)
					{
						left = shape.X;
						top = shape.Y;
						right = shape.X + shape.Width;
						bottom = shape.Y + shape.Height;
					}
					else
					{
						if (shape.X < left)
							left = shape.X;

						if (shape.Y < top)
							top = shape.Y;

						if (shape.X + shape.Width > right)
							right = shape.X + shape.Width;

						if (shape.Y + shape.Height > bottom)
							bottom = shape.Y + shape.Height;
					}

					selectedShapeList.Add(shape);
				}
			}

			// Align two or more shapes.
			if (selectedShapeList.Count > 1)
			{
				Suspend();
                
				// Vertical alignment centres on the midpoint of left and right. Horizontal
				// alignment centres on the midpoint of top and bottom.
				float possitionVertical = (left + right) * 0.5f;
                float possitionHorizontal = (top + bottom) * 0.5f;
             
				foreach (BaseShape shape in selectedShapeList)
				{
					switch (alignType)
					{
						case EAlignType.Top:
							shape.Y = top;
							break;

						case EAlignType.Bottom:
							shape.Y = bottom - shape.Height;
							break;

						case EAlignType.Horizontal:
							shape.Y = possitionHorizontal - (shape.Height * 0.5F);
							break;

						case EAlignType.Left:
							shape.X = left;
							break;

						case EAlignType.Right:
							shape.X = right - shape.Width;
							break;

						case EAlignType.Vertical:
							shape.X = possitionVertical - (shape.Width * 0.5F);
							break;
					}
				}
                
				Resume();
				Invalidate();
			}
			//If is one shape selected must be show information
			else
			{
				MessageBoxPrireNor.Show(Messages.AlignValidation, Messages.ApplicationTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Change the interior color
		/// </summary>
		/// <param name="color">Interior color</param>
		public void ChangeColor(Color color)
		{
			this.Suspend();
			foreach (Element element in SelectedElements().Values)
				changeColor(color, color, element);
			this.Resume();
			this.Refresh();
		}

		/// <summary>
		/// Change current editor mode.
		/// </summary>
		/// <param name="mode">Mode.</param>
		/// <param name="view">View.</param>
		public void ChangeMode(Modes mode, ViewMode view)
		{
			Suspend();

            // Close the tooltip when the mode changes
            if (balloonOld != null)
            {
                balloonOld.Close();
            }
            this.aura.Visible = false;
            this.aura.Suspend();
			this.aura.ShowIcons = false;
			this.aura.Visible = false;
            this.aura.Resume();

			this.mode = mode;
			this.viewMode = view;
			Elements shapes = Shapes;

			// Monitoring view outside Builder mode clears selection and marks shapes that have a
			// pending action with a red border. Every other combination restores the black or
			// configured border colour.
			if (this.viewMode == ViewMode.ActionsMonitoring && this.mode != Modes.Builder)
			{
				foreach (Element element in shapes.Values)
				{
					if (element is BaseShape)
					{
						BaseShape shape = (BaseShape)element;
						shape.Selected = false;

						// This requires project to be set and each BaseShape to have a
						// BpmnElement.
						PrireNor.PM.BusinessEntities.Actions.Action auxiliarAction = this.project.ActionManager.GetAction(shape.BpmnElement.Id);
						if (auxiliarAction != null)
							shape.BorderColor = Color.Red;

					}
				}

				foreach (Element element in SelectedElements().Values)
				{
					if (element is BaseShape)
					{
						((BaseShape)element).Selected = false;
					}
					else if (element is ConnectingShape)
					{
						((ConnectingShape)element).Selected = false;
					}
				}
			}
			else
			{
				foreach (Element element in shapes.Values)
				{
					if (element is BaseShape)
					{
						BaseShape shape = (BaseShape)element;
						if (isBlackAndWhite)
							shape.BorderColor = Color.Black;
						else
							shape.BorderColor = shape.BpmnElement.GraphicalProperties.BorderColor;
					}
				}
			}

			Resume();
			Refresh();
		}

		/// <summary>
		/// Change the font in the selected objects
		/// </summary>
		/// <param name="format">Fonts for the selected objects</param>
		/// <param name="fontType">Font type</param>
		/// <param name="restoreFont">identifies if the default font shall be used</param>
		public void ChangeFont(Formatting format, FormattingAttribute attribute, bool restoreFont)
		{
			Suspend();

			// Update all objects
			Elements elements = SelectedElements();

			foreach (Element element in elements.Values)
			{
                GraphicalElement ge = null;

				// Take the graphical element
				if (element is BaseShape)
                    ge = ((BaseShape)element).BpmnElement;
				if (element is ConnectingShape)
                    ge = ((ConnectingShape)element).BpmnConnectingObject;

                // Restoring the font replaces the requested format with each element's own
                // default. format is overwritten per element, so later elements in the loop see
                // that value unless they restore too.
                if (restoreFont)
                    format = ge.DefaultGraphicalProperties.Formatting;

                // Raise changing font event
                GraphicalElementEventArgs args = new GraphicalElementEventArgs();
                args.DiagramId = editedDiagram.Id;
                args.GraphicalElement = ge;

                if (editedSubProcess != null)
                    args.SubProcessId = editedSubProcess.Id;

                args.GraphicalProperties = new GraphicalProperties();
                args.GraphicalProperties.Formatting = getFormatting(ge.GraphicalProperties.Formatting, format, attribute);
           
                OnChangingElementFont(args);

				//In the case of a BPMNPool the changes must be applied to the participants and milestones
				if (element is PoolShape)
				{
					PoolShape poolshape = (PoolShape)element;
					foreach (LaneShape lane in poolshape.Lanes)
					{
						GraphicalElement lge = lane.BpmnElement;

                        args = new GraphicalElementEventArgs();
                        args.DiagramId = editedDiagram.Id;
                        args.GraphicalElement = lge;

                        if (restoreFont)
                            format = lge.DefaultGraphicalProperties.Formatting;

                        args.GraphicalProperties = new GraphicalProperties();
                        args.GraphicalProperties.Formatting = getFormatting(lge.GraphicalProperties.Formatting, format, attribute);
                                               
                        OnChangingElementFont(args);
					}

					foreach (MilestoneShape milestone in poolshape.Milestones)
					{
						GraphicalElement me = milestone.BpmnElement;

                        args = new GraphicalElementEventArgs();
                        args.DiagramId = editedDiagram.Id;
                        args.GraphicalElement = me;

                        if (restoreFont)
                            format = me.DefaultGraphicalProperties.Formatting;

                        args.GraphicalProperties = new GraphicalProperties();
                        args.GraphicalProperties.Formatting = getFormatting(me.GraphicalProperties.Formatting, format, attribute);
                                               
                        OnChangingElementFont(args);
					}

				} //if

			} //foreach

			// Check for lane or swimlane
			if (activeElement is LaneShape || activeElement is MilestoneShape)
			{
				GraphicalElement element = null;
                GraphicalElementEventArgs args = new GraphicalElementEventArgs();
                args.DiagramId = editedDiagram.Id;

				// Check lane or milestone.
                if (activeElement is LaneShape)
                    element = ((LaneShape)activeElement).BpmnElement;
                else if (activeElement is MilestoneShape)
                    element = ((MilestoneShape)activeElement).BpmnElement;

				// In the case the user selected the restore, the default font will be loaded
                if (restoreFont)
                    format = element.DefaultGraphicalProperties.Formatting;

                args.GraphicalElement = element;
                args.GraphicalProperties = new GraphicalProperties();
                args.GraphicalProperties.Formatting = getFormatting(element.GraphicalProperties.Formatting, format, attribute);
                                
                OnChangingElementFont(args);
			} //if

			Resume();
			Refresh();
		}

        /// <summary>
        /// Generate the new Formatting element for graphical 
        /// </summary>
        /// <param name="elementFormat">original value</param>
        /// <param name="format">new value</param>
        /// <param name="attribute">attribute modified</param>
        /// <returns>return new element with new format value fon the atribute value</returns>
        Formatting getFormatting(Formatting elementFormat, Formatting format, FormattingAttribute attribute)
        {
            // The element's current formatting is cloned and only the chosen attribute is copied
            // over, so the other attributes are kept. All replaces the whole format.
            Formatting newFormat = (elementFormat.Clone() as Formatting);

            if (newFormat != null)
                switch (attribute)
                {
                    case FormattingAttribute.FontName:
                        newFormat.FontName = format.FontName;
                        break;
                    case FormattingAttribute.FontSize:
                        newFormat.SizeFont = format.SizeFont;
                        break;
                    case FormattingAttribute.FontColor:
                        newFormat.ColorFont = format.ColorFont;
                        break;
                    case FormattingAttribute.Bold:
                        newFormat.Bold = format.Bold;
                        break;
                    case FormattingAttribute.Italic:
                        newFormat.Italic = format.Italic;
                        break;
                    case FormattingAttribute.Underline:
                        newFormat.Underline = format.Underline;
                        break;
                    case FormattingAttribute.Strikeout:
                        newFormat.Strikeout = format.Strikeout;
                        break;
                    case FormattingAttribute.Alignment:
                        newFormat.Alignment = format.Alignment;
                        break;
                    case FormattingAttribute.All:
                        newFormat = new Formatting(format);
                        break;
                    default:
                        break;
                }

            return newFormat;
        }

		/// <summary>
		/// Perform the hit test on the object under the mouse pointer, and shows the correct cursor
		/// by calling the overriden method and passes the mouse position, hit test details and render list.
		/// </summary>
		/// <param name="rect">Rectangular area to render.</param>
		/// <param name="sort">Determines whether to sort the rendered elements
		/// so that elements do not overlap.</param>
		public override void CreateRenderList(RectangleF rect, bool sort)
		{
			// While a selection is captured, only those elements are rendered instead of the whole
			// diagram.
			if (capturedSelection == null)
			{
				base.CreateRenderList(rect, sort);
			}
			else
			{
				// Get select shapes.
				RenderList elements = RenderList;

				// Clear render list.
				elements.Clear();

				// Add selected elements.
				elements.AddRange(capturedSelection);

				// Sort elements.
				if (sort)
				{
					elements.Sort();
				}
			}
		}

		/// <summary>
		/// Does a command consequential to the context menu
		/// </summary>
		/// <param name="command">strings
		/// with the action that shall be performed</param>
		public override void DoCommand(string command)
		{
			// Do not continue if command is invalid
			if (String.IsNullOrEmpty(command))
				return;

            EditableLabelEdit editingLabel = getEditingLabel();

			// An open label editor takes the command first, so cut, copy and paste act on its text
			// rather than on the shapes.
			if (editingLabel != null)
            {
                editingLabel.DoCommand(command);
			}
			else
			{
				try
				{
					// Suspend the diagram
					Suspend();
					// Change cursor to wait mode
					this.Cursor = Cursors.WaitCursor;
					// Check the command
					switch (command.ToLower())
					{
						case "delete":
							// Observe context (editing, runtime, simulation ...)
							if (this.mode == Modes.Builder && Runtime.Delete)
								doDeleteCommand();

							break;

						case "cut":
							if (this.mode == Modes.Builder)
								doCutCopyCommand(true);

							break;

						case "copy":
							if (this.mode == Modes.Builder)
								doCutCopyCommand(false);

							break;

						case "paste":
							if (this.mode == Modes.Builder)
								doPasteCommand(false);

							break;

						case "select all":
							SelectElements(true);
							break;

						case "select all but swimlanes":
							selectElements(false, true);
							break;

						case "invert selection":
							selectElements(true, false);
							break;

						case "invert selection but swimlanes":
							selectElements(true, true);
							break;

					} //switch

				}
				catch
				{ }
				finally
				{
					// Restore cursor mode
					this.Cursor = Cursors.Default;
					this.Resume();
					this.Refresh();
				}
			}//if
		}

		/// <summary>
		/// Perform a smart align for a shape when moving or positioning
		/// for a new shape
		/// </summary>
		/// <param name="shape">Shape that needs the positioning</param>
		public void DoSmartAlign(BaseShape shape)
		{
			// Check for valid shape or smart align activation
			if (shape == null || !useSmartAlign)
                  return;
			// Get all connectors for the shape
            List<BaseShape> shapes = new List<BaseShape>();
            List<ConnectingShape> connectors = shape.InConnectors;
			
            BaseShape neighborShape;

			// Get all neighbors shape from the incomming connectors

            foreach (ConnectingShape connector in connectors)
            {
				if (connector.BpmnConnectingObjectType == ConnectingObjectType.SequenceFlow 
                    && !(connector is ConnectingEventShape))
                {
                    neighborShape =
                        connector.Start.DockedElement as BaseShape;
                    if (neighborShape != null)
                        shapes.Add(neighborShape);
                }
			}

			// Get all neighbors shapes from the outgoint connectors

            connectors = shape.OutConnectors;
            foreach (ConnectingShape connector in connectors)
            {
				if (connector.BpmnConnectingObjectType == ConnectingObjectType.SequenceFlow
                    && !(connector is ConnectingEventShape))
                {
                    neighborShape =
                        connector.End.DockedElement as BaseShape;
                    if (neighborShape != null)
                        shapes.Add(neighborShape);
                }
            }
                
			// Check for aligments
			if (shapes.Count > 0)
            {
				BaseShape neighbor1 = null;
				BaseShape neighbor2 = null;
				// Only neighbours whose centres are closer than SMART_ALIGN_MAXDIFFERENCE (16) on
				// an axis are candidates. Starting the minimum at 16 filters out the rest, and
				// each axis keeps the closest neighbour.
				float minDifferenceY = SMART_ALIGN_MAXDIFFERENCE;
				float minDifferenceX = SMART_ALIGN_MAXDIFFERENCE;
				PointF center = shape.Center;

				// Analyse for each shape the smart align
				foreach (BaseShape auxShape in shapes)
				{
					// Calc difference with the center of the shape
					PointF auxCenter = auxShape.Center;

					// Check if the middle points has some distance
					if (Math.Abs(center.Y - auxCenter.Y) < minDifferenceY)
					{
						neighbor1 = auxShape;
						minDifferenceY = Math.Abs(center.Y - auxCenter.Y);
					}

					// Check if the middle points has some distance
					if (Math.Abs(center.X - auxCenter.X) < minDifferenceX)
					{
						neighbor2 = auxShape;
						minDifferenceX = Math.Abs(center.X - auxCenter.X);
					}
				}

				// Check for any posible movement
				PointF shapePoint = shape.Location;

				// Position vertical
				if (neighbor1 != null && minDifferenceY != 0)
					shapePoint.Y = shapePoint.Y + ((center.Y > neighbor1.Center.Y) ? minDifferenceY * -1 : minDifferenceY);

				// Position horizontal
				if (neighbor2 != null && minDifferenceX != 0)
					shapePoint.X = shapePoint.X + ((center.X > neighbor2.Center.X) ? minDifferenceX * -1 : minDifferenceX);

				// Position shape if apply
				if (shape.Location != shapePoint)
					shape.Location = shapePoint;
			} //if
		}

		/// <summary>
		/// Perform the smart align for a shape regarding to a neighbor shape
		/// </summary>
		/// <param name="shape">Shape that needs the positioning</param>
		/// <param name="neighborShape">Neighbor shape</param>
		/// <returns> TRUE of the shape position was changed in order to
		/// align the shape regarding to the neightborShape parameter
		/// Otherwise FALSE value is returned</returns>
		public bool DoSmartAlign(BaseShape shape, BaseShape neighborShape)
		{
			// Check for any object
            if (shape == null || neighborShape == null || !useSmartAlign)
            {
                return false; 
            }
			// Local variables
			PointF center1 = shape.Center;
			PointF center2 = neighborShape.Center;

			// Check for posible or not allowed changes
			PointF shapePoint = shape.Location;

			// Check
			bool allowedChanges = false;

			// Check 
			if (Math.Abs(center1.Y - center2.Y) < SMART_ALIGN_MAXDIFFERENCE)
			{
				shapePoint.Y += (center2.Y - center1.Y);
				allowedChanges = true;
			}

			// Check 
			if (Math.Abs(center1.X - center2.X) < SMART_ALIGN_MAXDIFFERENCE)
			{
				shapePoint.X += (center2.X - center1.X);
				allowedChanges = true;
			}

			// Position shape if apply
			if (allowedChanges == true)
				shape.Location = shapePoint;

			// Return value
			return allowedChanges;
		} //DoSmartAlign

		/// <summary>
		/// Changes the zoom depent on the action.
		/// </summary>
		/// <param name="zoomIn">identifies if a zoom in process to perform</param>
		public void DoZoom(bool zoomIn)
		{
			// Decrease
			if (zoomIn == false && Zoom >= 20)
				Zoom = Zoom - 10;
			else
				// Increase
			if (zoomIn == true && Zoom <= 400 - 10)
				Zoom = Zoom + 10;
		}

		/// <summary>
		/// Do a zoom regarding to the percent zoom passed.
		/// </summary>
		/// <param name="zoom">String representing the percent of zoom to perform</param>
		public void DoZoom(string sZoom)
		{
			// Validate
			if (String.IsNullOrEmpty(sZoom))
				return;

			// Local variables
			int nZoom = Convert.ToInt32(Zoom);
			PointF focusPoint = new PointF();

			// Convert to int
			try
			{
				// Clean zoom string
				sZoom = sZoom.Replace("%", "");

				// Fit width
				if (String.Compare(sZoom, "Fit") == 0)
				{
					RenderList elements = new RenderList();
					elements.AddRange(Elements);

					// Get the bounds
					RectangleF shapeRect = elements.GetBounds();

					// No further actions
					if (shapeRect.IsEmpty)
						return;

					// Calculate the center point
					focusPoint = new PointF(shapeRect.X + shapeRect.Width / 2, shapeRect.Y + shapeRect.Height / 2);

					// Performance
					float xZoom = (Width - 25) / shapeRect.Width;
					float yZoom = (Height - 25) / shapeRect.Height;

					// Round to a whole percent
					xZoom = Convert.ToSingle(Math.Round((xZoom * 100), 0));
					yZoom = Convert.ToSingle(Math.Round((yZoom * 100), 0));

					// Search for the minall zoom dimension
					float zoom = (xZoom < yZoom) ? xZoom : yZoom;

					// Save zoom value
					nZoom = Convert.ToInt32(zoom - 2);
				} //if
				else
					nZoom = Convert.ToInt32(sZoom);

			} //try
			catch
			{ }

			// Check min and max values
            if (nZoom < 10)
                nZoom = 10; 
            if (nZoom > 400) 
                nZoom = 400;

			// Apply the zoom if it changed
			if (Zoom != nZoom)
				Zoom = nZoom;

			// Focus point if apply
			if (!focusPoint.IsEmpty)
				ScrollToPoint(focusPoint);

		} //DoZoom 

		#endregion Methods

	} //DiagramFlowChart
} //namespace
