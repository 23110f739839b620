/*
 * Main window logic: it wires the docking area, status labels and progress bar into the shared
 * managers, then keeps the side panel (project settings, bar counts, guide-bar tree) in step with
 * the project held by TCClr's ProjectManager. User edits never touch the project directly; each is
 * turned into an AEnvChange, AGuideChange or AContextChange action and passed to
 * ActionManager.DoAction. The form also listens for those three action types and redraws the
 * matching part of the panel, so a change made in any other window shows up here as well. Menu
 * items and buttons mostly toggle or open docked child forms through FormManager, and the form
 * starts the external simulation program.
 */
#region

using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using TexTricot.Manager;
using ActionManager = TexTricot.Manager.ActionManager;
using ProjectManager = TCClr.Manager.ProjectManager;

#endregion

namespace TexTricot.Forms
{
	public partial class MainForm : Form
	{
        /// <summary>
        /// Runs whenever the application settings are saved. The tree is rebuilt because the GB
        /// setting decides whether tricot front bars are labelled as layers or as GB numbers.
        /// </summary>
        private void Default_SettingsSaving(object sender, System.ComponentModel.CancelEventArgs e)
        {
            UpdateComponentGuideBarTree();
        }

        #region Fields
        /// <summary>
        /// Handles returned by AddEventListener. They are kept so that ReleaseListener can remove
        /// exactly these subscriptions when the form closes.
        /// </summary>
        ActionEvent<TCClr.Action.AContextChange> mContextListener;
		ActionEvent<TCClr.Action.AEnvChange> mEnvListener;
		ActionEvent<TCClr.Action.AGuideChange> mGuideListener;

		/// <summary>
		/// The running simulation process, or null when none is running. It is cleared by
		/// SimulationProgram_Exited, and this null check is what stops a second copy from being
		/// started.
		/// </summary>
		Process simulationProgram;
		#endregion

		/// <summary>
		/// The order matters. Controls must exist before the managers are handed them. Listeners
		/// are registered before InitializeData performs its actions. UpdateComponentAll then fills
		/// the panel from whatever project is present, including none.
		/// </summary>
		public MainForm()
		{
			InitializeComponent();

			InitializeManager();
			InitializeListener();
			InitializeData();
			UpdateComponentAll();
            
			// Registers this form with FormManager only after the panel has been filled, so the
			// form is fully set up before other code can reach it.
			FormManager.Inst.SetMainForm(this);

            // Subscription to the settings-saving event. It is removed again in
            // MainForm_FormClosing.
            Properties.Settings.Default.SettingsSaving += new System.Configuration.SettingsSavingEventHandler(Default_SettingsSaving);
        }

		/// <summary>
		/// Gives the shared managers the controls they drive: the dock panel hosts child forms, and
		/// ProgressLogManager writes to the two status labels and the progress bar.
		/// MainForm_KeyDown is passed along with the dock panel, so the Ctrl+Z handling is also
		/// given to FormManager.
		/// </summary>
		private void InitializeManager()
		{
			FormManager.Inst.SetMainDockPanel(mainDockPanel, new KeyEventHandler(MainForm_KeyDown));
			ProgressLogManager.Inst.SetLogLabels(actionNameStatusLabel, actionStatusStatusLabel);
			ProgressLogManager.Inst.SetProgressBar(toolStripProgressBar1);
			InputManager.Inst.Initialize();
			ActionManager.Inst.SetProjectManager(TCClr.Manager.ProjectManager.Inst);
		}

		/// <summary>
		/// With no project loaded at start-up, nothing is seeded.
		/// </summary>
		private void InitializeData()
		{
			if( ProjectManager.Inst.Project == null )
				return;

			// A project that exists at start-up is seeded with two chainlink bars on the FRONT
			// face, at indices 0 and 1, plus one yarn. The bars are added through ActionManager,
			// so they take the same action path as user edits.
			TCClr.Action.AGuideChange actionAddBarHalfOn = TCClr.Action.AGuideChange.TCAAddBar(TCClr.Data.TCBarFace.FRONT, 0, TCClr.Data.TCBarType.CHAINLINK);
			ActionManager.Inst.DoAction<TCClr.Action.AGuideChange>(actionAddBarHalfOn);
			TCClr.Action.AGuideChange actionAddBarHalfBack = TCClr.Action.AGuideChange.TCAAddBar(TCClr.Data.TCBarFace.FRONT, 1, TCClr.Data.TCBarType.CHAINLINK);
			ActionManager.Inst.DoAction<TCClr.Action.AGuideChange>(actionAddBarHalfBack);
			
			ProjectManager.Inst.Project.Yarns.AddYarn();
		}

