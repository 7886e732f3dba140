using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;

namespace PrireNor.Tests.Property
{
    /// <summary>
    /// A project with one diagram: a main pool with a lane whose process holds the given elements.
    /// </summary>
    internal static class ModelBuilder
    {
        internal static Project ProjectWith(params GraphicalElement[] elements)
        {
            Pool pool = new Pool { Name = "Sales", MainPool = true };
            pool.Lanes.Add(new Lane { Name = "Clerk", ParentPool = pool });
            pool.ProcessRef.GraphicalElements.AddRange(elements);
            BusinessProcessDiagram diagram = new BusinessProcessDiagram { Name = "Orders" };
            diagram.Pools.Add(pool);
            Project project = new Project();
            project.Diagrams.Add(diagram);
            return project;
        }
    }
}
