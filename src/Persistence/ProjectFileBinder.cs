using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.Serialization;

using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.CustomProperties;

namespace PrireNor.PM.Persistence
{
    /// <summary>
    /// Lets a project file name only the program's own model types and the few framework types
    /// they hold, so opening a file cannot create any other object.
    /// </summary>
    internal sealed class ProjectFileBinder : SerializationBinder
    {
        #region Fields

        private static readonly List<Assembly> ModelAssemblies = new List<Assembly>
        {
            typeof(BPMNElement).Assembly,
            typeof(Project).Assembly,
            typeof(ProjectCustomProperties).Assembly,
            typeof(PersistenceManager).Assembly
        };

        private static readonly List<Type> FrameworkTypes = new List<Type>
        {
            typeof(object), typeof(string), typeof(Guid), typeof(DateTime), typeof(TimeSpan), typeof(decimal),
            typeof(List<>), typeof(Hashtable),
            typeof(Color), typeof(PointF), typeof(SizeF), typeof(Point), typeof(Size), typeof(RectangleF),
            typeof(Font), typeof(Bitmap), typeof(Metafile)
        };

        #endregion

        #region SerializationBinder

        /// <summary>
        /// Resolves a type named in the file, refusing every type outside the model.
        /// </summary>
        /// <param name="assemblyName">The assembly name written in the file.</param>
        /// <param name="typeName">The type name written in the file.</param>
        /// <returns>The type.</returns>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName, false);
            if (type == null || !isAllowed(type))
            {
                throw new SerializationException(string.Format("The project file names a type it may not hold: {0}.", typeName));
            }
            return type;
        }

        #endregion

        #region Private methods

        private static bool isAllowed(Type type)
        {
            if (type.IsArray)
            {
                return isAllowed(type.GetElementType());
            }
            if (type.IsGenericType && !type.IsGenericTypeDefinition)
            {
                foreach (Type argument in type.GetGenericArguments())
                {
                    if (!isAllowed(argument))
                    {
                        return false;
                    }
                }
                return isAllowed(type.GetGenericTypeDefinition());
            }
            return type.IsPrimitive || type.IsEnum || ModelAssemblies.Contains(type.Assembly) || FrameworkTypes.Contains(type);
        }

        #endregion
    }
}
