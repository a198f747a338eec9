/*
 * Turns one typed line into an action on the running game and returns the text to print, which is
 * empty when there is nothing to report. Run splits the line and Act dispatches on the first word.
 * The helpers Find, Word and Number throw Slip on bad input, and Run turns that into the returned
 * message. Input changes go through Host, and most of them are followed by Host.Frame so the game
 * reacts before the next line.
 */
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
            // The line splits into at most three pieces, so the last one keeps its spaces: "type
            // PromocodeInput AB 12" gives "type", "PromocodeInput" and "AB 12". An empty line, or
            // one whose first word starts with #, does nothing.
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
                return string.Empty;
            // Only Slip is caught here; any other exception thrown by the game escapes to the
            // caller.
            try
            {
                return Act(words);
            }
            catch (Slip slip)
            {
                return slip.Message;
            }
        }

        static string Act(string[] words)
        {
            switch (words[0])
            {
                case "tap":
                    GameObject target = Find(Word(words, 1));
                    // The method word is fetched here through Word, so a tap with only an object
                    // name ends with the missing-word message instead of failing at SendMessage.
                    if (!OnScreen(target, words[1], Word(words, 2)))
                        return "Этого нет на экране: " + words[1] + " " + words[2];
                    // SendMessage calls the named method on the target's scripts, and the
                    // following frame lets the game react.
                    target.SendMessage(words[2]);
                    Host.Frame();
                    return string.Empty;
                case "type":
                    GameObject field = Find(Word(words, 1));
                    // A hidden field, or an object without a Text component, is refused rather
                    // than edited.
                    if (!field.activeInHierarchy || field.GetComponent<Text>() == null)
                        return "Этого поля нет на экране: " + words[1];
                    // With no third word, the field is cleared.
                    field.GetComponent<Text>().text = words.Length > 2 ? words[2] : string.Empty;
                    return string.Empty;
                case "stick":
                    float x = Number(Word(words, 1)), y = Number(Word(words, 2));
                    Host.SetAxis("Horizontal", x);
                    Host.SetAxis("Vertical", y);
                    Host.Frame();
                    return string.Empty;
                case "press":
                    Host.HoldButton(Word(words, 1));
                    Host.Frame();
                    // The release comes straight after the single frame, with no frame of its own,
                    // so the button is down for exactly one Host.Frame.
                    Host.ReleaseButton(words[1]);
                    return string.Empty;
                case "hold":
                    Host.HoldButton(Word(words, 1));
                    Host.Frame();
                    return string.Empty;
                case "release":
                    Host.ReleaseButton(Word(words, 1));
                    Host.Frame();
                    return string.Empty;
                case "wait":
                    Host.Run(Number(Word(words, 1)));
                    return string.Empty;
                case "show":
                    return Show();
                default:
                    return "Неизвестная команда: " + words[0];
            }
        }

        /// <summary>
        /// A finger reaches an object on the screen and a public method of one of its scripts; the
        /// few buttons that call into a hidden object pass while the window carrying them is shown.
        /// </summary>
        static bool OnScreen(GameObject target, string name, string method)
        {
            string carrier;
            // && binds tighter than ||. The target counts as shown when it is active itself, or
            // when name and method form a HiddenTargets key whose carrier object is active. The
            // key uses the raw word, so "CityWindow#1" matches no key.
            bool shown = target.activeInHierarchy
                || MapScene.HiddenTargets.TryGetValue(name + " " + method, out carrier) && Host.Find(carrier).activeInHierarchy;
            // Besides being shown, the target needs some MonoBehaviour with a public method of
            // exactly that name, inherited ones included.
            return shown && target.GetComponents<MonoBehaviour>().Any(c => c.GetType().GetMethods().Any(m => m.Name == method));
        }

        /// <summary>The screen: the scene's name, then each active Text and UILabel as "object: text".</summary>
        public static string Show()
        {
            var screen = new StringBuilder(Host.SceneName);
            // Objects come in Host's hierarchy order, and only active ones are read. An object
            // holding both a Text and a UILabel prints two lines.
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
            // hash > 0 requires text before the #, so "#2" is looked up as a whole name. "Coin#2"
            // asks Host for the object Coin with index 2, and a fractional index such as 2.7 is
            // truncated to 2.
            GameObject go = hash > 0
                ? Host.Find(name.Substring(0, hash), (int)Number(name.Substring(hash + 1)))
                : Host.Find(name);
            if (go == null)
                throw new Slip("Нет объекта " + name);
            return go;
        }

        static string Word(string[] words, int index)
        {
            if (index >= words.Length)
                throw new Slip("Не хватает слова после " + string.Join(" ", words));
            return words[index];
        }

        static float Number(string word)
        {
            float value;
            // Parsing uses the invariant culture, so the decimal separator is a dot whatever the
            // machine's locale.
            if (!float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                throw new Slip("Это не число: " + word);
            return value;
        }

        /// <summary>A mistyped command: its one line is printed and the session goes on.</summary>
        class Slip : Exception
        {
            public Slip(string message) : base(message) { }
        }
    }
}
