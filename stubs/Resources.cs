// Stand-in for Unity's Resources: reads a prefab in Unity's text form, kept to each GameObject's
// name, tag, active flag and parent and the scripts on it, each named by the guid in its .meta file.
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>Reads Resources/path.prefab beside the program; null where there is none.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
            Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
            GameObject gameObject = null;
            GameObject root = null;
            string id = null;
            foreach (string line in File.Exists(file) ? File.ReadLines(file) : new string[0])
            {
                // Each document opens with "--- !u!class &fileID"; its object is known by that id.
                string[] pair = line.Trim().Split(": ", 2);
                switch (line.StartsWith("--- ") ? "---" : pair[0])
                {
                    case "---":
                        id = line.Substring(line.IndexOf('&') + 1);
                        break;
                    case "m_Name":
                        objects[id] = gameObject = new GameObject(pair[1], false);
                        break;
                    case "m_TagString":
                        gameObject.tag = pair[1];
                        break;
                    case "m_IsActive":
                        gameObject.SetActive(pair[1] == "1");
                        break;
                    case "m_GameObject":
                        objects[id] = gameObject = objects[FileId(pair[1])];
                        break;
                    case "m_Father":
                        if (FileId(pair[1]) == "0")
                        {
                            root = gameObject;
                        }
                        else
                        {
                            gameObject.transform.parent = objects[FileId(pair[1])].transform;
                        }
                        break;
                    case "m_Script":
                        gameObject.AddComponent(ScriptType(pair[1]));
                        break;
                }
            }
            return root;
        }

        public static void UnloadUnusedAssets()
        {
        }

        private static string FileId(string reference) => Regex.Match(reference, @"fileID: (\d+)").Groups[1].Value;

        /// <summary>The script whose .meta file holds the reference's guid.</summary>
        private static Type ScriptType(string reference)
        {
            string guid = Regex.Match(reference, @"guid: (\w+)").Groups[1].Value;
            string meta = Directory.GetFiles(AppContext.BaseDirectory, "*.cs.meta").First(f => File.ReadAllText(f).Contains(guid));
            return Type.GetType(Path.GetFileName(meta).Replace(".cs.meta", ", Assembly-CSharp"), true);
        }
    }
}
