/*
 * Saves a project with two tasks, exports it to XPDL from the ribbon, then imports that file back.
 * The import must add a second diagram and a second flow chart whose elements match the first by
 * type and location. Each test uses its own temporary folder, deleted in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessLogic;
using PrireNor.PM.UI.Controls;
using Xunit;

namespace PrireNor.Tests.Files
{
    /// <summary>
    /// XPDL export and import from the ribbon's Export/Import tab.
    /// </summary>
    [Collection("Preferences")]
    public class XpdlFromTheRibbonTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "PrireNorXpdlRibbonTests" + Guid.NewGuid().ToString("N"));

        public XpdlFromTheRibbonTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Flattens every pool's elements into 'TypeName Location' strings and sorts them, so the
        /// comparison ignores order, names and ids but not positions.
        /// </summary>
        private static IEnumerable<string> shapes(BusinessProcessDiagram diagram)
        {
            return diagram.Pools.SelectMany(p => p.ProcessRef.GraphicalElements)
                .Select(e => e.GetType().Name + " " + e.GraphicalProperties.Location).OrderBy(s => s);
        }

        [Fact]
        public void ExportThenImportAddsATabWithTheSameElements()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                FileDialogs.AddTask(host, 120, 80);
                FileDialogs.AddTask(host, 300, 80);
                host.Answer = FileDialogs.Choose(Path.Combine(folder, "Orders.prn"));
                // Saving first gives the project a folder. The export is expected to write
                // Orders.xpdl there with one Activity per task.
                host.Click("btnSave");

                // The folder dialog opens on the project's folder and is confirmed there.
                host.Click("btnExportXPDL");
                string xpdl = Path.Combine(folder, "Orders.xpdl");
                XNamespace ns = "http://www.wfmc.org/2008/XPDL2.1";
                Assert.Equal(2, XDocument.Load(xpdl).Descendants(ns + "Activity").Count());

                host.Answer = FileDialogs.Choose(xpdl);
                host.Click("btnImportXPDL");
                List<BusinessProcessDiagram> diagrams = host.Get<ElementManager>("elementManager").Project.Diagrams;
                // Import is expected to add a diagram beside the existing one rather than replace
                // the project, giving two diagrams and two charts.
                Assert.Equal(2, diagrams.Count);
                Assert.Equal(2, host.Get<List<DiagramFlowChart>>("flowCharts").Count);
                Assert.Equal(shapes(diagrams[0]), shapes(diagrams[1]));
            }
        }
    }
}
