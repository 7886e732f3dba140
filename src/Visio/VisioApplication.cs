/*
 * Moves diagrams between the project model and Visio drawings through Visio automation, with the
 * stencil manager supplying the master that stands for each element kind. Start must run first,
 * and export and import both check for it. Both end with ShutDown(true), which closes every
 * document opened through open and quits Visio, so Start is needed again before the next call.
 * Export gathers each diagram's shapes with absolute pixel bounds, grows the page, drops them and
 * then glues connectors by model id. Import builds elements from shapes by master name, pools
 * before lanes before the rest, then turns glued connectors into flows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Microsoft.Office.Interop.Visio;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;

namespace PrireNor.PM.Visio
{
    /// <summary>
    /// Exports a project to a Visio drawing and imports the pages of a drawing as diagrams, driving
    /// Visio through its automation. Each element is drawn with the master of the chosen stencil
    /// that its kind is mapped to (see <see cref="StencilManager"/>).
    /// </summary>
    public class VisioApplication
    {
        #region Constants

        /// <summary>
        /// Model coordinates are pixels and Visio internal units are inches at 96 pixels per inch,
        /// so a 192-pixel width becomes 2 inches on export and 2 inches becomes 192 pixels on
        /// import.
        /// </summary>
        private const double PixelsPerInch = 96;
        /// <summary>
        /// Inches added past the right and bottom edges of the furthest shape when the page is
        /// grown to fit.
        /// </summary>
        private const double PageMargin = 0.5;
        private const short StencilFlags = (short)(VisOpenSaveArgs.visOpenRO | VisOpenSaveArgs.visOpenDocked);

        #endregion

        #region Fields

        private Application application;
        private StencilManager stencilManager;
        /// <summary>
        /// Holds every document opened through open, so that ShutDown can close them; ShutDown
        /// empties it.
        /// </summary>
        private readonly List<Document> documents = new List<Document>();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the stencils and their mappings; set by <see cref="Start"/>.
        /// </summary>
        public StencilManager StencilManager
        {
            get { return this.stencilManager; }
        }

        #endregion

        #region Start and shut down

        /// <summary>
        /// Starts Visio (the owner is the window it works for) and reads the stencils with it.
        /// </summary>
        public void Start(System.Windows.Forms.IWin32Window owner)
        {
            // An instance that is already running is reused, but the stencil manager is rebuilt on
            // every call.
            if (this.application == null)
            {
                this.application = new Application();
            }
            this.stencilManager = new StencilManager(this.application);
        }

        /// <summary>
        /// Closes the documents opened here without saving them; with quit, also ends Visio.
        /// </summary>
        public void ShutDown(bool quit)
        {
            foreach (Document document in this.documents)
            {
                document.Close();
            }
            this.documents.Clear();
            if (quit && this.application != null)
            {
                // The application is set to null after quitting, so checkStarted fails until Start
                // runs again.
                this.application.Quit();
                this.application = null;
            }
        }

        #endregion

        #region Export

        /// <summary>
        /// Draws each diagram of the project on a page of a new drawing, with the masters of the
        /// chosen stencil, glues the flows to their shapes, saves the drawing to the file and ends
        /// Visio. Throws when a kind drawn has no master.
        /// </summary>
        public void ExportVisioFile(Project project, string file)
        {
            checkStarted();
            try
            {
                VisioStencil stencil = this.stencilManager.DefaultVisioStencil;
                // The stencil and the new drawing both pass through open, so the finally block
                // closes them even when a later step throws.
                Document stencilDocument = open(this.application.Documents.OpenEx(stencil.FileName, StencilFlags));
                Document drawing = open(this.application.Documents.Add(string.Empty));
                for (int i = 0; i < project.Diagrams.Count; i++)
                {
                    // A new drawing starts with one page, and Visio page collections start at 1,
                    // so the first diagram reuses that page and later diagrams add pages; with no
                    // diagrams the drawing is saved with its one blank page.
                    Page page = i == 0 ? drawing.Pages[1] : drawing.Pages.Add();
                    exportDiagram(project.Diagrams[i], page, stencil, stencilDocument);
                }
                drawing.SaveAs(file);
            }
            finally
            {
                // Runs on success and on failure alike, so after any export this instance needs
                // Start again before another export or import.
                ShutDown(true);
            }
        }

        /// <summary>
        /// Draws in two passes: every shape first, then the connectors, because gluing looks up the
        /// shapes of both ends among those already dropped.
        /// </summary>
        private static void exportDiagram(BusinessProcessDiagram diagram, Page page, VisioStencil stencil, Document stencilDocument)
        {
            List<KeyValuePair<GraphicalElement, RectangleF>> shapes = new List<KeyValuePair<GraphicalElement, RectangleF>>();
            List<ConnectingObject> connectors = new List<ConnectingObject>();
            foreach (Pool pool in diagram.Pools)
            {
                RectangleF poolBounds = bounds(pool);
                // The main pool gets no shape of its own and only its lanes, milestones and
                // process elements are drawn; other pools are dropped before their contents.
                if (!pool.MainPool)
                {
                    shapes.Add(new KeyValuePair<GraphicalElement, RectangleF>(pool, poolBounds));
                }
                foreach (Swimlane band in pool.Lanes.Cast<Swimlane>().Concat(pool.Milestones))
                {
                    RectangleF bandBounds = bounds(band);
                    // Lane and milestone bounds are relative to their pool, so the pool's location
                    // is added: a lane at (0, 40) in a pool at (100, 200) is drawn at (100, 240).
                    // Process elements get no offset, so their bounds are taken as absolute.
                    bandBounds.Offset(poolBounds.Location);
                    shapes.Add(new KeyValuePair<GraphicalElement, RectangleF>(band, bandBounds));
                }
                foreach (GraphicalElement element in pool.ProcessRef.GraphicalElements)
                {
                    if (element is ConnectingObject)
                    {
                        connectors.Add((ConnectingObject)element);
                    }
                    else
                    {
                        shapes.Add(new KeyValuePair<GraphicalElement, RectangleF>(element, bounds(element)));
                    }
                }
            }
            shapes.AddRange(diagram.Groups.Select(g => new KeyValuePair<GraphicalElement, RectangleF>(g, bounds(g))));

            page.Name = diagram.Name;
            Cell pageWidth = page.PageSheet.Cells("PageWidth");
            Cell pageHeight = page.PageSheet.Cells("PageHeight");
            // Max throws on an empty sequence, so a diagram without shapes keeps the default page
            // size.
            if (shapes.Count > 0)
            {
                // The page only grows. A shape whose right edge is at 960 pixels makes the width
                // at least 960 / 96 + 0.5 = 10.5 inches.
                pageWidth.ResultIU = Math.Max(pageWidth.ResultIU, shapes.Max(s => s.Value.Right) / PixelsPerInch + PageMargin);
                pageHeight.ResultIU = Math.Max(pageHeight.ResultIU, shapes.Max(s => s.Value.Bottom) / PixelsPerInch + PageMargin);
            }

            Dictionary<BPMN.Object, Shape> dropped = new Dictionary<BPMN.Object, Shape>();
            foreach (KeyValuePair<GraphicalElement, RectangleF> item in shapes)
            {
                RectangleF box = item.Value;
                // The drop point is the box centre with y mirrored, because Visio's y axis runs up
                // from the page bottom and the model's runs down. A 96-pixel-high box at y = 0 on
                // an 11-inch page is dropped at y = 11 - 0.5 = 10.5 inches.
                Shape shape = page.Drop(masterOf(item.Key, stencil, stencilDocument),
                    (box.X + box.Width / 2) / PixelsPerInch, pageHeight.ResultIU - (box.Y + box.Height / 2) / PixelsPerInch);
                shape.Cells("Width").ResultIU = box.Width / PixelsPerInch;
                shape.Cells("Height").ResultIU = box.Height / PixelsPerInch;
                Annotation annotation = item.Key as Annotation;
                // Annotations show their text, or their name when the text is null; other elements
                // show their name; a null result becomes empty.
                shape.Text = (annotation != null ? annotation.Text ?? annotation.Name : item.Key.Name) ?? string.Empty;
                // A later element with the same id replaces the earlier entry, so connectors glue
                // to the shape dropped last.
                dropped[item.Key.Id] = shape;
            }
            foreach (ConnectingObject connector in connectors)
            {
                // Connectors are dropped at the origin and are moved by gluing their ends. An end
                // whose element is null, or whose element was not dropped, stays where it is.
                Shape shape = page.Drop(masterOf(connector, stencil, stencilDocument), 0, 0);
                shape.Text = connector.Name ?? string.Empty;
                glue(shape.Cells("BeginX"), connector.SourceRef, dropped);
                glue(shape.Cells("EndX"), connector.TargetRef, dropped);
            }
        }

        /// <summary>
        /// Goes from element to kind, from kind to master name through the stencil mapping, and
        /// then to the master of the opened stencil document by name. An unmapped kind throws and
        /// aborts the whole export; the caller's finally block still shuts Visio down.
        /// </summary>
        private static Master masterOf(GraphicalElement element, VisioStencil stencil, Document stencilDocument)
        {
            string kind = VisioElementKind.KindOf(element);
            string master = stencil.GetMasterName(kind);
            if (master == null)
            {
                throw new InvalidOperationException(string.Format("No master of the stencil {0} is mapped to {1}.", stencil.Name, kind));
            }
            return stencilDocument.Masters[master];
        }

        private static void glue(Cell end, GraphicalElement element, Dictionary<BPMN.Object, Shape> dropped)
        {
            Shape shape;
            if (element != null && dropped.TryGetValue(element.Id, out shape))
            {
                // Gluing to PinX attaches the end to the shape as a whole rather than to one
                // connection point.
                end.GlueTo(shape.Cells("PinX"));
            }
        }

        /// <summary>
        /// Returns the stored pixel box unchanged; callers add pool offsets where needed.
        /// </summary>
        private static RectangleF bounds(GraphicalElement element)
        {
            GraphicalProperties properties = element.GraphicalProperties;
            return new RectangleF(properties.X, properties.Y, properties.Width, properties.Height);
        }

        #endregion

        #region Import

        /// <summary>
        /// Opens the drawing and turns each page into a diagram: each shape becomes the element
        /// its master is mapped to in the chosen stencil (shapes of unmapped masters are left
        /// out), each connector glued at both ends a flow between the two elements. Ends Visio.
        /// </summary>
        public List<BusinessProcessDiagram> ImportVisioFile(string file)
        {
            checkStarted();
            try
            {
                Document drawing = open(this.application.Documents.Open(file));
                VisioStencil stencil = this.stencilManager.DefaultVisioStencil;
                // ToList makes every page get imported before the finally block closes the drawing
                // and quits Visio.
                return drawing.Pages.Select(page => importPage(page, stencil)).ToList();
            }
            finally
            {
                ShutDown(true);
            }
        }

        /// <summary>
        /// Works in two passes over the page's shapes. The first builds elements and records them
        /// by shape ID, and the second turns connectors into flows once both glued ends can be
        /// looked up.
        /// </summary>
        private static BusinessProcessDiagram importPage(Page page, VisioStencil stencil)
        {
            BusinessProcessDiagram diagram = new BusinessProcessDiagram();
            diagram.Name = page.Name;
            double pageHeight = page.PageSheet.Cells("PageHeight").ResultIU;
            Dictionary<int, GraphicalElement> elements = new Dictionary<int, GraphicalElement>();
            Dictionary<GraphicalElement, List<GraphicalElement>> containers = new Dictionary<GraphicalElement, List<GraphicalElement>>();

            // A shape with no master, or with a master that no kind is mapped to, gets a null
            // kind.
            List<KeyValuePair<Shape, string>> kinds = page.Shapes
                .Select(s => new KeyValuePair<Shape, string>(s, s.Master != null ? stencil.GetElementKind(s.Master.Name) : null))
                .ToList();
            // Ranking puts pools first, then lanes and milestones, then everything else, so place
            // can find the pool around each later element; OrderBy is stable, so equal ranks keep
            // page order.
            foreach (KeyValuePair<Shape, string> item in kinds.Where(k => k.Value != null && !VisioElementKind.IsConnector(k.Value)).OrderBy(k => rank(k.Value)))
            {
                GraphicalElement element = VisioElementKind.Create(item.Value);
                readShape(item.Key, element, pageHeight);
                elements[item.Key.ID] = element;
                containers[element] = place(diagram, element);
            }

            // Shapes with no kind come here too; they become sequence flows if they are glued at
            // both ends.
            foreach (KeyValuePair<Shape, string> item in kinds.Where(k => k.Value == null || VisioElementKind.IsConnector(k.Value)))
            {
                GraphicalElement source = null, target = null;
                foreach (Connect connect in item.Key.Connects)
                {
                    GraphicalElement glued;
                    // An end glued to a shape that became no element leaves glued as null; when
                    // several connections touch the same end, the last one wins.
                    elements.TryGetValue(connect.ToSheet.ID, out glued);
                    if (connect.FromCell.Name == "BeginX")
                    {
                        source = glued;
                    }
                    else if (connect.FromCell.Name == "EndX")
                    {
                        target = glued;
                    }
                }
                // A connector missing either end is skipped, and so is any unmapped shape that is
                // not a connector glued at both ends.
                if (source == null || target == null)
                {
                    continue;
                }
                ConnectingObject flow = (ConnectingObject)VisioElementKind.Create(item.Value ?? "SequenceFlow");
                flow.Name = item.Key.Text;
                flow.SourceRef = source;
                flow.TargetRef = target;
                List<GraphicalElement> sourceList, targetList;
                containers.TryGetValue(source, out sourceList);
                // The flow goes into the list that place returned for its source, otherwise for
                // its target; when the source is an artifact, the target's list is tried first.
                // Groups have no list, so a flow between two groups goes to the main pool's
                // process.
                containers.TryGetValue(target, out targetList);
                ((source is Artifact ? targetList ?? sourceList : sourceList ?? targetList) ?? mainPool(diagram).ProcessRef.GraphicalElements).Add(flow);
            }

            if (diagram.Pools.Count == 0)
            {
                // A page with no pools still gets a main pool, so every imported diagram has at
                // least one pool.
                mainPool(diagram);
            }
            return diagram;
        }

        private static int rank(string kind)
        {
            return kind == "Pool" ? 0 : kind == "Lane" || kind == "Milestone" ? 1 : 2;
        }

        /// <summary>
        /// Turns Visio's centre pin and size in inches into a top-left pixel box with y measured
        /// downwards. A 1-inch square pinned at (2, 10) on an 11-inch page gives X = 144, Y = 48
        /// and Width = Height = 96.
        /// </summary>
        private static void readShape(Shape shape, GraphicalElement element, double pageHeight)
        {
            double width = shape.Cells("Width").ResultIU;
            double height = shape.Cells("Height").ResultIU;
            GraphicalProperties properties = element.GraphicalProperties;
            properties.X = pixels(shape.Cells("PinX").ResultIU - width / 2);
            properties.Y = pixels(pageHeight - shape.Cells("PinY").ResultIU - height / 2);
            properties.Width = pixels(width);
            properties.Height = pixels(height);
            element.Name = shape.Text;
            Annotation annotation = element as Annotation;
            if (annotation != null)
            {
                annotation.Text = shape.Text;
            }
        }

        /// <summary>
        /// Puts the element where it belongs and returns the list its flows go into: a pool in the
        /// diagram, a lane or milestone in the pool it lies in, a group in the diagram, any other
        /// element in the process of the pool it lies in (or of the main pool).
        /// </summary>
        private static List<GraphicalElement> place(BusinessProcessDiagram diagram, GraphicalElement element)
        {
            Pool pool = element as Pool;
            if (pool != null)
            {
                diagram.Pools.Add(pool);
                return pool.ProcessRef.GraphicalElements;
            }
            if (element is Group)
            {
                diagram.Groups.Add((Group)element);
                return null;
            }

            GraphicalProperties properties = element.GraphicalProperties;
            PointF centre = new PointF(properties.X + properties.Width / 2, properties.Y + properties.Height / 2);
            // Containment is decided by the element's centre, tested against the pools already
            // placed, and the first pool that contains it wins; lane and milestone boxes are still
            // absolute at this point.
            pool = diagram.Pools.FirstOrDefault(p => !p.MainPool && bounds(p).Contains(centre));
            if (element is Lane || element is Milestone)
            {
                // A lane or milestone outside every pool gets a new pool with its own box, so its
                // relative position becomes (0, 0).
                if (pool == null)
                {
                    pool = (Pool)VisioElementKind.Create("Pool");
                    pool.GraphicalProperties.Location = properties.Location;
                    pool.GraphicalProperties.Size = properties.Size;
                    diagram.Pools.Add(pool);
                }
                // Stores the lane or milestone relative to its pool, as export expects: a box at
                // (100, 240) in a pool at (100, 200) becomes (0, 40).
                properties.X -= pool.GraphicalProperties.X;
                properties.Y -= pool.GraphicalProperties.Y;
                if (element is Lane)
                {
                    ((Lane)element).ParentPool = pool;
                    pool.Lanes.Add((Lane)element);
                }
                else
                {
                    ((Milestone)element).ParentPool = pool;
                    pool.Milestones.Add((Milestone)element);
                }
                return pool.ProcessRef.GraphicalElements;
            }

            // Elements outside every non-main pool go into the main pool's process.
            List<GraphicalElement> list = (pool ?? mainPool(diagram)).ProcessRef.GraphicalElements;
            list.Add(element);
            return list;
        }

        private static Pool mainPool(BusinessProcessDiagram diagram)
        {
            // Creates the main pool only when it is first needed.
            Pool pool = diagram.GetMainPool();
            if (pool == null)
            {
                pool = new Pool { MainPool = true };
                diagram.Pools.Add(pool);
            }
            return pool;
        }

        private static float pixels(double inches)
        {
            // Rounds to two decimals: 1.0417 inches is 100.0032 pixels and is stored as 100.
            return (float)Math.Round(inches * PixelsPerInch, 2);
        }

        #endregion

        #region Helpers

        private Document open(Document document)
        {
            this.documents.Add(document);
            return document;
        }

        private void checkStarted()
        {
            // Both fields are set by Start, and ShutDown(true) clears the application, so a second
            // export or import without a new Start throws here.
            if (this.application == null || this.stencilManager == null)
            {
                throw new InvalidOperationException("Visio is not started.");
            }
        }

        #endregion
    }
}
