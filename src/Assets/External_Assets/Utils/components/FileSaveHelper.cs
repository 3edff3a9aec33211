/*
 * Writes text to a file, creating it or replacing its contents, with the single string or each
 * list item on its own line.
 */
using System.Collections.Generic;
using System.IO;

namespace Assets.External_Assets.Utils.components {
    public class FileSaveHelper {
        public static void Save(string fileName, string data) {
            StreamWriter streamWriter = File.CreateText(fileName);
            // WriteLine appends a line break, so the file always ends with one.
            streamWriter.WriteLine(data);
            streamWriter.Close();
        }

        public static void Save(string fileName, List<string> data) {
            StreamWriter streamWriter = File.CreateText(fileName);
            for (int i = 0; i < data.Count; i++) {
                string s = data[i];
                streamWriter.WriteLine(s);
            }

            streamWriter.Close();
        }
    }
}
