namespace TexTricot.Forms
{
    // FormManager can create these windows, but no menu, button or handler of the program opens
    // them (the Capture Image item is hidden whenever there is no project and nothing shows it
    // again), so they are empty.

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
