/*
 * Forwards change events raised by projects, diagrams and elements to an ElementManager. A caller
 * passes each event source to one of the RegisterForEvents overloads, which subscribes the
 * matching private handlers and records the source in one of three lists; UnRegisterForEvents
 * removes both again. Each handler casts the sender back to the interface of its kind, checks that
 * the sender is still in the matching list and that a manager is set, and then calls the
 * ElementManager method named after the event, passing the event args unchanged. The manager can
 * be set or replaced at any time, and events that arrive while it is null are dropped.
 */
using System;
using System.Collections.Generic;
using PrireNor.PM.BusinessEntities.Interfaces;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.BusinessLogic;

namespace PrireNor.PM.UI.Controller
{
    /// <summary>
    ///  Diagram event controller
    /// </summary>
    public class DiagramEventController
    {
        /// <summary>
        /// The element manager
        /// </summary>
        ElementManager elementManager;

        /// <summary>
        /// Lis of projects
        /// </summary>
        List<IProjectEvents> projects = new List<IProjectEvents>();

        /// <summary>
        /// List of diagrams
        /// </summary>
        List<IDiagramEvents> diagrams = new List<IDiagramEvents>();

        /// <summary>
        /// List of elements
        /// </summary>
        List<IElementEvents> elements = new List<IElementEvents>();

        /// <summary>
        /// Diagram event controller constructor
        /// </summary>
        public DiagramEventController()
        {

        }

        /// <summary>
        /// Diagram event controller constructor
        /// </summary>
        /// <param name="elementManager">The element manager</param>
        public DiagramEventController(ElementManager elementManager)
        {
            // The manager may be null here. The handlers then skip forwarding until one is set
            // through the ElementManager property.
            this.elementManager = elementManager;
        }

        /// <summary>
        /// Getter/Setter for the element manager
        /// </summary>
        public ElementManager ElementManager
        {
            // Handlers read this field on every event, so the manager that is current when an
            // event fires is the one that receives it.
            get { return elementManager; }
            // Replacing the manager needs no re-registration: subscriptions belong to this
            // controller, not to the manager, so later events go straight to the new value.
            // Setting null silences forwarding but keeps all subscriptions.
            set { elementManager = value; }
        }

        /// <summary>
        /// Register for project events
        /// </summary>
        /// <param name="project">The project</param>
        public void RegisterForEvents(IProjectEvents project)
        {
            // Contains uses the list's equality check, which is reference equality unless the
            // project type overrides Equals. The guard stops a second call from subscribing again,
            // which would forward each event twice to the manager.
            if (!projects.Contains(project))
            {
                // Six project events are subscribed. Each handler is an instance method of this
                // controller, so the project keeps a reference to the controller until
                // UnRegisterForEvents is called.
                project.AddingDiagram += new EventHandler<DiagramEventArgs>(onAddingDiagram);
                project.AddingDiagramFromProcesses += new EventHandler<DiagramListEventArgs>(onAddingDiagramFromProcesses);
                project.AddingProcess += new EventHandler<DiagramEventArgs>(onAddingProcess);
                project.CreatingProject += new EventHandler<ProjectEventArgs>(onCreatingProject);
                project.RemovingDiagram += new EventHandler<DiagramEventArgs>(onRemovingDiagram);
                project.ReplacingText += new EventHandler<GraphicalElementEventArgs>(onReplacingText);

                // Membership in this list is what the project handlers check, so a project whose
                // handlers fire but which is not listed here is ignored.
                projects.Add(project);
            }
        }

