/*
 * Unit-tests the attachment classes without the modeler host. AttachmentProperty.GetAttachedFile
 * is expected to make a value only for an existing file and to store its full path.
 * AttachmentsList, once given a project, lists the elements whose values are attachments or belong
 * to a File-typed definition, including an element inside an embedded sub-process. Its
 * SelectedElement follows the selected row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.CustomProperties;
using PrireNor.PM.UI.Controls;
using PrireNor.PM.UI.Controls.CustomProperties;
using Xunit;

namespace PrireNor.Tests.Property
{
    public class AttachmentsTests
    {
        [Fact]
        public void GetAttachedFileGivesTheFullPathOfAnExistingFileOnly()
        {
            AttachmentProperty property = new AttachmentProperty { Element = new Task(), Project = new Project() };
            string file = Path.GetTempFileName();
            try
            {
                // A temp file exists, so the value's content is the file's full path.
                Assert.Equal(Path.GetFullPath(file), property.GetAttachedFile(file).Content);
                // A path to a file that does not exist gives null rather than a value.
                Assert.Null(property.GetAttachedFile(file + ".missing"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AttachmentsListFindsEveryElementWithAnAttachment()
        {
            Task top = new Task { Name = "Check order" };
            Task inner = new Task { Name = "Pack" };
            Task plain = new Task { Name = "Ship" };
            EmbeddedSubProcess subProcess = new EmbeddedSubProcess { Name = "Prepare" };
            subProcess.GraphicalElements.Add(inner);
            Project project = ModelBuilder.ProjectWith(top, subProcess, plain);

            // One value made by the canvas, one stored under the File property of the Task kind.
            Guid fileProperty = Guid.NewGuid();
            Element taskKind = new Element { ElementType = "Task" };
            taskKind.CustomProperties.Add(new CustomProperty { Id = fileProperty, CustomPropertyType = CustomPropertyType.File });
            project.CustomProperties.AddElement(taskKind);
            project.CustomProperties.ElementCustomProperties[top.Id.Id] = new List<CustomPropertyValue> {
                new AttachmentPropertyValue { CustomPropertyId = fileProperty, Content = "/data/order.pdf" } };
            project.CustomProperties.ElementCustomProperties[inner.Id.Id] = new List<CustomPropertyValue> {
                new CustomPropertyValue { CustomPropertyId = fileProperty, Content = "/data/pack.doc" } };
            // This value's id matches no definition and it is not an AttachmentPropertyValue, so
            // "Ship" must not be listed, which leaves the two rows counted below.
            project.CustomProperties.ElementCustomProperties[plain.Id.Id] = new List<CustomPropertyValue> {
                new CustomPropertyValue { CustomPropertyId = Guid.NewGuid(), Content = "not a file" } };

            using (AttachmentsList list = new AttachmentsList())
            {
                list.Project = project;
                ListView view = (ListView)list.Controls.Find("attachmentsListView", true)[0];

                Assert.Equal(2, view.Items.Count);
                // SelectedElement is null while no row is selected.
                Assert.Null(list.SelectedElement);
                // Row 1 is the nested "Pack" task, so the nested element comes after the top-level
                // one. Its fourth column carries the stored path.
                view.Items[1].Selected = true;
                Assert.Same(inner, list.SelectedElement);
                Assert.Equal("/data/pack.doc", view.Items[1].SubItems[3].Text);
            }
        }
    }
}
