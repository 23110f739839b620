/*
 * Saves and loads the current project held by ProjectManager.Inst in several formats. The formats
 * are an XML tree (written plain as .xml, or zipped as the single entry "0" for .ftdr and .R2 from
 * the dialogs), a set-layout binary .cst holding only payment data, a binary .R2 machine layout,
 * and a read-only binary .trc. Loaders mostly change the project by building actions and passing
 * them to ActionManager.Inst.DoAction, so a new project has to be created first, by
 * OpenXML_Environment or OpenTRC_MainData, before later sections are applied. The XML writers and
 * readers are paired per section, and LoadXML replays sections in the document order SaveXML
 * writes. The .trc reader walks one BinaryReader through a set sequence of version-gated sections,
 * then writes help.xml and reloads it through the XML reader. OpenProject and SaveProject wrap all
 * of this in file dialogs and pick a format by extension.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Drawing;
using System.Xml;
using TCClr.Manager;
using TCClr.Data;
using System.IO.Compression;

namespace TexTricot.Manager
{
    /// <summary>
    /// Reached only through Inst: the private constructor and the static initializer of sInstance
    /// give one shared instance, created when the class is first used. Apart from the static paths
    /// and that instance it holds no fields, so every method works on ProjectManager.Inst.Project
    /// as it stands at the moment of the call.
    /// </summary>
    class FileManager
    {
        /// <summary>
        /// Simulation image path under the application base directory; CleanUpProject deletes this
        /// file when a project is closed to make room for a newly opened one.
        /// </summary>
        public static readonly string SIM_IMAGE_PATH = AppDomain.CurrentDomain.BaseDirectory + "\\DR_Data\\Resources\\simulation.png";
        /// <summary>
        /// These paths are set once from AppDomain.CurrentDomain.BaseDirectory when the type
        /// initializes, so they do not follow later changes of the working directory. The bitmap
        /// names in CleanUpProject, the help.xml used by OpenTRC and the test.R2 output do follow
        /// the working directory, because they are relative.
        /// </summary>
        public static readonly string SIM_PROPERTY_PATH = AppDomain.CurrentDomain.BaseDirectory + "\\DR_Data\\Resources\\0";
        public static readonly string SIM_PROGRAM_PATH = AppDomain.CurrentDomain.BaseDirectory + "\\DR.exe";
        public static readonly string SIM_JACQUARD_PATH = AppDomain.CurrentDomain.BaseDirectory + "\\DR_Data\\Resources\\1";

        /// <summary>
        /// Created by the static field initializer; Inst returns this same object on every call.
        /// </summary>
        private static FileManager sInstance = new FileManager();
        public static FileManager Inst
        {
            get
            {
                return sInstance;
            }
        }

        private FileManager()
        {
        }
        
        ~FileManager()
        {

        }
        #region saveCost
        /// <summary>
        /// Writes the payment info of the current project as a set-layout binary file that OpenCost
        /// reads back field for field. The layout is an Int32 version, two values, eight 128-byte
        /// text slots, eight values, then fourteen loss, capacity and margin values; OpenCost reads
        /// every value as a double. The FileStream is created before the try, so a failure to
        /// create the file reaches the caller. IOExceptions during the writes show the message box,
        /// and the writer is still closed.
        /// </summary>
        public void SaveCost(String fileName)
        {
            var info = ProjectManager.Inst.Project.Production.PaymentInfo;
            BinaryWriter bw = new BinaryWriter(new FileStream(fileName, FileMode.Create));
            // OpenCost reads the remaining fields only when the stored version is at least 1, so
            // writing 0 or a negative number here would make every load keep the current values.
            int version = 1;
            try
            {
                bw.Write(version);

                bw.Write(info.exchangerate);
                bw.Write(info.workday_per_month);
                // Each item name takes exactly 128 bytes whatever its length, which keeps every
                // later field at a known offset: the first text slot starts at byte 20, after 4
                // bytes of version and 16 of the two doubles, if both are doubles as OpenCost
                // expects.
                bw.Write(GetCostByteArray(info.item01));
                bw.Write(GetCostByteArray(info.item02));
                bw.Write(GetCostByteArray(info.item03));
                bw.Write(GetCostByteArray(info.item04));
                bw.Write(GetCostByteArray(info.item05));

                bw.Write(GetCostByteArray(info.item06));
                bw.Write(GetCostByteArray(info.item07));
                // An eighth text slot, written as 128 zero bytes; OpenCost reads and discards it,
                // so it has to stay for the offsets of the following values to line up.
                bw.Write(GetCostByteArray(""));
                bw.Write(info.value01);
                bw.Write(info.value02);
                bw.Write(info.value03);
                bw.Write(info.value04);
                bw.Write(info.value05);

                bw.Write(info.value06);
                bw.Write(info.value07);
                // Eighth value slot, always 0.0, matched by a discarded ReadDouble in OpenCost.
                bw.Write(0d);

                // From here the order has to match the reads in OpenCost exactly. Nothing in the
                // file names a field, so swapping two writes would swap the two values on load
                // without any error.
                bw.Write(info.polyloss);
                bw.Write(info.spanloss);
                bw.Write(info.nylonloss);
                bw.Write(info.polytreatmentloss);
                bw.Write(info.spantreatmentloss);

                bw.Write(info.nylontreatmentloss);
                bw.Write(info.capa);
                bw.Write(info.machinecount);
                bw.Write(info.cmt_per_machine);
                bw.Write(info.rawloss);
                bw.Write(info.rawmargin);
                bw.Write(info.treatmentcost);
                bw.Write(info.treatmentloss);
                bw.Write(info.treatmentmargin);

            }
            catch (IOException)
            {
                System.Windows.Forms.MessageBox.Show("something wrong in this .cst file");
            }
            finally
            {
                // Closing in finally flushes the writer and releases the file whether or not a
                // write failed.
                bw.Close();
            }
        }
        /// <summary>
        /// Encodes the text with Encoding.Default into a new 128-byte buffer, copying at most 128
        /// bytes and leaving the rest zero. A name that encodes to 8 bytes is followed by 120
        /// zeros; a 200-byte encoding keeps only its first 128 bytes. GetCostString decodes with
        /// the same encoding and strips the trailing zeros.
        /// </summary>
        private byte[] GetCostByteArray(String item)
        {
            byte[] arr = new byte[128];
            var _arr = Encoding.Default.GetBytes(item);
            // arr.Count() is always 128 here, so len is the encoded length capped at 128, which
            // keeps the copy inside both arrays.
            int len = Math.Min(arr.Count(), _arr.Count());

            for(int i = 0; i < len; i++)
            {
                arr[i] = _arr[i];
            }

            return arr;
        }
        #endregion

        #region SaveProject
        /// <summary>
        /// Asks for a target file and dispatches on its extension; FilterIndex counts from 1, so
        /// the .ftdr filter is preselected. With AddExtension false, a name typed without an
        /// extension is kept as typed, Path.GetExtension returns an empty string, and nothing is
        /// saved. The comparisons are case-sensitive, so ".XML" or ".r2" also save nothing.
        /// </summary>
        public void SaveProject(TCProject project)
        {
            String path = "C:\\ObnoRel\\TexTricot3.2\\tricot\\example";

            var saveDialog = new System.Windows.Forms.SaveFileDialog();
            saveDialog.InitialDirectory = path;
            saveDialog.DefaultExt = "*.trc";
            saveDialog.Title = "Select Save Files";
            saveDialog.Filter = "TexDoublRaschel(*.ftdr)|*.ftdr|TexDoublRaschel(*.xml)|*.xml|Machine(*.R2)|*.R2|All Files(*.*)|*.*";
            saveDialog.FilterIndex = 1;
            saveDialog.AddExtension = false;
            // Cancelling the dialog writes nothing, and because the method returns void the caller
            // cannot tell a cancel from a save.
            if (saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                //Save each file extension
                String fileExtension = Path.GetExtension(saveDialog.FileName);
                // .R2 goes to SaveR2Hide, which writes the same zip as .ftdr, so the binary
                // machine layout of SaveR2 is not produced from this dialog.
                if (fileExtension == ".xml")
                    SaveXML(saveDialog.FileName);
                else if (fileExtension == ".R2")
                    SaveR2Hide(saveDialog.FileName);
                else if (fileExtension == ".ftdr")
                    SaveFTDR(saveDialog.FileName);
                else
                    return;
            }
        }
        /// <summary>
        /// Builds the same XML tree as SaveXML and stores it as the single zip entry "0" in the
        /// target file; OpenFTDR reads the zip back and loads each entry as XML. The whole archive
        /// is assembled in memory first, and the target is only created after the XML and zip are
        /// complete, so a failure while building the tree leaves any existing file as it was.
        /// </summary>
        public void SaveFTDR(string filename)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "utf-8", "yes"));

            //Root
            XmlElement root = xmlDoc.CreateElement("root");
            root.SetAttribute("Version", "1.0");
            xmlDoc.AppendChild(root);

            //Project
            XmlElement project = xmlDoc.CreateElement("project");
            root.AppendChild(project);

            //Environment
            XmlElement environment = xmlDoc.CreateElement("environment");
            project.AppendChild(environment);
            // Each section writer reads its data from ProjectManager.Inst.Project itself and only
            // needs the element to fill and the document to create children with. The append order
            // here becomes the document order that LoadXML replays, and environment has to stay
            // first because reading it creates the project the other sections are applied to.
            SaveXML_Environment(environment, xmlDoc);

            //Yarns
            XmlElement yarns = xmlDoc.CreateElement("yarns");
            project.AppendChild(yarns);
            SaveXML_Yarns(yarns, xmlDoc);

            //GuideBar
            XmlElement guidebar = xmlDoc.CreateElement("guidebar");
            project.AppendChild(guidebar);
            SaveXML_GuideBar(guidebar, xmlDoc);

            //Chainlinks
            XmlElement chainlinks = xmlDoc.CreateElement("chainlinks");
            project.AppendChild(chainlinks);
            SaveXML_Chainlinks(chainlinks, xmlDoc);

            //SimulationInfo
            XmlElement simulationInfo = xmlDoc.CreateElement("simulationInfo");
            project.AppendChild(simulationInfo);
            SaveXML_SimulationInfo(simulationInfo, xmlDoc);

            // production
            XmlElement production = xmlDoc.CreateElement("production");
            project.AppendChild(production);
            SaveXML_Production(production, xmlDoc);

            // zipStream receives the zip archive and xmlStream the raw XML document.
            using (var zipStream = new MemoryStream())
            {
                using (var xmlStream = new MemoryStream())
                {
                    xmlDoc.Save(xmlStream);
                    // leaveOpen is true so that zipStream survives the archive's disposal. The
                    // archive must be disposed before copying, because the zip central directory is
                    // only written then.
                    using (var archive = new ZipArchive(zipStream, ZipArchiveMode.Create, true))
                    {
                        var entry = archive.CreateEntry("0");

                        using (var entryStream = entry.Open())
                        {
                            // MemoryStream.WriteTo copies the whole buffer regardless of Position,
                            // so xmlStream does not need rewinding after Save left it at its end.
                            xmlStream.WriteTo(entryStream);// contains "0" file
                        }
                    }

                    using (var fileStream = new FileStream(filename, FileMode.Create)) //the zip file
                    {
                        // The finished archive left zipStream positioned at its end, and CopyTo
                        // copies from the current position, so without this seek the file would be
                        // created empty.
                        zipStream.Seek(0, SeekOrigin.Begin);
                        zipStream.CopyTo(fileStream);
                    }
                }
            }
        }
        /// <summary>
        /// Writes the project as an uncompressed XML file with the same tree as SaveFTDR; the two
        /// builders have to be kept in step, because LoadXML serves both formats. OpenTRC also
        /// calls this to write help.xml in the working directory before reloading that file.
        /// </summary>
        public void SaveXML(string filename)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "utf-8", "yes"));

            //Root
            XmlElement root = xmlDoc.CreateElement("root");
            root.SetAttribute("Version", "1.0");
            xmlDoc.AppendChild(root);

            //Project
            XmlElement project = xmlDoc.CreateElement("project");
            root.AppendChild(project);

            //Environment
            XmlElement environment = xmlDoc.CreateElement("environment");
            project.AppendChild(environment);
            SaveXML_Environment(environment, xmlDoc);

            //Yarns
            XmlElement yarns = xmlDoc.CreateElement("yarns");
            project.AppendChild(yarns);
            SaveXML_Yarns(yarns, xmlDoc);

            //GuideBar
            XmlElement guidebar = xmlDoc.CreateElement("guidebar");
            project.AppendChild(guidebar);
            SaveXML_GuideBar(guidebar, xmlDoc);

            //Chainlinks
            XmlElement chainlinks = xmlDoc.CreateElement("chainlinks");
            project.AppendChild(chainlinks);
            SaveXML_Chainlinks(chainlinks, xmlDoc);

            //SimulationInfo
            XmlElement simulationInfo = xmlDoc.CreateElement("simulationInfo");
            project.AppendChild(simulationInfo);
            SaveXML_SimulationInfo(simulationInfo, xmlDoc);

            // production
            XmlElement production = xmlDoc.CreateElement("production");
            project.AppendChild(production);
            SaveXML_Production(production, xmlDoc);
            
            // XmlDocument.Save with a path creates the file or overwrites an existing one.
            xmlDoc.Save(filename);
        }
        /// <summary>
        /// .R2 chosen in SaveProject lands here and is saved in the .ftdr zip layout; OpenR2Hide
        /// reads it back through OpenFTDR, so .R2 files made this way are read by that pair and not
        /// by a machine-layout reader.
        /// </summary>
        public void SaveR2Hide(string filename)
        {
            SaveFTDR(filename);
        }
        /// <summary>
        /// Writes a binary machine layout: a 256-byte header, then for each bar a 16-byte block
        /// followed by four bytes per course. Bars are numbered front first, then pile, then back,
        /// and each bar's course data comes from the chainlink it points to. With 6 bars and 44
        /// courses the file is 256 + 6 × (16 + 44 × 4) = 1408 bytes. Everything is built in a
        /// MemoryStream and written in one call at the end.
        /// </summary>
        public void SaveR2(string filename)
        {
            var project = ProjectManager.Inst.Project;
            var context = ProjectManager.Inst.Context;

            TCProduction production = new TCProduction(project);
            TCEnvironment environment = new TCEnvironment(project);
            TCGuideBars guidebars = new TCGuideBars(project);

            TCFabric fabric = production.FabricInfo;
            TCMachineInfo machine = production.MachineInfo;
            TCPaymentInfo payment = production.PaymentInfo;

            FileStream fs;

            // The file is created before any data is gathered, so an exception later in the method
            // leaves the newly created file empty.
            fs = new FileStream(filename, FileMode.Create, FileAccess.Write);

            DateTime now = DateTime.Now;
            // The total over the three faces sizes every per-bar array and the bar loop; with 2
            // front, 2 pile and 2 back bars it is 6.
            int barNumber = guidebars.FrontBarCount + guidebars.BackBarCount + guidebars.PileBarCount;
            int frontbarcount = guidebars.FrontBarCount;
            int pilebarcount = guidebars.PileBarCount;
            int backbarcount = guidebars.BackBarCount;

            int course = environment.Course;
            int gauge = environment.WPI;
            string machinename = machine.Name;
            // Month and day are not zero-padded, so the text can be shorter than its 10-byte slot;
            // GetR2Bytes pads the remainder with zeros.
            string r2date = String.Format("{0}.{1}.{2}", now.Year, now.Month, now.Day);
            // The full path from the caller, not just the file name, goes into a 20-byte slot, so
            // only its first 20 ASCII bytes are kept.
            string r2Name = filename;

            int[] barKinds = new int[barNumber];
            int[] surfaceWales = new int[barNumber];
            int[] undersideWales = new int[barNumber];
            bool[] single = new bool[barNumber];
            int[] overLap = new int[barNumber];

            // Bar kinds follow the same front, pile, back order used below to fetch each bar:
            // front bars get 0x80, pile bars 0x81 and back bars 0x82.
            int it = 0;
            for (int i = 0; i < guidebars.FrontBarCount; i++)
                barKinds[it++] = 0x80;
            for (int i = 0; i < guidebars.PileBarCount; i++)
                barKinds[it++] = 0x81;
            for (int i = 0; i < guidebars.BackBarCount; i++)
                barKinds[it++] = 0x82;

            // Every bar gets surface wales 50 and underside wales 0, the values the per-bar block
            // writes below.
            it = 0;
            for (; it < barNumber; it++)
            {
                surfaceWales[it] = 50;
                undersideWales[it] = 0;
                single[it] = true;
                overLap[it] = 0;
            }


            byte[] dummy = new byte[1024];
            Array.Clear(dummy, 0, 1024);
            // 1024

            MemoryStream tmp = new MemoryStream();

            // Each write takes a prefix of the 4-byte little-endian array from GetR2Bytes, so a
            // 2-byte field keeps the low 16 bits: 6 bars are written as 06 00. The running totals
            // in the comments mark header offsets: 2 + 2 + 4 + 4 + 20 = 32, then 2 + 10 brings it
            // to 44, then 2 + 20 + 190 reaches 256.
            tmp.Write(dummy, 0, 2);
            byte[] temp = GetR2Bytes(barNumber);
            tmp.Write(temp, 0, 2);
            temp = GetR2Bytes(course);
            tmp.Write(temp, 0, 4);
            temp = GetR2Bytes(gauge);
            tmp.Write(temp, 0, 4);
            temp = GetR2Bytes(machinename, 20);
            tmp.Write(temp, 0, 20);
            // 32

            tmp.Write(dummy, 0, 2);
            temp = GetR2Bytes(r2date, 10);
            tmp.Write(temp, 0, 10);
            // 44

            tmp.Write(dummy, 0, 2);
            temp = GetR2Bytes(r2Name, 20);
            tmp.Write(temp, 0, 20);
            // 190 zero bytes pad the header to 256, so the first bar block always starts at offset
            // 256 whatever the text fields held.
            tmp.Write(dummy, 0, 190);
            //256

            for (int i = 0; i < barNumber; i++)
            {
                // Each bar block starts with 16 bytes: kind, surface wales, underside wales and a
                // zero, one byte each, then the low two bytes of 1 (01 00) and ten zeros. One-byte
                // fields keep only the low byte, so 0x80 is written as 80 and a value of 300 would
                // be written as 2C, which is 44.
                temp = GetR2Bytes(barKinds[i]);
                tmp.Write(temp, 0, 1);
                temp = GetR2Bytes(surfaceWales[i]);
                tmp.Write(temp, 0, 1);
                temp = GetR2Bytes(undersideWales[i]);
                tmp.Write(temp, 0, 1);
                temp = GetR2Bytes(0);
                tmp.Write(temp, 0, 1);
                tmp.Write(GetR2Bytes(1), 0, 2);
                tmp.Write(dummy, 0, 10);

                // 3584
                for (int j = 0; j < course; j++)
                {
                    TCTricotBar bar;

                    // Maps the running bar number back to a face and a face-local index: with 2
                    // front and 2 pile bars, i = 3 is pile bar 1 and i = 4 is back bar 0. This
                    // split has to use the same face order as barKinds above, or kinds and course
                    // data would belong to different bars.
                    if (i < frontbarcount)
                        bar = guidebars.GetBarAs<TCTricotBar>(TCBarFace.FRONT, i);
                    else if (i < frontbarcount + pilebarcount)
                        bar = guidebars.GetBarAs<TCTricotBar>(TCBarFace.PILE, i - frontbarcount);
                    else
                        bar = guidebars.GetBarAs<TCTricotBar>(TCBarFace.BACK, i - frontbarcount - pilebarcount);

                    // The lapping for course j comes from the chainlink the bar refers to, so bars
                    // sharing a chainlink get identical course bytes.
                    TCCourseLapping lap = project.Chainlinks.GetChainlink(bar.ChainlinkIndex).GetLapping(j);

                    // X1 and X2 are cast to int and written as their low byte: 2 gives 02 and −1
                    // gives FF. Each course takes four bytes, X1 once and then X2 three times.
                    byte[] x1 = GetR2Bytes((int)lap.X1);
                    byte[] x2 = GetR2Bytes((int)lap.X2);
                    tmp.Write(x1, 0, 1);
                    tmp.Write(x2, 0, 1);
                    tmp.Write(x2, 0, 1);
                    tmp.Write(x2, 0, 1);
                }
            }

            // ToArray copies the whole stream regardless of position; the file then receives it in
            // a single write and is closed.
            var t = tmp.ToArray();
            fs.Write(t, 0, t.Length);
            fs.Close();
        }
        /// <summary>
        /// Writes the same layout as SaveR2 from literal values into test.R2 in the working
        /// directory: 6 bars of kinds 0x80, 0x80, 0x81, 0x81, 0x82, 0x82 and 44 courses, each
        /// course written as the bytes 01 00 01 00. The 4-byte field that SaveR2 fills with the
        /// gauge holds speed here. The result is 256 + 6 × (16 + 44 × 4) = 1408 bytes.
        /// </summary>
        private void SaveDB_TEST2R2()
        {
            int barNumber = 6;
            int course = 44;
            int speed = 20;
            string machinename = "R2-07E";
            string r2date = "2017.04.25";
            string r2Name = "DB_TEST.=";
            int[] barKinds = { 128, 128, 129, 129, 130, 130 }; // A, A, P, P, B, B
            int[] surfaceWales = { 50, 50, 50, 50, 50, 50 }; // A, A, P, P, B, B
            int[] undersideWales = { 0, 0, 0, 0, 0, 0 };// A, A, P, P, B, B
            bool[] single = { true, true, true, true, true, true };
            int[] overLap = { 0, 0, 0, 0, 0, 0 };// A, A, P, P, B, B

            byte[] dummy = new byte[1024];
            Array.Clear(dummy, 0, 1024);

            MemoryStream tmp = new MemoryStream();

            tmp.Write(dummy, 0, 2);
            byte[] temp = GetR2Bytes(barNumber);
            tmp.Write(temp, 0, 2);
            temp = GetR2Bytes(course);
            tmp.Write(temp, 0, 4);
            temp = GetR2Bytes(speed);
            tmp.Write(temp, 0, 4);
            temp = GetR2Bytes(machinename, 20);
            tmp.Write(temp, 0, 20);
            // 32

            tmp.Write(dummy, 0, 2);
            temp = GetR2Bytes(r2date, 10);
            tmp.Write(temp, 0, 10);
            // 44

            tmp.Write(dummy, 0, 2);
            temp = GetR2Bytes(r2Name, 20);
            tmp.Write(temp, 0, 20);
            tmp.Write(dummy, 0, 190);
            //256

            for (int i = 0; i < barNumber; i++)
            {
                temp = GetR2Bytes(barKinds[i]);
                tmp.Write(temp, 0, 1);
                temp = GetR2Bytes(surfaceWales[i]);
                tmp.Write(temp, 0, 1);
                temp = GetR2Bytes(undersideWales[i]);
                tmp.Write(temp, 0, 1);
                temp = GetR2Bytes(0);
                tmp.Write(temp, 0, 1);
                tmp.Write(GetR2Bytes(1), 0, 2);
                tmp.Write(dummy, 0, 10);

                // 3584
                for (int j = 0; j < course; j++)
                {
                    tmp.Write(GetR2Bytes(1), 0, 1);
                    tmp.Write(GetR2Bytes(0), 0, 1);
                    tmp.Write(GetR2Bytes(1), 0, 1);
                    tmp.Write(GetR2Bytes(0), 0, 1);
                }
            }

            FileStream fs;
            fs = new FileStream("test.R2", FileMode.Create);
            var t = tmp.ToArray();
            fs.Write(t, 0, t.Length);
            fs.Close();
        }
        /// <summary>
        /// Returns the four bytes of the value in little-endian order on any platform; BitConverter
        /// follows the machine's byte order, so the array is reversed on a big-endian host. Callers
        /// rely on this to take the low one or two bytes from the front: 300 gives 2C 01 00 00, so
        /// a 2-byte field holds 2C 01.
        /// </summary>
        private byte[] GetR2Bytes(int a)
        {
            byte[] ret = BitConverter.GetBytes(a);
            if (!BitConverter.IsLittleEndian)
                Array.Reverse(ret);
            return ret;
        }
        /// <summary>
        /// Encodes the text as ASCII into a zero-filled buffer of exactly size bytes, cutting it
        /// off after size bytes; Encoding.ASCII turns characters outside ASCII into '?'. A
        /// 6-character name in a 20-byte slot gives 6 text bytes followed by 14 zeros, so every
        /// field keeps its width.
        /// </summary>
        private byte[] GetR2Bytes(string a, int size)
        {
            byte[] ret = new byte[size];
            byte[] _a = Encoding.ASCII.GetBytes(a);
            int len = Math.Min(size, _a.Length);
            for (int i = 0; i < len; i++) ret[i] = _a[i];

            return ret;
        }
        #region SaveXML
        /// <summary>
        /// Writes the project type name and the course, WPI, CPC and width values as value
        /// attributes on separate child elements. OpenXML_Environment reads Project_type first to
        /// create the project and then applies the others by element name, so their order among
        /// themselves does not matter. CPC and width go out through float.ToString under the
        /// current culture, and float.Parse on load reads with the current culture as well.
        /// </summary>
        private void SaveXML_Environment(XmlElement subRoot, XmlDocument xmlDoc)
        {
            var project = ProjectManager.Inst.Project;
            var environment = new TCEnvironment(project);
            // The names the reader reads, in the order of TCProjectType.
            string projectType = new[] { "Tricot", "DoubleRaschel", "RaschelJacquard" }[(int)environment.ProjectType];
            int Course = environment.Course;
            int WPI = environment.WPI;
            float CPC = environment.CPC;
            float Width = environment.Width;

            XmlElement xmlType = xmlDoc.CreateElement("Project_type");
            xmlType.SetAttribute("type", projectType);
            subRoot.AppendChild(xmlType);

            XmlElement xmlCourse = xmlDoc.CreateElement("Course");
            xmlCourse.SetAttribute("value", Course.ToString());
            subRoot.AppendChild(xmlCourse);

            XmlElement xmlWPI = xmlDoc.CreateElement("WPI");
            xmlWPI.SetAttribute("value", WPI.ToString());
            subRoot.AppendChild(xmlWPI);

            XmlElement xmlCPC = xmlDoc.CreateElement("CPC");
            xmlCPC.SetAttribute("value", CPC.ToString());
            subRoot.AppendChild(xmlCPC);

            XmlElement xmlWidth = xmlDoc.CreateElement("Width");
            xmlWidth.SetAttribute("value", Width.ToString());
            subRoot.AppendChild(xmlWidth);
        }
        /// <summary>
        /// Writes one yarn element per yarn in index order, with the index as an attribute.
        /// OpenXML_Yarns assigns yarns by position rather than by that attribute, so the elements
        /// have to stay in index order. Each field is read through yarns.GetYarn(i) again;
        /// yarncolor nests a state value and an RGB element, and yarnmakerinfo is written empty.
        /// </summary>
        private void SaveXML_Yarns(XmlElement subRoot, XmlDocument xmlDoc)
        {
            var project = ProjectManager.Inst.Project;
            var yarns = new TCYarns(project);
            int yarncount = yarns.YarnCount;

            for (int i = 0; i < yarncount; i++)
            {
                XmlElement xmlYarn = xmlDoc.CreateElement("yarn");
                xmlYarn.SetAttribute("index", i.ToString());
                subRoot.AppendChild(xmlYarn);

                XmlElement xmlName = xmlDoc.CreateElement("name");
                xmlName.InnerText = yarns.GetYarn(i).Name;
                xmlYarn.AppendChild(xmlName);

                XmlElement xmlCode = xmlDoc.CreateElement("code");
                xmlCode.InnerText = yarns.GetYarn(i).Code;
                xmlYarn.AppendChild(xmlCode);

                XmlElement xmlMaker = xmlDoc.CreateElement("maker");
                xmlMaker.InnerText = yarns.GetYarn(i).Maker;
                xmlYarn.AppendChild(xmlMaker);

                XmlElement xmlThickness = xmlDoc.CreateElement("thickness");
                xmlThickness.InnerText = yarns.GetYarn(i).YarnInfo.Thickness.ToString();
                xmlYarn.AppendChild(xmlThickness);

                XmlElement xmlFilaments = xmlDoc.CreateElement("filaments");
                xmlFilaments.InnerText = yarns.GetYarn(i).YarnInfo.Filaments.ToString();
                xmlYarn.AppendChild(xmlFilaments);

                XmlElement xmlYarnColor = xmlDoc.CreateElement("yarncolor");
                xmlYarn.AppendChild(xmlYarnColor);

                XmlElement xmlState = xmlDoc.CreateElement("state");
                xmlState.InnerText = yarns.GetYarn(i).YarnColor.State.ToString();
                xmlYarnColor.AppendChild(xmlState);

                XmlElement xmlRGB = xmlDoc.CreateElement("RGB");
                xmlYarnColor.AppendChild(xmlRGB);
                // B, G and R hold the color components as text; OpenXML_Yarns parses them with
                // int.Parse and passes them to Color.FromArgb, which throws ArgumentException for
                // values outside 0 to 255.
                xmlRGB.SetAttribute("B", yarns.GetYarn(i).YarnColor.RGB.B.ToString());
                xmlRGB.SetAttribute("G", yarns.GetYarn(i).YarnColor.RGB.G.ToString());
                xmlRGB.SetAttribute("R", yarns.GetYarn(i).YarnColor.RGB.R.ToString());

                XmlElement xmlContraction = xmlDoc.CreateElement("contraction");
                xmlContraction.InnerText = yarns.GetYarn(i).YarnInfo.Contraction.ToString();
                xmlYarn.AppendChild(xmlContraction);

                XmlElement xmlReflection = xmlDoc.CreateElement("reflection");
                xmlReflection.InnerText = yarns.GetYarn(i).YarnInfo.Reflection.ToString();
                xmlYarn.AppendChild(xmlReflection);

                XmlElement xmlTransparency = xmlDoc.CreateElement("transparency");
                xmlTransparency.InnerText = yarns.GetYarn(i).YarnInfo.Transparency.ToString();
                xmlYarn.AppendChild(xmlTransparency);

                XmlElement xmlMaterial = xmlDoc.CreateElement("material");
                // Material and type go out as the names the reader reads, in the enums' order.
                xmlMaterial.InnerText = new[] { "None", "P", "Spandex", "Cotton", "DirectInput", "N" }[(int)yarns.GetYarn(i).Material];
                xmlYarn.AppendChild(xmlMaterial);

                XmlElement xmlType = xmlDoc.CreateElement("type");
                // The names differ from the enum member names: value 4 is written "SPK", which the
                // reader maps back to TCYarnType.SP, and "BRT", "PDD" and "SDY" map to BT, PD and
                // SPNDXY. This array and the reader's switch have to be changed together.
                xmlType.InnerText = new[] { "None", "SD", "FD", "CD", "SPK", "BRT", "PDD", "SDY", "AMT", "DI" }[(int)yarns.GetYarn(i).YarnType];
                xmlYarn.AppendChild(xmlType);

                XmlElement xmlCost = xmlDoc.CreateElement("cost");
                xmlCost.InnerText = yarns.GetYarn(i).YarnInfo.Cost.ToString();
                xmlYarn.AppendChild(xmlCost);

                XmlElement xmlCommitDate = xmlDoc.CreateElement("commitdate");
                // commitdate goes out as the value's ToString text and comes back through
                // TCASetDate as that same text.
                xmlCommitDate.InnerText = yarns.GetYarn(i).CommitDate.ToString();
                xmlYarn.AppendChild(xmlCommitDate);
                
                XmlElement xmlUseYarnMaker = xmlDoc.CreateElement("useyarnmaker");
                xmlUseYarnMaker.InnerText = yarns.GetYarn(i).UseYarnMaker.ToString();
                xmlYarn.AppendChild(xmlUseYarnMaker);

                XmlElement xmlYarnInfo = xmlDoc.CreateElement("yarnmakerinfo");
                xmlYarn.AppendChild(xmlYarnInfo);
            }
        }
        /// <summary>
        /// Writes a bar_info summary (total, auto flag, per-face count and complete-needle values),
        /// then one bar element per bar: front bars first, then pile, then back, with index
        /// restarting at 0 for each face. Each bar carries its threading runs, capacity and calc
        /// data. OpenXML_GuideBar rebuilds the bars from this list, adding each by its face and
        /// index attributes.
        /// </summary>
        private void SaveXML_GuideBar(XmlElement subRoot, XmlDocument xmlDoc)
        {
            var project = TCClr.Manager.ProjectManager.Inst.Project;
            var context = TCClr.Manager.ProjectManager.Inst.Context;
            var guideBar = new TCClr.Data.TCGuideBars(project);

            int totalBarCount = guideBar.TotalBarCount;
            int frontBarCount = guideBar.FrontBarCount;
            int pileBarCount = guideBar.PileBarCount;
            int backBarCount = guideBar.BackBarCount;

            XmlElement xmlInfo = xmlDoc.CreateElement("bar_info");
            xmlInfo.SetAttribute("total", totalBarCount.ToString());
            // bool.ToString writes True or False, which bool.Parse in the loader accepts.
            xmlInfo.SetAttribute("auto", guideBar.TricotAutoCalculate.ToString());
            subRoot.AppendChild(xmlInfo);

            XmlElement xmlFrontBar = xmlDoc.CreateElement("frontbar");
            XmlElement xmlPileBar = xmlDoc.CreateElement("pilebar");
            XmlElement xmlBackBar = xmlDoc.CreateElement("backbar");
            xmlFrontBar.SetAttribute("value", frontBarCount.ToString());
            xmlFrontBar.SetAttribute("complete", guideBar.CompleteNeedle_Front.ToString());
            xmlFrontBar.SetAttribute("default_complete", guideBar.CalculateCompleteNeedle(TCBarFace.FRONT).ToString());
            // The pile count is halved with integer division before writing: 4 pile bars are
            // written as 2, and 3 as 1.
            xmlPileBar.SetAttribute("value", (pileBarCount / 2).ToString());
            xmlPileBar.SetAttribute("complete", guideBar.CompleteNeedle_Pile.ToString());
            xmlPileBar.SetAttribute("default_complete", guideBar.CalculateCompleteNeedle(TCBarFace.PILE).ToString());
            xmlBackBar.SetAttribute("value", backBarCount.ToString());
            xmlBackBar.SetAttribute("complete", guideBar.CompleteNeedle_Back.ToString());
            xmlBackBar.SetAttribute("default_complete", guideBar.CalculateCompleteNeedle(TCBarFace.BACK).ToString());
            xmlInfo.AppendChild(xmlFrontBar);
            xmlInfo.AppendChild(xmlPileBar);
            xmlInfo.AppendChild(xmlBackBar);

            // bars
            XmlElement xmlBars = xmlDoc.CreateElement("bars");
            subRoot.AppendChild(xmlBars);

            // The three face loops differ only in the face passed to GetBarAs and the face
            // attribute; a field added to one has to be added to all three and to the single bar
            // loop in OpenXML_GuideBar.
            for (int i = 0; i < frontBarCount; i++) 
            {
                XmlElement xmlBar = xmlDoc.CreateElement("bar");
                xmlBars.AppendChild(xmlBar);

                xmlBar.SetAttribute("type", "tricot");
                xmlBar.SetAttribute("index", i.ToString());
                xmlBar.SetAttribute("face", "front");

                // Bars are fetched through the context with the project passed in, by face and a
                // face-local index starting at 0.
                var bar = context.GetBarAs<TCTricotBar>(project, TCBarFace.FRONT, i);
                XmlElement xmlThreading = xmlDoc.CreateElement("threading");
                xmlBar.AppendChild(xmlThreading);
                xmlThreading.SetAttribute("xstart", bar.StartPoint.ToString());
                // The attribute is spelled chainklink; anything reading it has to use that
                // spelling.
                xmlThreading.SetAttribute("chainklink", bar.ChainlinkIndex.ToString());
                xmlThreading.SetAttribute("description", bar.Description);
                xmlThreading.SetAttribute("count", bar.ThreadInfoCounts.ToString());

                // Each threading run becomes one inout element with the in or out flag, the run
                // length, the yarn index and a transparency flag, in run order. The order matters
                // because the loader puts the first run at position 0 and appends the rest behind
                // it.
                for (int j = 0; j < bar.ThreadInfoCounts; j++) 
                {
                    var thread = bar.GetThreadInfo(j);

                    XmlElement xmlInout = xmlDoc.CreateElement("inout");
                    xmlThreading.AppendChild(xmlInout);
                    xmlInout.SetAttribute("type", thread.IsThreadIn.ToString());
                    xmlInout.SetAttribute("count", thread.Count.ToString());
                    xmlInout.SetAttribute("yarn", thread.YarnIndex.ToString());
                    xmlInout.SetAttribute("transparent", thread.IsTransparent.ToString());
                }

                XmlElement xmlCap = xmlDoc.CreateElement("capacity");
                xmlBar.AppendChild(xmlCap);
                // Capacity values go out via ToString; the loader parses use, beam, totaluse and
                // mmperrack with int.Parse and gpy, mpy and percent with double.Parse, so text
                // written here has to parse as those types.
                xmlCap.SetAttribute("use", bar.CapacityInfo.USE.ToString());
                xmlCap.SetAttribute("beam", bar.CapacityInfo.Beam.ToString());
                xmlCap.SetAttribute("totaluse", bar.CapacityInfo.TotalUSE.ToString());
                xmlCap.SetAttribute("gpy", bar.CapacityInfo.GPY.ToString());
                xmlCap.SetAttribute("mmperrack", bar.CapacityInfo.MMPerRack.ToString());
                xmlCap.SetAttribute("mpy", bar.CapacityInfo.MPY.ToString());
                xmlCap.SetAttribute("percent", bar.CapacityInfo.Percent.ToString());

                XmlElement xmlCalc = xmlDoc.CreateElement("calc");
                xmlBar.AppendChild(xmlCalc);
                // formula is read back with int.Parse and the two flags with bool.Parse by
                // OpenXML_GuideBar.
                xmlCalc.SetAttribute("formula", bar.CalcInfo.formula.ToString());
                xmlCalc.SetAttribute("notension", bar.CalcInfo.noTension.ToString());
                xmlCalc.SetAttribute("showrunin", bar.CalcInfo.showRunin.ToString());
            }

            // pile
            for (int i = 0; i < pileBarCount; i++) 
            {
                XmlElement xmlBar = xmlDoc.CreateElement("bar");
                xmlBars.AppendChild(xmlBar);

                xmlBar.SetAttribute("type", "tricot");
                xmlBar.SetAttribute("index", i.ToString());
                xmlBar.SetAttribute("face", "pile");

                var bar = context.GetBarAs<TCTricotBar>(project, TCBarFace.PILE, i);
                XmlElement xmlThreading = xmlDoc.CreateElement("threading");
                xmlBar.AppendChild(xmlThreading);
                xmlThreading.SetAttribute("xstart", bar.StartPoint.ToString());
                xmlThreading.SetAttribute("chainklink", bar.ChainlinkIndex.ToString());
                xmlThreading.SetAttribute("description", bar.Description);
                xmlThreading.SetAttribute("count", bar.ThreadInfoCounts.ToString());

                for (int j = 0; j < bar.ThreadInfoCounts; j++) 
                {
                    var thread = bar.GetThreadInfo(j);

                    XmlElement xmlInout = xmlDoc.CreateElement("inout");
                    xmlThreading.AppendChild(xmlInout);
                    xmlInout.SetAttribute("type", thread.IsThreadIn.ToString());
                    xmlInout.SetAttribute("count", thread.Count.ToString());
                    xmlInout.SetAttribute("yarn", thread.YarnIndex.ToString());
                    xmlInout.SetAttribute("transparent", thread.IsTransparent.ToString());
                }

                XmlElement xmlCap = xmlDoc.CreateElement("capacity");
                xmlBar.AppendChild(xmlCap);
                xmlCap.SetAttribute("use", bar.CapacityInfo.USE.ToString());
                xmlCap.SetAttribute("beam", bar.CapacityInfo.Beam.ToString());
                xmlCap.SetAttribute("totaluse", bar.CapacityInfo.TotalUSE.ToString());
                xmlCap.SetAttribute("gpy", bar.CapacityInfo.GPY.ToString());
                xmlCap.SetAttribute("mmperrack", bar.CapacityInfo.MMPerRack.ToString());
                xmlCap.SetAttribute("mpy", bar.CapacityInfo.MPY.ToString());
                xmlCap.SetAttribute("percent", bar.CapacityInfo.Percent.ToString());

                XmlElement xmlCalc = xmlDoc.CreateElement("calc");
                xmlBar.AppendChild(xmlCalc);
                xmlCalc.SetAttribute("formula", bar.CalcInfo.formula.ToString());
                xmlCalc.SetAttribute("notension", bar.CalcInfo.noTension.ToString());
                xmlCalc.SetAttribute("showrunin", bar.CalcInfo.showRunin.ToString());
            }

            // back
            for (int i = 0; i < backBarCount; i++) 
            {
                XmlElement xmlBar = xmlDoc.CreateElement("bar");
                xmlBars.AppendChild(xmlBar);

                xmlBar.SetAttribute("type", "tricot");
                xmlBar.SetAttribute("index", i.ToString());
                xmlBar.SetAttribute("face", "back");

                var bar = context.GetBarAs<TCTricotBar>(project, TCBarFace.BACK, i);
                XmlElement xmlThreading = xmlDoc.CreateElement("threading");
                xmlBar.AppendChild(xmlThreading);
                xmlThreading.SetAttribute("xstart", bar.StartPoint.ToString());
                xmlThreading.SetAttribute("chainklink", bar.ChainlinkIndex.ToString());
                xmlThreading.SetAttribute("description", bar.Description);
                xmlThreading.SetAttribute("count", bar.ThreadInfoCounts.ToString());

                for (int j = 0; j < bar.ThreadInfoCounts; j++) 
                {
                    var thread = bar.GetThreadInfo(j);

                    XmlElement xmlInout = xmlDoc.CreateElement("inout");
                    xmlThreading.AppendChild(xmlInout);
                    xmlInout.SetAttribute("type", thread.IsThreadIn.ToString());
                    xmlInout.SetAttribute("count", thread.Count.ToString());
                    xmlInout.SetAttribute("yarn", thread.YarnIndex.ToString());
                    xmlInout.SetAttribute("transparent", thread.IsTransparent.ToString());
                }

                XmlElement xmlCap = xmlDoc.CreateElement("capacity");
                xmlBar.AppendChild(xmlCap);
                xmlCap.SetAttribute("use", bar.CapacityInfo.USE.ToString());
                xmlCap.SetAttribute("beam", bar.CapacityInfo.Beam.ToString());
                xmlCap.SetAttribute("totaluse", bar.CapacityInfo.TotalUSE.ToString());
                xmlCap.SetAttribute("gpy", bar.CapacityInfo.GPY.ToString());
                xmlCap.SetAttribute("mmperrack", bar.CapacityInfo.MMPerRack.ToString());
                xmlCap.SetAttribute("mpy", bar.CapacityInfo.MPY.ToString());
                xmlCap.SetAttribute("percent", bar.CapacityInfo.Percent.ToString());

                XmlElement xmlCalc = xmlDoc.CreateElement("calc");
                xmlBar.AppendChild(xmlCalc);
                xmlCalc.SetAttribute("formula", bar.CalcInfo.formula.ToString());
                xmlCalc.SetAttribute("notension", bar.CalcInfo.noTension.ToString());
                xmlCalc.SetAttribute("showrunin", bar.CalcInfo.showRunin.ToString());
            }
        }
        /// <summary>
        /// Writes each chainlink with one course element per course, holding that course's setting
        /// flags, run-in, mmrack and the lapping X2, X1 and Y. Each chainlink gets the same number
        /// of course elements, because the inner loop uses the shared CourseCount.
        /// OpenXML_Chainlinks matches chainlinks and courses by position.
        /// </summary>
        private void SaveXML_Chainlinks(XmlElement subRoot, XmlDocument xmlDoc)
        {
            var project = ProjectManager.Inst.Project;
            var chainlinks = new TCChainlinks(project);

            int count = chainlinks.ChainlinkCount;
            subRoot.SetAttribute("ChainlinkCount", chainlinks.ChainlinkCount.ToString());
            // autocalc is written as 0 for every chainlink, and defmmrack below is written as a
            // constant string.
            int autocalc = 0;
            int courseCount = chainlinks.CourseCount;
            subRoot.SetAttribute("CourseCount", chainlinks.CourseCount.ToString());

            for (int i = 0; i < count; i++) 
            {
                XmlElement xmlChainlink = xmlDoc.CreateElement("chainlink");
                subRoot.AppendChild(xmlChainlink);

                xmlChainlink.SetAttribute("index", i.ToString());
                xmlChainlink.SetAttribute("autocalc", autocalc.ToString());

                XmlElement xmlCourses = xmlDoc.CreateElement("courses");
                xmlChainlink.AppendChild(xmlCourses);
                var chainlink = chainlinks.GetChainlink(i);

                for (int j = 0; j < courseCount; j++) 
                {
                    // Lapping and setting for the same course j are read together so that each
                    // course element pairs them.
                    var lapping = chainlink.GetLapping(j);
                    var setting = chainlink.GetSetting(j);
                    XmlElement xmlCourse = xmlDoc.CreateElement("course");
                    xmlCourses.AppendChild(xmlCourse);										
                    xmlCourse.SetAttribute("loop", setting.Looping.ToString());				
                    xmlCourse.SetAttribute("sharding", setting.Sharding.ToString());			
                    xmlCourse.SetAttribute("force", setting.Force.ToString());
                    xmlCourse.SetAttribute("raise", setting.Raise.ToString());
                    xmlCourse.SetAttribute("runin", setting.RunIn.ToString());
                    xmlCourse.SetAttribute("defmmrack", "1700");
                    xmlCourse.SetAttribute("mmrack", setting.MMRack.ToString());		
                    xmlCourse.SetAttribute("x2", lapping.X2.ToString());		
                    xmlCourse.SetAttribute("x1", lapping.X1.ToString());		
                    xmlCourse.SetAttribute("y", lapping.Y.ToString());	
                }
            }
        }
        /// <summary>
        /// Writes zoom, width, CPC and fuzz of the simulation environment as value attributes;
        /// OpenXML_SimulationInfo sets them back by element name, so their order does not matter.
        /// </summary>
        private void SaveXML_SimulationInfo(XmlElement subRoot, XmlDocument xmlDoc)
        {
            var project = ProjectManager.Inst.Project;
            var simEnv = new TCSimEnvironment(project);

            float zoom = simEnv.GetZoom();
            float width = simEnv.GetWidth();
            float cpc = simEnv.GetCPC();
            int fuzz = simEnv.GetFuzz();

            XmlElement xmlZoom = xmlDoc.CreateElement("zoom");
            xmlZoom.SetAttribute("value", zoom.ToString());
            subRoot.AppendChild(xmlZoom);

            XmlElement xmlWidth = xmlDoc.CreateElement("width");
            xmlWidth.SetAttribute("value", width.ToString());
            subRoot.AppendChild(xmlWidth);

            XmlElement xmlCPC = xmlDoc.CreateElement("cpc");
            xmlCPC.SetAttribute("value", cpc.ToString());
            subRoot.AppendChild(xmlCPC);

            XmlElement xmlFuzz = xmlDoc.CreateElement("fuzz");
            xmlFuzz.SetAttribute("value", fuzz.ToString());
            subRoot.AppendChild(xmlFuzz);
        }
        /// <summary>
        /// Writes groups read back by OpenXML_Production: fabric and machine fields as element
        /// text, and payment as an exchange rate, seven edititem elements keyed by index 1 to 7,
        /// and fifteen further values. A yarninfos element with empty bone, beam and totalbone
        /// children closes the section.
        /// </summary>
        private void SaveXML_Production(XmlElement subRoot, XmlDocument xmlDoc)
        {
            var project = ProjectManager.Inst.Project;

            var production = new TCProduction(project);

            var fabric = production.FabricInfo;
            var machine = production.MachineInfo;
            var payment = production.PaymentInfo;

            // fabric
            XmlElement xmlFabric = xmlDoc.CreateElement("fabric");
            subRoot.AppendChild(xmlFabric);

            XmlElement xmlName = xmlDoc.CreateElement("name");
            XmlElement xmlCode = xmlDoc.CreateElement("code");
            XmlElement xmlDepartment = xmlDoc.CreateElement("department");
            XmlElement xmlDate = xmlDoc.CreateElement("date");
            XmlElement xmlTestWeight = xmlDoc.CreateElement("testweight");
            XmlElement xmlTestWidth = xmlDoc.CreateElement("testwidth");
            XmlElement xmlTestHeight = xmlDoc.CreateElement("testheight");
            XmlElement xmlCutYard = xmlDoc.CreateElement("cutyard");
            XmlElement xmlDescription = xmlDoc.CreateElement("description");

            // Elements are appended empty and filled afterwards; setting InnerText on a node
            // already in the tree has the same effect, so these two steps can come in either
            // order.
            xmlFabric.AppendChild(xmlName);
            xmlFabric.AppendChild(xmlCode);
            xmlFabric.AppendChild(xmlDepartment);
            xmlFabric.AppendChild(xmlDate);
            xmlFabric.AppendChild(xmlTestWeight);
            xmlFabric.AppendChild(xmlTestWidth);
            xmlFabric.AppendChild(xmlTestHeight);
            xmlFabric.AppendChild(xmlCutYard);
            xmlFabric.AppendChild(xmlDescription);

            xmlName.InnerText = fabric.Name;
            xmlCode.InnerText = fabric.Code;
            xmlDepartment.InnerText = fabric.Department;
            xmlDate.InnerText = fabric.Date;
            xmlTestWeight.InnerText = fabric.TestWeight.ToString();
            xmlTestWidth.InnerText = fabric.TestWidth.ToString();
            xmlTestHeight.InnerText = fabric.TestHeight.ToString();
            xmlCutYard.InnerText = fabric.CutYard.ToString();
            xmlDescription.InnerText = fabric.Description;

            // machine
            XmlElement xmlMachine = xmlDoc.CreateElement("machine");
            subRoot.AppendChild(xmlMachine);

            XmlElement xmlMachineName = xmlDoc.CreateElement("name");
            XmlElement xmlRuntime = xmlDoc.CreateElement("runtime");
            XmlElement xmlEfficiency = xmlDoc.CreateElement("efficiency");
            XmlElement xmlRpm = xmlDoc.CreateElement("rpm");
            XmlElement xmlQuantity = xmlDoc.CreateElement("fabricquantity");

            xmlMachine.AppendChild(xmlMachineName);
            xmlMachine.AppendChild(xmlRuntime);
            xmlMachine.AppendChild(xmlEfficiency);
            xmlMachine.AppendChild(xmlRpm);
            xmlMachine.AppendChild(xmlQuantity);

            xmlMachineName.InnerText = machine.Name;
            xmlRuntime.InnerText = machine.Runtime.ToString();
            xmlEfficiency.InnerText = machine.Efficiency.ToString();
            xmlRpm.InnerText = machine.RPM.ToString();
            xmlQuantity.InnerText = machine.Quantity.ToString();

            // payment
            XmlElement xmlPayment = xmlDoc.CreateElement("payment");
            subRoot.AppendChild(xmlPayment);

            XmlElement xmlExchangeRate = xmlDoc.CreateElement("exchangerate");
            xmlPayment.AppendChild(xmlExchangeRate);
            xmlExchangeRate.InnerText = payment.exchangerate.ToString();

            // The index attribute, not the element's position, tells the loader which of the seven
            // item and value pairs this is; OpenXML_Production ignores any other index.
            XmlElement xmlEdi01 = xmlDoc.CreateElement("edititem");
            xmlEdi01.SetAttribute("value", payment.value01.ToString());
            xmlEdi01.SetAttribute("index", "1");
            xmlEdi01.SetAttribute("item", payment.item01);
            xmlPayment.AppendChild(xmlEdi01);

            XmlElement xmlEdi02 = xmlDoc.CreateElement("edititem");
            xmlEdi02.SetAttribute("value", payment.value02.ToString());
            xmlEdi02.SetAttribute("index", "2");
            xmlEdi02.SetAttribute("item", payment.item02);
            xmlPayment.AppendChild(xmlEdi02);

            XmlElement xmlEdi03 = xmlDoc.CreateElement("edititem");
            xmlEdi03.SetAttribute("value", payment.value03.ToString());
            xmlEdi03.SetAttribute("index", "3");
            xmlEdi03.SetAttribute("item", payment.item03);
            xmlPayment.AppendChild(xmlEdi03);

            XmlElement xmlEdi04 = xmlDoc.CreateElement("edititem");
            xmlEdi04.SetAttribute("value", payment.value04.ToString());
            xmlEdi04.SetAttribute("index", "4");
            xmlEdi04.SetAttribute("item", payment.item04);
            xmlPayment.AppendChild(xmlEdi04);

            XmlElement xmlEdi05 = xmlDoc.CreateElement("edititem");
            xmlEdi05.SetAttribute("value", payment.value05.ToString());
            xmlEdi05.SetAttribute("index", "5");
            xmlEdi05.SetAttribute("item", payment.item05);
            xmlPayment.AppendChild(xmlEdi05);

            XmlElement xmlEdi06 = xmlDoc.CreateElement("edititem");
            xmlEdi06.SetAttribute("value", payment.value06.ToString());
            xmlEdi06.SetAttribute("index", "6");
            xmlEdi06.SetAttribute("item", payment.item06);
            xmlPayment.AppendChild(xmlEdi06);

            XmlElement xmlEdi07 = xmlDoc.CreateElement("edititem");
            xmlEdi07.SetAttribute("value", payment.value07.ToString());
            xmlEdi07.SetAttribute("index", "7");
            xmlEdi07.SetAttribute("item", payment.item07);
            xmlPayment.AppendChild(xmlEdi07);

            XmlElement xmlCapa = xmlDoc.CreateElement("capa");
            XmlElement xmlMachinecount = xmlDoc.CreateElement("machinecount");
            XmlElement xmlCmt_per_machine = xmlDoc.CreateElement("cmt_per_machine");
            XmlElement xmlWorkday_per_month = xmlDoc.CreateElement("workday_per_month");
            XmlElement xmlTreatmentcost = xmlDoc.CreateElement("treatmentcost");
            XmlElement xmlPolyloss = xmlDoc.CreateElement("polyloss");
            XmlElement xmlNylonloss = xmlDoc.CreateElement("nylonloss");
            XmlElement xmlspanloss = xmlDoc.CreateElement("spanloss");
            XmlElement xmlPolytreatmentloss = xmlDoc.CreateElement("polytreatmentloss");
            XmlElement xmlNylontreatmentloss = xmlDoc.CreateElement("nylontreatmentloss");
            XmlElement xmlspantreatmentloss = xmlDoc.CreateElement("spantreatmentloss");
            XmlElement xmlRawloss = xmlDoc.CreateElement("rawloss");
            XmlElement xmlRawmargin = xmlDoc.CreateElement("rawmargin");
            XmlElement xmlTreatmentloss = xmlDoc.CreateElement("treatmentloss");
            XmlElement xmlTreatmentmargin = xmlDoc.CreateElement("treatmentmargin");

            xmlPayment.AppendChild(xmlCapa);
            xmlPayment.AppendChild(xmlMachinecount);
            xmlPayment.AppendChild(xmlCmt_per_machine);
            xmlPayment.AppendChild(xmlWorkday_per_month);
            xmlPayment.AppendChild(xmlTreatmentcost);
            xmlPayment.AppendChild(xmlPolyloss);
            xmlPayment.AppendChild(xmlNylonloss);
            xmlPayment.AppendChild(xmlspanloss);
            xmlPayment.AppendChild(xmlPolytreatmentloss);
            xmlPayment.AppendChild(xmlNylontreatmentloss);
            xmlPayment.AppendChild(xmlspantreatmentloss);
            xmlPayment.AppendChild(xmlRawloss);
            xmlPayment.AppendChild(xmlRawmargin);
            xmlPayment.AppendChild(xmlTreatmentloss);
            xmlPayment.AppendChild(xmlTreatmentmargin);

            xmlCapa.InnerText = payment.capa.ToString();
            xmlMachinecount.InnerText = payment.machinecount.ToString();
            xmlCmt_per_machine.InnerText = payment.cmt_per_machine.ToString();
            xmlWorkday_per_month.InnerText = payment.workday_per_month.ToString();
            xmlTreatmentcost.InnerText = payment.treatmentcost.ToString();
            xmlPolyloss.InnerText = payment.polyloss.ToString();
            xmlNylonloss.InnerText = payment.nylonloss.ToString();
            xmlspanloss.InnerText = payment.spanloss.ToString();
            xmlPolytreatmentloss.InnerText = payment.polytreatmentloss.ToString();
            xmlNylontreatmentloss.InnerText = payment.nylontreatmentloss.ToString();
            xmlspantreatmentloss.InnerText = payment.spantreatmentloss.ToString();
            xmlRawloss.InnerText = payment.rawloss.ToString();
            xmlRawmargin.InnerText = payment.rawmargin.ToString();
            xmlTreatmentloss.InnerText = payment.treatmentloss.ToString();
            xmlTreatmentmargin.InnerText = payment.treatmentmargin.ToString();

            //yarn
            XmlElement xmlYarns = xmlDoc.CreateElement("yarninfos");
            subRoot.AppendChild(xmlYarns);

            XmlElement xmlBone = xmlDoc.CreateElement("bone");
            XmlElement xmlBeam = xmlDoc.CreateElement("beam");
            XmlElement xmlTotalBone = xmlDoc.CreateElement("totalbone");

            xmlYarns.AppendChild(xmlBone);
            xmlYarns.AppendChild(xmlBeam);
            xmlYarns.AppendChild(xmlTotalBone);
        }
        #endregion
        #endregion

        #region openCost
        /// <summary>
        /// Reads a file written by SaveCost into the payment info and applies it with one
        /// TCASetPayment action. A complete version-1 file is 4 + 2 × 8 + 8 × 128 + 8 × 8 + 14 × 8
        /// = 1220 bytes. Fields are read in the exact order SaveCost writes them, and the empty
        /// eighth text slot and eighth value are read and dropped. The FileStream opens before the
        /// try, so a missing file throws to the caller instead of showing the message box.
        /// </summary>
        public void OpenCost(String fileName)
        {
            var data = ProjectManager.Inst.Project.Production.PaymentInfo;
            BinaryReader br = new BinaryReader(new FileStream(fileName, FileMode.Open));
            try
            {
                int version = br.ReadInt32();
                // A stored version below 1 reads nothing further, and the unchanged payment info
                // is still applied after the finally.
                if (version >= 1)
                {
                    data.exchangerate = br.ReadDouble();
                    data.workday_per_month = br.ReadDouble();
                    data.item01 = GetCostString(br);
                    data.item02 = GetCostString(br);
                    data.item03 = GetCostString(br);
                    data.item04 = GetCostString(br);
                    data.item05 = GetCostString(br);

                    data.item06 = GetCostString(br);
                    data.item07 = GetCostString(br);
                    // Reads and drops the eighth 128-byte slot so the values that follow line up.
                    GetCostString(br);
                    data.value01 = br.ReadDouble();
                    data.value02 = br.ReadDouble();
                    data.value03 = br.ReadDouble();
                    data.value04 = br.ReadDouble();
                    data.value05 = br.ReadDouble();
                    data.value06 = br.ReadDouble();
                    data.value07 = br.ReadDouble();
                    // Drops the eighth value slot for the same reason.
                    br.ReadDouble();

                    data.polyloss = br.ReadDouble();
                    data.spanloss = br.ReadDouble();
                    data.nylonloss = br.ReadDouble();
                    data.polytreatmentloss = br.ReadDouble();
                    data.spantreatmentloss = br.ReadDouble();
                    data.nylontreatmentloss = br.ReadDouble();
                    data.capa = br.ReadDouble();
                    data.machinecount = br.ReadDouble();
                    data.cmt_per_machine = br.ReadDouble();
                    data.rawloss = br.ReadDouble();
                    data.rawmargin = br.ReadDouble();
                    data.treatmentcost = br.ReadDouble();
                    data.treatmentloss = br.ReadDouble();
                    data.treatmentmargin = br.ReadDouble();
                    
                }
            }
            catch (IOException)
            {
                System.Windows.Forms.MessageBox.Show("something wrong in this .cst file");
                // data is a copy, so what was read of a short or damaged file is dropped here.
                // EndOfStreamException derives from IOException and lands in this catch.
                return;
            }
            finally
            {
                br.Close();
            }

            // Reached only when the reads finished without an IOException; one action applies all
            // fields together.
            var act = TCClr.Action.AProductionChange.TCASetPayment(data);
            Manager.ActionManager.Inst.DoAction(act);
        }
        /// <summary>
        /// This always takes the full 128 bytes and drops the zero padding that SaveCost wrote.
        /// </summary>
        private string GetCostString(BinaryReader stream)
        {
            byte[] arr = new byte[128];
            stream.Read(arr, 0, 128);
            // Encoding.Default has to be the same encoding GetCostByteArray used, or names with
            // non-ASCII characters come back altered.
            return Encoding.Default.GetString(arr).TrimEnd('\0');
        }
        #endregion
        #region openProject
        /// <summary>
        /// Returns false only when the file dialog is cancelled, and leaves the project open. A
        /// project that is closed for the new file takes its render images, the simulation image
        /// and the Jacquard data with it. Choosing Cancel on the save prompt returns true and
        /// leaves the current project untouched.
        /// </summary>
        public bool OpenProject()
        {
        	String path = "C:\\ObnoRel\\TexTricot3.2\\tricot\\example";

            // The open filter offers .trc, which SaveProject does not; FilterIndex 1 preselects
            // .ftdr.
            var openDialog = new System.Windows.Forms.OpenFileDialog();
            openDialog.InitialDirectory = path;
            openDialog.DefaultExt = "*.xml";
            openDialog.Title = "Select Open Files";
            openDialog.Filter = "TexDoublRaschel(*.ftdr)|*.ftdr|Tricot(*.trc)|*.trc|TexDoublRaschel(*.xml)|*.xml|Machine(*.R2)|*.R2|All Files(*.*)|*.*";
            openDialog.FilterIndex = 1;
            openDialog.AddExtension = false;

            if (openDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var project = ProjectManager.Inst.Project;
                // With no open project, the prompt and cleanup are skipped and the file is loaded
                // straight away.
                if (project != null)
                {
                    //Notice to save data
                    System.Windows.Forms.DialogResult result =
                        System.Windows.Forms.MessageBox.Show("There is data in use.Do you want to save it?",
                        "", System.Windows.Forms.MessageBoxButtons.YesNoCancel);

                    //When user wants to save
                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        // SaveProject shows its own save dialog. Cancelling that one does not stop
                        // the open, and the current project is still destroyed below.
                        Inst.SaveProject(project);
                    }
                    //When user choices to cancel
                    else if (result == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return true;
                    }

                    // Each project type closes its own forms before the project is destroyed.
                    // Tricot closes the chainlink form for the selected entry; double raschel
                    // closes that one and the one for back bar 0; Jacquard closes the back bar 0
                    // chainlink form and the Jacquard design form. A project type matching none of
                    // the three is not destroyed here, though CleanUpProject still runs.
                    if (project.Environment.ProjectType == TCProjectType.TRICOT)
                    {
                        var context = ProjectManager.Inst.Context;
                        var e = new FormManager.FormSelectionArgs();
                        e.entry = context.SelectedEntry;

                        FormManager.Inst.CloseForm<global::TexTricot.Forms.ChainlinkDesignForm>(e);
                        ProjectManager.Inst.DestroyProject();
                    }
                    else if (project.Environment.ProjectType == TCProjectType.DOUBLE_RASCHEL)
                    {
                        var context = ProjectManager.Inst.Context;
                        var e = new FormManager.FormSelectionArgs();
                        e.entry = context.SelectedEntry;

                        FormManager.Inst.CloseForm<global::TexTricot.Forms.ChainlinkDesignForm>(e);

                        // A new args object with its entry set to back bar 0, so the second close
                        // targets a different form than the selected entry.
                        e = new FormManager.FormSelectionArgs();
                        e.entry.Face = TCBarFace.BACK;
                        e.entry.Index = 0;
                        FormManager.Inst.CloseForm<global::TexTricot.Forms.ChainlinkDesignForm>(e);
                        ProjectManager.Inst.DestroyProject();
                    }
                    else if (project.Environment.ProjectType == TCProjectType.JACQUARD)
                    {
                        var context = ProjectManager.Inst.Context;

                        var e = new FormManager.FormSelectionArgs();
                        e.entry.Face = TCBarFace.BACK;
                        e.entry.Index = 0;
                        FormManager.Inst.CloseForm<global::TexTricot.Forms.ChainlinkDesignForm>(e);
                        FormManager.Inst.CloseForm<global::TexTricot.Forms.JacquardDesginSimple>(null);

                        ProjectManager.Inst.DestroyProject();
                    }
                    CleanUpProject();
                }
                // SafeFileName is the name without its folder. It is set before loading, so it
                // stays even when the extension matches no loader.
                ProjectManager.Inst.Name = openDialog.SafeFileName;
                //Load each file extension
                String fileExtension = Path.GetExtension(openDialog.FileName);
                // Dispatch is case-sensitive. An extension matching none of these loads nothing,
                // yet true is still returned after the old project has already been destroyed.
                if (fileExtension == ".xml")
                    OpenXML(openDialog.FileName);
                else if (fileExtension == ".ftdr")
                    OpenFTDR(openDialog.FileName);
                else if (fileExtension == ".R2")
                    OpenR2Hide(openDialog.FileName);
                else if (fileExtension == ".trc")
                    OpenTRC(openDialog.FileName);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The two bitmap names are relative, so they resolve against the current working
        /// directory, while the simulation image uses the base-directory path. File.Delete does
        /// nothing when a file does not exist.
        /// </summary>
        private void CleanUpProject()
        {
            File.Delete("renderpanel_front.bmp");
            File.Delete("renderpanel_back.bmp");
            File.Delete(FileManager.SIM_IMAGE_PATH);
            ProjectManager.Inst.Jacquard = null;
        }

        /// <summary>
        /// Opens the zip read-only and passes each entry's stream to LoadXML in archive order.
        /// SaveFTDR writes one entry, "0"; an archive with several entries loads each in turn, and
        /// each environment section creates a new project, so the last one ends up current.
        /// </summary>
        public void OpenFTDR(string filePath)
        {
            using (var archive = ZipFile.Open(filePath, ZipArchiveMode.Read))
            {
                foreach (var entry in archive.Entries)
                {
                    // LoadXML closes the entry stream in its finally, before the next entry is
                    // opened.
                    LoadXML(entry.Open());
                }
            }
        }
        /// <summary>
        /// .R2 files opened through the dialog are read as the .ftdr zip, matching what SaveR2Hide
        /// writes.
        /// </summary>
        public void OpenR2Hide(string filename)
        {
            OpenFTDR(filename);
        }
        /// <summary>
        /// LoadXML takes over the FileStream and closes it, also when parsing fails.
        /// </summary>
        public void OpenXML(string filePath)
        {
            LoadXML(new FileStream(filePath, FileMode.Open));
        }
        /// <summary>
        /// Parses the whole stream, then walks the children of the project element in document
        /// order and hands each known section to its reader, skipping unknown names. Environment
        /// has to come first because it creates the project the later sections change, which the
        /// order written by SaveXML gives. There is no catch, so a parse error or a missing element
        /// reaches the caller after the stream is closed.
        /// </summary>
        private void LoadXML(Stream inStream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With a null XmlResolver, external resources such as a referenced DTD are not fetched
            // while loading.
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.Load(inStream);

                // DocumentElement is the root element; a file without a project child makes the
                // indexer return null, and the foreach throws NullReferenceException.
                foreach (XmlNode node in xmlDoc.DocumentElement["project"].ChildNodes)
                {
                    switch (node.Name) {
                        case "environment":
                            OpenXML_Environment(node);
                            break;
                        case "yarns":
                            OpenXML_Yarns(node);
                            break;
                        case "guidebar":
                            OpenXML_GuideBar(node);
                            break;
                        case "chainlinks":
                            OpenXML_Chainlinks(node);
                            break;
                        case "simulationInfo":
                            OpenXML_SimulationInfo(node);
                            break;
                        case "production":
                            OpenXML_Production(node);
                            break;
                        default:
                            break;
                    }
                }
            }
            finally
            {
                inStream.Close();
            }
        }
        /// <summary>
        /// Creates a new project of the stored type, then applies course, WPI, CPC and width
        /// through actions. An unrecognised type name creates no project, and the actions then work
        /// on whatever ProjectManager.Inst.Project already holds.
        /// </summary>
        private void OpenXML_Environment(XmlNode environmentNode)
        {
            XmlNodeList childNodes = environmentNode.ChildNodes;

            //Create the project with project type
            XmlNode projectType = environmentNode["Project_type"];
            // A missing Project_type element or type attribute throws NullReferenceException here,
            // before any project is created.
            if (projectType.Attributes["type"].Value == "Tricot")
                ProjectManager.Inst.CreateNewProject(TCProjectType.TRICOT);
            else if (projectType.Attributes["type"].Value == "DoubleRaschel")
                ProjectManager.Inst.CreateNewProject(TCProjectType.DOUBLE_RASCHEL);
            else if (projectType.Attributes["type"].Value == "RaschelJacquard")
                ProjectManager.Inst.CreateNewProject(TCProjectType.JACQUARD);

            var env = ProjectManager.Inst.Project.Environment;

            // Every child is visited, including Project_type, which falls through to the default
            // case.
            foreach (XmlNode attribute in childNodes)
            {
                switch (attribute.Name)
                {
                    case "Course":
                        // Values come from the value attribute; int.Parse and float.Parse throw on
                        // text they cannot parse, which stops the load with the project partly
                        // filled.
                        var envCourseAction = TCClr.Action.AEnvChange.TCAChangeCourse(int.Parse(attribute.Attributes["value"].InnerText));
                        Manager.ActionManager.Inst.DoAction(envCourseAction);
                        break;
                    case "WPI":
                        var envWPIAction = TCClr.Action.AEnvChange.TCAChangeWPI(int.Parse(attribute.Attributes["value"].InnerText));
                        Manager.ActionManager.Inst.DoAction(envWPIAction);
                        break;
                    case "CPC":
                        var envCPCAction = TCClr.Action.AEnvChange.TCAChangeCPC(float.Parse(attribute.Attributes["value"].InnerText));
                        Manager.ActionManager.Inst.DoAction(envCPCAction);
                        break;
                    case "Width":
                        var envWidthAction = TCClr.Action.AEnvChange.TCAChangeWidth(float.Parse(attribute.Attributes["value"].InnerText));
                        Manager.ActionManager.Inst.DoAction(envWidthAction);
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Recreates yarns by position. Index 0 is expected to exist in the new project, and each
        /// later yarn element first adds one yarn. The TCYarnInfo taken once from the yarn is
        /// changed field by field and resent with TCASetInfo after each change, so each resend
        /// carries all the info fields set so far.
        /// </summary>
        private void OpenXML_Yarns(XmlNode yarnsNode)
        {
            var yarns = new TCYarns(ProjectManager.Inst.Project);

            XmlNodeList yarnNodes = yarnsNode.ChildNodes;
            for (int i = 0; i < yarnNodes.Count; i++)
            {
                XmlNode yarnNode = yarnNodes[i];

                if (i != 0)
                {
                    var act = TCClr.Action.AYarnChange.TCAAddYarn();
                    Manager.ActionManager.Inst.DoAction(act);
                }

                TCYarn yarn = yarns.GetYarn(i);
                TCYarnInfo info = yarn.YarnInfo;
                
                var action = TCClr.Action.AYarnChange.TCASetName(i, yarnNode["name"].InnerText);
                Manager.ActionManager.Inst.DoAction(action);
                     
                action = TCClr.Action.AYarnChange.TCASetCode(i, yarnNode["code"].InnerText);
                Manager.ActionManager.Inst.DoAction(action);

                action = TCClr.Action.AYarnChange.TCASetMaker(i, yarnNode["maker"].InnerText);
                Manager.ActionManager.Inst.DoAction(action);

                // float.Parse uses the current culture, matching the ToString used by
                // SaveXML_Yarns on the same machine.
                info.Thickness = float.Parse(yarnNode["thickness"].InnerText);
                action = TCClr.Action.AYarnChange.TCASetInfo(i, info);
                Manager.ActionManager.Inst.DoAction(action);

                info.Filaments = int.Parse(yarnNode["filaments"].InnerText);
                action = TCClr.Action.AYarnChange.TCASetInfo(i, info);
                Manager.ActionManager.Inst.DoAction(action);
              
                TCYarnColor yarnColor = yarn.YarnColor;
                // R, G and B come from attributes of the RGB element inside yarncolor; a missing
                // element or attribute throws NullReferenceException.
                int r = int.Parse(yarnNode["yarncolor"]["RGB"].Attributes["R"].Value);
                int g = int.Parse(yarnNode["yarncolor"]["RGB"].Attributes["G"].Value);
                int b = int.Parse(yarnNode["yarncolor"]["RGB"].Attributes["B"].Value);
                Color c = Color.FromArgb(r, g, b);

                // The color object taken from the yarn is updated and then sent back whole with
                // TCASetColor.
                yarnColor.SetColorWithRGB(c);
                action = TCClr.Action.AYarnChange.TCASetColor(i, yarnColor);
                Manager.ActionManager.Inst.DoAction(action);
              
                info.Contraction = float.Parse(yarnNode["contraction"].InnerText);
                action = TCClr.Action.AYarnChange.TCASetInfo(i, info);
                Manager.ActionManager.Inst.DoAction(action);
                  
                info.Reflection = float.Parse(yarnNode["reflection"].InnerText);
                action = TCClr.Action.AYarnChange.TCASetInfo(i, info);
                Manager.ActionManager.Inst.DoAction(action);

                info.Transparency = float.Parse(yarnNode["transparency"].InnerText);
                action = TCClr.Action.AYarnChange.TCASetInfo(i, info);
                Manager.ActionManager.Inst.DoAction(action);

                // Text names map back to enum members, matching the names SaveXML_Yarns writes;
                // "P" is POLYESTER and "N" is NYLON.
                switch (yarnNode["material"].InnerText) {
                    case "None":
                        action = TCClr.Action.AYarnChange.TCASetMaterial(i, TCYarnMaterial.YARN_NONE);
                        break;
                    case "P":
                        action = TCClr.Action.AYarnChange.TCASetMaterial(i, TCYarnMaterial.POLYESTER);
                        break;
                    case "N":
                        action = TCClr.Action.AYarnChange.TCASetMaterial(i, TCYarnMaterial.NYLON);
                        break;
                    case "Spandex":
                        action = TCClr.Action.AYarnChange.TCASetMaterial(i, TCYarnMaterial.SPANDEX);
                        break;
                    case "Cotton":
                        action = TCClr.Action.AYarnChange.TCASetMaterial(i, TCYarnMaterial.COTTON);
                        break;
                    case "DirectInput":
                        action = TCClr.Action.AYarnChange.TCASetMaterial(i, TCYarnMaterial.DIRECT_INPUT);
                        break;
                }
                Manager.ActionManager.Inst.DoAction(action);

                // SPK, BRT, PDD and SDY map to the members SP, BT, PD and SPNDXY; these pairs have
                // to stay in step with the array in SaveXML_Yarns.
                switch (yarnNode["type"].InnerText) {
                    case "None":
                        action = TCClr.Action.AYarnChange.TCASetType(i, TCYarnType.YARNTYPE_None);
                        break;
                    case "SD":
                        action = TCClr.Action.AYarnChange.TCASetType(i, TCYarnType.SD);
                        break;
                    case "FD":
                        action = TCClr.Action.AYarnChange.TCASetType(i, TCYarnType.FD);
                        break;
                    case "CD":
                        action = TCClr.Action.AYarnChange.TCASetType(i, TCYarnType.CD);
                        break;
                    case "SPK":
                        action = TCClr.Action.AYarnChange.TCASetType(i, TCYarnType.SP);
                        break;
                    case "BRT":
                        action = TCClr.Action.AYarnChange.TCASetType(i, TCYarnType.BT);
                        break;
                    case "PDD":
                        action = TCClr.Action.AYarnChange.TCASetType(i, TCYarnType.PD);
                        break;
                    case "SDY":
                        action = TCClr.Action.AYarnChange.TCASetType(i, TCYarnType.SPNDXY);
                        break;
                    case "AMT":
                        action = TCClr.Action.AYarnChange.TCASetType(i, TCYarnType.AMT);
                        break;
                    case "DI":
                        action = TCClr.Action.AYarnChange.TCASetType(i, TCYarnType.DIRECT_INPUT);
                        break;
                    default:
                        break;
                }
                Manager.ActionManager.Inst.DoAction(action);

                info.Cost = float.Parse(yarnNode["cost"].InnerText);
                action = TCClr.Action.AYarnChange.TCASetInfo(i, info);
                Manager.ActionManager.Inst.DoAction(action);
                	
                action = TCClr.Action.AYarnChange.TCASetDate(i, yarnNode["commitdate"].InnerText);
                Manager.ActionManager.Inst.DoAction(action);
            }
        }
        /// <summary>
        /// Sets the per-face complete-needle values and the auto flag, then adds one tricot bar per
        /// bar element and fills its start point, threading, capacity and calc data through
        /// actions. Bars are added in document order with their stored face and index, so with
        /// SaveXML_GuideBar's layout each face's bars arrive as 0, 1, 2 in turn.
        /// </summary>
        private void OpenXML_GuideBar(XmlNode guidebarNode)
        {
            var project = ProjectManager.Inst.Project;
            var context = ProjectManager.Inst.Context;
            var environment = project.Environment;
            var guidebar = project.GuideBars;

            XmlNode XmlInfo = guidebarNode["bar_info"];

            int totalBarCount = int.Parse(XmlInfo.Attributes["total"].Value);
            int frontBarCount = int.Parse(XmlInfo["frontbar"].Attributes["value"].Value);
            int pileBarCount = int.Parse(XmlInfo["pilebar"].Attributes["value"].Value);
            int backBarCount = int.Parse(XmlInfo["backbar"].Attributes["value"].Value);

            int frontCompleteNeedle = int.Parse(XmlInfo["frontbar"].Attributes["complete"].Value);
            int pileCompleteNeedle = int.Parse(XmlInfo["pilebar"].Attributes["complete"].Value);
            int backCompleteNeedle = int.Parse(XmlInfo["backbar"].Attributes["complete"].Value);

            // Complete-needle values are applied for all three faces, also for faces with no bars.
            var act = TCClr.Action.ATricotChange.TCAChangeCompNeedle(TCBarFace.FRONT, frontCompleteNeedle);
            Manager.ActionManager.Inst.DoAction(act);
            act = TCClr.Action.ATricotChange.TCAChangeCompNeedle(TCBarFace.PILE, pileCompleteNeedle);
            Manager.ActionManager.Inst.DoAction(act);
            act = TCClr.Action.ATricotChange.TCAChangeCompNeedle(TCBarFace.BACK, backCompleteNeedle);
            Manager.ActionManager.Inst.DoAction(act);

            // When the auto attribute is missing, the null attribute throws inside the try, the
            // exception is swallowed, and the auto-calc setting stays as it was. An exception from
            // the action itself is swallowed the same way.
            try
            {
                bool auto = bool.Parse(XmlInfo.Attributes["auto"].Value);
                act = TCClr.Action.ATricotChange.TCAChangeAutoCalc(auto);
                Manager.ActionManager.Inst.DoAction(act);
            }
            catch (Exception)
            {

            }

            // bars
            foreach (XmlNode barNode in guidebarNode["bars"].ChildNodes) 
            {
                TCBarFace face;
                
                int index = int.Parse(barNode.Attributes["index"].Value);
                // A face name other than front, pile or back ends the whole method with return, so
                // that bar and every later bar are left out.
                if (barNode.Attributes["face"].Value == "front") 
                    face = TCBarFace.FRONT;
                else if (barNode.Attributes["face"].Value == "pile") 
                    face = TCBarFace.PILE;
                else if (barNode.Attributes["face"].Value == "back") 
                    face = TCBarFace.BACK;
                else 
                    return;

                // The bar is added at its stored face and index before any of its data is set; the
                // actions below address it by that same pair.
                var actb = TCClr.Action.AGuideChange.TCAAddBar(face, index, TCBarType.TRICOT_BAR);
                Manager.ActionManager.Inst.DoAction(actb);

                project = ProjectManager.Inst.Project;
                var bar = ProjectManager.Inst.Context.GetBarAs<TCTricotBar>(project, face, index);

                XmlNode threadingNode = barNode["threading"];

                int xStart = int.Parse(threadingNode.Attributes["xstart"].Value);
                act = TCClr.Action.ATricotChange.TCAChangeStart(face, index, xStart);
                Manager.ActionManager.Inst.DoAction(act);

                // The first inout run overwrites position 0 with TCAChangeThreadData, and later
                // runs are appended with TCAAddThread at their position, so a new bar is expected
                // to start with one run. Two stored runs give a change at 0 and an add at 1.
                int threadItemCounter = 0;
                foreach (XmlNode threadNode in threadingNode.ChildNodes) 
                {
                    // A new thread object per inout element, so no field carries over from the
                    // previous run.
                    TCTricotThread thread = new TCTricotThread();
                    thread.IsThreadIn = bool.Parse(threadNode.Attributes["type"].Value);
                    thread.Count = int.Parse(threadNode.Attributes["count"].Value);
                    thread.YarnIndex = int.Parse(threadNode.Attributes["yarn"].Value);
                    thread.IsTransparent = bool.Parse(threadNode.Attributes["transparent"].Value);

                    if (threadItemCounter == 0) {
                        act = TCClr.Action.ATricotChange.TCAChangeThreadData(face, index, threadItemCounter, thread);
                        Manager.ActionManager.Inst.DoAction(act);
                    }
                    else {
                        act = TCClr.Action.ATricotChange.TCAAddThread(face, index, threadItemCounter, thread);
                        Manager.ActionManager.Inst.DoAction(act);
                    }
                    threadItemCounter++;
                }

                XmlNode capNode = barNode["capacity"];
                // capacity and calc are optional; when either element is missing, the bar keeps
                // the values it got when it was added.
                if (capNode != null) 
                {
                    TCCapacityInfo cap = new TCCapacityInfo();
                    cap.USE = int.Parse(capNode.Attributes["use"].Value);
                    cap.Beam = int.Parse(capNode.Attributes["beam"].Value);
                    cap.TotalUSE = int.Parse(capNode.Attributes["totaluse"].Value);
                    cap.GPY = double.Parse(capNode.Attributes["gpy"].Value);
                    cap.MPY = double.Parse(capNode.Attributes["mpy"].Value);
                    cap.Percent = double.Parse(capNode.Attributes["percent"].Value);
                    cap.MMPerRack = int.Parse(capNode.Attributes["mmperrack"].Value);
                    act = TCClr.Action.ATricotChange.TCAChangeCapacity(face, index, cap);
                    Manager.ActionManager.Inst.DoAction(act);
                }
                
                XmlNode calcNode = barNode["calc"];
                if (calcNode != null) 
                {
                    TCCalcInfo calcInfo = new TCCalcInfo();
                    calcInfo.formula = int.Parse(calcNode.Attributes["formula"].Value);
                    calcInfo.noTension = bool.Parse(calcNode.Attributes["notension"].Value);
                    calcInfo.showRunin = bool.Parse(calcNode.Attributes["showrunin"].Value);
                    act = TCClr.Action.ATricotChange.TCAChangeCalc(face, index, calcInfo);
                    Manager.ActionManager.Inst.DoAction(act);
                }
            }
        }
        /// <summary>
        /// Copies lapping (Y, X1, X2) and setting values from each course element into the
        /// chainlink at the same position, and applies them with one lapping and one setting action
        /// per course. Chainlinks and courses are matched by their position in the node lists.
        /// </summary>
        private void OpenXML_Chainlinks(XmlNode chainlinkNode)
        {
            var project = ProjectManager.Inst.Project;
            var context = ProjectManager.Inst.Context;
            var environment = project.Environment;
            var guidebar = project.GuideBars;
            var chainlinks = project.Chainlinks;

            XmlNodeList chainlinkNodeList = chainlinkNode.ChildNodes;

            for (int i = 0; i < chainlinkNodeList.Count; i++) 
            {
                XmlNodeList coursesNodeList = chainlinkNodeList[i]["courses"].ChildNodes;

                var chainlink = chainlinks.GetChainlink(i);

                for (int iCourse = 0; iCourse < coursesNodeList.Count; iCourse++) 
                {
                    TCCourseLapping lapping = chainlink.GetLapping(iCourse);
                    TCCourseSetting setting = chainlink.GetSetting(iCourse);
                    lapping.Y = int.Parse(coursesNodeList[iCourse].Attributes["y"].Value);
                    lapping.X1 = int.Parse(coursesNodeList[iCourse].Attributes["x1"].Value);
                    lapping.X2 = int.Parse(coursesNodeList[iCourse].Attributes["x2"].Value);
                    setting.MMRack = int.Parse(coursesNodeList[iCourse].Attributes["mmrack"].Value);
                    setting.RunIn = int.Parse(coursesNodeList[iCourse].Attributes["runin"].Value);
                    setting.Raise = bool.Parse(coursesNodeList[iCourse].Attributes["raise"].Value);
                    setting.Force = bool.Parse(coursesNodeList[iCourse].Attributes["force"].Value);
                    setting.Sharding = bool.Parse(coursesNodeList[iCourse].Attributes["sharding"].Value);
                    setting.Looping = bool.Parse(coursesNodeList[iCourse].Attributes["loop"].Value);

                    var act = TCClr.Action.AChainlinkChange.TCASetLapping(i, lapping);
                    Manager.ActionManager.Inst.DoAction(act);
                    act = TCClr.Action.AChainlinkChange.TCASetSetting(i, iCourse, setting);
                    Manager.ActionManager.Inst.DoAction(act);
                    // Bar capacities are recalculated after each course, not once at the end: 4
                    // chainlinks of 100 courses make 400 recalculations, so load time grows with
                    // chainlinks × courses.
                    project.GuideBars.SetEveryBarsCapacity();
                }
            }
        }
        /// <summary>
        /// Sets zoom, width, CPC and fuzz directly on a TCSimEnvironment built on the current
        /// project, without actions; unknown elements are skipped.
        /// </summary>
        private void OpenXML_SimulationInfo(XmlNode simulationInfo)
        {
            var simEnv = new TCSimEnvironment(ProjectManager.Inst.Project);

            foreach (XmlNode attribute in simulationInfo.ChildNodes)
            {
                switch (attribute.Name)
                {
                    case "zoom":
                        simEnv.SetZoom(float.Parse(attribute.Attributes["value"].Value));
                        break;
                    case "width":
                        simEnv.SetWidth(float.Parse(attribute.Attributes["value"].Value));
                        break;
                    case "cpc":
                        simEnv.SetCPC(float.Parse(attribute.Attributes["value"].Value));
                        break;
                    case "fuzz":
                        simEnv.SetFuzz(int.Parse(attribute.Attributes["value"].Value));
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Fills the fabric, machine and payment info objects from their child elements by name,
        /// then applies each group with one action, in the order fabric, machine, payment. Payment
        /// edititem elements are routed by their index attribute to item and value pairs 1 to 7. A
        /// missing fabric, machine or payment element throws NullReferenceException when its
        /// children are enumerated.
        /// </summary>
        private void OpenXML_Production(XmlNode productionNode)
        {
            var project = ProjectManager.Inst.Project;

            var production = new TCProduction(project);

            var fabric = production.FabricInfo;
            var machine = production.MachineInfo;
            var payment = production.PaymentInfo;

            XmlElement productionFabric = productionNode["fabric"];
            XmlNode productionMachine = productionNode["machine"];
            XmlNode productionPayment = productionNode["payment"];
            XmlNode productionYarninfo = productionNode["yarninfo"];

            foreach (XmlNode attribute in productionFabric.ChildNodes)
            {
                switch (attribute.Name)
                {
                    case "name":
                        fabric.Name = attribute.InnerText;
                        break;
                    case "code":
                        fabric.Code = attribute.InnerText;
                        break;
                    case "department":
                        fabric.Department = attribute.InnerText;
                        break;
                    case "date":
                        fabric.Date = attribute.InnerText;
                        break;
                    case "testweight":
                        fabric.TestWeight = float.Parse(attribute.InnerText);
                        break;
                    case "testwidth":
                        fabric.TestWidth = float.Parse(attribute.InnerText);
                        break;
                    case "testheight":
                        fabric.TestHeight = float.Parse(attribute.InnerText);
                        break;
                    case "cutyard":
                        // cutyard, efficiency, rpm and fabricquantity go through int.Parse, so
                        // text with a decimal point fails here.
                        fabric.CutYard = int.Parse(attribute.InnerText);
                        break;
                    case "description":
                        fabric.Description = attribute.InnerText;
                        break;
                    default:
                        break;
                }
            }
            var act = TCClr.Action.AProductionChange.TCASetFabric(fabric);
            Manager.ActionManager.Inst.DoAction(act);

            foreach (XmlNode attribute in productionMachine.ChildNodes)
            {
                switch (attribute.Name)
                {
                    case "name":
                        machine.Name = attribute.InnerText;
                        break;
                    case "runtime":
                        machine.Runtime = float.Parse(attribute.InnerText);
                        break;
                    case "efficiency":
                        machine.Efficiency = int.Parse(attribute.InnerText);
                        break;
                    case "rpm":
                        machine.RPM = int.Parse(attribute.InnerText);
                        break;
                    case "fabricquantity":
                        machine.Quantity = int.Parse(attribute.InnerText);
                        break;
                    default:
                        break;
                }
            }
            act = TCClr.Action.AProductionChange.TCASetMachine(machine);
            Manager.ActionManager.Inst.DoAction(act);

            foreach (XmlNode attribute in productionPayment.ChildNodes)
            {
                switch (attribute.Name)
                {
                    // Each edititem sets one item name and value pair; an index outside 1 to 7
                    // changes nothing.
                    case "edititem":
                        if (attribute.Attributes["index"].Value == "1")
                        {
                            payment.item01 = attribute.Attributes["item"].Value;
                            payment.value01 = double.Parse(attribute.Attributes["value"].Value);
                        }
                        else if (attribute.Attributes["index"].Value == "2")
                        {
                            payment.item02 = attribute.Attributes["item"].Value;
                            payment.value02 = double.Parse(attribute.Attributes["value"].Value);
                        }
                        else if (attribute.Attributes["index"].Value == "3")
                        {
                            payment.item03 = attribute.Attributes["item"].Value;
                            payment.value03 = double.Parse(attribute.Attributes["value"].Value);
                        }
                        else if (attribute.Attributes["index"].Value == "4")
                        {
                            payment.item04 = attribute.Attributes["item"].Value;
                            payment.value04 = double.Parse(attribute.Attributes["value"].Value);
                        }
                        else if (attribute.Attributes["index"].Value == "5")
                        {
                            payment.item05 = attribute.Attributes["item"].Value;
                            payment.value05 = double.Parse(attribute.Attributes["value"].Value);
                        }
                        else if (attribute.Attributes["index"].Value == "6")
                        {
                            payment.item06 = attribute.Attributes["item"].Value;
                            payment.value06 = double.Parse(attribute.Attributes["value"].Value);
                        }
                        else if (attribute.Attributes["index"].Value == "7")
                        {
                            payment.item07 = attribute.Attributes["item"].Value;
                            payment.value07 = double.Parse(attribute.Attributes["value"].Value);
                        }
                        break;
                    case "exchangerate":
                        payment.exchangerate = double.Parse(attribute.InnerText);
                        break;
                    case "capa":
                        payment.capa = double.Parse(attribute.InnerText);
                        break;
                    case "machinecount":
                        payment.machinecount = double.Parse(attribute.InnerText);
                        break;
                    case "cmt_per_machine":
                        payment.cmt_per_machine = double.Parse(attribute.InnerText);
                        break;
                    case "workday_per_month":
                        payment.workday_per_month = double.Parse(attribute.InnerText);
                        break;
                    case "treatmentcost":
                        payment.treatmentcost = double.Parse(attribute.InnerText);
                        break;
                    case "polyloss":
                        payment.polyloss = double.Parse(attribute.InnerText);
                        break;
                    case "nylonloss":
                        payment.nylonloss = double.Parse(attribute.InnerText);
                        break;
                    case "spanloss":
                        payment.spanloss = double.Parse(attribute.InnerText);
                        break;
                    case "polytreatmentloss":
                        payment.polytreatmentloss = double.Parse(attribute.InnerText);
                        break;
                    case "nylontreatmentloss":
                        payment.nylontreatmentloss = double.Parse(attribute.InnerText);
                        break;
                    case "spantreatmentloss":
                        payment.spantreatmentloss = double.Parse(attribute.InnerText);
                        break;
                    case "rawloss":
                        payment.rawloss = double.Parse(attribute.InnerText);
                        break;
                    case "rawmargin":
                        payment.rawmargin = double.Parse(attribute.InnerText);
                        break;
                    case "treatmentloss":
                        payment.treatmentloss = double.Parse(attribute.InnerText);
                        break;
                    case "treatmentmargin":
                        payment.treatmentmargin = double.Parse(attribute.InnerText);
                        break;
                    default:
                        break;
                }
            }
            act = TCClr.Action.AProductionChange.TCASetPayment(payment);
            Manager.ActionManager.Inst.DoAction(act);
        }
        #endregion
 
        #region openTRC
        /// <summary>
        /// Reads the first section after the jump to offset 25000: a version, four length-prefixed
        /// strings, bar, course and gauge counts, and two doubles for CPC and width. It then
        /// creates a new tricot project, applies course, gauge as WPI, CPC and width, and adds nbar
        /// front tricot bars at indices 0 to nbar − 1. The strings are read only to move past them.
        /// </summary>
        private void OpenTRC_MainData(BinaryReader fs)
        {
            int file_version = ReadInt(fs, "version");
            string filename = ReadString(fs, "filename");
            string product_name = ReadString(fs, "product name");
            string product_code = ReadString(fs, "product code");
            string product_detail = ReadString(fs, "product detail");
            int nbar = ReadInt(fs, "bar");
            int course = ReadInt(fs, "course");
            int nneedle = ReadInt(fs, "gauge");
            double cpc = ReadDouble(fs, "cpc");
            double width = ReadDouble(fs, "width");
            ProjectManager.Inst.CreateNewProject(TCProjectType.TRICOT);
            var envCourseAction = TCClr.Action.AEnvChange.TCAChangeCourse(course);
            Manager.ActionManager.Inst.DoAction(envCourseAction);

            var envWPIAction = TCClr.Action.AEnvChange.TCAChangeWPI(nneedle);
            Manager.ActionManager.Inst.DoAction(envWPIAction);

            // CPC and width pass through (int) before becoming float, so the fraction is dropped
            // toward zero: 12.7 becomes 12 and −3.5 becomes −3.
            var envCPCAction = TCClr.Action.AEnvChange.TCAChangeCPC((float)(int)cpc);
            Manager.ActionManager.Inst.DoAction(envCPCAction);

            var envWidthAction = TCClr.Action.AEnvChange.TCAChangeWidth((float)(int)width);
            Manager.ActionManager.Inst.DoAction(envWidthAction);

            for (int i = 0; i < nbar; i++)
            {
                var act = TCClr.Action.AGuideChange.TCAAddBar(TCBarFace.FRONT,i, TCBarType.TRICOT_BAR);
                Manager.ActionManager.Inst.DoAction(act);

            }
        }

        /// <summary>
        /// Holds the three components split out of a packed color integer by GetRGBFromInt, each in
        /// 0 to 255.
        /// </summary>
        internal struct RGB
        {
            public int r;
            public int g;
            public int b;
        }
        /// <summary>
        /// Takes red from the lowest byte, green from the next and blue from the third, ignoring
        /// the top byte: 0x00336699 gives r = 0x99 (153), g = 0x66 (102), b = 0x33 (51). Masking
        /// with 0xff keeps each component in 0 to 255 even for a negative input, because the mask
        /// drops the sign bits that &gt;&gt;= carries along.
        /// </summary>
        private FileManager.RGB GetRGBFromInt(int tcolor)
        {
            int mask = 0xff;
            FileManager.RGB ret;
            ret.r = tcolor & mask; tcolor >>= 8;
            ret.g = tcolor & mask; tcolor >>= 8;
            ret.b = tcolor & mask; tcolor >>= 8;
            return ret;
        }
        /// <summary>
        /// Reads the metadata section, whose fields depend on its version: 5 adds a
        /// responsible-part string, 2 the test size, weight and cut yard, 4 a counted list of
        /// strings, 6 a logo flag. They are read in file order whatever their thresholds. Only
        /// machine name, efficiency and rpm are copied into the machine info of a TCProduction
        /// built on the project; the other values are read to advance the stream.
        /// </summary>
        private void OpenTRC_MetaData(BinaryReader fs)
        {
            int file_version = ReadInt(fs, "version");
            //info
            string machineName = ReadString(fs, "machine name");
            string time = ReadString(fs, "time");

            if (file_version >= 5)
            {
                string responsiblePart = ReadString(fs, "responsible part");
            }
            int rpm = ReadInt(fs, "rpm");
            double cpc = ReadDouble(fs, "cpc");
            double hours = ReadDouble(fs, "hours");
            int efficiency = ReadInt(fs, "efficiency");
            int countOfwarps = ReadInt(fs, "count of w");
            int yieldPerDay = ReadInt(fs, "yield per day");

            //fabric Info
            if (file_version >= 2)
            {
                double w = ReadDouble(fs, "testw");
                double h = ReadDouble(fs, "testh");
                double weight = ReadDouble(fs, "test weight");
                int cutyard = ReadInt(fs, "cut yard");
            }
            if (file_version >= 4)
            {
                int detal_cnt = ReadInt(fs, "detal cnt");
                // Consumes detal_cnt length-prefixed strings, one per listed item.
                for (int i = 1; i <= detal_cnt; i++)
                {
                	string tmp = ReadString(fs, "detal item" + detal_cnt);
                }
            }
            if (file_version >= 6)
            {
                bool logoexist = ReadBool(fs, "logo exist");
            }

            // The production is built on the project that OpenTRC_MainData has just created.
            var production = new TCProduction(TCClr.Manager.ProjectManager.Inst.Project);
            var machine = production.MachineInfo;

            machine.Name = machineName;
            machine.Efficiency = efficiency;
            machine.RPM = rpm;
        }
        /// <summary>
        /// Reads the layer section only when the main version is 100 or more; for older files
        /// nothing is read here and the next section starts at this position. In order it reads the
        /// front complete needle, a yarn list that creates and fills yarns, a use list that sets
        /// capacity on front bars by position, and a layer list that fills each front bar's start
        /// point, lapping, threading and course settings, then an optional trailing flag.
        /// </summary>
        private void OpenTRC_TexLayer(BinaryReader fs, int main_version)
        {
            if (main_version >= 100)
            {
                int version = ReadInt(fs, "version");
                int complete_need = ReadInt(fs, "complete needle");

                var act = TCClr.Action.ATricotChange.TCAChangeCompNeedle(TCBarFace.FRONT, complete_need);
                Manager.ActionManager.Inst.DoAction(act);

                int ylist_cnt, uselist_cnt;
                {
                    ylist_cnt = ReadInt(fs, "yarn list count");
                    for (int i = 0; i < ylist_cnt; i++)
                    {
                        // Yarn
                        string name = "", code = "", maker = "";
                        double yarn_cost = 0.0;
                        string spec, lot, detail;
                        // Each yarn record carries its own version: 2 adds name, code and cost, 3
                        // adds two direct-input strings, 4 adds image resolution fields. Fields
                        // are read in file order with these checks interleaved.
                        int yarn_ver = ReadInt(fs, "version");
                        if (yarn_ver >= 2)
                        {
                            // Yarn records use ReadStringExact, which reads no extra byte after
                            // the text, unlike ReadString in the main and metadata sections.
                            name = ReadStringExact(fs, "name");
                            code = ReadStringExact(fs, "code");
                        }
                        spec = ReadStringExact(fs, "spec");
                        lot = ReadStringExact(fs, "lot");
                        detail = ReadStringExact(fs, "detail");
                        int num_eigen = ReadInt(fs, "eigen_num");
                        if (yarn_ver >= 2)
                        {
                            yarn_cost = ReadDouble(fs, "cost");
                        }
                        double denier = ReadDouble(fs, "denier");
                        int filament = ReadInt(fs, "filament");
                        byte ym = ReadByte(fs, "ym");
                        byte yp = ReadByte(fs, "yp");
                        double contraction = ReadDouble(fs, "contraction");
                        // Stored contraction becomes 100 / (c + 1), with c + 1 held to at least
                        // 0.01: c = 0.25 gives 100 / 1.25 = 80, c = 0 gives 100, and c = −1 gives
                        // 100 / 0.01 = 10000.
                        contraction += 1.0;
                        if (contraction < 0.01) contraction = 0.01;
                        contraction = 100 / contraction;
                        double reflection = ReadDouble(fs, "reflection");
                        double transparency = ReadDouble(fs, "transparency");
                        int tcolor = ReadInt(fs, "TColor!");
                        FileManager.RGB rgb = GetRGBFromInt(tcolor);
                        bool is_simple = ReadBool(fs, "is_simple");
                        bool exist_image = ReadBool(fs, "exist_image");
                        // The image bytes are read whenever their size field is present,
                        // independent of exist_image; a negative size makes ClampToRemaining throw
                        // ArgumentOutOfRangeException.
                        int size_of_image = ReadInt(fs, "size_of_image");
                        byte[] lpimage = ReadBytes(fs, size_of_image, "lpiimage");


                        // The extra image fields follow only when the image flag is set, and the
                        // DPI and two color bytes only from yarn version 4.
                        if (exist_image == true)
                        {
                            double realThinck = ReadDouble(fs, "realThinck");
                            if (yarn_ver >= 4)
                            {
                                int DPI = ReadInt(fs, "DPI");
                                byte systemCol = ReadUnsignedCharOrByte(fs, "system");
                                byte methodCol = ReadUnsignedCharOrByte(fs, "method");
                            }
                        }

                        if (yarn_ver >= 3)
                        {
                            string ymDirect = ReadStringExact(fs, "ymDirect");
                            string ypDirect = ReadStringExact(fs, "ypDirect");
                        }

                        {
                            // Index 0 is expected to exist in the new project; every later yarn is
                            // added before its fields are set.
                            if (i != 0)
                            {
                                var yarnAct = TCClr.Action.AYarnChange.TCAAddYarn();
                                Manager.ActionManager.Inst.DoAction(yarnAct);
                            }

                            var act_yar = TCClr.Action.AYarnChange.TCASetName(i, name);
                            Manager.ActionManager.Inst.DoAction(act_yar);

                            act_yar = TCClr.Action.AYarnChange.TCASetCode(i, code);
                            Manager.ActionManager.Inst.DoAction(act_yar);

                            // maker is always the empty string here, as the yarn record holds no
                            // maker field.
                            act_yar = TCClr.Action.AYarnChange.TCASetMaker(i, maker);
                            Manager.ActionManager.Inst.DoAction(act_yar);

                            TCYarn yarn = new TCClr.Data.TCYarns(TCClr.Manager.ProjectManager.Inst.Project).GetYarn(i);
                            TCYarnInfo info = yarn.YarnInfo;

                            info.Thickness = (float)denier;
                            act_yar = TCClr.Action.AYarnChange.TCASetInfo(i, info);
                            Manager.ActionManager.Inst.DoAction(act_yar);


                            info.Filaments = filament;
                            act_yar = TCClr.Action.AYarnChange.TCASetInfo(i, info);
                            Manager.ActionManager.Inst.DoAction(act_yar);

                            TCYarnColor yarnColor = yarn.YarnColor;
                            Color c = Color.FromArgb(rgb.r, rgb.g, rgb.b);

                            yarnColor.SetColorWithRGB(c);
                            act_yar = TCClr.Action.AYarnChange.TCASetColor(i, yarnColor);
                            Manager.ActionManager.Inst.DoAction(act_yar);

                            info.Contraction = (float)contraction;
                            act_yar = TCClr.Action.AYarnChange.TCASetInfo(i, info);
                            Manager.ActionManager.Inst.DoAction(act_yar);

                            info.Reflection = (float)reflection;
                            act_yar = TCClr.Action.AYarnChange.TCASetInfo(i, info);
                            Manager.ActionManager.Inst.DoAction(act_yar);

                            info.Transparency = (float)transparency;
                            act_yar = TCClr.Action.AYarnChange.TCASetInfo(i, info);
                            Manager.ActionManager.Inst.DoAction(act_yar);

                            // Material and type bytes are cast straight to the enums by number,
                            // unlike the text names used in XML; a byte with no matching member
                            // still becomes that numeric value.
                            act_yar = TCClr.Action.AYarnChange.TCASetMaterial(i, (TCYarnMaterial)ym);
                            Manager.ActionManager.Inst.DoAction(act_yar);

                            act_yar = TCClr.Action.AYarnChange.TCASetType(i, (TCYarnType)yp);
                            Manager.ActionManager.Inst.DoAction(act_yar);

                            info.Cost = (float)yarn_cost;
                            act_yar = TCClr.Action.AYarnChange.TCASetInfo(i, info);
                            Manager.ActionManager.Inst.DoAction(act_yar);
                        }
                    }
                }
                // 사용량 정보
                {
                    // Each use entry sets capacity on the front bar at the entry's position i, not
                    // at its yarnIndex.
                    uselist_cnt = ReadInt(fs, "yarn use list count");
                    for (int i = 0; i < uselist_cnt; i++)
                    {
                        int yaruse_version = ReadInt(fs, "version");
                        int yarnIndex = ReadInt(fs, "yarnIndex");
                        int layer_num = ReadInt(fs, "layer_num");
                        int use = ReadInt(fs, "use");
                        int beam = ReadInt(fs, "beam");
                        int total_use = ReadInt(fs, "total_use");
                        double MPY = ReadDouble(fs, "MPY");
                        double GPY = ReadDouble(fs, "GPY");
                        double percent = ReadDouble(fs, "percent");
                        int mmPerRack = ReadInt(fs, "mmPerRack");

                        TCClr.Data.TCCapacityInfo info = new TCClr.Data.TCCapacityInfo();
                        info.USE = use;
                        info.Beam = beam;
                        info.TotalUSE = total_use;
                        info.GPY = GPY;
                        info.MPY = MPY;
                        info.Percent = percent;
                        info.MMPerRack = mmPerRack;

                        act = TCClr.Action.ATricotChange.TCAChangeCapacity(TCClr.Data.TCBarFace.FRONT, i, info);
                        TexTricot.Manager.ActionManager.Inst.DoAction(act);
                    }
                }

                int texNum = ReadInt(fs, "tex list count");
                // Layers are stored in reverse bar order, so the loop counts down: with three
                // layers, the first in the file fills front bar 2 and the last fills bar 0, and
                // chainlink nt is paired with bar nt.
                for (int nt = texNum - 1; nt >= 0; nt--)
                {
                    if (main_version >= 100)
                    {
                        var project = ProjectManager.Inst.Project;
                        var context = ProjectManager.Inst.Context;
                        var environment = project.Environment;
                        var guidebar = project.GuideBars;
                        var chainlink = project.Chainlinks.GetChainlink(nt);
                        var bar = context.GetBarAs<TCTricotBar>(project, TCBarFace.FRONT, nt);

                        int tex_version = ReadInt(fs, "version");
                        int texWidth = ReadInt(fs, "width");
                        int texHeight = ReadInt(fs, "height");
                        int left_shift = ReadInt(fs, "left shift");
                        bool visible = ReadBool(fs, "visible");

                        // left_shift becomes the start point of front bar nt.
                        act = TCClr.Action.ATricotChange.TCAChangeStart(TCBarFace.FRONT, nt, left_shift);
                        Manager.ActionManager.Inst.DoAction(act);
                        

                        int curve_cnt, wale_cnt, course_cnt;
                        {
                            curve_cnt = ReadInt(fs, "curve count");
                            for (int n = 0; n < curve_cnt; ++n)
                            {
                                project = ProjectManager.Inst.Project;
                                context = ProjectManager.Inst.Context;
                                environment = project.Environment;
                                guidebar = project.GuideBars;
                                chainlink = project.Chainlinks.GetChainlink(nt);

                                // Curve n fills course n of chainlink nt: in goes to X1, via to X2
                                // and out to Y.
                                var setLapping = chainlink.GetLapping(n);
                                setLapping.X1 = ReadInt(fs, "curve : in");
                                setLapping.X2 = ReadInt(fs, "curve : via");
                                setLapping.Y = ReadInt(fs, "curve : out");

                                var act2 = TCClr.Action.AChainlinkChange.TCASetLapping(nt, setLapping);
                                Manager.ActionManager.Inst.DoAction(act2);
                            }
                        }
                        {
                            wale_cnt = ReadInt(fs, "wales count");
                            for (int n = 0; n < wale_cnt; n++)
                            {
                                // A wale record with version 0 holds only its version; from
                                // version 1 it carries yarn index, count and two flags. As in
                                // OpenXML_GuideBar, the first wale overwrites thread 0 and later
                                // wales are appended.
                                int wale_version = ReadInt(fs, "version");
                                if (wale_version >= 1)
                                {
                                    TCTricotThread thread = new TCTricotThread();
                                    thread.YarnIndex = ReadInt(fs, "yarnIndex");
                                    thread.Count = ReadInt(fs, "cnt");
                                    thread.IsThreadIn = ReadBool(fs, "in");
                                    thread.IsTransparent = ReadBool(fs, "isTransParent");

                                    if (n == 0)
                                    {
                                        var tempAct = TCClr.Action.ATricotChange.TCAChangeThreadData(TCBarFace.FRONT, nt, n, thread);
                                        Manager.ActionManager.Inst.DoAction(tempAct);
                                    }
                                    else
                                    {
                                        var tempAct = TCClr.Action.ATricotChange.TCAAddThread(TCBarFace.FRONT, nt, n, thread);
                                        Manager.ActionManager.Inst.DoAction(tempAct);
                                    }
                                };
                            }
                        }
                        course_cnt = ReadInt(fs, "courses count");
                        var chainlinkSetting = chainlink.GetSetting(0);
                        // From layer version 4 each course setting has its own version: 1 adds
                        // emit, stored as MMRack, and emit_ref; 3 adds ratio, stored as RunIn.
                        // Each course is applied with one TCASetSetting. Older layers store one
                        // int per course, which is read and dropped.
                        if (tex_version >= 4)
                        {
                            for (int n = 0; n < course_cnt; n++)
                            {
                                TCCourseSetting setting = chainlink.GetSetting(n);
                                int setting_version = ReadInt(fs, "version");

                                if (setting_version >= 1)
                                {
                                    int emit = ReadInt(fs, "emit");
                                    setting.MMRack = emit;
                                    int emit_ref = ReadInt(fs, "emit_ref");
                                }
                                if (setting_version >= 3)
                                {
                                    int ratio = ReadInt(fs, "ratio");
                                    setting.RunIn = ratio;
                                }

                                var act1 = TCClr.Action.AChainlinkChange.TCASetSetting(nt, n, setting);
                                TexTricot.Manager.ActionManager.Inst.DoAction(act1);
                            }
                        }
                        else
                        {
                            for (int n = 0; n < course_cnt; n++)
                            {
                                int emit = ReadInt(fs, "emit");
                            }
                        }

                        // Version 2 adds one overlap flag per course, stored as Raise, and version
                        // 3 one force flag per course, stored as Force. Each flag is applied with
                        // its own action on the setting fetched again from the chainlink.
                        if (tex_version >= 2)
                        {
                            {
                                int s = ReadInt(fs, "overlapcnt");
                                for (int n = 0; n < s; ++n)
                                {
                                    TCClr.Data.TCCourseSetting iter = chainlink.GetSetting(n);
                                    string keyValue = "overlap " + n;
                                    iter.Raise = ReadBool(fs, keyValue);
                                    var act1 = TCClr.Action.AChainlinkChange.TCASetSetting(nt, n, iter);
                                    TexTricot.Manager.ActionManager.Inst.DoAction(act1);
                                }
                            }
                        }
                        if (tex_version >= 3)
                        {
                            int s = ReadInt(fs, "force count");
                            for (int n = 0; n < s; ++n)
                            {
                                TCClr.Data.TCCourseSetting iter = chainlink.GetSetting(n);
                                string keyValue = "force " + n;
                                iter.Force = ReadBool(fs, keyValue);

                                var act1 = TCClr.Action.AChainlinkChange.TCASetSetting(nt, n, iter);
                                TexTricot.Manager.ActionManager.Inst.DoAction(act1);
                            }
                        }
                    }
                    else if (main_version >= 1)
                    {
                        int width = ReadInt(fs, "Width");
                        int height = ReadInt(fs, "Height");
                        int left_shift = ReadInt(fs, "left Shift");
                        bool visible = ReadBool(fs, "visible");

                        int curve_cnt, wale_cnt;
                        {
                            curve_cnt = ReadInt(fs, "curve count");
                            for (int n = 1; n <= curve_cnt; n++)
                            {
                                string keyValue = n.ToString() + " curve : in";
                                int xin = ReadInt(fs, keyValue);
                                keyValue = n.ToString() + " curve : via";
                                int xvia = ReadInt(fs, keyValue);
                                keyValue = n.ToString() + " curve : out";
                                int y = ReadInt(fs, keyValue);
                            }
                        }
                        {
                            wale_cnt = ReadInt(fs, "wale count");
                            for (int n = 1; n <= wale_cnt; n++)
                            {
                                string keyValue = n.ToString() + " wale old : cnt";
                                int cnt = ReadInt(fs, keyValue);

                                keyValue = n.ToString() + " wale old : tcolor";
                                int tcolor = ReadInt(fs, keyValue);

                                keyValue = n.ToString() + " wale old : denier";
                                double denier = ReadDouble(fs, keyValue);

                                keyValue = n.ToString() + " wale old : contraction";
                                int contraction = ReadInt(fs, keyValue);

                                keyValue = n.ToString() + " wale old : multi";
                                int multi = ReadInt(fs, keyValue);

                                keyValue = n.ToString() + " wale old : in";
                                bool isIn = ReadBool(fs, keyValue);

                                keyValue = n.ToString() + " wale old : kind";
                                int kind = ReadInt(fs, keyValue);

                                keyValue = n.ToString() + " wale old : isTransParent";
                                bool isTransParent = ReadBool(fs, keyValue);
                            }
                        }
                    }
                }
                // version is the layer section version read at the top; from 2 a trailing flag
                // follows, read to keep the stream aligned.
                if (version >= 2)
                {
                    bool defComNeedle = ReadBool(fs, "default_complete_needle");
                }
            }
        }
        /// <summary>
        /// Reads the treatment section. From main version 100, a section version of 0 reads nothing
        /// more; below 2 it holds only an index and four flags; from 2 it carries an index and, per
        /// course, one byte per slot that sets Sharding (index 1) or Looping (index 2) on each
        /// front bar's chainlink. Main versions below 100 store the short form, which changes
        /// nothing in the project.
        /// </summary>
        private void OpenTRC_Treatment(BinaryReader fs, int main_version)
        {
            if (main_version >= 100)
            {
                int ver = ReadInt(fs, "version");
                int index;
                if (ver >= 1)
                {
                    index = ReadInt(fs, "index");
                    if (ver < 2)
                    {
                        bool check1 = ReadBool(fs, "check1");
                        bool check2 = ReadBool(fs, "check2");
                        bool check3 = ReadBool(fs, "check3");
                        bool check4 = ReadBool(fs, "check4");

                        return;
                    }
                    int listcode;
                    // The slot count grows with the section version: 2 gives 4, 3 gives 5, and 4
                    // or more gives 6 bytes per course.
                    if (ver < 3) listcode = 4;
                    else if (ver < 4) listcode = 5;
                    else listcode = 6;
                    int ts3_cnt = ReadInt(fs, "course count");
                    for (int i = 0; i < ts3_cnt; i++)
                    {
                        byte[] code = ReadBytes(fs, listcode, "뭘 날리는거야");

                        var project = ProjectManager.Inst.Project;
                        var context = ProjectManager.Inst.Context;
                        var environment = project.Environment;
                        var guidebar = project.GuideBars;
                        var chainlinks = project.Chainlinks;

                        // More front bars than slots stops the load with InvalidDataException; the
                        // courses before this one are already applied.
                        if (guidebar.FrontBarCount > code.Length)
                            throw new InvalidDataException("something wrong in this .trc file");

                        // Slots are in reverse bar order: with 3 front bars, code[0] goes to
                        // chainlink 2 and code[2] to chainlink 0. A byte of 1 sets the flag and
                        // any other value clears it; an index other than 1 or 2 reapplies the
                        // setting unchanged.
                        for (int n = 0; n < guidebar.FrontBarCount; n++)
                        {
                            var chainlinkSetting = chainlinks.GetChainlink(guidebar.FrontBarCount - n - 1).GetSetting(i);
                            if (index == 1)
                            {
                                chainlinkSetting.Sharding = (code[n] == 1);
                            }
                            else if (index == 2)
                            {
                                chainlinkSetting.Looping = (code[n] == 1);
                            }

                            var act2 = TCClr.Action.AChainlinkChange.TCASetSetting(guidebar.FrontBarCount - n - 1, i, chainlinkSetting);
                            TexTricot.Manager.ActionManager.Inst.DoAction(act2);
                        }
                    }
                }
            }
            else
            {
                int dummyType = ReadInt(fs, "index");
                bool check1 = ReadBool(fs, "check1");
                bool check2 = ReadBool(fs, "check2");
                bool check3 = ReadBool(fs, "check3");
                bool check4 = ReadBool(fs, "check4");
            }
        }
        /// <summary>
        /// Reads per-bar calculation options for the front bars and applies them with
        /// TCAChangeCalc. Arrays hold a slot count set by the section version, in reverse bar
        /// order, so front bar i takes slot nbar − i − 1: with 2 bars and 4 slots, bar 0 takes slot
        /// 1, bar 1 takes slot 0, and slots 2 and 3 are read and not applied.
        /// </summary>
        private void OpenTRC_GuidebarData(BinaryReader fs)
        {
            var project = ProjectManager.Inst.Project;
            int nbar = project.GuideBars.FrontBarCount;
            var gb = new TCGuideBars(project);

            int conditionVersion = ReadInt(fs, "version");
            if (conditionVersion >= 1)
            {
                double defaultDenier = ReadDouble(fs, "default denier");
                int defaultFilament = ReadInt(fs, "default filament");
            }
            int listcode;
            // Slots: a version below 6 gives 4, version 6 gives 5, and 7 or more gives 6.
            if (conditionVersion < 6)
                listcode = 4;
            else if (conditionVersion < 7)
                listcode = 5;
            else
                listcode = 6;
            // More front bars than slots would index past the arrays below, so the load stops with
            // InvalidDataException before any of them is read.
            if (conditionVersion >= 2 && nbar > listcode)
                throw new InvalidDataException("something wrong in this .trc file");
            if (conditionVersion >= 2)
            {
                int[] formula = ReadInts(fs, listcode, "formula");
                for (int i = 0; i < nbar; ++i)
                {
                    var calcInfo = gb.GetBarAs<TCTricotBar>(TCBarFace.FRONT, i).CalcInfo;
                    calcInfo.formula = formula[nbar - i - 1];

                    var act = TCClr.Action.ATricotChange.TCAChangeCalc(TCBarFace.FRONT, i, calcInfo);
                    TexTricot.Manager.ActionManager.Inst.DoAction(act);
                }
            }
            // The flag arrays follow the formula array in the file, and the description strings
            // come after them even though their threshold (3) is lower; the read order is the file
            // order.
            if (conditionVersion >= 4)
            {
                bool[] noTension = ReadBools(fs, listcode, "no tension");

                
                for (int i = 0; i < nbar; ++i)
                {
                    var calcInfo = gb.GetBarAs<TCTricotBar>(TCBarFace.FRONT, i).CalcInfo;
                    calcInfo.noTension = noTension[nbar - i - 1];

                    var act = TCClr.Action.ATricotChange.TCAChangeCalc(TCBarFace.FRONT, i, calcInfo);
                    TexTricot.Manager.ActionManager.Inst.DoAction(act);
                }
            }
            if (conditionVersion >= 5)
            {
                bool[] showRunIn = ReadBools(fs, listcode, "show run in");
                for (int i = 0; i < nbar; ++i)
                {
                    var calcInfo = gb.GetBarAs<TCTricotBar>(TCBarFace.FRONT, i).CalcInfo;
                    calcInfo.showRunin = showRunIn[nbar - i - 1];

                    var act = TCClr.Action.ATricotChange.TCAChangeCalc(TCBarFace.FRONT, i, calcInfo);
                    TexTricot.Manager.ActionManager.Inst.DoAction(act);
                }
            }
            if (conditionVersion >= 3)
            {
                // One description string per slot is read to advance the stream, each replacing
                // the last.
                string iodescription = "";
                for (int i = 0; i < listcode; ++i)
                    iodescription = ReadString(fs, "iodescription");
            }
        }
        /// <summary>
        /// Reads the simulation section when its version is 1 or more. CPC, width and fuzz are set
        /// on the simulation environment, and the other fields, gated by versions 2 to 6, are read
        /// only to reach the end of the section.
        /// </summary>
        private void OpenTRC_SimulationData(BinaryReader fs)
        {
            var startSimulationEnv = new TCSimEnvironment(ProjectManager.Inst.Project);
            int sd_version = ReadInt(fs, "sd_version");
            if (sd_version >= 1)
            {
                float cpc = (float)ReadDouble(fs, "cpc");
                startSimulationEnv.SetCPC(cpc);

                double gauge = ReadDouble(fs, "gauge");

                float width = (float)ReadDouble(fs, "width");
                startSimulationEnv.SetWidth(width);

                double RDistX = ReadDouble(fs, "RDistX");
                double RDistY = ReadDouble(fs, "RDistY");

                int rH = ReadInt(fs, "rH");
                int rW = ReadInt(fs, "rW");

                bool back = ReadBool(fs, "back");
                if (sd_version >= 5)
                {
                    bool coc = ReadBool(fs, "coc");
                }

                int fuzz = ReadInt(fs, "fuzz");
                startSimulationEnv.SetFuzz(fuzz);

                int wale_color = ReadInt(fs, "color");
                int zoom = ReadInt(fs, "zoom");

                if (sd_version >= 2)
                {
                    int zoomSub = ReadInt(fs, "sub zoom");
                }
                if (sd_version >= 3)
                {
                    int effect = ReadInt(fs, "span_effect");
                    int effect_power = ReadInt(fs, "span_power");
                }
                if (sd_version >= 4)
                {
                    bool isSpanInvert = ReadBool(fs, "span_invert");
                    bool isWithOpt = ReadBool(fs, "optimization");
                }
                if (sd_version >= 6)
                {
                    bool isRandom = ReadBool(fs, "randomness");
                }

            }
        }
        /// <summary>
        /// Reads the version at offset 0, jumps to offset 25000 and reads six sections back to back
        /// with one reader. Each section consumes exactly its own bytes, so a change in how one is
        /// read shifts every later one. After the reader is disposed, the project is written to
        /// help.xml in the working directory and loaded again through OpenXML, which creates a new
        /// project from that file, so only what SaveXML writes carries over.
        /// </summary>
        private void OpenTRC(string filename)
        {
            using (BinaryReader fs = new BinaryReader(File.OpenRead(filename)))
            {
                int main_version = ReadInt(fs, "version");

                // Bytes between the version and offset 25000 are skipped without being read.
                fs.BaseStream.Position = 25000;

                OpenTRC_MainData(fs);
                OpenTRC_MetaData(fs);
                OpenTRC_TexLayer(fs, main_version);
                OpenTRC_Treatment(fs, main_version);
                OpenTRC_GuidebarData(fs);
                OpenTRC_SimulationData(fs);
            }

            SaveXML("help.xml");
            OpenXML("help.xml");
        }
        #region read datas
        /// <summary>
        /// BinaryReader reads four little-endian bytes; this and the other fixed-size read helpers
        /// throw EndOfStreamException when the stream ends inside a value.
        /// </summary>
        int ReadInt(BinaryReader br, string key = "")
        {
            return br.ReadInt32();
        }
        /// <summary>
        /// Reads count Int32 values in a row, consuming count × 4 bytes.
        /// </summary>
        int[] ReadInts(BinaryReader br, int count, string key = "")
        {
            int[] arr = new int[count];
            for(int i = 0; i < count; i++)
            {
                arr[i] = ReadInt(br, (i + 1).ToString() + " " + key);
            }
            return arr;
        }
        /// <summary>
        /// Reads an Int32 length, then length + 1 bytes decoded as UTF-8, so the extra byte becomes
        /// part of the returned string. A prefix of 5 consumes 4 + 6 = 10 bytes. Near the end of
        /// the stream fewer bytes are returned instead of an exception.
        /// </summary>
        string ReadString(BinaryReader br, string key = "")
        {
            int length = br.ReadInt32();
            byte[] text = br.ReadBytes(ClampToRemaining(br, (long)length + 1));
            return System.Text.Encoding.UTF8.GetString(text);
        }
        /// <summary>
        /// Like ReadString but reads exactly length bytes after the prefix, so a prefix of 5
        /// consumes 9 bytes. Using one form where the other belongs shifts every later read by one
        /// byte.
        /// </summary>
        string ReadStringExact(BinaryReader br, string key = "")
        {
            int length = br.ReadInt32();
            byte[] text = br.ReadBytes(ClampToRemaining(br, length));
            return System.Text.Encoding.UTF8.GetString(text);
        }
        /// <summary>
        /// Reads size bytes without a length prefix, capped at what remains in the stream.
        /// </summary>
        string ReadStringFixedSize(BinaryReader br, int size, string key = "")
        {
            byte[] text = br.ReadBytes(ClampToRemaining(br, size));
            return System.Text.Encoding.UTF8.GetString(text);
        }
        /// <summary>
        /// Caps a byte count at what is left in the stream, so a count beyond the end gives a short
        /// read instead of an exception: 20 requested with 10 left returns 10. A negative count,
        /// such as a negative length prefix, throws ArgumentOutOfRangeException. Max with 0 keeps
        /// the remainder at zero if Position lies past Length.
        /// </summary>
        private int ClampToRemaining(BinaryReader br, long count)
        {
            if (count < 0)
                throw new ArgumentOutOfRangeException("count");
            long remaining = Math.Max(0L, br.BaseStream.Length - br.BaseStream.Position);
            return (int)Math.Min(count, remaining);
        }

        double ReadDouble(BinaryReader br, string key = "")
        {
            return br.ReadDouble();
        }
        /// <summary>
        /// ReadBoolean consumes one byte and treats any non-zero byte as true.
        /// </summary>
        bool ReadBool(BinaryReader br, string key = "")
        {
            return br.ReadBoolean();
        }
        /// <summary>
        /// Reads count one-byte flags in a row.
        /// </summary>
        bool[] ReadBools(BinaryReader br, int count, string key = "")
        {
            bool[] arr = new bool[count];
            for(int i = 0; i < count; i++)
            {
                arr[i] = ReadBool(br, (i + 1).ToString() + " " + key);
            }
            return arr;
        }
        /// <summary>
        /// Reads one byte as a signed value from −128 to 127.
        /// </summary>
        sbyte ReadChar(BinaryReader br, string key = "")
        {
            return br.ReadSByte();
        }
        short ReadShort(BinaryReader br, string key = "")
        {
            return br.ReadInt16();
        }
        /// <summary>
        /// Reads two little-endian bytes as an unsigned value from 0 to 65535.
        /// </summary>
        UInt16 ReadWord(BinaryReader br, string key = "")
        {
            return br.ReadUInt16();
        }
        byte ReadUnsignedCharOrByte(BinaryReader br, string key = "")
        {
            return br.ReadByte();
        }
        byte[] ReadBytes(BinaryReader br, int count, string key = "")
        {
            return br.ReadBytes(ClampToRemaining(br, count));
        }
        byte ReadByte(BinaryReader br, string key = "")
        {
            return br.ReadByte();
        }
        #endregion
        #endregion
    }
    
}
