/*
 * Round-trips a Project through PersistenceManager.persist and load in a per-instance temp folder
 * that Dispose deletes. buildProject assembles a pool with two lanes and a milestone and a
 * formatted task. It also adds an expanded embedded subprocess with its own flow, a data object,
 * an annotation, four connections, a group reusing the task, and a file custom property holding an
 * attachment path. Equality is judged by comparing BinaryFormatter bytes of the saved and loaded
 * graphs, then by identity of shared references. The other tests cover a file with a different
 * format version, a locked attachment, and a missing file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.Exceptions;
using PrireNor.PM.BusinessLogic;
using PrireNor.PM.CustomProperties;
using PrireNor.PM.Persistence;
using Xunit;

namespace PrireNor.Tests.Persistence
{
    public class PersistenceManagerTests : IDisposable
    {
        /// <summary>
        /// Unique per instance. Only tests that write create it, so Dispose checks that it exists
        /// before deleting it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "PersistenceManagerTests", Guid.NewGuid().ToString("N"));
        private readonly ElementFactory factory = ElementFactory.GetElementFactory();

        public void Dispose()
        {
            if (Directory.Exists(this.folder))
            {
                Directory.Delete(this.folder, true);
            }
        }

        /// <summary>
        /// Fills every part of the descriptor on each call and sets activities to Task. The factory
        /// returns the element that Type and these kinds describe.
        /// </summary>
        private GraphicalElement create(GraphicalElementType type, FlowObjectType flowObject, ArtifactType artifact, SwimlaneType swimlane)
        {
            GraphicalElementDescriptor descriptor = new GraphicalElementDescriptor();
            descriptor.Type = type;
            descriptor.FlowObjectDescription.Type = flowObject;
            descriptor.FlowObjectDescription.ActivityDescription.Type = ActivityType.Task;
            descriptor.ArtifactDescription = artifact;
            descriptor.SwimlaneDescription = swimlane;
            return this.factory.Create(descriptor);
        }

        private GraphicalElement flowObject(FlowObjectType type)
        {
            return create(GraphicalElementType.FlowObject, type, ArtifactType.DataObject, SwimlaneType.Pool);
        }

        /// <summary>
        /// The two points are copies of the source and target locations at call time. The
        /// connection is added to the given list, so its index there follows the order of calls.
        /// </summary>
        private ConnectingObject connect(List<GraphicalElement> container, ConnectingObjectType type, GraphicalElement source, GraphicalElement target)
        {
            ConnectingObject flow = this.factory.Create(type);
            flow.SourceRef = source;
            flow.TargetRef = target;
            flow.Points.Add(source.GraphicalProperties.Location);
            flow.Points.Add(target.GraphicalProperties.Location);
            container.Add(flow);
            return flow;
        }

        private Project buildProject(string attachmentPath)
        {
            // The pool's ProcessRef holds the process elements. Lanes and the milestone point back
            // to it through ParentPool.
            Pool pool = (Pool)create(GraphicalElementType.Swimlane, FlowObjectType.Event, ArtifactType.DataObject, SwimlaneType.Pool);
            pool.Name = "Sales";
            pool.MainPool = true;
            foreach (string name in new[] { "Clerk", "Manager" })
            {
                Lane lane = (Lane)create(GraphicalElementType.Swimlane, FlowObjectType.Event, ArtifactType.DataObject, SwimlaneType.Lane);
                lane.Name = name;
                lane.ParentPool = pool;
                pool.Lanes.Add(lane);
            }
            Milestone milestone = (Milestone)create(GraphicalElementType.Swimlane, FlowObjectType.Event, ArtifactType.DataObject, SwimlaneType.Milestone);
            milestone.ParentPool = pool;
            pool.Milestones.Add(milestone);

            // The order of additions fixes the indexes tested later: 0 start, 1 task, 2
            // subprocess, 3 data object, 4 annotation, then 5 to 8 the four connections. Index 5
            // is therefore the start-to-task flow, whose TargetRef is the task.
            List<GraphicalElement> elements = pool.ProcessRef.GraphicalElements;
            GraphicalElement start = flowObject(FlowObjectType.Event);
            GraphicalElement task = flowObject(FlowObjectType.Activity);
            task.Name = "Check order";
            // Set before the connections are made, so flows to and from the task start or end at
            // (120, 40).
            task.GraphicalProperties.Location = new PointF(120, 40);
            task.GraphicalProperties.Formatting.FontName = "Courier New";
            task.GraphicalProperties.Formatting.Bold = true;
            task.GraphicalProperties.Formatting.ColorFont = Color.DarkRed;
            task.GraphicalProperties.BackgroundColor = Color.LightBlue;

            GraphicalElementDescriptor embedded = new GraphicalElementDescriptor();
            embedded.Type = GraphicalElementType.FlowObject;
            embedded.FlowObjectDescription.Type = FlowObjectType.Activity;
            embedded.FlowObjectDescription.ActivityDescription.Type = ActivityType.SubProcess;
            embedded.FlowObjectDescription.ActivityDescription.SubProcessType = SubProcessType.Embedded;
            EmbeddedSubProcess subProcess = (EmbeddedSubProcess)this.factory.Create(embedded);
            subProcess.GraphicalProperties.Expanded = true;
            GraphicalElement inner = flowObject(FlowObjectType.Activity);
            GraphicalElement gateway = flowObject(FlowObjectType.Gateway);
            subProcess.GraphicalElements.Add(inner);
            subProcess.GraphicalElements.Add(gateway);
            // This flow lives in the subprocess's own list, so it adds nothing to the pool's
            // indexes.
            connect(subProcess.GraphicalElements, ConnectingObjectType.SequenceFlow, inner, gateway);

            DataObject dataObject = (DataObject)create(GraphicalElementType.Artifact, FlowObjectType.Event, ArtifactType.DataObject, SwimlaneType.Pool);
            dataObject.State = "Approved";
            Annotation annotation = (Annotation)create(GraphicalElementType.Artifact, FlowObjectType.Event, ArtifactType.Annotation, SwimlaneType.Pool);
            annotation.Text = "Checked daily";
            elements.AddRange(new[] { start, task, subProcess, dataObject, annotation });
            connect(elements, ConnectingObjectType.SequenceFlow, start, task);
            connect(elements, ConnectingObjectType.SequenceFlow, task, subProcess);
            connect(elements, ConnectingObjectType.Association, dataObject, task);
            connect(elements, ConnectingObjectType.Association, annotation, task);

            BusinessProcessDiagram diagram = new BusinessProcessDiagram { Name = "Orders", OnlyOneProcess = true };
            diagram.Pools.Add(pool);
            // The group holds the same task object as the pool. The loaded file must keep one
            // shared instance, which the test checks with Assert.Same.
            Group group = (Group)create(GraphicalElementType.Artifact, FlowObjectType.Event, ArtifactType.Group, SwimlaneType.Pool);
            group.GraphicalElements.Add(task);
            diagram.Groups.Add(group);

            // The path is in a subfolder named new, which the tests never create themselves.
            Project project = new Project { Name = "Shop", Path = Path.Combine(this.folder, "new", "Shop.prn") };
            project.Diagrams.Add(diagram);
            project.Participants.Add("Customer");
            project.ProjectPreferences.FontHeader = new Font("Arial", 12f, FontStyle.Italic);
            project.ProjectPreferences.Margins = new Margins { Top = 40, Left = 30 };

            Element taskProperties = new Element { ElementType = "Task" };
            CustomProperty file = new CustomProperty { Id = Guid.NewGuid(), Name = "Spec", CustomPropertyType = CustomPropertyType.File };
            taskProperties.CustomProperties.Add(file);
            project.CustomProperties.AddElement(taskProperties);
            // Keyed by the task's Id.Id. The value's Content is the path of the attached file.
            project.CustomProperties.ElementCustomProperties.Add(task.Id.Id, new List<CustomPropertyValue>
            {
                new AttachmentPropertyValue { CustomPropertyId = file.Id, Content = attachmentPath }
            });
            return project;
        }

        /// <summary>
        /// BinaryFormatter writes the whole object graph, shared references included, so equal byte
        /// arrays mean the two graphs match in content and shape.
        /// </summary>
        private static byte[] serialize(Project project)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, project);
                return stream.ToArray();
            }
        }

        [Fact]
        public void SavedProjectLoadsBackEqualAndCarriesItsAttachedFile()
        {
            Directory.CreateDirectory(this.folder);
            string attachment = Path.Combine(this.folder, "spec.txt");
            File.WriteAllText(attachment, "order rules");
            Project project = buildProject(attachment);
            PersistenceManager manager = new PersistenceManager();

            manager.persist(project);
            // load receives a new Project that carries only the path and name and returns the
            // project read from that file.
            Project loaded = manager.load(new Project { Path = project.Path, Name = "Shop" });

            // The first, full comparison runs while the attachment is still at its original path,
            // so the Content paths match too.
            Assert.Equal(serialize(project), serialize(loaded));
            Pool pool = loaded.Diagrams[0].Pools[0];
            ConnectingObject flow = (ConnectingObject)pool.ProcessRef.GraphicalElements[5];
            Assert.Same(pool.ProcessRef.GraphicalElements[1], flow.TargetRef);
            Assert.Same(flow.TargetRef, loaded.Diagrams[0].Groups[0].GraphicalElements[0]);
            Assert.Same(pool, pool.Lanes[1].ParentPool);

            // The project file alone is enough: the attached file comes back from it.
            File.Delete(attachment);
            // Loaded again after the original attachment is gone, so the file can only come from
            // the project file.
            loaded = manager.load(new Project { Path = project.Path });
            // The key is the loaded task's id, which the byte comparison has shown to equal the
            // saved one.
            List<CustomPropertyValue> values = (List<CustomPropertyValue>)loaded.CustomProperties.ElementCustomProperties[pool.ProcessRef.GraphicalElements[1].Id.Id];
            // Content now names a different file, one that load wrote out with the original text.
            Assert.NotEqual(attachment, values[0].Content);
            Assert.Equal("order rules", File.ReadAllText(values[0].Content));
        }

        [Fact]
        public void FileOfAnotherFormatVersionIsRefused()
        {
            Directory.CreateDirectory(this.folder);
            string path = Path.Combine(this.folder, "old.prn");
            // A header line carrying a format version other than the one the loader expects,
            // followed by arbitrary content.
            File.WriteAllText(path, "PrireNor Project 0\nold content");

            Assert.Throws<OldVersionFileException>(() => new PersistenceManager().load(new Project { Path = path }));
        }

        [Fact]
        public void AttachedFileOpenElsewhereStopsTheSave()
        {
            Directory.CreateDirectory(this.folder);
            string attachment = Path.Combine(this.folder, "spec.txt");
            File.WriteAllText(attachment, "order rules");
            Project project = buildProject(attachment);

            // FileShare.None keeps the attachment locked while persist runs. The save must throw
            // OpenedAttachFileException and, as checked after the using, leave no project file
            // behind.
            using (new FileStream(attachment, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Assert.Throws<OpenedAttachFileException>(() => new PersistenceManager().persist(project));
            }
            Assert.False(File.Exists(project.Path));
        }

        [Fact]
        public void MissingFileIsReported()
        {
            // The folder is never created in this test, so the path cannot exist.
            Assert.Throws<FileNotFoundException>(() => new PersistenceManager().load(new Project { Path = Path.Combine(this.folder, "none.prn") }));
        }
    }
}
