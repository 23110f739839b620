using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TexTricot.Forms;
using Xunit;

namespace TexTricot.Tests
{
    /// <summary>
    /// Runs a test on a shown MainForm, the way the program starts it after the licence check,
    /// with no project open, and closes it afterwards.
    /// </summary>
    public abstract class MainFormTest : IDisposable
    {
        protected readonly MainForm Main;

        protected MainFormTest()
        {
            // Mono's file dialogs open in the desktop folder and stop on a message box where it
            // does not exist.
            System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            TCClr.Manager.ProjectManager.Inst.DestroyProject();
            TCClr.Manager.ProjectManager.Inst.Name = "";
            TCClr.Manager.ProjectManager.Inst.Jacquard = null;
            Properties.Settings.Default.GB = false;
            Main = new MainForm();
            Main.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                if (form != Main && !form.IsDisposed)
                    form.Close();
            Main.Close();
            Main.Dispose();
            Application.DoEvents();
        }

        /// <summary>A private field of a form, such as one of its controls.</summary>
        protected static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>Calls a private event handler of a form.</summary>
        protected static void Call(object owner, string name, params object[] args)
        {
            try
            {
                owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>Types the text into a box of the form, then presses Enter in it.</summary>
        protected void Enter(string box, string text)
        {
            Field<TextBox>(Main, box).Text = text;
            Call(Main, box + "_KeyDown", Field<TextBox>(Main, box), new KeyEventArgs(Keys.Enter));
        }

        /// <summary>Ctrl+Z pressed in a window: the main form or a floating one.</summary>
        protected static void PressCtrlZ(Form window)
        {
            Call(window, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Z));
        }

        /// <summary>The open window of type T, as FormManager shows it.</summary>
        protected static T OpenForm<T>() where T : Form
        {
            foreach (Form form in Application.OpenForms)
                if (form is T)
                    return (T)form;
            return null;
        }

        /// <summary>File > New > New Project, filled in and confirmed with OK.</summary>
        protected void NewProject(int type, string course, string wpi, string cpc, string width)
        {
            Call(Main, "newProjectToolStripMenuItem_Click", Main, EventArgs.Empty);
            var form = OpenForm<InitiativeForm>();
            Assert.NotNull(form);
            Field<ComboBox>(form, "typeComboBox").SelectedIndex = type;
            Field<TextBox>(form, "courseTextBox").Text = course;
            Field<TextBox>(form, "wpiTextBox").Text = wpi;
            Field<TextBox>(form, "cpcTextBox").Text = cpc;
            Field<TextBox>(form, "widthTextBox").Text = width;
            Field<Button>(form, "okButton").PerformClick();
            Application.DoEvents();
        }
    }
}