        /// <summary>
        /// Registers for diagram events
        /// </summary>
        /// <param name="diagram">The diagram</param>
        public void RegisterForEvents(IDiagramEvents diagram)
        {
            // Same duplicate guard as for projects, applied to the diagrams list.
            if (!diagrams.Contains(diagram))
            {
                // Fifteen diagram events are subscribed here. UnRegisterForEvents must remove the
                // same set, or a diagram keeps a handler attached after it is dropped from the
                // list.
                diagram.AddingElement += new EventHandler<GraphicalElementEventArgs>(onAddingElement);
                diagram.AttachingEvent += new EventHandler<AttachedEventEventArgs>(onAttachingEvent);
                diagram.ChangingConnector += new EventHandler<ConnectingObjectEventArgs>(onChangingConnector);
                diagram.ChangingDiagramProperties += new EventHandler<DiagramEventArgs>(onChangingDiagramProperties);
                diagram.ChangingElementColor += new EventHandler<GraphicalElementEventArgs>(onChangingElementColor);
                diagram.ChangingElementFont += new EventHandler<GraphicalElementEventArgs>(onChangingElementFont);
                diagram.ChangingElementLocation += new EventHandler<GraphicalElementEventArgs>(onChangingElementLocation);
                diagram.ChangingElementSize += new EventHandler<GraphicalElementEventArgs>(onChangingElementSize);
                diagram.ChangingElementType += new EventHandler<GraphicalElementEventArgs>(onChangingElementType);
                diagram.DoingCut += new EventHandler<ElementCollectionEventArgs>(onDoingCut);
                diagram.DoingPaste += new EventHandler<PasteEventArgs>(onDoingPaste);
                diagram.DoingRefactor += new EventHandler<RefactorEventArgs>(onDoingRefactor);
                diagram.MovingProcess += new EventHandler<GraphicalElementEventArgs>(onMovingProcess);
                diagram.RemovingElement += new EventHandler<GraphicalElementEventArgs>(onRemovingElement);
                diagram.RemovingProcess += new EventHandler<GraphicalElementEventArgs>(onRemovingProcess);
                // Handlers for diagram events check this list, not the projects list. An object
                // that implements both interfaces must be registered through each overload to have
                // both sets of events forwarded.
                diagrams.Add(diagram);
            }
        }

        /// <summary>
        /// Registers for element events
        /// </summary>
        /// <param name="element">The element</param>
        public void RegisterForEvents(IElementEvents element)
        {
            // Elements expose only the ChangingElementProperties event here, guarded against
            // double subscription like the other overloads.
            if (!elements.Contains(element))
            {
                element.ChangingElementProperties += new EventHandler<GraphicalElementEventArgs>(OnChangingElementProperties);
                // The element handler checks this list before forwarding anything.
                elements.Add(element);
            }
        }

        /// <summary>
        /// Unregisters from project events
        /// </summary>
        /// <param name="project">The project</param>
        public void UnRegisterForEvents(IProjectEvents project)
        {
            // Unregistering a project that was never registered, or was already removed, does
            // nothing.
            if (projects.Contains(project))
            {
                // Removing with a freshly built delegate works because delegate equality compares
                // target object and method, so it matches the delegate that RegisterForEvents
                // added.
                project.AddingDiagram -= new EventHandler<DiagramEventArgs>(onAddingDiagram);
                project.AddingDiagramFromProcesses -= new EventHandler<DiagramListEventArgs>(onAddingDiagramFromProcesses);
                project.AddingProcess -= new EventHandler<DiagramEventArgs>(onAddingProcess);
                project.CreatingProject -= new EventHandler<ProjectEventArgs>(onCreatingProject);
                project.RemovingDiagram -= new EventHandler<DiagramEventArgs>(onRemovingDiagram);
                project.ReplacingText -= new EventHandler<GraphicalElementEventArgs>(onReplacingText);
                // Removed after unsubscribing. If an event were left subscribed by mistake, its
                // handler would still drop it, because the project is no longer in the list.
                projects.Remove(project);
            }
        }

