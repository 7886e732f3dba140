using System;

namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// Activity, event or gateway of a process.
    /// </summary>
    [Serializable]
    public abstract class FlowObject : GraphicalElement
    {
    }
}