		/// <summary>
		/// Each listener maps one action type to one redraw: context changes refresh the bar
		/// counts, environment changes refresh the settings fields, and guide changes refresh both
		/// the counts and the tree.
		/// </summary>
		private void InitializeListener()
		{
			mContextListener = ActionManager.Inst.AddEventListener<TCClr.Action.AContextChange>(OnProjectContextChange);
			mEnvListener = ActionManager.Inst.AddEventListener<TCClr.Action.AEnvChange>(OnProjectEnvironmentChange);
			mGuideListener = ActionManager.Inst.AddEventListener<TCClr.Action.AGuideChange>(OnGuideBarChange);
		}
		
		/// <summary>
		/// Listeners and the settings subscription are dropped when the form closes. Otherwise
		/// ActionManager and Settings would keep calling into a closed form.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
            ReleaseListener();

            // Removing a new delegate instance works because .NET delegates compare equal when
            // they have the same target and method.
            Properties.Settings.Default.SettingsSaving -= new System.Configuration.SettingsSavingEventHandler(Default_SettingsSaving);
        }

		/// <summary>
		/// Each RemoveEventListener call is typed to match the AddEventListener call that produced
		/// its handle.
		/// </summary>
		private void ReleaseListener()
		{
			ActionManager.Inst.RemoveEventListener<TCClr.Action.AContextChange>(mContextListener);
			ActionManager.Inst.RemoveEventListener<TCClr.Action.AEnvChange>(mEnvListener);
			ActionManager.Inst.RemoveEventListener<TCClr.Action.AGuideChange>(mGuideListener);
		}

		/// <summary>
		/// Lets the guide-bar group fill the space below the settings group. With the designer
		/// sizes this is 812 - 163 - 14 = 635 pixels.
		/// </summary>
		private void MainForm_Resize(object sender, EventArgs e)
		{
			barGroupBox.Height = rightSidePanel.Height - primarySettingGroupBox.Height - 14;
		}

