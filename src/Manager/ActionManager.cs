using System;
using System.Collections.Generic;
using TCClr.Action;
using TCClr.Manager;

namespace TexTricot.Manager
{
    public delegate void ActionEvent<T>(T action);

    /// <summary>
    /// Runs every change of the project, keeps it for undo and tells the listeners registered
    /// for its type.
    /// </summary>
    public class ActionManager
    {
        private static ActionManager sInstance = new ActionManager();
        public static ActionManager Inst { get { return sInstance; } }

        private ProjectManager mProjectManager;
        private Stack<TCAction> mUndoStack = new Stack<TCAction>();
        /// <summary>The project the undo stack belongs to; a new project starts a new stack.</summary>
        private TCClr.Data.TCProject mUndoProject;
        private Dictionary<Type, List<Delegate>> mListeners = new Dictionary<Type, List<Delegate>>();

        private ActionManager()
        {
        }

        public void SetProjectManager(ProjectManager projectManager)
        {
            mProjectManager = projectManager;
        }

        public void DoAction<T>(T action) where T : TCAction
        {
            FollowProject();
            action.Do(mProjectManager.Project, mProjectManager.Context);
            mUndoStack.Push(action);
            ProgressLogManager.Inst.Log(action.Name, "Done");
            RaiseEvent(action);
        }

        public void UnDoAction()
        {
            FollowProject();
            if (mUndoStack.Count == 0)
                return;

            TCAction action = mUndoStack.Pop();
            action.Undo();
            ProgressLogManager.Inst.Log(action.Name, "Undone");
            RaiseEvent(action);
        }

        private void FollowProject()
        {
            if (mUndoProject != mProjectManager.Project)
            {
                mUndoStack.Clear();
                mUndoProject = mProjectManager.Project;
            }
        }

        public ActionEvent<T> AddEventListener<T>(ActionEvent<T> listener) where T : TCAction
        {
            List<Delegate> list;
            if (!mListeners.TryGetValue(typeof(T), out list))
                mListeners[typeof(T)] = list = new List<Delegate>();
            list.Add(listener);
            return listener;
        }

        /// <summary>
        /// Calls refresh after each action of type T, and after its undo, until the form closes.
        /// </summary>
        public void AddFormListener<T>(System.Windows.Forms.Form form, System.Action refresh) where T : TCAction
        {
            ActionEvent<T> listener = AddEventListener<T>(action => refresh());
            form.FormClosed += (s, e) => RemoveEventListener(listener);
        }

        public void RemoveEventListener<T>(ActionEvent<T> listener) where T : TCAction
        {
            List<Delegate> list;
            if (mListeners.TryGetValue(typeof(T), out list))
                list.Remove(listener);
        }

        private void RaiseEvent(TCAction action)
        {
            List<Delegate> list;
            if (!mListeners.TryGetValue(action.GetType(), out list))
                return;
            // A listener may remove itself or others while the list is walked.
            foreach (Delegate listener in list.ToArray())
                listener.DynamicInvoke(action);
        }
    }
}
