/*
 * Saves and opens whole projects through the File menu and checks that every kept value survives
 * the round trip. The constructor makes a fresh temporary folder current, and Dispose restores the
 * old directory and deletes the folder. Press sends menu shortcuts through ProcessCmdKey.
 * Answering runs an action while a timer answers its modal file dialogs and message boxes in the
 * order given. BuildTricot sets every saved value through actions, Snapshot dumps them as strings
 * and Panel reads the right panel, so a reopened project compares field by field with the saved
 * one. WriteTrc writes a .trc by hand for the import path.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TCClr.Action;
using TCClr.Data;
using TCClr.Manager;
using TexTricot.Forms;
using TexTricot.Manager;
using Xunit;

namespace TexTricot.Tests
{
    /// <summary>
    /// File > Save and File > Open with the names typed into the file dialogs. The tests run in a
    /// folder of their own, where the program also writes help.xml.
    /// </summary>
    public class ProjectFileTests : MainFormTest, IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps folders apart; xUnit creates one instance per test.
        /// </summary>
        readonly string mFolder = Path.Combine(Path.GetTempPath(), "textricot-files-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured before the constructor changes it, so Dispose can restore it.
        /// </summary>
        readonly string mOldFolder = Environment.CurrentDirectory;

        public ProjectFileTests()
        {
            Directory.CreateDirectory(mFolder);
            // Relative paths the program uses, such as renderpanel_front.bmp, now land in this
            // folder.
            Environment.CurrentDirectory = mFolder;
        }

        public new void Dispose()
        {
            // Base cleanup runs first. The current directory is moved out before deletion, since a
            // folder that is the current directory cannot be deleted on Windows.
            base.Dispose();
            Environment.CurrentDirectory = mOldFolder;
            Directory.Delete(mFolder, true);
        }

        TCProject Project { get { return ProjectManager.Inst.Project; } }

        string FilePath(string name) { return Path.Combine(mFolder, name); }

        /// <summary>
        /// Runs an action through ActionManager, as the windows do, so it is recorded for undo.
        /// </summary>
        static void Do<T>(T action) where T : TCAction { ActionManager.Inst.DoAction(action); }

        ChainlinkDesignForm[] DesignWindows() { return Application.OpenForms.OfType<ChainlinkDesignForm>().ToArray(); }

        /// <summary>A key pressed in the main window, as its menu shortcuts take it.</summary>
        void Press(Keys keys)
        {
            // The message carries only the key code. ProcessCmdKey takes the full keys, with
            // modifiers, from the second argument, e.g. Control | S.
            var msg = Message.Create(Main.Handle, 0x100, (IntPtr)(keys & Keys.KeyCode), IntPtr.Zero);
            Call(Main, "ProcessCmdKey", msg, keys);
        }

        /// <summary>
        /// Runs what the user does while answering the dialogs it shows, in turn: a file dialog gets
        /// the name typed in and its Save/Open button (or "Cancel"), a message box the button named.
        /// Returns the texts of the message boxes.
        /// </summary>
        static List<string> Answering(Action act, params string[] answers)
        {
            var shown = new List<string>();
            var queue = new Queue<string>(answers);
            var done = new HashSet<Form>();
            // Ticks every 100 ms on the UI thread, which keeps pumping inside each modal dialog's
            // loop.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    string kind = form.GetType().Name;
                    // An answered form can stay in OpenForms while it closes; done keeps a later
                    // tick from spending the next answer on it. Hidden forms and other windows are
                    // skipped.
                    if (queue.Count == 0 || !form.Visible || done.Contains(form) || (kind != "DialogForm" && kind != "MessageBoxForm"))
                        continue;
                    done.Add(form);
                    string answer = queue.Dequeue();
                    // For a message box the answer is the button to click, after its text is
                    // recorded.
                    if (kind == "MessageBoxForm")
                        shown.Add(Field<string>(form, "msgbox_text"));
                    else if (answer != "Cancel")
                    {
                        form.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = answer;
                        answer = form.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").Text;
                    }
                    form.Controls.OfType<Button>().First(b => b.Text == answer).PerformClick();
                }
            };
            timer.Start();
            // The timer stops even when the action throws, so it cannot answer dialogs of a later
            // test.
            try { act(); }
            finally { timer.Stop(); }
            // Lets closing dialogs finish. An answer left in the queue means an expected dialog
            // never appeared.
            Application.DoEvents();
            Assert.Empty(queue);
            return shown;
        }

        /// <summary>
        /// A two-bar tricot project of 4 courses with two yarns and every value a file keeps set,
        /// through the actions the windows run.
        /// </summary>
        void BuildTricot()
        {
            NewProject(0, "4", "28", "18.5", "130");
            // Yarn 0 comes with the project and yarn 1 is added. Each value differs by i, so yarns
            // swapped on reopening would show.
            Do(AYarnChange.TCAAddYarn());
            for (int i = 0; i < 2; i++)
            {
                Do(AYarnChange.TCASetName(i, "Yarn" + i));
                Do(AYarnChange.TCASetCode(i, "Y" + i));
                Do(AYarnChange.TCASetMaker(i, "Maker" + i));
                Do(AYarnChange.TCASetInfo(i, new TCYarnInfo { Thickness = 75.5f + i, Filaments = 36 + i, Contraction = 80.25f, Reflection = 0.5f, Transparency = 0.25f + i, Cost = 3.75f }));
                var color = new TCYarnColor();
                color.SetColorWithRGB(Color.FromArgb(10 + i, 20, 30));
                Do(AYarnChange.TCASetColor(i, color));
                Do(AYarnChange.TCASetMaterial(i, i == 0 ? TCYarnMaterial.POLYESTER : TCYarnMaterial.NYLON));
                Do(AYarnChange.TCASetType(i, i == 0 ? TCYarnType.SP : TCYarnType.SPNDXY));
                Do(AYarnChange.TCASetDate(i, "2024-05-0" + (i + 1)));
            }
            for (int b = 0; b < 2; b++)
            {
                // Values depend on b for the same reason: bars 0 and 1 must come back in their own
                // places.
                Do(ATricotChange.TCAChangeStart(TCBarFace.FRONT, b, 3 + b));
                Do(ATricotChange.TCAChangeThreadData(TCBarFace.FRONT, b, 0, new TCTricotThread { IsThreadIn = true, Count = 2, YarnIndex = b }));
                Do(ATricotChange.TCAAddThread(TCBarFace.FRONT, b, 1, new TCTricotThread { Count = 1, YarnIndex = 1, IsTransparent = true }));
                Do(ATricotChange.TCAChangeCapacity(TCBarFace.FRONT, b, new TCCapacityInfo { USE = 100 + b, Beam = 2, TotalUSE = 200, GPY = 12.5, MPY = 1.25, Percent = 50, MMPerRack = 1650 }));
                Do(ATricotChange.TCAChangeCalc(TCBarFace.FRONT, b, new TCCalcInfo { formula = 2, noTension = true, showRunin = b == 0 }));
                for (int c = 0; c < 4; c++)
                {
                    // The lapping is fetched, changed and sent back as an action, so it is
                    // recorded like an edit in a window.
                    var lapping = Project.Chainlinks.GetChainlink(b).GetLapping(c);
                    lapping.X1 = c + b;
                    lapping.X2 = c;
                    lapping.Y = 1;
                    Do(AChainlinkChange.TCASetLapping(b, lapping));
                    // Each flag is true on a different course, so a shifted course order would
                    // show.
                    Do(AChainlinkChange.TCASetSetting(b, c, new TCCourseSetting { Looping = c == 1, Sharding = c == 2, Force = c == 3, Raise = b == 1, RunIn = 1200 + c, MMRack = 1600 + c }));
                }
            }
            Do(ATricotChange.TCAChangeCompNeedle(TCBarFace.FRONT, 3000));
            Do(ATricotChange.TCAChangeCompNeedle(TCBarFace.PILE, 10));
            Do(ATricotChange.TCAChangeCompNeedle(TCBarFace.BACK, 20));
            // Simulation settings are set on a TCSimEnvironment over the project, not through
            // actions. Snapshot reads them back the same way.
            var sim = new TCSimEnvironment(Project);
            sim.SetZoom(2);
            sim.SetWidth(120.5f);
            sim.SetCPC(17.5f);
            sim.SetFuzz(3);
            Do(AProductionChange.TCASetFabric(new TCFabric { Name = "Fabric", Code = "F1", Department = "Knit", Date = "2024-05-03", TestWeight = 150.5f, TestWidth = 160, TestHeight = 10.25f, CutYard = 7 }));
            Do(AProductionChange.TCASetMachine(new TCMachineInfo { Name = "KS4", Runtime = 22.5f, Efficiency = 85, RPM = 1800, Quantity = 40 }));
            var payment = new TCPaymentInfo();
            int k = 0;
            // Each public field gets a distinct value: strings get "item" + k, numbers k + 0.5,
            // with k counting across both kinds. A string first gets item0, and a number second
            // gets 1.5.
            foreach (var field in typeof(TCPaymentInfo).GetFields())
                field.SetValue(payment, field.FieldType == typeof(string) ? (object)("item" + k++) : k++ + 0.5);
            Do(AProductionChange.TCASetPayment(payment));
        }

        static string Dump(object o)
        {
            // Public properties, then public fields, as name=value, so two objects of one kind
            // compare as strings.
            return string.Join(" ", o.GetType().GetProperties().Select(p => p.Name + "=" + p.GetValue(o))
                .Concat(o.GetType().GetFields().Select(f => f.Name + "=" + f.GetValue(o))));
        }

        /// <summary>Every value of the project that a file keeps.</summary>
        List<string> Snapshot()
        {
            var p = Project;
            var sim = new TCSimEnvironment(p);
            var all = new List<string> { Dump(p.Environment), Dump(p.GuideBars), sim.GetZoom() + " " + sim.GetWidth() + " " + sim.GetCPC() + " " + sim.GetFuzz(),
                Dump(p.Production.FabricInfo), Dump(p.Production.MachineInfo), Dump(p.Production.PaymentInfo) };
            for (int i = 0; i < p.Yarns.YarnCount; i++)
                all.Add(Dump(p.Yarns.GetYarn(i)) + Dump(p.Yarns.GetYarn(i).YarnInfo) + Dump(p.Yarns.GetYarn(i).YarnColor));
            // For each face, bars are read by index until GetBarAs returns null, which ends that
            // face.
            foreach (TCBarFace face in Enum.GetValues(typeof(TCBarFace)))
                for (int i = 0; ProjectManager.Inst.Context.GetBarAs<TCTricotBar>(p, face, i) != null; i++)
                {
                    var bar = ProjectManager.Inst.Context.GetBarAs<TCTricotBar>(p, face, i);
                    all.Add(face + " " + i + " " + Dump(bar) + Dump(bar.CapacityInfo) + Dump(bar.CalcInfo));
                    for (int j = 0; j < bar.ThreadInfoCounts; j++)
                        all.Add(Dump(bar.GetThreadInfo(j)));
                    // Each bar's lapping and settings come from its own chainlink, one pair per
                    // course.
                    var chainlink = p.Chainlinks.GetChainlink(bar.ChainlinkIndex);
                    for (int c = 0; c < p.Chainlinks.CourseCount; c++)
                        all.Add(Dump(chainlink.GetLapping(c)) + Dump(chainlink.GetSetting(c)));
                }
            return all;
        }

        /// <summary>What the right panel shows: the boxes and the bar tree.</summary>
        List<string> Panel()
        {
            // Ten boxes in a fixed order. Index 0 is the project name, which the open test
            // replaces with the file name.
            var shown = new[] { "projectNameTextBox", "typeTextBox", "courseTextBox", "wpiTextBox", "cpcTextBox", "widthTextBox",
                "frontbarTextBox", "pilebarTextBox", "backbarTextBox", "totalbarTextBox" }.Select(box => Field<TextBox>(Main, box).Text).ToList();
            Action<TreeNodeCollection> walk = null;
            walk = nodes => { foreach (TreeNode node in nodes) { shown.Add(node.Text); walk(node.Nodes); } };
            walk(Field<TreeView>(Main, "guidebarTreeView").Nodes);
            return shown;
        }

        [Fact]
        public void SavedXmlFtdrAndR2OpenAsTheSameProject()
        {
            BuildTricot();
            var project = Snapshot();
            var panel = Panel();
            // Ctrl+S asks for a name each time, and the extension picks the format.
            foreach (string ext in new[] { ".xml", ".ftdr", ".R2" })
                Answering(() => Press(Keys.Control | Keys.S), FilePath("two" + ext));

            // XML is written as text, while .ftdr and .R2 are zip archives holding a single entry
            // named 0.
            Assert.StartsWith("<?xml", File.ReadAllText(FilePath("two.xml")));
            foreach (string zip in new[] { "two.ftdr", "two.R2" })
                using (var archive = new ZipArchive(File.OpenRead(FilePath(zip))))
                    Assert.Equal(new[] { "0" }, archive.Entries.Select(entry => entry.FullName));

            foreach (string ext in new[] { ".xml", ".ftdr", ".R2" })
            {
                // Design windows from the previous round must be disposed by this open.
                var oldWindows = DesignWindows();
                // The open first takes the file name, then asks about the current project; No goes
                // on without saving.
                var shown = Answering(() => Press(Keys.Control | Keys.O), FilePath("two" + ext), "No");

                Assert.Equal(new[] { "There is data in use.Do you want to save it?" }, shown);
                Assert.Equal(project, Snapshot());
                // Only the project name box differs: it shows the opened file's name.
                panel[0] = "two" + ext;
                Assert.Equal(panel, Panel());
                Assert.All(oldWindows, window => Assert.True(window.IsDisposed));
                Assert.Single(DesignWindows());
            }
        }

        /// <summary>
        /// A .trc as OpenTRC reads it: version 100, then from byte 25000 the main data, the meta
        /// data, a tex layer section with two yarns and two layers, a treatment section, the guide
        /// bar data and the simulation data.
        /// </summary>
        string WriteTrc()
        {
            string path = FilePath("two.trc");
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // ReadString takes the counted text and one byte more, ReadStringExact the text only.
                Action<string> text = s => { w.Write(s.Length); w.Write(Encoding.UTF8.GetBytes(s)); w.Write((byte)0); };
                // Lengths are written as 4-byte ints counting characters, which equals the UTF-8
                // byte count only for the plain ASCII texts used here.
                Action<string> text2 = s => { w.Write(s.Length); w.Write(Encoding.UTF8.GetBytes(s)); };
                // BinaryWriter writes an int as 4 little-endian bytes, a double as 8 and a bool as
                // 1. The reader needs these sizes in exactly this order.
                w.Write(100);
                // The main data starts at the fixed offset 25000; nothing is written between the
                // version and it.
                w.Seek(25000, SeekOrigin.Begin);
                // Main data: version, file name, product name, code and detail, bars, courses, gauge, CPC, width.
                w.Write(1); text("two.trc"); text("P"); text("C"); text("D"); w.Write(2); w.Write(4); w.Write(28); w.Write(18.7); w.Write(130.0);
                // Meta data version 1: machine, time, rpm, CPC, hours, efficiency, warps, yield a day.
                w.Write(1); text("KS4"); text("08:00"); w.Write(900); w.Write(18.7); w.Write(8.0); w.Write(85); w.Write(2); w.Write(100);
                // Tex layers version 2: complete needle, then the yarns.
                w.Write(2); w.Write(3600); w.Write(2);
                // Two yarns, matching the count written just before the loop.
                for (int i = 0; i < 2; i++)
                {
                    // Yarn version 2: name, code, spec, lot, detail, eigen count, cost, denier,
                    // filaments, material, type, contraction, reflection, transparency, colour,
                    // simple, image flag and an image of 0 bytes.
                    w.Write(2); text2("Yarn" + i); text2("Y" + i); text2(""); text2(""); text2(""); w.Write(0); w.Write(2.5 + i); w.Write(50.0 + i); w.Write(24);
                    // Material byte i + 1 and type byte i + 4 come back as SPANDEX and BT for yarn
                    // 1, and as POLYESTER and SP for yarn 0. Denier 50 + i and cost 2.5 + i give
                    // yarn 1 its 51 and 3.5.
                    w.Write((byte)(i + 1)); w.Write((byte)(i + 4)); w.Write(0.25); w.Write(0.5); w.Write(0.75); w.Write(0x00332211 + i); w.Write(false); w.Write(false); w.Write(0);
                }
                // Capacities, front bar by bar: version, yarn, layer, use, beam, total use, MPY, GPY, percent, mm/rack.
                w.Write(2);
                // Two capacity records in bar order: bar b gets use 100 + b, total use 200 + b and
                // 1650 + b mm per rack.
                for (int i = 0; i < 2; i++)
                {
                    w.Write(1); w.Write(i); w.Write(i); w.Write(100 + i); w.Write(2); w.Write(200 + i); w.Write(1.5); w.Write(12.5 + i); w.Write(50.0); w.Write(1650 + i);
                }
                // Layers, the first one for the last front bar: version 4, width, height, left shift, visible,
                // then curves (in, via, out), wales (version, yarn, count, in, transparent), courses
                // (version, emit, emit ref, ratio), overlap flags and force flags.
                w.Write(2);
                // Layer 0 belongs to front bar 1 and layer 1 to bar 0, so the left shift 5 + layer
                // becomes the start point of bar 1 - layer.
                for (int layer = 0; layer < 2; layer++)
                {
                    w.Write(4); w.Write(10); w.Write(10); w.Write(5 + layer); w.Write(true);
                    w.Write(4);
                    // Curve c becomes course c's lapping: X1 = c, X2 = the layer number, Y = c +
                    // 1.
                    for (int c = 0; c < 4; c++) { w.Write(c); w.Write(layer); w.Write(c + 1); }
                    w.Write(2);
                    // Wale n becomes thread n: count 3 + n and yarn n, with thread 0 threaded in
                    // and thread 1 transparent.
                    for (int n = 0; n < 2; n++) { w.Write(1); w.Write(n); w.Write(3 + n); w.Write(n == 0); w.Write(n == 1); }
                    w.Write(4);
                    // The emit value 1600 + c becomes the course's mm per rack, and the ratio 1200
                    // + layer its run-in.
                    for (int c = 0; c < 4; c++) { w.Write(3); w.Write(1600 + c); w.Write(0); w.Write(1200 + layer); }
                    w.Write(4);
                    // Overlap flags become Raise, set on course 1. The force flags below set Force
                    // on course 2.
                    for (int c = 0; c < 4; c++) w.Write(c == 1);
                    w.Write(4);
                    for (int c = 0; c < 4; c++) w.Write(c == 2);
                }
                w.Write(true);
                // Treatment version 2, index 1 (sharding): per course 4 bytes, the last front bar first.
                w.Write(2); w.Write(1); w.Write(4);
                // Byte 0 is front bar 1 and byte 1 is bar 0, so bar 1 shards at course 0 and bar 0
                // at course 3.
                for (int c = 0; c < 4; c++) w.Write(new byte[] { (byte)(c == 0 ? 1 : 0), (byte)(c == 3 ? 1 : 0), 0, 0 });
                // Guide bar data version 5: default denier and filaments, then formula, no tension,
                // show run-in and descriptions, 4 slots each, the last front bar first.
                w.Write(5); w.Write(70.0); w.Write(24);
                // Slot 0 is front bar 1. Bar 1 gets formula 2 and bar 0 formula 1; no tension is
                // set for bar 1 only and show run-in for bar 0 only.
                foreach (int formula in new[] { 2, 1, 0, 0 }) w.Write(formula);
                foreach (bool noTension in new[] { true, false, false, false }) w.Write(noTension);
                foreach (bool showRunin in new[] { false, true, false, false }) w.Write(showRunin);
                for (int i = 0; i < 4; i++) text("");
                // Simulation version 1: CPC, gauge, width, RDistX, RDistY, rH, rW, back, fuzz, colour, zoom.
                w.Write(1); w.Write(17.5); w.Write(28.0); w.Write(120.5); w.Write(0.0); w.Write(0.0); w.Write(0); w.Write(0); w.Write(false); w.Write(3); w.Write(0); w.Write(2);
            }
            return path;
        }

        [Fact]
        public void OpensATrcWithItsBarsYarnsAndLapping()
        {
            string trc = WriteTrc();
            // No project is open, so the only dialog to answer is the file dialog.
            Answering(() => Call(Main, "openToolStripMenuItem_Click_1", Main, EventArgs.Empty), trc);

            var p = Project;
            // The file's CPC of 18.7 shows as 18. The panel shows two front bars and no pile or
            // back bars.
            Assert.Equal(new[] { "two.trc", "TRICOT", "4", "28", "18", "130", "2", "0", "0", "2", "Front Bars", "Front : layer (2)", "Front : layer (1)" }, Panel());
            Assert.Single(DesignWindows());
            // The tex layer's complete needle count becomes the front complete needle.
            Assert.Equal(3600, p.GuideBars.CompleteNeedle_Front);
            Assert.Equal(2, p.Yarns.YarnCount);
            var yarn = p.Yarns.GetYarn(1);
            Assert.Equal("Yarn1 Y1 SPANDEX BT 51 24 80 0.5 0.75 3.5 Color [A=255, R=18, G=34, B=51]", string.Join(" ", yarn.Name, yarn.Code, yarn.Material, yarn.YarnType,
                yarn.YarnInfo.Thickness, yarn.YarnInfo.Filaments, yarn.YarnInfo.Contraction, yarn.YarnInfo.Reflection, yarn.YarnInfo.Transparency, yarn.YarnInfo.Cost, yarn.YarnColor.RGB));
            Assert.Equal("Yarn0 POLYESTER SP", p.Yarns.GetYarn(0).Name + " " + p.Yarns.GetYarn(0).Material + " " + p.Yarns.GetYarn(0).YarnType);
            for (int b = 0; b < 2; b++)
            {
                // The file's first layer is the last front bar.
                int layer = 1 - b;
                var bar = p.GuideBars.GetBarAs<TCTricotBar>(TCBarFace.FRONT, b);
                var chainlink = p.Chainlinks.GetChainlink(b);
                Assert.Equal(5 + layer, bar.StartPoint);
                // Both bars get the same two wales from their layers.
                Assert.Equal("True 3 0 False|False 4 1 True", string.Join("|", Enumerable.Range(0, bar.ThreadInfoCounts).Select(j => bar.GetThreadInfo(j))
                    .Select(t => t.IsThreadIn + " " + t.Count + " " + t.YarnIndex + " " + t.IsTransparent)));
                // Capacities follow bar order, unlike layers.
                Assert.Equal(new[] { 100 + b, 200 + b, 1650 + b }, new[] { bar.CapacityInfo.USE, bar.CapacityInfo.TotalUSE, bar.CapacityInfo.MMPerRack });
                Assert.Equal(new TCCalcInfo { formula = 1 + b, noTension = layer == 0, showRunin = layer == 1 }, bar.CalcInfo);
                for (int c = 0; c < 4; c++)
                {
                    var lapping = chainlink.GetLapping(c);
                    var setting = chainlink.GetSetting(c);
                    Assert.Equal(new[] { c, layer, c + 1 }, new[] { lapping.X1, lapping.X2, lapping.Y });
                    // Raise and Force come from the overlap and force flags, Sharding from the
                    // treatment bytes, and RunIn and MMRack from the course records.
                    Assert.Equal(new TCCourseSetting { Raise = c == 1, Force = c == 2, Sharding = c == (b == 1 ? 0 : 3), RunIn = 1200 + layer, MMRack = 1600 + c }, setting);
                }
            }
            var sim = new TCSimEnvironment(p);
            Assert.Equal(new[] { 17.5f, 120.5f, 3f }, new[] { sim.GetCPC(), sim.GetWidth(), sim.GetFuzz() });
            // Efficiency 85 and rpm 900 come from the meta data.
            Assert.Equal(new object[] { 85, 900 }, new object[] { p.Production.MachineInfo.Efficiency, p.Production.MachineInfo.RPM });
        }

        [Fact]
        public void ANameWithAnotherOrNoExtensionSavesAndOpensNothing()
        {
            NewProject(0, "4", "28", "18.5", "130");
            foreach (string name in new[] { "two.txt", "two" })
                Answering(() => Field<ToolStripMenuItem>(Main, "saveToolStripMenuItem").PerformClick(), FilePath(name));
            // Nothing at all is written to the folder.
            Assert.Empty(Directory.GetFiles(mFolder));

            File.WriteAllText(FilePath("two"), "");
            // After the file name is given, the prompt about the open project still appears before
            // anything else.
            var shown = Answering(() => Press(Keys.Control | Keys.O), FilePath("two"), "No");
            Assert.Equal(new[] { "There is data in use.Do you want to save it?" }, shown);
        }

        [Fact]
        public void SaveWithNoProjectSaysSo()
        {
            // With no project, Save shows only this message box; no file dialog is expected.
            var shown = Answering(() => Call(Main, "saveToolStripMenuItem_Click", Main, EventArgs.Empty), "OK");
            Assert.Equal(new[] { "Project doesn't exist" }, shown);
        }

        [Fact]
        public void CancelledOpenLeavesTheProjectAndAnOpenCleansItUp()
        {
            BuildTricot();
            Answering(() => Press(Keys.Control | Keys.S), FilePath("two.xml"));
            var project = Snapshot();
            var panel = Panel();
            // A render file in the current folder and a jacquard are set up to see what an open
            // clears.
            File.WriteAllText("renderpanel_front.bmp", "");
            ProjectManager.Inst.Jacquard = new TCJacquard(2, 2);

            // Cancelling the file dialog ends the open before any save prompt, so only one answer
            // is used.
            Answering(() => Press(Keys.Control | Keys.O), "Cancel");

            Assert.Equal(project, Snapshot());
            Assert.Equal(panel, Panel());
            // No design window was open before, and the cancelled open opens none.
            Assert.Empty(DesignWindows());
            Assert.True(File.Exists("renderpanel_front.bmp"));
            Assert.NotNull(ProjectManager.Inst.Jacquard);

            // A completed open deletes the render file and drops the jacquard.
            Answering(() => Press(Keys.Control | Keys.O), FilePath("two.xml"), "No");
            Assert.False(File.Exists("renderpanel_front.bmp"));
            Assert.Null(ProjectManager.Inst.Jacquard);
        }

        [Fact]
        public void OpenWithAProjectOpenAsksToSaveIt()
        {
            NewProject(0, "4", "28", "18.5", "130");
            Answering(() => Press(Keys.Control | Keys.S), FilePath("four.xml"));
            // The course change after saving leaves unsaved data, which the open asks about.
            Enter("courseTextBox", "8");
            var current = Project;
            var button = Field<Button>(Main, "fileManagerButton");

            // The file dialog comes first, then the prompt. Cancel at the prompt leaves the
            // current project untouched.
            var shown = Answering(button.PerformClick, FilePath("four.xml"), "Cancel");
            Assert.Equal(new[] { "There is data in use.Do you want to save it?" }, shown);
            Assert.Same(current, Project);
            Assert.Equal("8", Field<TextBox>(Main, "courseTextBox").Text);

            // Yes first saves through a second file dialog as eight.ftdr, then opens four.xml with
            // its 4 courses.
            Answering(button.PerformClick, FilePath("four.xml"), "Yes", FilePath("eight.ftdr"));
            Assert.Equal(4, Project.Environment.Course);
            Assert.Equal("four.xml", Field<TextBox>(Main, "projectNameTextBox").Text);

            // eight.ftdr holds the 8-course state, so the save before the open lost nothing.
            Answering(button.PerformClick, FilePath("eight.ftdr"), "No");
            Assert.Equal(8, Project.Environment.Course);
            Assert.Equal("8", Field<TextBox>(Main, "courseTextBox").Text);
        }

        [Fact]
        public void DoubleRaschelOpensAndClosesItsFrontAndBackWindows()
        {
            // Type 1 is double raschel, here with one back bar and auto-calculate on, saved as
            // .ftdr.
            NewProject(1, "4", "28", "18.5", "130");
            Enter("backbarTextBox", "1");
            Do(ATricotChange.TCAChangeAutoCalc(true));
            Answering(() => Press(Keys.Control | Keys.S), FilePath("dr.ftdr"));

            // Opened twice, so the second open must also close the design windows from the first.
            for (int i = 0; i < 2; i++)
            {
                var oldWindows = DesignWindows();
                Answering(() => Press(Keys.Control | Keys.O), FilePath("dr.ftdr"), "No");

                Assert.Equal(TCProjectType.DOUBLE_RASCHEL, Project.Environment.ProjectType);
                Assert.Equal(new[] { 2, 1 }, new[] { Project.GuideBars.FrontBarCount, Project.GuideBars.BackBarCount });
                Assert.True(Project.GuideBars.TricotAutoCalculate);
                Assert.All(oldWindows, window => Assert.True(window.IsDisposed));
                // A double raschel project opens two design windows, one of them for back bar 0.
                Assert.Equal(2, DesignWindows().Length);
                Assert.True(FormManager.Inst.IsFormOpen<ChainlinkDesignForm>(new FormManager.FormSelectionArgs { entry = new TCBarEntry(TCBarFace.BACK, 0) }));
            }
        }
    }
}
