/*
 * Drives the single shared find/replace form over a two-diagram project and records which element
 * it shows or asks to rename. The form is a shared instance, so each test detaches its handler and
 * hides the form in finally. Otherwise one test's handlers and state would leak into the next.
 * Renaming is left to the ReplaceText subscriber. The form only names the elements in
 * ElementsToReplace.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.UI.Controls.Common;
using Xunit;

namespace PrireNor.Tests.Validation
{
    public class FindReplaceFormTests
    {
        /// <summary>
        /// Static, and reassigned by every call to project(), so the assertions compare against the
        /// elements of the project just set on the form.
        /// </summary>
        private static GraphicalElement checkOrder, orderHandling, orderStock;

        private static Project project()
        {
            checkOrder = DiagramValidatorTests.Task("Check order");
            orderStock = DiagramValidatorTests.Task("Order stock");
            // Order stock lies inside Order handling. The search visits the sub-process itself
            // before its content.
            orderHandling = DiagramValidatorTests.SubProcess("Order handling", orderStock, DiagramValidatorTests.Task("Pay"));
            Project project = new Project();
            project.Diagrams.Add(DiagramValidatorTests.Diagram("One", checkOrder, DiagramValidatorTests.Task("Ship")));
            project.Diagrams.Add(DiagramValidatorTests.Diagram("Two", orderHandling));
            return project;
        }

        private static void click(FindReplaceForm form, string button)
        {
            ((Button)form.Controls.Find(button, true)[0]).PerformClick();
        }

        [Fact]
        public void FindNextShowsEachMatchingNameAcrossDiagramsAndSubProcessesThenWraps()
        {
            FindReplaceForm form = FindReplaceForm.Instance;
            List<GraphicalElement> shown = new List<GraphicalElement>();
            System.EventHandler onShow = delegate { shown.Add(form.SelectedElement); };
            form.ShowElement += onShow;
            try
            {
                form.Project = project();
                form.IsFind = true;
                form.Show();
                // "rder" matches Check order, Order handling and Order stock, but not Ship or Pay.
                form.TextOld = "rder";
                // Four clicks on three matches: the fourth wraps back to Check order in diagram
                // One.
                for (int i = 0; i < 4; i++)
                {
                    click(form, "btnFindNext");
                }

                Assert.Equal(new[] { checkOrder, orderHandling, orderStock, checkOrder }, shown.ToArray());
            }
            finally
            {
                form.ShowElement -= onShow;
                form.Hide();
            }
        }

        [Fact]
        public void ReplaceAsksForTheShownElementThenAllFoundOnes()
        {
            FindReplaceForm form = FindReplaceForm.Instance;
            List<GraphicalElement[]> asked = new List<GraphicalElement[]>();
            System.EventHandler onReplace = delegate
            {
                asked.Add(form.ElementsToReplace.ToArray());
                foreach (GraphicalElement element in form.ElementsToReplace)
                {
                    element.Name = element.Name.Replace(form.TextOld, form.TextNew);
                }
            };
            form.ReplaceText += onReplace;
            try
            {
                form.Project = project();
                form.IsFind = false;
                form.Show();
                form.TextOld = "rder";
                form.TextNew = "RDER";

                // The first Replace only finds and shows the first match. The event is not raised
                // yet.
                click(form, "btnReplace");
                Assert.Empty(asked);
                Assert.Same(checkOrder, form.SelectedElement);

                // The second Replace renames the element shown and then moves on to the next
                // match.
                click(form, "btnReplace");
                Assert.Equal(new[] { checkOrder }, asked[0]);
                Assert.Equal("Check oRDER", checkOrder.Name);
                Assert.Same(orderHandling, form.SelectedElement);

                // Check order is now "Check oRDER" and no longer contains "rder", so Replace All
                // asks only for the two remaining matches.
                click(form, "btnReplaceAll");
                Assert.Equal(new[] { orderHandling, orderStock }, asked[1]);
                // "Order stock" with "rder" replaced by "RDER" becomes "ORDER stock".
                Assert.Equal("ORDER stock", orderStock.Name);
            }
            finally
            {
                form.ReplaceText -= onReplace;
                form.Hide();
            }
        }
    }
}
