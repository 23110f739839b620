/*
 * Keeps at most one window per form type and selection, opening, focusing, closing or toggling it
 * on request. Each public generic method builds a FormEntry from the type and optional args and
 * looks it up in mForms. A form is created only when none is open: MainDockContent subclasses go
 * through CreateDockForm, other forms through CreateWindowForm, and both register the new form
 * under its entry. SetMainDockPanel and SetMainForm must run before forms are opened, because
 * docked forms are shown in that panel and plain windows are centred on the main form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using WeifenLuo.WinFormsUI.Docking;

namespace TexTricot.Manager
{
    using TexTricot.Forms;
    using TexTricotControls.Forms;

    class FormManager
    {        
        private DockPanel mMainDockPanel;
        private Point mMainFormLocation;
        private Size mMainFormSize;
        public static FormManager Inst { get { return sInstance; } }
        /// <summary>
        /// Built when the type is first used; the private constructor leaves Inst as the only
        /// instance.
        /// </summary>
        private static FormManager sInstance = new FormManager();


        /// <summary>
        /// Key for mForms. The same type with equal args, or with both args null, names the same
        /// window.
        /// </summary>
        public struct FormEntry
        {
            public Type                     type;
            public FormManager.FormSelectionArgs args;

            public FormEntry(Type t)
            {
                type = t;
                args = null;
            }

            /// <summary>
            /// A call with only a type binds to the one-parameter constructor, because C# prefers
            /// the overload that needs no default argument.
            /// </summary>
            public FormEntry(Type t, FormManager.FormSelectionArgs args = null)
            {
                type = t;
                this.args = args;
            }

            public override bool Equals(Object obj)
            {
                if (!(obj is FormEntry))
                    return false;

                FormEntry param = (FormEntry)obj;
                // Types are compared by their full names, so two types with the same full name
                // count as the same entry.
                if (this.type.ToString() != param.type.ToString())
                    return false;
                // One side null and the other not means different selections; both null counts as
                // equal.
                if ((this.args == null) != (param.args == null))
                    return false;
                if (this.args != null && !this.args.Equals(param.args))
                    return false;

                return true;
            }
        }
               
        /// <summary>
        /// Entries stay after their form is closed, so lookups must also check IsDisposed; a new
        /// form replaces the old one under the same key.
        /// </summary>
        private Dictionary<FormEntry, Form> mForms = new Dictionary<FormEntry, Form>();

        private FormManager()
        {  
        }

        /// <summary>
        /// The handler is attached to the float window factory, so key presses in floating windows
        /// reach the main window's handler.
        /// </summary>
        public void SetMainDockPanel(DockPanel panel, KeyEventHandler handler)
        {
            mMainDockPanel = panel;
            MainWindowFactory winfactory = new MainWindowFactory();
            winfactory.OnKeyDown += handler;
            // DockPanelSuite shows no content until a theme is set, and keeps the extender on it.
            mMainDockPanel.Theme = new TexTricot.Stubs.PlainTheme();
            mMainDockPanel.Theme.Extender.FloatWindowFactory = winfactory;
        }

        /// <summary>
        /// A form counts as open only when it is registered and not yet disposed.
        /// </summary>
        public bool IsFormOpen<T>(FormSelectionArgs args = null) where T : Form
        {   
            FormEntry entry = new FormEntry(typeof(T), args);
            Form form = GetForm(entry);
            if (form == null || form.IsDisposed)
                return false;

            return true;
        }
        
        /// <summary>
        /// True only for docked content that is floating and whose float window is minimized; plain
        /// windows always give false.
        /// </summary>
        public bool IsFormMinimized<T>(FormSelectionArgs args = null) where T : Form
        {
            FormEntry entry = new FormEntry(typeof(T), args);
            T form = GetFormAs<T>(entry);
            if (form == null)
                return false;

           MainDockContent content = form as MainDockContent;
            if (content != null)
            {
                if (content.FloatPane == null)
                    return false;

                // FindForm gives the float window that hosts the pane, whose WindowState holds the
                // minimized state.
                Form floatform = content.FloatPane.FindForm();
                if (content.IsFloat && floatform.WindowState == FormWindowState.Minimized)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false only when neither factory knows the type; an existing window is focused
        /// rather than duplicated.
        /// </summary>
        public bool OpenForm<T>(FormSelectionArgs args = null) where T : Form
        {
            if (IsFormOpen<T>(args))
            {
                GetFormAs<T>(args).Focus();
                return true;
            }

            T form = CreateForm<T>(args);
            if (form == null)
                return false;

            MainDockContent content = form as MainDockContent;
            // Docked content opens in its own default dock state; any other form is shown with the
            // panel as its owner.
            if (content != null)
                content.Show(mMainDockPanel, content.DefaultMainDockState);
            else
                form.Show(mMainDockPanel);

            form.Focus();
            return true;
        }

        public void CloseForm<T>(FormSelectionArgs args = null) where T : Form
        {
            if (!IsFormOpen<T>(args))
                return;

            // The entry stays in mForms after Dispose, and IsDisposed then makes IsFormOpen report
            // it closed, so a later OpenForm builds a new window.
            GetFormAs<T>(args).Close();
            GetFormAs<T>(args).Dispose();
        }

        public void ToggleForm<T>(FormSelectionArgs args = null) where T : Form
        {
            if (IsFormOpen<T>(args))
                CloseForm<T>(args);
            else 
                OpenForm<T>(args);
        }        

        private Form GetForm(FormEntry entry)
        {
            Form form = null;
            if (mForms.TryGetValue(entry, out form))            
                return form;            

            return null;
        }

        private T GetFormAs<T>(FormSelectionArgs args = null) where T : Form
        {
            FormEntry entry = new FormEntry(typeof(T), args);
            return GetFormAs<T>(entry);
        }

        /// <summary>
        /// Also returns null when the registered form is not a T.
        /// </summary>
        private T GetFormAs<T>(FormEntry entry) where T : Form
        {
            Form form = GetForm(entry);
            if (form == null)
                return null;
            return form as T;
        }
        
        private T CreateForm<T>(FormSelectionArgs args = null) where T : Form
        {
            FormEntry entry = new FormEntry(typeof(T), args);
            // IsSubclassOf is strict, so a request for MainDockContent itself goes to
            // CreateWindowForm.
            if (typeof(T).IsSubclassOf(typeof(MainDockContent))) 
                return CreateDockForm(entry) as T;
            else            
                return CreateWindowForm(entry) as T;
        }

        private MainDockContent CreateDockForm(FormEntry entry)
        {
            MainDockContent form = null;                                    
            // The design form is built from args.entry, so it must be opened with selection args.
            if (entry.type == typeof(ChainlinkDesignForm))                
                form = new ChainlinkDesignForm(entry.args.entry);
            else if (entry.type == typeof(ChainlinkTextForm))
                form = new ChainlinkTextForm();
            else if (entry.type == typeof(ChainlinkCourseForm))
                form = new ChainlinkCourseForm();
            else if (entry.type == typeof(YarnListForm))
                form = new YarnListForm();
            else if (entry.type == typeof(JacquardDesign))
            {
                form = new JacquardDesign();
            }            
            else if (entry.type == typeof(JacquardDesginSimple))
            {
                form = new JacquardDesginSimple();
            }

            // Registering under the entry makes later IsFormOpen and GetFormAs calls with the same
            // type and args find this form.
            if (form != null)
            {
                if (mForms.ContainsKey(entry))
                    mForms[entry] = form;
                else
                    mForms.Add(entry, form);
            }

            return form;
        }

        MainForm mMainForm = null;
        public void SetMainForm(MainForm mainform)
        {
            mMainForm = mainform;
        }

        private Form CreateWindowForm(FormEntry entry)
        {
            Form form = null;
            if (entry.type == typeof(PrintForm))
                form = new PrintForm();
            else if (entry.type == typeof(CaptureForm))
                form = new CaptureForm();
            else if (entry.type == typeof(ChainlinkGuideBarForm))
                form = new ChainlinkGuideBarForm();
            else if (entry.type == typeof(FabricInfoForm))
                form = new FabricInfoForm();
            else if (entry.type == typeof(CompositionForm))
                form = new CompositionForm();
            else if (entry.type == typeof(PaymentsForm))
                form = new PaymentsForm();

            else if (entry.type == typeof(EnvironmentForm))
                form = new EnvironmentForm();
            else if (entry.type == typeof(ProgramAboutDialog))
                form = new ProgramAboutDialog();

            else if (entry.type == typeof(InitiativeForm))
                form = new InitiativeForm();
            else if (entry.type == typeof(TreatmentForm))
                form = new TreatmentForm();
            else if (entry.type == typeof(JacquardDesginSimple))
            {
              form = new JacquardDesginSimple();
            }
            else if (entry.type == typeof(DesignViewForm))
            {
                form = new DesignViewForm();
            }
            if (form != null)
            {
                // Centres the window on the main form. For example, with the main form at (100,
                // 50) and sized 800×600, a 400×300 form gets X = 100 + (800 − 400) / 2 = 300 and Y
                // = 50 + (600 − 300) / 2 = 200.
                form.StartPosition = FormStartPosition.Manual;
                Point point = new Point();
                point.X = mMainForm.Location.X + (mMainForm.Width - form.Width) / 2;
                point.Y = mMainForm.Location.Y + (mMainForm.Height - form.Height) / 2;
                form.Location = point;
            }
            
            if (form != null)
            {
                if (mForms.ContainsKey(entry))
                    mForms[entry] = form;
                else
                    mForms.Add(entry, form);
            }

            return form;
        }

        /// <summary>
        /// Picks one bar entry for forms that exist once per entry; two args are equal when the
        /// entries match in Face and Index.
        /// </summary>
        public class FormSelectionArgs
        {
            public TCClr.Data.TCBarEntry   entry;

            public override bool Equals(Object obj)
            {
                FormSelectionArgs arg = obj as FormSelectionArgs;
                if (arg == null) return false;
                if (this.entry.Face != arg.entry.Face) return false;
                if (this.entry.Index != arg.entry.Index) return false;

                return true;
            }

            public override int GetHashCode()
            {
                // Uses the same two fields as Equals, so equal args hash alike. For example, a
                // Face hash of 2 and an Index of 5 give 2 × 31 + 5 = 67.
                return entry.Face.GetHashCode() * 31 + entry.Index;
            }
        }
    }
}
