/*
 * Exports the two-diagram project to a Visio file from the ribbon, imports it back, and compares
 * the diagrams with describe. During the import, a wrapper around the host's answer maps Milestone
 * to Group in the mapping grid of any ControlDialog. It then passes the form on to the earlier
 * answer, so file and message dialogs are still handled. The import is expected to add two
 * diagrams matching their sources, and to save the edited mapping in the settings folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Controls.Common;
using Xunit;

namespace PrireNor.Tests.Publishing
{
    /// <summary>
    /// Export to Visio and Import from Visio from the ribbon, through the Visio stand-in.
    /// </summary>
    [Collection("Preferences")]
    public class VisioExportImportTests
    {
        // Each element's kind and name, or for a flow the names of its ends; sorted.
        private static List<string> describe(BusinessProcessDiagram diagram)
        {
            List<string> lines = new List<string>();
            foreach (GraphicalElement element in diagram.Pools.SelectMany(pool => pool.ProcessRef.GraphicalElements))
            {
                ConnectingObject flow = element as ConnectingObject;
                lines.Add(flow != null
                    ? flow.GetType().Name + " " + flow.SourceRef.Name + "->" + flow.TargetRef.Name
                    : element.GetType().Name + " " + element.Name);
            }
            // The ordinal sort makes the comparison independent of element order and culture, so
            // two diagrams match when they hold the same kinds, names and flow ends.
            lines.Sort(StringComparer.Ordinal);
            return lines;
        }

        [Fact]
        public void ExportedDrawingImportsAsTheSameTwoDiagramsWithTheEditedMappingKept()
        {
            using (TwoDiagrams project = TwoDiagrams.Start())
            {
                project.FilePath = Path.Combine(project.Folder, "orders.vsd");
                project.Host.Click("btnExportVisio");

                // The earlier answer is captured before it is replaced, so the wrapper can hand
                // every form on to it.
                Func<Form, DialogResult?> answer = project.Host.Answer;
                project.Host.Answer = form =>
                {
                    ControlDialog stencil = form as ControlDialog;
                    if (stencil != null)
                    {
                        DataGridView grid = (DataGridView)stencil.Controls.Find("mappingGrid", true)[0];
                        // First throws if no row's first cell reads Milestone, and ToString throws
                        // on an empty first cell.
                        grid.Rows.Cast<DataGridViewRow>().First(row => row.Cells[0].Value.ToString() == "Milestone").Cells[1].Value = "Group";
                    }
                    return answer(form);
                };
                project.Host.Click("btnImportVisio");

                List<BusinessProcessDiagram> diagrams = project.Project.Diagrams.Cast<BusinessProcessDiagram>().ToList();
                // Two original diagrams plus two imported ones, so indexes 2 and 3 are the imports
                // of 0 and 1.
                Assert.Equal(4, diagrams.Count);
                Assert.Contains("Task Ship goods", describe(diagrams[3]));
                Assert.Equal(describe(diagrams[0]), describe(diagrams[2]));
                Assert.Equal(describe(diagrams[1]), describe(diagrams[3]));
                Assert.Contains("Element=\"Milestone\" Master=\"Group\"", File.ReadAllText(Path.Combine(project.Host.SettingsPath, "visio_stencil_mapping.xml")));
            }
        }
    }
}
