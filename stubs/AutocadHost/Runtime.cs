// Stand-in for the CAD host's runtime API: the add-in's entry point and the product's language.
using System;
using System.Globalization;

namespace Autodesk.AutoCAD.Runtime
{
    public interface IExtensionApplication
    {
        void Initialize();

        void Terminate();
    }

    /// <summary>
    /// Names the class that the host creates and initializes when it loads the add-in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ExtensionApplicationAttribute : Attribute
    {
        public ExtensionApplicationAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }

    public sealed class DynamicLinker
    {
        /// <summary>
        /// The product's language is the one of the current user interface.
        /// </summary>
        public int ProductLcid => CultureInfo.CurrentUICulture.LCID;
    }

    public static class SystemObjects
    {
        public static DynamicLinker DynamicLinker { get; } = new DynamicLinker();
    }
}
