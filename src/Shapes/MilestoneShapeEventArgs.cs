using Crainiate.ERM4;

namespace PrireNor.PM.UI.Shapes
{
}
