/*
 * Keeps the status-bar labels the main window hands over and writes into them the name and status
 * that ActionManager passes on each do and undo. Until SetLogLabels is called, and after the name
 * label is disposed, Log changes nothing.
 */
using System.Windows.Forms;

namespace TexTricot.Manager
{
    /// <summary>
    /// Shows in the status bar the last action's name and whether it was done or undone.
    /// </summary>
    public class ProgressLogManager
    {
        private static ProgressLogManager sInstance = new ProgressLogManager();
        public static ProgressLogManager Inst { get { return sInstance; } }

        private ToolStripStatusLabel mNameLabel;
        private ToolStripStatusLabel mStatusLabel;
        private ToolStripProgressBar mProgressBar;

        private ProgressLogManager()
        {
        }

        public void SetLogLabels(ToolStripStatusLabel nameLabel, ToolStripStatusLabel statusLabel)
        {
            mNameLabel = nameLabel;
            mStatusLabel = statusLabel;
        }

        public void SetProgressBar(ToolStripProgressBar progressBar)
        {
            mProgressBar = progressBar;
        }

        public void Log(string actionName, string status)
        {
            // Only the name label is checked. The status label is taken to have been set in the
            // same SetLogLabels call.
            if (mNameLabel == null || mNameLabel.IsDisposed)
                return;
            mNameLabel.Text = actionName;
            mStatusLabel.Text = status;
        }
    }
}
