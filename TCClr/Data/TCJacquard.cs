using System.IO;
using System.Text;

namespace TCClr.Data
{
    /// <summary>
    /// A jacquard pattern: a grid of cells, needles across and courses down.
    /// </summary>
    public class TCJacquard
    {
        readonly bool[,] mCells;

        public TCJacquard(int needles, int courses)
        {
            mCells = new bool[courses, needles];
        }

        public int Needles { get { return mCells.GetLength(1); } }
        public int Courses { get { return mCells.GetLength(0); } }

        public bool this[int needle, int course]
        {
            get { return mCells[course, needle]; }
            set { mCells[course, needle] = value; }
        }

        /// <summary>Writes one line of 0 and 1 a course.</summary>
        public void Save(string path)
        {
            var text = new StringBuilder();
            for (int course = 0; course < Courses; course++)
            {
                for (int needle = 0; needle < Needles; needle++)
                    text.Append(mCells[course, needle] ? '1' : '0');
                text.AppendLine();
            }
            File.WriteAllText(path, text.ToString());
        }
    }
}
