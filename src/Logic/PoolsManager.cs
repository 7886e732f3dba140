/*
 * Declares a class that holds no state and defines only a parameterless constructor, which does
 * nothing.
 */
using PrireNor.PM.UI.Shapes;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Controller;
using PrireNor.PM.UI.Controls;
using PrireNor.PM.BusinessEntities.Exceptions;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.Resources;
using PrireNor.PM.BusinessEntities.Interfaces;
using Crainiate.ERM4;
using PrireNor.PM.Routing;

namespace PrireNor.PM.UI.Logic
{
    public class PoolsManager
    {
        public PoolsManager()
        {

        }
    }
}
