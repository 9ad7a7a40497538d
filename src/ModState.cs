/*
 * Saves a list as text, one ToString result per line, to ModStates/<filename>.cblist under the
 * current directory, and reads those lines back; the trailing newline adds no empty entry on
 * reading.
 */
using System.Collections;
using System.IO;

namespace GTAModSwitcher2
{
    internal class ModState
    {
        public static void Save(string filename, IList list)
        {
            string text = "";
            foreach (object i in list)
            {
                text += i.ToString() + "\n";
            }
            File.WriteAllText("ModStates/" + filename + ".cblist", text);
        }
        public static string[] Read(string filename)
        {
            return File.ReadAllLines("ModStates/" + filename + ".cblist");
        }
    }
}