        /// <summary>
        /// Unregisters from diagram events
        /// </summary>
        /// <param name="diagram">The diagram</param>
        public void UnRegisterForEvents(IDiagramEvents diagram)
        {
            // Does nothing for a diagram that is not currently registered.
            if (diagrams.Contains(diagram))
            {
                // Mirrors the fifteen subscriptions in RegisterForEvents one for one.
                diagram.AddingElement -= new EventHandler<GraphicalElementEventArgs>(onAddingElement);
                diagram.AttachingEvent -= new EventHandler<AttachedEventEventArgs>(onAttachingEvent);
                diagram.ChangingConnector -= new EventHandler<ConnectingObjectEventArgs>(onChangingConnector);
                diagram.ChangingDiagramProperties -= new EventHandler<DiagramEventArgs>(onChangingDiagramProperties);
                diagram.ChangingElementColor -= new EventHandler<GraphicalElementEventArgs>(onChangingElementColor);
                diagram.ChangingElementFont -= new EventHandler<GraphicalElementEventArgs>(onChangingElementFont);
                diagram.ChangingElementLocation -= new EventHandler<GraphicalElementEventArgs>(onChangingElementLocation);
                diagram.ChangingElementSize -= new EventHandler<GraphicalElementEventArgs>(onChangingElementSize);
                diagram.ChangingElementType -= new EventHandler<GraphicalElementEventArgs>(onChangingElementType);
                diagram.DoingCut -= new EventHandler<ElementCollectionEventArgs>(onDoingCut);
                diagram.DoingPaste -= new EventHandler<PasteEventArgs>(onDoingPaste);
                diagram.DoingRefactor -= new EventHandler<RefactorEventArgs>(onDoingRefactor);
                diagram.MovingProcess -= new EventHandler<GraphicalElementEventArgs>(onMovingProcess);
                diagram.RemovingElement -= new EventHandler<GraphicalElementEventArgs>(onRemovingElement);
                diagram.RemovingProcess -= new EventHandler<GraphicalElementEventArgs>(onRemovingProcess);
                // Once removed, the diagram can be registered again, which subscribes it afresh.
                diagrams.Remove(diagram);
            }
        }

        /// <summary>
        /// Unregisters from element events
        /// </summary>
        /// <param name="element">The element</param>
        public void UnRegisterForEvents(IElementEvents element)
        {
            // Does nothing for an element that is not currently registered.
            if (elements.Contains(element))
            {
                element.ChangingElementProperties -= new EventHandler<GraphicalElementEventArgs>(OnChangingElementProperties);
                // After this, events from the element are neither received nor forwarded.
                elements.Remove(element);
            }
        }

        /// <summary>
        /// On adding dagram
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The args</param>
        void onAddingDiagram(object sender, DiagramEventArgs args)
        {
            // Every handler follows the same pattern: manager set, sender of the right interface,
            // sender still registered. A null sender, or one of another type, makes the cast
            // return null, so the event is dropped.
            if (elementManager != null)
            {
                // The sender is cast back to the source interface so the handler can confirm that
                // the event came from a project this controller registered.
                IProjectEvents project = sender as IProjectEvents;
                if (project != null && projects.Contains(project))
                {
                    // Args are passed through unchanged. Any exception thrown by the manager
                    // propagates back to the code that raised the event on the project.
                    elementManager.AddDiagram(args);
                }
            }
        }

        /// <summary>
        /// On adding diagram from processes
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The args</param>
        void onAddingDiagramFromProcesses(object sender, DiagramListEventArgs args)
        {
            if (elementManager != null)
            {
                IProjectEvents project = sender as IProjectEvents;
                if (project != null && projects.Contains(project))
                {
                    // Same checks as onAddingDiagram. The list-carrying args go to the manager's
                    // AddDiagramFromProcesses.
                    elementManager.AddDiagramFromProcesses(args);
                }
            }
        }

        /// <summary>
        /// On sadding process
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The args</param>
        void onAddingProcess(object sender, DiagramEventArgs args)
        {
            if (elementManager != null)
            {
                IProjectEvents project = sender as IProjectEvents;
                if (project != null && projects.Contains(project))
                {
                    // Forwarded only for registered projects, like the other project events.
                    elementManager.AddProcess(args);
                }
            }
        }

        /// <summary>
        /// On creating the project
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The args</param>
        void onCreatingProject(object sender, ProjectEventArgs args)
        {
            if (elementManager != null)
            {
                IProjectEvents project = sender as IProjectEvents;
                if (project != null && projects.Contains(project))
                {
                    // Forwarded with the project args as received.
                    elementManager.CreateProject(args);
                }
            }
        }

