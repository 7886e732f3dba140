using System;

namespace PrireNor.PM.CustomProperties
{
    /// <summary>
    /// Value of a <see cref="CustomPropertyType.File"/> property: the attached file's path.
    /// </summary>
    [Serializable]
    public class AttachmentPropertyValue : CustomPropertyValue
    {
    }
}
