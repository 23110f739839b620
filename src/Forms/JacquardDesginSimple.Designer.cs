using System.Windows.Forms;

namespace TexTricot.Forms
{
    partial class JacquardDesginSimple
    {
        private void InitializeComponent()
        {
            this.needleLabel = new System.Windows.Forms.Label();
            this.needleTextBox = new System.Windows.Forms.TextBox();
            this.scrollPanel = new System.Windows.Forms.Panel();
            this.patternPanel = new System.Windows.Forms.Panel();
            this.scrollPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // needleLabel
            // 
            this.needleLabel.Location = new System.Drawing.Point(12, 15);
            this.needleLabel.Size = new System.Drawing.Size(60, 20);
            this.needleLabel.Text = "Needles";
            // 
            // needleTextBox
            // 
            this.needleTextBox.Location = new System.Drawing.Point(78, 12);
            this.needleTextBox.MaxLength = 4;
            this.needleTextBox.Name = "needleTextBox";
            this.needleTextBox.Size = new System.Drawing.Size(60, 21);
            this.needleTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.needleTextBox_KeyDown);
            // 
            // scrollPanel
            // 
            this.scrollPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.scrollPanel.AutoScroll = true;
            this.scrollPanel.Controls.Add(this.patternPanel);
            this.scrollPanel.Location = new System.Drawing.Point(12, 42);
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.Size = new System.Drawing.Size(260, 208);
            // 
            // patternPanel
            // 
            this.patternPanel.BackColor = System.Drawing.Color.White;
            this.patternPanel.Location = new System.Drawing.Point(0, 0);
            this.patternPanel.Name = "patternPanel";
            this.patternPanel.Size = new System.Drawing.Size(97, 97);
            this.patternPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.patternPanel_Paint);
            this.patternPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.patternPanel_MouseClick);
            // 
            // JacquardDesginSimple
            // 
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.needleLabel);
            this.Controls.Add(this.needleTextBox);
            this.Controls.Add(this.scrollPanel);
            this.Name = "JacquardDesginSimple";
            this.Text = "Jacquard";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.JacquardDesginSimple_FormClosed);
            this.scrollPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label needleLabel;
        private TextBox needleTextBox;
        private Panel scrollPanel;
        private Panel patternPanel;
    }
}