        /// <summary>
        /// On removing diagram
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The args</param>
        void onRemovingDiagram(object sender, DiagramEventArgs args)
        {
            if (elementManager != null)
            {
                IProjectEvents project = sender as IProjectEvents;
                if (project != null && projects.Contains(project))
                {
                    // Forwarded only while the project is registered and a manager is set.
                    elementManager.RemoveDiagram(args);
                }
            }
        }

        /// <summary>
        /// On replacing text
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The args</param>
        void onReplacingText(object sender, GraphicalElementEventArgs args)
        {
            if (elementManager != null)
            {
                IProjectEvents project = sender as IProjectEvents;
                if (project != null && projects.Contains(project))
                {
                    // Text replacement is raised by a project but carries graphical element args;
                    // it is forwarded as they are.
                    elementManager.ReplaceText(args);
                }
            }
        }

        /// <summary>
        /// On ddding element
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The args</param>
        void onAddingElement(object sender, GraphicalElementEventArgs args)
        {
            if (elementManager != null)
            {
                // Diagram handlers accept only senders that implement IDiagramEvents and are found
                // in the diagrams list. A project raising an event of the same name would not pass
                // this check.
                IDiagramEvents diagram = sender as IDiagramEvents;
                if (diagram != null && diagrams.Contains(diagram))
                {
                    elementManager.AddElement(args);
                }
            }
        }

        /// <summary>
        /// On attaching event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The args</param>
        void onAttachingEvent(object sender, AttachedEventEventArgs args)
        {
            if (elementManager != null)
            {
                IDiagramEvents diagram = sender as IDiagramEvents;
                if (diagram != null && diagrams.Contains(diagram))
                {
                    // Forwarded to AttachEvent with the attached-event args unchanged.
                    elementManager.AttachEvent(args);
                }
            }
        }

        /// <summary>
        /// On changing connector
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The args</param>
        void onChangingConnector(object sender, ConnectingObjectEventArgs args)
        {
            if (elementManager != null)
            {
                IDiagramEvents diagram = sender as IDiagramEvents;
                if (diagram != null && diagrams.Contains(diagram))
                {
                    // Connector changes are forwarded with their connecting-object args.
                    elementManager.ChangeConnector(args);
                }
            }
        }

        /// <summary>
        /// On changing dagram properties
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The args</param>
        void onChangingDiagramProperties(object sender, DiagramEventArgs args)
        {
            if (elementManager != null)
            {
                IDiagramEvents diagram = sender as IDiagramEvents;
                if (diagram != null && diagrams.Contains(diagram))
                {
                    // Diagram property changes are forwarded under the same diagram checks.
                    elementManager.ChangeDiagramProperties(args);
                }
            }
        }

        /// <summary>
        /// On changing element color
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The args</param>
        void onChangingElementColor(object sender, GraphicalElementEventArgs args)
        {
            if (elementManager != null)
            {
                IDiagramEvents diagram = sender as IDiagramEvents;
                if (diagram != null && diagrams.Contains(diagram))
                {
                    // Colour changes are forwarded with the element args.
                    elementManager.ChangeElementColor(args);
                }
            }
        }

        /// <summary>
        /// eon changing element font
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The args</param>
        void onChangingElementFont(object sender, GraphicalElementEventArgs args)
        {
            if (elementManager != null)
            {
                IDiagramEvents diagram = sender as IDiagramEvents;
                if (diagram != null && diagrams.Contains(diagram))
                {
                    // Font changes are forwarded with the element args.
                    elementManager.ChangeElementFont(args);
                }
            }
        }

        /// <summary>
        /// On changing element location
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The args</param>
        void onChangingElementLocation(object sender, GraphicalElementEventArgs args)
        {
            if (elementManager != null)
            {
                IDiagramEvents diagram = sender as IDiagramEvents;
                if (diagram != null && diagrams.Contains(diagram))
                {
                    // Location changes are forwarded under the same checks, so moves made before
                    // the diagram is registered reach no manager.
                    elementManager.ChangeElementLocation(args);
                }
            }
        }

