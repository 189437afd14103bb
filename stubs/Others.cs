// A stand-in for AutoCAD's .NET API, written for DOTNETARX's callers; it is not AutoCAD.
// The types that DOTNETARX names but never looks into, and one plain type for each namespace that its files only name in a using line.

namespace Autodesk.AutoCAD.Colors
{
    public class Color
    {
    }

    public struct Transparency
    {
    }
}

namespace Autodesk.AutoCAD.Runtime
{
    public class Exception : System.Exception
    {
        public Exception(string message)
            : base(message)
        {
        }
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public class Editor
    {
    }
}

namespace Autodesk.AutoCAD.Interop
{
    public class AcadApplication
    {
    }
}

namespace Autodesk.AutoCAD.Interop.Common
{
    public class AcadEntity
    {
    }
}
