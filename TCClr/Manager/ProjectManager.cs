using TCClr.Data;

namespace TCClr.Manager
{
    /// <summary>
    /// Holds the open project, the user's selection in it and its jacquard pattern.
    /// </summary>
    public class ProjectManager
    {
        static readonly ProjectManager sInstance = new ProjectManager();
        public static ProjectManager Inst { get { return sInstance; } }

        ProjectManager()
        {
            Name = "";
            Context = new TCContext();
        }

        /// <summary>Null until a project is created or loaded.</summary>
        public TCProject Project { get; private set; }
        public TCContext Context { get; private set; }
        /// <summary>The open file's name.</summary>
        public string Name { get; set; }
        /// <summary>Null when there is none.</summary>
        public TCJacquard Jacquard { get; set; }

        /// <summary>A new project with one yarn, no bars and the default environment.</summary>
        public void CreateNewProject(TCProjectType type)
        {
            Project = new TCProject(type);
            Context = new TCContext();
        }

        public void DestroyProject()
        {
            Project = null;
            Context = new TCContext();
        }
    }
}
