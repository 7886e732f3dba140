/*
 * Decides which aura icons to offer around a selected diagram shape or action. The constructor
 * builds one fixed set of icon objects. Each BPMN element icon carries a
 * GraphicalElementDescriptor for the element it stands for, each browse icon carries an action
 * type, and every icon gets a Normal-state image. The two GetAuraIcons overloads pick from that
 * set, one by the shape's class and event type and the other by the action's type. Each call
 * returns a new list, but for a given factory the icons in it are the same instances every time,
 * so a change made to an icon is seen by later callers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;

using PrireNor.PM.UI.Shapes;
using PrireNor.PM.Resources.UI.Controls;

using fb = PrireNor.PM.BPMN;

namespace PrireNor.PM.UI.Aura
{
    public class BpmnElementAuraIconFactory : IAuraIconFactory
    {
        /// <summary>
        /// Element icons created once in initIcons. Each pairs a descriptor of an element kind with
        /// its image, and GetAuraIcons hands out these shared instances rather than copies.
        /// </summary>
        AuraIcon taskIcon;
        AuraIcon gatewayIcon;
        AuraIcon eventIcon;
        AuraIcon endIcon;
        AuraIcon annotationIcon;
        AuraIcon dataObjectIcon;
        /// <summary>
        /// One icon per action type, matched one to one in the action overload of GetAuraIcons.
        /// </summary>
        BrowseAuraIcon fileIcon;
        BrowseAuraIcon textIcon;
        BrowseAuraIcon linkIcon;
        BrowseAuraIcon imageIcon;

        public BpmnElementAuraIconFactory() 
        {
            initIcons();
        }

        private void initIcons()
        {
            // The variable is reused, but a new descriptor is created before each icon, so no two
            // icons share a descriptor object.
            fb.GraphicalElementDescriptor geDescriptor;

            //TASK
            geDescriptor = new fb.GraphicalElementDescriptor();
            // For a flow object the nested descriptions are filled from the top down: element
            // type, then flow object type, then the activity's details, here an atomic user task.
            geDescriptor.Type = fb.GraphicalElementType.FlowObject;
            geDescriptor.FlowObjectDescription.Type = fb.FlowObjectType.Activity;
            geDescriptor.FlowObjectDescription.ActivityDescription.Type = fb.ActivityType.Atomic;
            geDescriptor.FlowObjectDescription.ActivityDescription.TaskType = fb.TaskType.User;

            taskIcon = new BpmnElementAuraIcon(geDescriptor);

            taskIcon[EAuraIconState.Normal] = PrireNor.PM.Resources.General.ShapeTypeImages.Task_48;


            //GATEWAY
            geDescriptor = new fb.GraphicalElementDescriptor();
            geDescriptor.Type = fb.GraphicalElementType.FlowObject;
            geDescriptor.FlowObjectDescription.Type = fb.FlowObjectType.Gateway;
            geDescriptor.FlowObjectDescription.GatewayDescription.Type = fb.GatewayType.Exclusive;
            // The gateway icon stands for an exclusive gateway of the data-based kind.
            geDescriptor.FlowObjectDescription.GatewayDescription.ExclusiveType = fb.ExclusiveType.DataBased;
            
            gatewayIcon = new BpmnElementAuraIcon(geDescriptor);

            gatewayIcon[EAuraIconState.Normal] = PrireNor.PM.Resources.General.ShapeTypeImages.Gateway_Data_Based_48;


            //EVENT
            geDescriptor = new fb.GraphicalElementDescriptor();
            geDescriptor.Type = fb.GraphicalElementType.FlowObject;
            geDescriptor.FlowObjectDescription.Type = fb.FlowObjectType.Event;
            geDescriptor.FlowObjectDescription.EventDescription.Type = fb.EventType.Intermediate;
            // Intermediate and end events both use the None detail type, so only
            // EventDescription.Type tells these two icons apart.
            geDescriptor.FlowObjectDescription.EventDescription.EventDetailType = fb.EventDetailType.None;

            eventIcon = new BpmnElementAuraIcon(geDescriptor);

            eventIcon[EAuraIconState.Normal] = PrireNor.PM.Resources.General.ShapeTypeImages.Intermediate_Event_48;


            //END EVENT
            geDescriptor = new fb.GraphicalElementDescriptor();
            geDescriptor.Type = fb.GraphicalElementType.FlowObject;
            geDescriptor.FlowObjectDescription.Type = fb.FlowObjectType.Event;
            geDescriptor.FlowObjectDescription.EventDescription.Type = fb.EventType.End;
            geDescriptor.FlowObjectDescription.EventDescription.EventDetailType = fb.EventDetailType.None;
            
            endIcon = new BpmnElementAuraIcon(geDescriptor);

            endIcon[EAuraIconState.Normal] = PrireNor.PM.Resources.General.ShapeTypeImages.End_48;

            //ANNOTATION
            geDescriptor = new fb.GraphicalElementDescriptor();
            geDescriptor.Type = fb.GraphicalElementType.Artifact;
            // Artifacts set ArtifactDescription directly to the artifact type instead of filling a
            // nested description as flow objects do.
            geDescriptor.ArtifactDescription = fb.ArtifactType.Annotation;
            annotationIcon = new BpmnElementAuraIcon(geDescriptor);

            annotationIcon[EAuraIconState.Normal] = PrireNor.PM.Resources.General.ShapeTypeImages.Annotation_24;

            //DATA OBJECT
            geDescriptor = new fb.GraphicalElementDescriptor();
            geDescriptor.Type = fb.GraphicalElementType.Artifact;
            geDescriptor.ArtifactDescription = fb.ArtifactType.DataObject;
            dataObjectIcon = new BpmnElementAuraIcon(geDescriptor);

            dataObjectIcon[EAuraIconState.Normal] = PrireNor.PM.Resources.General.ShapeTypeImages.Data_Object_48;



            //ACTION BROWSE ICONS
            fileIcon = new BrowseAuraIcon(fb.ActionType.File);
            // Browse icons are built from an action type rather than a descriptor, and their
            // images come from the controls resources instead of the shape images.
            fileIcon[EAuraIconState.Normal] = PrireNor.PM.Resources.UI.Controls.Images.file32;

            textIcon = new BrowseAuraIcon(fb.ActionType.Text);
            textIcon[EAuraIconState.Normal] = PrireNor.PM.Resources.UI.Controls.Images.text32;

            imageIcon = new BrowseAuraIcon(fb.ActionType.Image);
            imageIcon[EAuraIconState.Normal] = PrireNor.PM.Resources.UI.Controls.Images.image32;

            linkIcon = new BrowseAuraIcon(fb.ActionType.Link);
            linkIcon[EAuraIconState.Normal] = PrireNor.PM.Resources.UI.Controls.Images.link32;
        }

        public List<AuraIcon> GetAuraIcons(Crainiate.ERM4.Shape shape)
        {
            // A shape outside the BaseShape hierarchy, or null, fails the cast and falls through
            // to an empty list.
            List<AuraIcon> icons = new List<AuraIcon>();

            BaseShape baseShape = (shape as BaseShape);

            if (baseShape != null)
            {
                // A start event offers task, gateway and intermediate event. An intermediate event
                // also offers end event. Any other event type, such as an end event, gets only the
                // annotation icon, which every event receives last.
                if (baseShape is EventShape)
                {
                    if (baseShape.BpmnElementType.FlowObjectDescription.EventDescription.Type == fb.EventType.Start )
                    {
                        icons.Add(taskIcon);
                        icons.Add(gatewayIcon);
                        icons.Add(eventIcon);
                    }
                    if (baseShape.BpmnElementType.FlowObjectDescription.EventDescription.Type == fb.EventType.Intermediate )
                    {
                        icons.Add(taskIcon);
                        icons.Add(gatewayIcon);
                        icons.Add(eventIcon);
                        icons.Add(endIcon);
                    }

                    icons.Add(annotationIcon);
                }
                else if (shape is ActivityShape || shape is GatewayShape) //for activity or gateway shape
                {
                    // A compensation activity gets no icons at all, because the early return also
                    // skips the annotation icon.
                    if (shape is ActivityShape && ((ActivityShape)shape).IsForCompensation)
                    {
                        return icons;
                    }

                    // Activities and gateways share these four flow icons in this order. An
                    // activity then also gets the data object, so an ordinary task yields six
                    // icons and a gateway five, with annotation always last.
                    icons.Add(taskIcon);
                    icons.Add(gatewayIcon);
                    icons.Add(eventIcon);
                    icons.Add(endIcon);

                    if (shape is ActivityShape)
                    {
                        icons.Add(dataObjectIcon);
                    }

                    icons.Add(annotationIcon);
                }
            }
            return icons;
        }

        public List<AuraIcon> GetAuraIcons(PrireNor.PM.BusinessEntities.Actions.Action action)
        {
            List<AuraIcon> icons = new List<AuraIcon>();
            // A null action, or a type outside the four cases, yields an empty list. A matched
            // type yields exactly one icon.
            if(action != null)
            {   
                switch(action.Type)
                {
                    case fb.ActionType.File :
                    icons.Add(this.fileIcon);
                    break;
                    
                    case fb.ActionType.Image :
                    icons.Add(this.imageIcon);
                    break;

                    case fb.ActionType.Link:
                    icons.Add(this.linkIcon);
                    break;

                    case fb.ActionType.Text:
                    icons.Add(this.textIcon);
                    break;
                }
            }
            return icons;
        }
    }
}
