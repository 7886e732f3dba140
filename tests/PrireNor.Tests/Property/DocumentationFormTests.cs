/*
 * Checks the rows that DocumentationForm.GenerateDocumentation lists for an end event. The second
 * column holds, in this order, the element name, its kind, its Terminate result and the path of
 * its attachment.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.CustomProperties;
using PrireNor.PM.UI.Controls;
using Xunit;

namespace PrireNor.Tests.Property
{
    public class DocumentationFormTests
    {
        [Fact]
        public void ShowsNameKindPropertiesAndAttachments()
        {
            EndEvent end = new EndEvent { Name = "Order closed" };
            end.Result.Add(new EventDetail(EventDetailType.Terminate));
            Project project = ModelBuilder.ProjectWith(end);
            // The attachment's property id matches no definition, yet its path is still expected
            // as the last row.
            project.CustomProperties.ElementCustomProperties[end.Id.Id] = new List<CustomPropertyValue> {
                new AttachmentPropertyValue { CustomPropertyId = Guid.NewGuid(), Content = "/data/closing.txt" } };

            using (DocumentationForm form = new DocumentationForm())
            {
                form.GenerateDocumentation(end, project);
                ListView view = (ListView)form.Controls.Find("documentationListView", true)[0];

                List<string> rows = new List<string>();
                foreach (ListViewItem item in view.Items)
                    rows.Add(item.SubItems[1].Text);
                Assert.Equal(new[] { "Order closed", "EndEvent", "Terminate", "/data/closing.txt" }, rows);
            }
        }
    }
}
