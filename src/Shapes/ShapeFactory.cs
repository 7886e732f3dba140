using PrireNor.PM.BPMN;
namespace PrireNor.PM.UI.Shapes
{
	/// <summary>
	/// Summary description for ShapeFactory.
	/// </summary>
	public class ShapeFactory
	{
		#region Members

		/// <summary>
		/// The private constructor forces callers to use Default.
		/// </summary>
		private ShapeFactory()
		{
		}

		private static ShapeFactory shapeFactory;
		
		/// <summary>
		/// Gets the default <see cref="ShapeFactory"/>.
		/// </summary>
		/// <value>The default.</value>
		public static ShapeFactory Default
		{
			// Lazily created, with no locking, so it is meant for use from the UI thread.
			get
			{
				if (shapeFactory == null)
				{
					shapeFactory = new ShapeFactory();
				}
				return shapeFactory;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Creates the specified BPMN element type.
		/// </summary>
		/// <param name="bpmnElementType">Type of the bpmn element.</param>
		/// <returns></returns>
		public BaseShape Create(GraphicalElementDescriptor bpmnElementType)
		{
			// Stays null for any combination that no case below covers, such as an unknown
			// activity type. Callers must check for null.
			BaseShape shape = null;
			switch(bpmnElementType.Type)
			{
				// BpmnElemenType
				case GraphicalElementType.FlowObject:
					switch(bpmnElementType.FlowObjectDescription.Type)
					{
						// FlowObjectType
						case FlowObjectType.Activity:
							switch(bpmnElementType.FlowObjectDescription.ActivityDescription.Type)
							{
								// ActivityType
								case ActivityType.Task:
									// Only the descriptor is passed; the shape builds or validates
									// its element from it.
									shape = new TaskShape(bpmnElementType);
									break;
								case ActivityType.SubProcess:
									shape = new SubProcessShape(bpmnElementType);
									break;
							}
							break;
						case FlowObjectType.Event:
							shape = new EventShape(bpmnElementType);
							break;
						case FlowObjectType.Gateway:
							shape = new GatewayShape(bpmnElementType);
							break;
					}
					break;
				case GraphicalElementType.Artifact:
					switch(bpmnElementType.ArtifactDescription)
					{
						// ArtifacType
						case ArtifactType.Group:
							shape = new GroupShape(bpmnElementType);
							break;
						case ArtifactType.Annotation:
							shape = new AnnotationShape(bpmnElementType);
							break;
						case ArtifactType.DataObject:
							shape = new DataObjectShape(bpmnElementType);
							break;
					}
					break;
				case GraphicalElementType.Swimlane:
					switch(bpmnElementType.SwimlaneDescription)
					{
						// SwimladeType
						case SwimlaneType.Pool:
							shape = new PoolShape(bpmnElementType);
							break;
						case SwimlaneType.Lane:
							shape = new LaneShape(bpmnElementType);
							break;
						case SwimlaneType.MileStome:
							shape = new MilestoneShape(bpmnElementType);
							break;
					}
					break;
				default:
					break;
			}
			// Return object
			return shape;
		}

		/// <summary>
		/// Creates the specified task type.
		/// </summary>
		/// <param name="taskType">Type of the task.</param>
		/// <returns>TaskShape object created according with <paramref name="taskType"/></returns>
		public TaskShape Create(TaskType taskType)
		{
			// Create BPMN element type to selected task type
			GraphicalElementDescriptor bpnmElementType = new GraphicalElementDescriptor();
			// Each level of the descriptor must be set so that the nested switches in Create reach
			// the TaskShape case.
			bpnmElementType.Type = GraphicalElementType.FlowObject;
			bpnmElementType.FlowObjectDescription.Type = FlowObjectType.Activity;
			bpnmElementType.FlowObjectDescription.ActivityDescription.Type = ActivityType.Task;
			bpnmElementType.FlowObjectDescription.ActivityDescription.TaskType = taskType;

			// Return task shape 
			return (TaskShape)Create(bpnmElementType);
		}

		/// <summary>
		/// Creates the artifacts.
		/// </summary>
		/// <param name="artifactType">Type of the artifact.</param>
		/// <returns>ArtifactShape according to the artifact type.</returns>
		public ArtifactShape Create(ArtifactType artifactType)
		{
			GraphicalElementDescriptor bpnmElementType = new GraphicalElementDescriptor();
			bpnmElementType.Type = GraphicalElementType.Artifact;
			bpnmElementType.ArtifactDescription = artifactType;
			// Returns null for an artifact type that Create does not map.
			return (ArtifactShape)Create(bpnmElementType);
		}

		/// <summary>
		/// Create a shape according to a type of a graphical element
		/// </summary>
		/// <param name="graphicalElement">Graphic element type</param>
		/// <returns>Shape object corresponging to a graphic element type</returns>
		public BaseShape Create(GraphicalElement graphicalElement)
		{
			// The checks go from the most specific type to the least. A type matching none of them
			// returns null.
			BaseShape newShape = null;
			// Find flow objecy
			if(graphicalElement is FlowObject)
			{
				// Find type
				if(graphicalElement is Activity)
				{
					if(graphicalElement is Task)
					{
						// Create task shape
						newShape = new TaskShape((Task)graphicalElement);
					}
					else if(graphicalElement is SubProcess)
					{
						// Create subprocess shape
						newShape = new SubProcessShape((SubProcess)graphicalElement);
					}
				}
				else if(graphicalElement is Event)
				{
					// Create event shape
					newShape = new EventShape((Event)graphicalElement);
				}
				else if(graphicalElement is Gateway)
				{
					// Create gateway shape
					newShape = new GatewayShape((Gateway)graphicalElement);
				}
			}
			else if(graphicalElement is Artifact)
			{
				// Find artifacts type
				if(graphicalElement is Group)
				{
					// Create group shape
					newShape = new GroupShape((Group)graphicalElement);
				}
				else if(graphicalElement is Annotation)
				{
					newShape = new AnnotationShape((Annotation)graphicalElement);
				}
				else if(graphicalElement is DataObject)
				{
					// Create data objecy shape
					newShape = new DataObjectShape((DataObject)graphicalElement);
				}
			}
			else if (graphicalElement is Swimlane)
			{
				
				// Find swimlane type
				if (graphicalElement is Pool)
				{
					// Create pool shape
					newShape = new PoolShape((Pool)graphicalElement); 
				}
				else if (graphicalElement is Lane)
				{
					// Create lane shape
					newShape = new LaneShape((Lane)graphicalElement);
				}
				else if (graphicalElement is Milestone)
				{
					newShape = new MilestoneShape((Milestone)graphicalElement);
				}	
			}
			// Return object shape generated
			return newShape;

		}

		/// <summary>
		/// Creates the specified connecting object type.
		/// </summary>
		/// <param name="connectingObjectType">Type of the connecting object.</param>
		/// <returns>Connecting shape.</returns>
		public ConnectingShape Create(ConnectingObjectType connectingObjectType)
		{
			// Connecting shapes need no factory dispatch; the type is passed straight through.
			return new ConnectingShape(connectingObjectType);
		}

		/// <summary>
		/// Creates the specified <paramref name="connectingObject"/>.
		/// </summary>
		/// <param name="connectingObject">The connecting object source.</param>
		/// <returns>Connecting shape.</returns>
		public ConnectingShape Create(ConnectingObject connectingObject)
		{
			// Check if is an association or sequenceFlow
			if (connectingObject is SequenceFlow || connectingObject is Association)
			{
				// Check if attached
				if (connectingObject.SourceRef is IntermediateEvent)
				{
					// Only sequence flows or associations that leave an intermediate event
					// attached to a boundary get a ConnectingEventShape. All other connections
					// become plain ConnectingShape.
					IntermediateEvent intermediateEvent = (IntermediateEvent)connectingObject.SourceRef;
					if (intermediateEvent.IsAttached)
					{
						// Create attached connecting shape
						return new ConnectingEventShape(connectingObject) { BpmnEvent = intermediateEvent };
					}
				}
			}

			// Create connecting shape
			return new ConnectingShape(connectingObject);
		}

		#endregion 
	}
}
