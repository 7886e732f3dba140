/*
 * Tests Project's lookups and its binary serialization. Documentation settings are stored one per
 * diagram and found by the text of the diagram's id. Diagrams and actions are found by id, process
 * diagrams are filtered by their flag, and custom properties are found by element type name. The
 * last test round-trips a filled project through BinaryFormatter and checks that shared references
 * survive.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.Actions;
using PrireNor.PM.CustomProperties;
using Xunit;

namespace PrireNor.Tests.BusinessEntities
{
    public class ProjectTests
    {
        /// <summary>
        /// A clone is a different object with the same id. The replacement test uses this to show
        /// that settings are matched by diagram id rather than by reference.
        /// </summary>
        private static BusinessProcessDiagram copyOf(BusinessProcessDiagram diagram)
        {
            return (BusinessProcessDiagram)diagram.Clone();
        }

        [Fact]
        public void AddOrReplaceDocumentationSettingsReplacesTheEntryOfTheSameDiagram()
        {
            Project project = new Project();
            BusinessProcessDiagram first = new BusinessProcessDiagram();
            BusinessProcessDiagram second = new BusinessProcessDiagram();
            project.AddOrReplaceDocumentationSettings(new DocumentationSettings { Element = first });
            project.AddOrReplaceDocumentationSettings(new DocumentationSettings { Element = second });

            // Settings for a copy of the first diagram replace its entry, so the count stays at 2
            // and the lookup returns the new object.
            DocumentationSettings again = new DocumentationSettings { Element = copyOf(first) };
            project.AddOrReplaceDocumentationSettings(again);

            Assert.Equal(2, project.DocumentationSettings.Count);
            Assert.Same(again, project.GetDocumentationSettings(first.Id.Id.ToString()));
        }

        [Fact]
        public void GetDocumentationSettingsOfAnUnknownDiagramGivesEmptySettingsNotStored()
        {
            Project project = new Project();

            // An unknown id yields a new empty settings object, and the project's list stays
            // empty.
            DocumentationSettings settings = project.GetDocumentationSettings(new BusinessProcessDiagram().Id.Id.ToString());

            Assert.Empty(settings.Settings);
            Assert.Empty(project.DocumentationSettings);
        }

        [Fact]
        public void GetDiagramFindsByIdTextAndGivesNullOtherwise()
        {
            Project project = new Project();
            BusinessProcessDiagram diagram = new BusinessProcessDiagram();
            project.Diagrams.Add(new BusinessProcessDiagram());
            project.Diagrams.Add(diagram);

            Assert.Same(diagram, project.getDiagram(diagram.Id.ToString()));
            Assert.Null(project.getDiagram(new BusinessProcessDiagram().Id.ToString()));
            // Text that is not an id gives null rather than an exception.
            Assert.Null(project.getDiagram("not an id"));
        }

        [Fact]
        public void ProcessDiagramsAreTheSingleProcessDiagrams()
        {
            Project project = new Project();
            BusinessProcessDiagram process = new BusinessProcessDiagram { OnlyOneProcess = true };
            project.Diagrams.Add(new BusinessProcessDiagram());
            project.Diagrams.Add(process);

            // Only the diagram with OnlyOneProcess set is listed.
            Assert.Equal(new List<BusinessProcessDiagram> { process }, project.ProcessDiagrams);
        }

        [Fact]
        public void ActionManagerFindsTheActionOfAnElementByACopyOfItsId()
        {
            Project project = new Project();
            Task task = new Task();
            Action action = new Action { ElementId = task.Id, Type = ActionType.Link };
            // Another element's action comes first, so GetAction has to search. The lookup key is
            // an Object built from the id's text, so ids are matched by value.
            project.ActionManager.Actions.Add(new Action { ElementId = new Task().Id });
            project.ActionManager.Actions.Add(action);

            Assert.Same(action, project.ActionManager.GetAction(new Object(task.Id.ToString())));
            Assert.Null(project.ActionManager.GetAction(new Task().Id));
        }

        [Fact]
        public void CustomPropertiesFindTheElementTypeAndGiveNullForAnElementWithoutValues()
        {
            Project project = new Project();
            Element element = new Element { ElementType = "Task" };
            element.CustomProperties.Add(new CustomProperty { CustomPropertyType = CustomPropertyType.File });
            project.CustomProperties.AddElement(element);

            Assert.Same(element, project.CustomProperties.GetElement("Task"));
            Assert.Null(project.CustomProperties.GetElement("Gateway"));
            Assert.True(element.ExistCustomPropertyByType(CustomPropertyType.File));
            // ElementCustomProperties is keyed by the inner id, and indexing it with a key never
            // added gives null, not an exception.
            Assert.Null(project.CustomProperties.ElementCustomProperties[new Task().Id.Id]);
        }

        [Fact]
        public void ProjectSurvivesSerialization()
        {
            Project project = new Project { Name = "P" };
            BusinessProcessDiagram diagram = new BusinessProcessDiagram();
            project.Diagrams.Add(diagram);
            project.AddOrReplaceDocumentationSettings(new DocumentationSettings { Element = diagram });
            project.CustomProperties.ElementCustomProperties.Add(diagram.Id.Id,
                new List<CustomPropertyValue> { new AttachmentPropertyValue { Content = "a.txt" } });
            project.ProjectPreferences.Watermark = new Watermark { Text = "Draft" };

            BinaryFormatter formatter = new BinaryFormatter();
            Project copy;
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, project);
                // Rewinds the stream so Deserialize reads from the start of what was just written.
                stream.Position = 0;
                copy = (Project)formatter.Deserialize(stream);
            }

            // BinaryFormatter keeps shared references within one graph, so the settings' Element
            // and the first diagram are again one object.
            Assert.Same(copy.Diagrams[0], copy.GetDocumentationSettings(diagram.Id.ToString()).Element);
            // The values list comes back typed as object and is cast to read the attachment's
            // content.
            Assert.Equal("a.txt", ((List<CustomPropertyValue>)copy.CustomProperties.ElementCustomProperties[diagram.Id.Id])[0].Content);
            Assert.Equal("Draft", copy.ProjectPreferences.Watermark.Text);
        }
    }
}
