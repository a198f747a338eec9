using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The player's typed input: tap OBJECT METHOD, type OBJECT TEXT, stick X Y, press|hold|release
    /// BUTTON, wait SECONDS, show. NAME#k picks the k-th object of that name.
    /// </summary>
    public static class Commands
    {
        public static string Run(string line)
        {
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
                return string.Empty;
            switch (words[0])
            {
                case "tap":
                    Find(words[1]).SendMessage(words[2]);
                    Host.Frame();
                    return string.Empty;
                case "type":
                    Find(words[1]).GetComponent<Text>().text = words.Length > 2 ? words[2] : string.Empty;
                    return string.Empty;
                case "stick":
                    Host.SetAxis("Horizontal", Number(words[1]));
                    Host.SetAxis("Vertical", Number(words[2]));
                    Host.Frame();
                    return string.Empty;
                case "press":
                    Host.HoldButton(words[1]);
                    Host.Frame();
                    Host.ReleaseButton(words[1]);
                    return string.Empty;
                case "hold":
                    Host.HoldButton(words[1]);
                    Host.Frame();
                    return string.Empty;
                case "release":
                    Host.ReleaseButton(words[1]);
                    Host.Frame();
                    return string.Empty;
                case "wait":
                    Host.Run(Number(words[1]));
                    return string.Empty;
                case "show":
                    return Show();
                default:
                    return "Неизвестная команда: " + words[0];
            }
        }

        /// <summary>The screen: the scene's name, then each active Text and UILabel as "object: text".</summary>
        public static string Show()
        {
            var screen = new StringBuilder(Host.SceneName);
            foreach (GameObject go in Host.HierarchyOrder().Where(o => o.activeInHierarchy))
            {
                Text text = go.GetComponent<Text>();
                UILabel label = go.GetComponent<UILabel>();
                if (text != null)
                    screen.Append('\n').Append(go.name).Append(": ").Append(text.text);
                if (label != null)
                    screen.Append('\n').Append(go.name).Append(": ").Append(label.text);
            }
            return screen.ToString();
        }

        static GameObject Find(string name)
        {
            int hash = name.LastIndexOf('#');
            GameObject go = hash > 0
                ? Host.Find(name.Substring(0, hash), int.Parse(name.Substring(hash + 1)))
                : Host.Find(name);
            if (go == null)
                throw new ArgumentException("Нет объекта " + name);
            return go;
        }

        static float Number(string word)
        {
            return float.Parse(word, CultureInfo.InvariantCulture);
        }
    }
}