        /// <summary>
        /// On changing element size
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The args</param>
        void onChangingElementSize(object sender, GraphicalElementEventArgs args)
        {
            if (elementManager != null)
            {
                IDiagramEvents diagram = sender as IDiagramEvents;
                if (diagram != null && diagrams.Contains(diagram))
                {
                    // Size changes are forwarded with the element args.
                    elementManager.ChangeElementSize(args);
                }
            }
        }

        /// <summary>
        /// On changing element type
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The args</param>
        void onChangingElementType(object sender, GraphicalElementEventArgs args)
        {
            if (elementManager != null)
            {
                IDiagramEvents diagram = sender as IDiagramEvents;
                if (diagram != null && diagrams.Contains(diagram))
                {
                    // Type changes are forwarded with the element args.
                    elementManager.ChangeElementType(args);
                }
            }
        }

        /// <summary>
        /// On Do Cut
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The args</param>
        void onDoingCut(object sender, ElementCollectionEventArgs args)
        {
            if (elementManager != null)
            {
                IDiagramEvents diagram = sender as IDiagramEvents;
                if (diagram != null && diagrams.Contains(diagram))
                {
                    // Cut is forwarded with the collection of affected elements in the args.
                    elementManager.DoCut(args);
                }
            }
        }

        /// <summary>
        /// On doing paste
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The args</param>
        void onDoingPaste(object sender, PasteEventArgs args)
        {
            if (elementManager != null)
            {
                IDiagramEvents diagram = sender as IDiagramEvents;
                if (diagram != null && diagrams.Contains(diagram))
                {
                    // Paste is forwarded with the paste args as received.
                    elementManager.DoPaste(args);
                }
            }
        }

        /// <summary>
        /// On doing refactor
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The args</param>
        void onDoingRefactor(object sender, RefactorEventArgs args)
        {
            if (elementManager != null)
            {
                IDiagramEvents diagram = sender as IDiagramEvents;
                if (diagram != null && diagrams.Contains(diagram))
                {
                    // Refactor is forwarded with the refactor args as received.
                    elementManager.DoRefactor(args);
                }
            }
        }

        /// <summary>
        /// On moving process
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The args</param>
        void onMovingProcess(object sender, GraphicalElementEventArgs args)
        {
            if (elementManager != null)
            {
                IDiagramEvents diagram = sender as IDiagramEvents;
                if (diagram != null && diagrams.Contains(diagram))
                {
                    // Process moves are forwarded with the element args.
                    elementManager.MoveProcess(args);
                }
            }
        }

        /// <summary>
        /// On removing element
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The args</param>
        void onRemovingElement(object sender, GraphicalElementEventArgs args)
        {
            if (elementManager != null)
            {
                IDiagramEvents diagram = sender as IDiagramEvents;
                if (diagram != null && diagrams.Contains(diagram))
                {
                    // Element removals are forwarded with the element args.
                    elementManager.RemoveElement(args);
                }
            }
        }

        /// <summary>
        /// On removing process
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The args</param>
        void onRemovingProcess(object sender, GraphicalElementEventArgs args)
        {
            if (elementManager != null)
            {
                IDiagramEvents diagram = sender as IDiagramEvents;
                if (diagram != null && diagrams.Contains(diagram))
                {
                    // Process removals are forwarded with the element args.
                    elementManager.RemoveProcess(args);
                }
            }
        }

        /// <summary>
        /// On changing element properties
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The args</param>
        private void OnChangingElementProperties(object sender, GraphicalElementEventArgs args)
        {
            IElementEvents element = sender as IElementEvents;
            // Same three checks as the other handlers, written in a different order. The manager
            // is tested last, but the event is still dropped when it is null.
            if (element != null && elements.Contains(element) && elementManager != null)
            {
                elementManager.ChangeElementProperties(args);
            }
        }
    }
}
