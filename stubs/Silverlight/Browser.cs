// Stand-in for Silverlight's System.Windows.Browser, the HTML page around the plug-in: there is no
// page here, so a script given to Eval is written to standard error.
// System.Windows.Ink and System.Windows.Documents are only imported by the pages: one small type in
// each lets those using lines resolve.
namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlWindow
    {
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            return null;
        }
    }
}

namespace System.Windows.Ink
{
    public class Stroke
    {
    }
}

namespace System.Windows.Documents
{
    public class Run
    {
    }
}
