// Stand-in for the Internet Explorer COM interop assemblies (mshtml, SHDocVw), which no package
// registry serves: only the interfaces and members that Util uses, declared as late-bound
// IDispatch interfaces. On a machine without IE, creating ShellWindows fails as COM does.
using System.Collections;
using System.Runtime.InteropServices;

namespace mshtml
{
    [ComImport, Guid("332C4425-26CB-11D0-B483-00C04FD90119"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLDocument2
    {
        IHTMLElementCollection all { get; }
        string title { get; }
        string readyState { get; }
    }

    [ComImport, Guid("3050F21F-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLElementCollection : IEnumerable
    {
        object tags(object tagName);
    }

    [ComImport, Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLElement
    {
        string innerHTML { get; }
    }

    /// <summary>
    /// This is declared as an interface here, while mshtml's interop assembly has
    /// HTMLInputElementClass as a class, so code here cannot create one with new.
    /// </summary>
    [ComImport, Guid("3050F5DA-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface HTMLInputElementClass : IHTMLElement
    {
        string type { get; }
        string title { get; }
        string value { get; set; }
    }

    [ComImport, Guid("626FC520-A41E-11CF-A731-00A0C9082637"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface HTMLDocument : IHTMLDocument2
    {
    }

    [ComImport, Guid("3050F55F-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface DispHTMLDocument
    {
        IHTMLElement documentElement { get; }
    }
}

namespace SHDocVw
{
    [ComImport, Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface InternetExplorer
    {
        string LocationURL { get; }
        object Document { get; }
    }

    [ComImport, Guid("85CB6900-4D95-11CF-960C-0080C7F4EE85"), CoClass(typeof(ShellWindowsClass)), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ShellWindows : IEnumerable
    {
    }

    [ComImport, Guid("9BA05972-F6A8-11CF-A442-00A0C90A8F39")]
    public class ShellWindowsClass
    {
    }
}
