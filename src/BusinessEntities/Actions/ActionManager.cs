using System;
using System.Collections.Generic;

using Object = PrireNor.PM.BPMN.Object;

namespace PrireNor.PM.BusinessEntities.Actions
{
    /// <summary>
    /// The actions of a project, found by the id of their element.
    /// </summary>
    [Serializable]
    public class ActionManager
    {
        #region Fields

        private List<Action> actions = new List<Action>();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the actions.
        /// </summary>
        public List<Action> Actions
        {
            get { return this.actions; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Finds the action of an element. Ids are compared by value, so a copy of the id finds it.
        /// </summary>
        /// <param name="elementId">Id of the element.</param>
        /// <returns>The action, or null when the element has none.</returns>
        public Action GetAction(Object elementId)
        {
            if (elementId != null)
            {
                foreach (Action action in this.actions)
                {
                    if (elementId.CompareTo(action.ElementId) == 0)
                    {
                        return action;
                    }
                }
            }
            return null;
        }

        #endregion
    }
}
