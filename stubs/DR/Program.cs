// Stand-in for DR.exe, the separate simulation player that MainForm starts (with its DR_Data
// folder beside the program). The player itself is a program of another kind and is not rebuilt
// here: this one only reads what the program wrote for it, DR_Data/Resources/0 (the project in
// FileManager's XML format) and DR_Data/Resources/1 (the jacquard, lines of 0 and 1, when
// present), reports what it read to standard output and to DR_Data/Resources/report.txt, then ends.
using System;
using System.IO;
using System.Linq;
using System.Xml;

namespace TexTricot.Stubs
{
    static class Program
    {
        static void Main()
        {
            // It is started by FileManager.SIM_PROGRAM_PATH. Mono keeps that path's backslashes in
            // its own location, so BaseDirectory misses the last folder where the starter's base
            // directory has no final '/' (as under the test runner): they are mapped here.
            string folder = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', '/')), "DR_Data", "Resources");
            var xml = new XmlDocument();
            xml.Load(Path.Combine(folder, "0"));
            var environment = xml.SelectSingleNode("/root/project/environment");
            string report = "type " + environment.SelectSingleNode("Project_type/@type").Value
                + ", bars " + xml.SelectSingleNode("/root/project/guidebar/bar_info/@total").Value
                + ", courses " + environment.SelectSingleNode("Course/@value").Value;

            string jacquard = Path.Combine(folder, "1");
            if (File.Exists(jacquard))
            {
                string[] lines = File.ReadAllLines(jacquard).Where(line => line.Length > 0).ToArray();
                report += ", jacquard " + (lines.Length == 0 ? 0 : lines[0].Length) + " x " + lines.Length;
            }
            Console.WriteLine(report);
            File.WriteAllText(Path.Combine(folder, "report.txt"), report + Environment.NewLine);
        }
    }
}
