// Stand-in for Unity's UnityEngine.Resources: reads Resources/<path>.* beside the program: a view, a text or a placeholder sprite.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
                return null;
            if (typeof(T) == typeof(GameObject))
                return LoadView(File.ReadAllLines(file)) as T;
            if (typeof(T) == typeof(TextAsset))
                return new TextAsset { text = File.ReadAllText(file) } as T;
            // Other types yield a Sprite holding only the file's name, so as T it is null unless T
            // is Sprite or Object. Unity loads the real asset instead.
            return new Sprite { name = Path.GetFileNameWithoutExtension(file) } as T;
        }

        #region Views
        // One object a line, two spaces of indent a level, '-' for one that starts inactive, then its name and its components.
        static GameObject LoadView(string[] lines)
        {
            List<GameObject> parents = new List<GameObject>();
            foreach (string line in lines.Where(line => line.Trim() != ""))
            {
                int depth = (line.Length - line.TrimStart().Length) / 2;
                string[] words = line.Trim().Split(' ');
                GameObject go = new GameObject(words[0].TrimStart('-'), new RectTransform(), false);
                go.SetActive(!words[0].StartsWith("-"));
                foreach (string component in words.Skip(1))
                    go.AddComponent(FindType(component));
                parents.RemoveRange(depth, parents.Count - depth);
                if (depth > 0)
                    go.transform.SetParent(parents[depth - 1].transform);
                parents.Add(go);
            }
            return parents[0];
        }

        static Type FindType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .Select(assembly => assembly.GetType(name) ?? assembly.GetType("UnityEngine." + name) ?? assembly.GetType("UnityEngine.UI." + name))
                .First(type => type != null);
        }
        #endregion
    }
}