		#region Main Menu events (Windows, Tools, Design, New, Load, Save, Exit)
        /// <summary>
        /// Used by both the Print menu item (Ctrl+P) and the print button. Nothing is printed or
        /// previewed unless the print dialog returns OK.
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (printDialog1.ShowDialog() == DialogResult.OK)
            {
                // Both dialogs share printDocument1 from the designer. Pages are drawn by
                // PrintManager in printDocument1_PrintPage.
                // Mono's print dialog leaves its own print controller on the document, and the
                // preview then prints with it to the printer and shows no page: it is cleared here.
                printDialog1.Document.PrintController = null;
                printPreviewDialog1.Document = printDialog1.Document;
                printPreviewDialog1.ShowDialog();
            }
        }

		/// <summary>
		/// Used by the Window &gt; Simulation menu item and by the simulation button. The project
		/// properties are written to SIM_PROPERTY_PATH, and the jacquard data, when present, to
		/// SIM_JACQUARD_PATH, before the external program at SIM_PROGRAM_PATH is started.
		/// </summary>
		private void simulationToolStripMenuItem_Click(object sender, EventArgs e)
		{
            // The files are saved on every click, even when the simulation program is already
            // running and no new process is started.
            Manager.FileManager.Inst.SaveXML(Manager.FileManager.SIM_PROPERTY_PATH);

            if (ProjectManager.Inst.Jacquard != null)
            {
                ProjectManager.Inst.Jacquard.Save(Manager.FileManager.SIM_JACQUARD_PATH);
            }

            var startInfo = new ProcessStartInfo { FileName = Manager.FileManager.SIM_PROGRAM_PATH };
            try
            {
                // Only one instance is started. Further clicks while it runs only refresh the
                // saved files.
                if (simulationProgram == null)
                {
                    simulationProgram = new Process();
                    simulationProgram.StartInfo = startInfo;
                    // EnableRaisingEvents must be true, or Process never raises Exited and
                    // simulationProgram would never go back to null.
                    simulationProgram.EnableRaisingEvents = true;
                    simulationProgram.Exited += SimulationProgram_Exited;
                    simulationProgram.Start();
                }
                
            }
            catch (Exception)
            {
                // A failed start, for example a missing executable, resets the field so that a
                // later click tries again.
                simulationProgram = null;
                MessageBox.Show("fail");
            }
		}

		/// <summary>
		/// Unhooks and disposes the finished process and clears the field, which allows the next
		/// click to start a new one.
		/// </summary>
		private void SimulationProgram_Exited(object sender, System.EventArgs e)
		{
			simulationProgram.Exited -= SimulationProgram_Exited;
			simulationProgram.Dispose();
			simulationProgram = null;
		}

		private void yarnListToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormManager.Inst.ToggleForm<YarnListForm>(null);
		}

		private void guideBarToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormManager.Inst.ToggleForm<ChainlinkGuideBarForm>(null);
		}

		private void courseSettingToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormManager.Inst.ToggleForm<ChainlinkCourseForm>(null);
		}

		private void treatmentToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}

		private void captureImageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormManager.Inst.ToggleForm<CaptureForm>(null);
		}

		private void propertyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormManager.Inst.ToggleForm<FabricInfoForm>(null);
		}

		private void compositionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormManager.Inst.ToggleForm<CompositionForm>(null);
		}

		private void totalCostToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormManager.Inst.ToggleForm<PaymentsForm>(null);
		}

		private void environmentToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormManager.Inst.ToggleForm<EnvironmentForm>(null);
		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormManager.Inst.ToggleForm<ProgramAboutDialog>(null);
		}

        /// <summary>
        /// The four setting boxes share one pattern. An accepted key turns the text red to mark it
        /// as not yet applied; any other key is swallowed. Enter parses the text and, if the value
        /// is valid, applies it through an AEnvChange action, sets the text back to black, and
        /// moves focus to the next box.
        /// </summary>
        private void courseTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (InputManager.IsUnsignedInput(e.KeyData))
            {
                courseTextBox.ForeColor = Color.Red;
            }
            else
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }

            // This Enter check runs whether or not the key was swallowed above, so applying does
            // not depend on Enter passing IsUnsignedInput.
            if (e.KeyData == Keys.Enter)
            {
                int course = 0;
                // Text that does not parse leaves the box red and applies nothing.
                if (int.TryParse(courseTextBox.Text, out course))
                {
                    if (course < 0)
                        return;

                    // Course is capped rather than rejected: entering 7200 applies 5000. The box
                    // still shows 7200 until an environment-change event rewrites it from the
                    // project.
                    if (course > 5000)
                        course = 5000;

                    courseTextBox.ForeColor = Color.Black;
                    TCClr.Action.AEnvChange actionChangeCourse = TCClr.Action.AEnvChange.TCAChangeCourse(course);
                    ActionManager.Inst.DoAction<TCClr.Action.AEnvChange>(actionChangeCourse);
                    wpiTextBox.Focus();
                }
            }
        }

        /// <summary>
        /// Same pattern as the course box, for WPI, with no upper cap. Focus then moves on to CPC.
        /// </summary>
        private void wpiTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (InputManager.IsUnsignedInput(e.KeyCode))
            {
                wpiTextBox.ForeColor = Color.Red;
            }
            else
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }

            if (e.KeyData == Keys.Enter)
            {
                int wpi = 0;
                if (int.TryParse(wpiTextBox.Text, out wpi))
                {
                    if (wpi < 0)
                        return;

                    wpiTextBox.ForeColor = Color.Black;
                    TCClr.Action.AEnvChange actionChangeWPI = TCClr.Action.AEnvChange.TCAChangeWPI(wpi);
                    ActionManager.Inst.DoAction<TCClr.Action.AEnvChange>(actionChangeWPI);

                    cpcTextBox.Focus();
                }
            }
        }

        /// <summary>
        /// CPC and width are floats, so keys are checked with IsFloatInput and the text is parsed
        /// with float.TryParse.
        /// </summary>
        private void cpcTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (InputManager.IsFloatInput(e.KeyData))
            {
                cpcTextBox.ForeColor = Color.Red;
            }
            else
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }

            if (e.KeyData == Keys.Enter)
            {
                float cpc = 0.0f;

                if (float.TryParse(cpcTextBox.Text, out cpc))
                {
                    if (cpc < 0.0f)
                        return;

                    cpcTextBox.ForeColor = Color.Black;
                    TCClr.Action.AEnvChange actionChangeCPC = TCClr.Action.AEnvChange.TCAChangeCPC(cpc);
                    ActionManager.Inst.DoAction<TCClr.Action.AEnvChange>(actionChangeCPC);

                    widthTextBox.Focus();
                }
            }
        }

        /// <summary>
        /// Last box in the settings chain, so focus stays here after Enter.
        /// </summary>
        private void widthTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (InputManager.IsFloatInput(e.KeyData))
            {
                widthTextBox.ForeColor = Color.Red;
            }
            else
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }

            if (e.KeyData == Keys.Enter)
            {
                float width = 0.0f;
                if (float.TryParse(widthTextBox.Text, out width))
                {
                    if (width < 0.0f)
                        return;

                    widthTextBox.ForeColor = Color.Black;
                    TCClr.Action.AEnvChange actionChangeWidth = TCClr.Action.AEnvChange.TCAChangeWidth(width);
                    ActionManager.Inst.DoAction<TCClr.Action.AEnvChange>(actionChangeWidth);
                }
            }
        }

        /// <summary>
        /// The pile box shows and accepts pairs. Each pile bar exists as a front entry and a back
        /// entry, which is why the count is doubled here and halved again in
        /// UpdateComponentGuideBarSetting.
        /// </summary>
        private void pilebarTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (InputManager.IsUnsignedInput(e.KeyCode))
            {
                pilebarTextBox.ForeColor = Color.Red;
            }
            else
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }

            if (e.KeyData == Keys.Enter)
            {
                int pilebarCount = 0;
                if (int.TryParse(pilebarTextBox.Text, out pilebarCount))
                {
                    if (pilebarCount < 0)
                        return;

                    pilebarTextBox.ForeColor = Color.Black;
                    // Entering 3 asks for 6 pile bars, and the tree then lists 3 pile nodes, each
                    // with Front and Back children.
                    pilebarCount *= 2;

                    TCClr.Action.AGuideChange actionSetPileBarCountTo = TCClr.Action.AGuideChange.TCASetBarCountTo(TCClr.Data.TCBarFace.PILE, pilebarCount, TCClr.Data.TCBarType.CHAINLINK);
                    // Sets the count to the given value (TCASetBarCountTo) rather than adding to
                    // it, so the resulting guide-change event redraws the counts and the tree.
                    ActionManager.Inst.DoAction(actionSetPileBarCountTo);

                    backbarTextBox.Focus();
                }
            }
        }

        /// <summary>
        /// Back bars are taken at face value, not doubled. This is the end of the front → pile →
        /// back focus chain.
        /// </summary>
        private void backbarTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (InputManager.IsUnsignedInput(e.KeyCode))
            {
                backbarTextBox.ForeColor = Color.Red;
            }
            else
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }

            if (e.KeyData == Keys.Enter)
            {
                int backbarCount = 0;
                if (int.TryParse(backbarTextBox.Text, out backbarCount))
                {
                    if (backbarCount < 0)
                        return;

                    backbarTextBox.ForeColor = Color.Black;

                    TCClr.Action.AGuideChange actionSetBackBarCountTo = TCClr.Action.AGuideChange.TCASetBarCountTo(TCClr.Data.TCBarFace.BACK, backbarCount, TCClr.Data.TCBarType.CHAINLINK);
                    ActionManager.Inst.DoAction(actionSetBackBarCountTo);
                }
            }
        }

        /// <summary>
        /// Start of the bar-count chain: Enter moves focus to the pile box.
        /// </summary>
        private void frontbarTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (InputManager.IsUnsignedInput(e.KeyCode))
            {
                frontbarTextBox.ForeColor = Color.Red;
            }
            else
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }

            if (e.KeyData == Keys.Enter)
            {
                int frontbarCount = 0;
                if (int.TryParse(frontbarTextBox.Text, out frontbarCount))
                {
                    if (frontbarCount < 0)
                        return;

                    frontbarTextBox.ForeColor = Color.Black;

                    TCClr.Action.AGuideChange actionSetFrontBarCountTo = TCClr.Action.AGuideChange.TCASetBarCountTo(TCClr.Data.TCBarFace.FRONT, frontbarCount, TCClr.Data.TCBarType.CHAINLINK);
                    ActionManager.Inst.DoAction(actionSetFrontBarCountTo);

                    pilebarTextBox.Focus();
                }

            }
        }

        /// <summary>
        /// Selecting a bar node opens the chainlink design form for one face, selects the bar
        /// through an AContextChange action, and shows a readable name in selectTextBox.
        /// </summary>
        private void guidebarTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TCClr.Data.TCProject project = TCClr.Manager.ProjectManager.Inst.Project;
            TCClr.Data.TCContext context = TCClr.Manager.ProjectManager.Inst.Context;

            // The group nodes ("Front Bars", "Pile Bars", "Back Bars") and the pile parent nodes
            // have no Tag, so selecting them does nothing here.
            if (e.Node.Tag == null)
                return;

            GuideBarNodeTag nodetag = e.Node.Tag as GuideBarNodeTag;

            FormManager.FormSelectionArgs args = new FormManager.FormSelectionArgs();
            args.entry.Face = nodetag.face;
            // Pile entries have no design face of their own. An even index, the Front child, opens
            // the FRONT design and an odd index opens BACK; for example index 3 (second pile, back
            // side) opens BACK.
            if (nodetag.face == TCClr.Data.TCBarFace.PILE)
            {
                if (nodetag.index % 2 == 0)
                {
                    args.entry.Face = TCClr.Data.TCBarFace.FRONT;
                }
                else
                {
                    args.entry.Face = TCClr.Data.TCBarFace.BACK;
                }
            }
            // The design form is always opened at index 0 of the face. The exact bar is chosen by
            // the selection action that follows.
            args.entry.Index = 0;
            FormManager.Inst.OpenForm<ChainlinkDesignForm>(args);

            TCClr.Action.AContextChange action = null;
            if (nodetag == null)
                action = TCClr.Action.AContextChange.TCASelectBar(TCClr.Data.TCBarFace.FRONT, -1);
            else
                action = TCClr.Action.AContextChange.TCASelectBar(nodetag.face, nodetag.index);
            ActionManager.Inst.DoAction(action);

            string printString = "";

            if (nodetag.face == TCClr.Data.TCBarFace.FRONT)
            {
                // Matches the tree labels: for tricot with the GB setting off, front bars are
                // shown as layers counted in reverse. With 2 front bars, guideCount 1 becomes
                // layer 2 and guideCount 2 becomes layer 1.
                if ((project.Environment.ProjectType == TCClr.Data.TCProjectType.TRICOT) && (!Properties.Settings.Default.GB))
                {
                    int layer = project.GuideBars.FrontBarCount;
                    printString += "Front : layer (" + (layer - nodetag.guideCount + 1).ToString() + ")";
                }
                else
                    printString += "Front : GB (" + nodetag.guideCount + ")";
            }
            else if (nodetag.face == TCClr.Data.TCBarFace.PILE)
            {
                printString += "Pile : GB(" + nodetag.guideCount + ")";
            }
            else
            {
                printString += "Back : GB(" + nodetag.guideCount + ")";
            }
            selectTextBox.Text = printString;
        }

		#endregion

		#region Event Handlers (from ActionManager)
		private void OnProjectContextChange(TCClr.Action.AContextChange action)
		{
			UpdateComponentGuideBarSetting();
		}

		private void OnProjectEnvironmentChange(TCClr.Action.AEnvChange action)
		{
            UpdateComponentProjectSetting();
        }

		/// <summary>
		/// Any bar change can create the first bars of a project, so the main buttons are switched
		/// back on. simulationButton stands in for all seven, since UpdateComponentProjectSetting
		/// always disables them together. Menu items are not touched here.
		/// </summary>
		private void OnGuideBarChange(TCClr.Action.AGuideChange action)
		{
			UpdateComponentGuideBarSetting();
			UpdateComponentGuideBarTree();
			if (!simulationButton.Enabled)
			{
				chainlinkDesignButton.Enabled = true;
				guideBarButton.Enabled = true;
				simulationButton.Enabled = true;
				treatmentButton.Enabled = true;
				fileManagerButton.Enabled = true;
				printButton.Enabled = true;
				JacquardButton.Enabled = true;
			}
		}
		#endregion

		private void guidebarTreeView_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			TCClr.Data.TCProject project = TCClr.Manager.ProjectManager.Inst.Project;
			TCClr.Data.TCContext context = TCClr.Manager.ProjectManager.Inst.Context;

			// This handler is attached to the tree's MouseDoubleClick in the designer. It opens
			// the design form for the selected bar only when there is one and it is chainlink.
			if (project != null && context.GetSelectedBar(project)?.BType == TCClr.Data.TCBarType.CHAINLINK)
			{
				FormManager.FormSelectionArgs args = new FormManager.FormSelectionArgs();
				// The selected entry from the context is passed along, so the form opens on the
				// bar the user last selected.
				args.entry = context.SelectedEntry;
				FormManager.Inst.OpenForm<ChainlinkDesignForm>(args);				
			}
		}

        /// <summary>
        /// Ctrl+Z undoes the last action through ActionManager. The designer sets KeyPreview, so
        /// the form sees the keystroke before the focused control does.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Z && e.Modifiers == Keys.Control)
            {
                ActionManager.Inst.UnDoAction();

            }
        }
		/// <summary>
		/// Full redraw of the side panel. It is used at construction and after opening a project,
		/// where every section may have changed at once.
		/// </summary>
		private void UpdateComponentAll()
		{
			UpdateComponentProjectSetting();
			UpdateComponentGuideBarSetting();
			UpdateComponentGuideBarTree();

		}
		/// <summary>
		/// With no project, the project-dependent buttons and menu items are disabled. Yarn maker,
		/// treatment and capture image are hidden instead. Only the project name is cleared; the
		/// setting boxes keep their previous text.
		/// </summary>
		private void UpdateComponentProjectSetting()
		{
			TCClr.Data.TCProject project = TCClr.Manager.ProjectManager.Inst.Project;
			if (project == null)
			{
				chainlinkDesignButton.Enabled = false;
				guideBarButton.Enabled = false;
				simulationButton.Enabled = false;
				treatmentButton.Enabled = false;
				fileManagerButton.Enabled = false;
				printButton.Enabled = false;
				JacquardButton.Enabled = false;
				saveToolStripMenuItem.Enabled = false;
				printToolStripMenuItem.Enabled = false;
				simulationToolStripMenuItem.Enabled = false;
				designToolStripMenuItem.Enabled = false;
				guideBarToolStripMenuItem1.Enabled = false;
				yarnListToolStripMenuItem1.Enabled = false;
				yarnMakerToolStripMenuItem1.Visible = false;
				treatmentToolStripMenuItem.Visible = false;
				captureImageToolStripMenuItem.Visible = false;
				propertyToolStripMenuItem.Enabled = false;
				compositionToolStripMenuItem.Enabled = false;
				totalCostToolStripMenuItem.Enabled = false;

                projectNameTextBox.Text = "";
				return;
			}
			chainlinkDesignButton.Enabled = true;
			guideBarButton.Enabled = true;
			simulationButton.Enabled = true;
			treatmentButton.Enabled = true;
			fileManagerButton.Enabled = true;
			printButton.Enabled = true;
			JacquardButton.Enabled = true;
			saveToolStripMenuItem.Enabled = true;
			printToolStripMenuItem.Enabled = true;
			simulationToolStripMenuItem.Enabled = true;
			designToolStripMenuItem.Enabled = true;
			guideBarToolStripMenuItem1.Enabled = true;
			yarnListToolStripMenuItem1.Enabled = true;
			yarnMakerToolStripMenuItem1.Visible = true;
			treatmentToolStripMenuItem.Visible = true;
			captureImageToolStripMenuItem.Visible = true;
			propertyToolStripMenuItem.Enabled = true;
			compositionToolStripMenuItem.Enabled = true;
			totalCostToolStripMenuItem.Enabled = true;
            projectNameTextBox.Text = ProjectManager.Inst.Name;
			// These writes also reset any red pending text to the project's real values, because a
			// refresh follows each environment change.
			typeTextBox.Text = project.Environment.ProjectType.ToString();
			courseTextBox.Text = project.Environment.Course.ToString();
			cpcTextBox.Text = project.Environment.CPC.ToString();
			wpiTextBox.Text = project.Environment.WPI.ToString();
			widthTextBox.Text = project.Environment.Width.ToString();
		}

		/// <summary>
		/// Fills the four count boxes. Pile is shown as PileBarCount / 2, so with 6 pile bars the
		/// box reads 3, matching what pilebarTextBox_KeyDown expects as input.
		/// </summary>
		private void UpdateComponentGuideBarSetting()
		{
			TCClr.Data.TCProject project = TCClr.Manager.ProjectManager.Inst.Project;
			TCClr.Data.TCContext context = TCClr.Manager.ProjectManager.Inst.Context;

			if (project == null)
				return;

			frontbarTextBox.Text = project.GuideBars.FrontBarCount.ToString();
			pilebarTextBox.Text = (project.GuideBars.PileBarCount / 2).ToString();
			backbarTextBox.Text = project.GuideBars.BackBarCount.ToString();
			totalbarTextBox.Text = project.GuideBars.TotalBarCount.ToString();
		}
		/// <summary>
		/// Tag stored on selectable tree nodes. face and index locate the bar for TCASelectBar; for
		/// piles, index is 2i for the front side and 2i + 1 for the back side. guideCount is the
		/// 1-based position of the bar counted across all faces, used only for labels.
		/// </summary>
		class GuideBarNodeTag
		{
			public TCClr.Data.TCBarFace face;
			public int index;
			public int guideCount;
			public GuideBarNodeTag(TCClr.Data.TCBarFace face, int index, int guideCount)
			{
				this.face = face;
				this.index = index;
				this.guideCount = guideCount;
			}
		}
		/// <summary>
		/// Rebuilds the tree from scratch on every call, so the previous selection is not kept.
		/// Front, pile and back groups are added in that order, and an empty face is left out.
		/// </summary>
		private void UpdateComponentGuideBarTree()
		{
			TCClr.Data.TCProject project = TCClr.Manager.ProjectManager.Inst.Project;
			TCClr.Data.TCContext context = TCClr.Manager.ProjectManager.Inst.Context;

			if (project == null)
				return;

			guidebarTreeView.Nodes.Clear();
			TreeNode tn;

			TCClr.Data.TCGuideBars guides = project.GuideBars;

			// guideCount runs on across faces. With 2 front, 1 pile and 1 back bar, the fronts are
			// numbered 1 and 2, the pile 3 and the back 4.
			int guideCount = 1;

			if (project.GuideBars.FrontBarCount != 0)
			{
				tn = guidebarTreeView.Nodes.Add("Front Bars");

				for (int i = 0; i < guides.FrontBarCount; i++)
				{
					TreeNode v;
					if ((TCClr.Manager.ProjectManager.Inst.Project.Environment.ProjectType == TCClr.Data.TCProjectType.TRICOT) && (!Properties.Settings.Default.GB))
					{
						v = tn.Nodes.Add("Front : layer (" + (guides.FrontBarCount - guideCount + 1) + ")");

					}
					else
					{
						v = tn.Nodes.Add(TCClr.Data.TCHelper.GetNameOfBarWithType(project, TCClr.Data.TCBarFace.FRONT, i, guideCount));
					}
					v.Tag = new GuideBarNodeTag(TCClr.Data.TCBarFace.FRONT, i, guideCount);
					guideCount++;
				}
			}

			if (project.GuideBars.PileBarCount != 0)
			{
				tn = guidebarTreeView.Nodes.Add("Pile Bars");
				// Loops over pile pairs, not raw pile bars. Both children of one pair share a
				// guideCount, and the count goes up once per pair.
				for (int i = 0; i < guides.PileBarCount / 2; i++)
				{
					TreeNode v = tn.Nodes.Add(TCClr.Data.TCHelper.GetNameOfBarWithType(project, TCClr.Data.TCBarFace.PILE, i, guideCount));
					TreeNode t1 = v.Nodes.Add("Front");
					TreeNode t2 = v.Nodes.Add("Back");
					t1.Tag = new GuideBarNodeTag(TCClr.Data.TCBarFace.PILE, i * 2, guideCount);
					t2.Tag = new GuideBarNodeTag(TCClr.Data.TCBarFace.PILE, i * 2 + 1, guideCount);
					guideCount++;
				}
			}
			if (project.GuideBars.BackBarCount != 0)
			{
				tn = guidebarTreeView.Nodes.Add("Back Bars");
				for (int i = 0; i < guides.BackBarCount; i++)
				{
					TreeNode v = tn.Nodes.Add(TCClr.Data.TCHelper.GetNameOfBarWithType(project, TCClr.Data.TCBarFace.BACK, i, guideCount));
					v.Tag = new GuideBarNodeTag(TCClr.Data.TCBarFace.BACK, i, guideCount);
					guideCount++;
				}
			}
			guidebarTreeView.ExpandAll();
		}

		/// <summary>
		/// Optional hook for window messages. When it is set and returns true, the message counts
		/// as handled and the base Form processing is skipped; otherwise the message goes on to
		/// base.WndProc as usual.
		/// </summary>
		public delegate bool MyWndProc(ref Message m);
		public MyWndProc m_MyWndProc;
		protected override void WndProc(ref Message m)
		{
			if (m_MyWndProc != null)
				if (m_MyWndProc(ref m))
					return;

			base.WndProc(ref m);
		}

		#region Open
        /// <summary>
        /// The new-project form is opened through FormManager; this form is refreshed later by the
        /// actions and events that follow.
        /// </summary>
        private void newProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormManager.Inst.OpenForm<InitiativeForm>(null);
        }


        void Init_Project()
        {
        }

        #endregion

        #region Save
        /// <summary>
        /// Saving is refused with a message box when no project is loaded.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TCClr.Data.TCProject project = TCClr.Manager.ProjectManager.Inst.Project;
            if (project == null)
            {
                MessageBox.Show("Project doesn't exist");
                return;
            }

            FileManager.Inst.SaveProject(project);
        }
        #endregion

        /// <summary>
        /// Used by both the Open menu item (Ctrl+O) and the Save/Load button. A cancelled or failed
        /// open, or one that leaves no project, returns without touching the UI.
        /// </summary>
        private void openToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            bool ret = FileManager.Inst.OpenProject();


            TCClr.Data.TCProject project = TCClr.Manager.ProjectManager.Inst.Project;
            if (ret == false || project == null)
            {
                return;
            }

            // Tricot opens one design form for the selected entry. Double raschel also opens a
            // second form for BACK index 0, so that both faces are visible.
            if (project.Environment.ProjectType == TCClr.Data.TCProjectType.TRICOT)
            {
                TCClr.Data.TCContext context = TCClr.Manager.ProjectManager.Inst.Context;
                FormManager.FormSelectionArgs args = new FormManager.FormSelectionArgs();
                args.entry = context.SelectedEntry;
                FormManager.Inst.OpenForm<ChainlinkDesignForm>(args);
            }
            else if (project.Environment.ProjectType == TCClr.Data.TCProjectType.DOUBLE_RASCHEL)
            {
                TCClr.Data.TCContext context = TCClr.Manager.ProjectManager.Inst.Context;
                FormManager.FormSelectionArgs args = new FormManager.FormSelectionArgs();
                args.entry = context.SelectedEntry;
                FormManager.Inst.OpenForm<ChainlinkDesignForm>(args);

                args = new FormManager.FormSelectionArgs();
                args.entry.Face = TCClr.Data.TCBarFace.BACK;
                args.entry.Index = 0;
                FormManager.Inst.OpenForm<ChainlinkDesignForm>(args);
            }
            // A loaded project replaces all settings and bars at once, so the whole panel is
            // redrawn.
            UpdateComponentAll();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void  Button_Jacquard_Click(object sender, EventArgs e)
        {
            FormManager.Inst.ToggleForm<JacquardDesginSimple>(null);
        }

        private void treatmentButton_Click(object sender, EventArgs e)
        {
            FormManager.Inst.ToggleForm<TreatmentForm>(null);
        }

		/// <summary>
		/// Used by the Design button and the Window &gt; Design menu item. It toggles, so a second
		/// click closes the form again.
		/// </summary>
		private void chainlinkDesignButton_Click(object sender, EventArgs e)
		{
			if (ProjectManager.Inst.Project == null)
				return;

			TCClr.Data.TCContext context = TCClr.Manager.ProjectManager.Inst.Context;			
			FormManager.FormSelectionArgs args = new FormManager.FormSelectionArgs();
			args.entry = context.SelectedEntry;
			FormManager.Inst.ToggleForm<ChainlinkDesignForm>(args);
		}

        /// <summary>
        /// Raised for each page when previewing or printing printDocument1; PrintManager draws the
        /// content from the event arguments.
        /// </summary>
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            PrintManager.Inst.SimplePrint(e);
        }
	}
}
