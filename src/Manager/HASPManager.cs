/*
 * Checks the licence against the native lock library. The serial number is read from the registry
 * under the version key and split into four integers. Together with the product index and the
 * version number, these go to the library. The result is true only when Init succeeds and IsHacked
 * reports false; any exception shows a message box and gives false.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace TexTricot.Manager
{
    class HASPManager
    {
        const int hsTexDR = 21;
        string Version = "2.1";
        string vendorCode = "YOUR_HASP_VENDOR_CODE";

        [DllImport("HASPLock.dll", EntryPoint = "_Init", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool Init(char[] _vender_code);

        [DllImport("HASPLock.dll", EntryPoint = "_IsHacked", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool IsHacked(int _index, int programVersion, int[] pw);

        public bool checkHasp()
        {
            try
            {
                RegistryKey key1 = Registry.LocalMachine.OpenSubKey("SOFTWARE").OpenSubKey("ObnoRel").OpenSubKey("TexDBRaschel");
                if (key1 == null)
                    return false;

                RegistryKey key2 = key1.OpenSubKey(Version);
                // The serial is expected to be four integers joined by three hyphens.
                string sn = key2.OpenSubKey("Common").GetValue("Serial").ToString();
                key2.Close();

                int ceh = 0;
                string str = sn;
                int dest;
                int[] xx = new int[4];

                // Each pass moves the number before the next hyphen into xx, and the last number
                // goes to xx[3]. For example, "12-345-6-78" gives xx = {12, 345, 6, 78}.
                for (int i = 0; i < 3; i++)
                {
                    ceh = str.IndexOf("-");
                    dest = Convert.ToInt32(str.Substring(0, ceh));
                    str = str.Substring(ceh + 1, str.Length - ceh - 1);


                    xx[i] = dest;



                }
                xx[3] = Convert.ToInt32(str);


                // "2.1" becomes 21.
                int programVersion = (int)(Convert.ToDouble(Version) * 10);

                // Init has to succeed before IsHacked is asked.
                if (!Init(vendorCode.ToCharArray()))
                    return false;
                else
                    return !(IsHacked(hsTexDR, programVersion, xx));
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("HASP Error " + ex.Message + " 재설치가 필요합니다.");
            }
            return false;
        }
    }
}
