namespace TexTricot.Forms
{
    // FormManager can create these windows, but nothing in the program says what they show, so
    // they are empty. Only CaptureForm is opened, by Window > Capture Image; no menu, button or
    // handler opens the others.

    public class ChainlinkTextForm : MainDockContent
    {
    }

    public class ChainlinkCourseForm : MainDockContent
    {
    }

    public class PrintForm : System.Windows.Forms.Form
    {
    }

    public class CaptureForm : System.Windows.Forms.Form
    {
    }

    public class DesignViewForm : System.Windows.Forms.Form
    {
    }
}

namespace TexTricotControls.Forms
{
    public class JacquardDesign : TexTricot.Forms.MainDockContent
    {
    }
}
