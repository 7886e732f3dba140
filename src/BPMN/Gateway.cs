using System;

namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// Splits or joins the flow of a process.
    /// </summary>
    [Serializable]
    public class Gateway : FlowObject
    {
        private GatewayType gatewayType;

        /// <summary>
        /// Creates a gateway of the given kind.
        /// </summary>
        public Gateway(GatewayType gatewayType)
        {
            this.gatewayType = gatewayType;
        }

        /// <summary>Gets or sets the gateway kind.</summary>
        public GatewayType GatewayType
        {
            get { return this.gatewayType; }
            set { this.gatewayType = value; }
        }
    }

    /// <summary>
    /// Exclusive gateway; the subclass tells what it decides on.
    /// </summary>
    [Serializable]
    public abstract class ExclusiveGateway : Gateway
    {
        /// <summary>
        /// Creates an exclusive gateway.
        /// </summary>
        protected ExclusiveGateway()
            : base(GatewayType.Exclusive)
        {
        }

        /// <summary>Gets the exclusive kind, given by the class.</summary>
        public abstract ExclusiveType ExclusiveType { get; }
    }

    /// <summary>
    /// Exclusive gateway that decides on data.
    /// </summary>
    [Serializable]
    public class DataBasedGateway : ExclusiveGateway
    {
        private bool markerVisible;

        /// <summary>Gets <see cref="BPMN.ExclusiveType.DataBased"/>.</summary>
        public override ExclusiveType ExclusiveType
        {
            get { return ExclusiveType.DataBased; }
        }

        /// <summary>Gets or sets whether the X marker is drawn.</summary>
        public bool MarkerVisible
        {
            get { return this.markerVisible; }
            set { this.markerVisible = value; }
        }
    }

    /// <summary>
    /// Exclusive gateway that decides on the event that occurs first.
    /// </summary>
    [Serializable]
    public class EventBasedGateway : ExclusiveGateway
    {
        /// <summary>Gets <see cref="BPMN.ExclusiveType.EventBased"/>.</summary>
        public override ExclusiveType ExclusiveType
        {
            get { return ExclusiveType.EventBased; }
        }
    }
}
