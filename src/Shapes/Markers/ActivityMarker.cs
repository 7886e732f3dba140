using System.Xml.Serialization;

namespace PrireNor.PM.UI.Shapes.Markers
{
	/// <summary>
	/// Class that represents a marker of a given activity.
	/// </summary>
	public abstract class ActivityMarker:BaseMarker
	{

    protected ActivityMarker ()
    {
    }
	}
}
