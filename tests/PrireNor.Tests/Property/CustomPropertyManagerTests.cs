/*
 * Tests how custom property definitions travel through CustomPropertyManager's XML files. The
 * first test exports a project's definitions and one per-element value list to a temp file. It
 * then imports that file into a fresh manager and expects the definitions back but no values. The
 * second test exports a definition and imports it through the ribbon button, with the host's file
 * dialog answered with the file. It expects the definition in the open project and the project
 * marked as changed.
 */
using System;
using System.IO;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessLogic;
using PrireNor.PM.CustomProperties;
using PrireNor.Tests.Files;
using Xunit;

namespace PrireNor.Tests.Property
{
    [Collection("Preferences")]
    public class CustomPropertyManagerTests
    {
        [Fact]
        public void ExportedTemplateImportedIntoANewProjectGivesTheSameDefinitions()
        {
            Project source = new Project();
            Element task = new Element { ElementType = "Task" };
            task.CustomProperties.Add(new CustomProperty { Id = Guid.NewGuid(), Name = "Manual", CustomPropertyType = CustomPropertyType.File });
            source.CustomProperties.AddElement(task);
            // A value list under a random element id makes the exported data non-empty, so the
            // empty importer.ElementCustomProperties at the end shows that values do not travel
            // with the template.
            source.CustomProperties.ElementCustomProperties.Add(Guid.NewGuid(), new System.Collections.Generic.List<CustomPropertyValue>());
            // A Guid file name keeps parallel or repeated runs from sharing a file. The file is
            // deleted in finally.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                CustomPropertyManager exporter = new CustomPropertyManager();
                exporter.Elements = source.CustomProperties.Elements;
                exporter.ElementCustomProperties = source.CustomProperties.ElementCustomProperties;
                exporter.export(file);

                Project target = new Project();
                CustomPropertyManager importer = new CustomPropertyManager();
                importer.import(file);
                // Only the definitions are copied into the new project. The imported values are
                // checked on the importer itself.
                target.CustomProperties.Elements = importer.Elements;

                CustomProperty expected = task.CustomProperties[0];
                CustomProperty imported = target.CustomProperties.GetElement("Task").CustomProperties[0];
                Assert.Single(target.CustomProperties.Elements);
                Assert.Equal(expected.Id, imported.Id);
                Assert.Equal(expected.Name, imported.Name);
                Assert.Equal(expected.CustomPropertyType, imported.CustomPropertyType);
                Assert.Empty(importer.ElementCustomProperties);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void PropertiesImportedFromTheRibbonMarkTheProjectChanged()
        {
            Element task = new Element { ElementType = "Task" };
            task.CustomProperties.Add(new CustomProperty { Id = Guid.NewGuid(), Name = "Manual", CustomPropertyType = CustomPropertyType.File });
            CustomPropertyManager exporter = new CustomPropertyManager();
            exporter.AddElement(task);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            exporter.export(file);
            try
            {
                using (ModelerHost host = ModelerHost.Start())
                {
                    ElementManager manager = host.Get<ElementManager>("elementManager");
                    // A freshly started host begins unchanged, so the later true value can only
                    // come from the import.
                    Assert.False(manager.HaveChanged);
                    // The file dialog opened by the import button is answered with the exported
                    // file.
                    host.Answer = FileDialogs.Choose(file);

                    host.Click("btnImportAttributes");

                    Assert.Equal("Manual", manager.Project.CustomProperties.GetElement("Task").CustomProperties[0].Name);
                    Assert.True(manager.HaveChanged);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
