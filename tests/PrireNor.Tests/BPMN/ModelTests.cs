/*
 * Tests the BPMN model classes directly, without the factory or manager. It checks how deeply a
 * pool's Clone copies, and how a diagram finds elements, parent pools and embedded subprocesses by
 * id. It also checks how a lane decides which pool elements it holds from their vertical position,
 * and the order GraphicalElementComparer gives.
 */
using System.Collections.Generic;
using PrireNor.PM.BPMN;
using Xunit;

namespace PrireNor.Tests.BPMN
{
    public class ModelTests
    {
        [Fact]
        public void EditingACloneLeavesTheOriginalUnchanged()
        {
            Pool pool = new Pool { Name = "Sales" };
            pool.Lanes.Add(new Lane { Name = "Clerk", ParentPool = pool });
            pool.ProcessRef.GraphicalElements.Add(new Task { Name = "Check" });
            pool.GraphicalProperties.X = 10;

            // Every edit below goes to the clone. The asserts then show that the name,
            // coordinates, formatting, lanes, process elements and milestone list were all copied
            // rather than shared.
            Pool clone = (Pool)pool.Clone();
            clone.Name = "Purchase";
            clone.GraphicalProperties.X = 50;
            clone.GraphicalProperties.Formatting.Bold = true;
            clone.Lanes[0].Name = "Buyer";
            clone.ProcessRef.GraphicalElements[0].Name = "Order";
            clone.Milestones.Add(new Milestone());

            // The clone keeps the original's id.
            Assert.True(clone.Id == pool.Id);
            Assert.Equal("Sales", pool.Name);
            Assert.Equal(10, pool.GraphicalProperties.X);
            Assert.False(pool.GraphicalProperties.Formatting.Bold);
            Assert.Equal("Clerk", pool.Lanes[0].Name);
            Assert.Equal("Check", pool.ProcessRef.GraphicalElements[0].Name);
            Assert.Empty(pool.Milestones);
            // The copied lane's ParentPool points at the clone, not at the pool it was copied
            // from.
            Assert.Same(clone, clone.Lanes[0].ParentPool);
        }

        [Fact]
        public void DiagramFindsElementsAndTheirParentPoolAndSubProcessById()
        {
            BusinessProcessDiagram diagram = new BusinessProcessDiagram();
            Pool pool = new Pool();
            Lane lane = new Lane { ParentPool = pool };
            pool.Lanes.Add(lane);
            Task topTask = new Task();
            EmbeddedSubProcess outer = new EmbeddedSubProcess();
            EmbeddedSubProcess inner = new EmbeddedSubProcess();
            Task innerTask = new Task();
            inner.GraphicalElements.Add(innerTask);
            outer.GraphicalElements.Add(inner);
            pool.ProcessRef.GraphicalElements.Add(topTask);
            pool.ProcessRef.GraphicalElements.Add(outer);
            // An empty pool comes first, so each lookup has to search past it.
            diagram.Pools.Add(new Pool());
            diagram.Pools.Add(pool);

            // Ids are compared by value, as a copy read back from text.
            Object topId = new Object(topTask.Id.ToString());
            Assert.Same(topTask, diagram.GetElement(topId));
            Assert.Same(lane, diagram.GetElement(lane.Id));
            // GetElement does not descend into subprocesses, so a task inside one is not found.
            // GetParentPool below still reaches that task through both nesting levels.
            Assert.Null(diagram.GetElement(innerTask.Id));
            Assert.Same(pool, diagram.GetParentPool(innerTask.Id));
            Assert.Same(pool, diagram.GetParentPool(lane.Id));
            Assert.Same(inner, diagram.GetParentSubProcess(innerTask));
            Assert.Same(outer, diagram.GetParentSubProcess(inner));
            Assert.Null(diagram.GetParentSubProcess(topTask));
            Assert.Same(inner, diagram.GetEmbeddedSubProcess(inner.Id));
            // Without an argument only the top-level subprocess counts; passing true adds the
            // nested one, giving 2.
            Assert.Single(diagram.GetSubProcesses());
            Assert.Equal(2, diagram.GetSubProcesses(true).Count);
        }

        [Fact]
        public void LaneHoldsThePoolElementsCentredInItsBand()
        {
            Pool pool = new Pool();
            pool.GraphicalProperties.Y = 100;
            Lane lane = new Lane { ParentPool = pool };
            lane.GraphicalProperties.Y = 50;
            lane.GraphicalProperties.Height = 100;
            Task inside = new Task();
            inside.GraphicalProperties.Y = 160;
            inside.GraphicalProperties.Height = 60;
            Task below = new Task();
            below.GraphicalProperties.Y = 230;
            below.GraphicalProperties.Height = 60;
            pool.ProcessRef.GraphicalElements.Add(inside);
            pool.ProcessRef.GraphicalElements.Add(below);
            pool.ProcessRef.GraphicalElements.Add(new SequenceFlow { SourceRef = inside, TargetRef = below });

            // The lane's Y counts from the pool's Y, so its band runs from 150 to 250. The first
            // task lies wholly in it, from 160 to 220 with centre 190. The second starts at 230
            // but has its centre at 260, past the band, and is left out. The sequence flow is not
            // returned either.
            Assert.Same(inside, Assert.Single(lane.GetElements()));
        }

        [Fact]
        public void ComparerPutsConnectorsAfterTheShapesTheyJoin()
        {
            Task task = new Task();
            Lane lane = new Lane();
            SequenceFlow flow = new SequenceFlow { SourceRef = task, TargetRef = task };
            Association onFlow = new Association { SourceRef = new Annotation(), TargetRef = flow };
            List<GraphicalElement> elements = new List<GraphicalElement> { onFlow, flow, task, lane };

            // The input is the reverse of the expected order. The lane sorts first, then the task,
            // then the flow joining it, and last the association whose target is that flow.
            elements.Sort(new GraphicalElementComparer());

            Assert.Equal(new GraphicalElement[] { lane, task, flow, onFlow }, elements);
        }
    }
}
