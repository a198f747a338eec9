using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>Small helpers that build the scenes' objects as their .unity files would hold them.</summary>
    public static class Build
    {
        /// <summary>A new object, under parent when given, inactive when asked (a closed window).</summary>
        public static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null)
                go.transform.SetParent(parent.transform, false);
            go.SetActive(active);
            return go;
        }

        /// <summary>A child object holding one component T.</summary>
        public static T Child<T>(GameObject parent, string name) where T : Component
        {
            return Obj(name, parent).AddComponent<T>();
        }

        public static Text Text(GameObject parent, string name, string text = "")
        {
            Text t = Child<Text>(parent, name);
            t.text = text;
            return t;
        }

        public static UILabel Label(GameObject parent, string name, string text = "")
        {
            UILabel l = Child<UILabel>(parent, name);
            l.text = text;
            return l;
        }

        /// <summary>A closed window: an inactive object that WindowsAnimation opens and closes.</summary>
        public static GameObject Window(GameObject parent, string name)
        {
            GameObject go = Obj(name, parent, false);
            go.AddComponent<WindowsAnimation>();
            return go;
        }

        /// <summary>Missing art is a blank placeholder.</summary>
        public static Sprite Sprite(string name)
        {
            return new Sprite { name = name };
        }

        /// <summary>A prefab: an object kept out of the scene, copied by Instantiate.</summary>
        public static GameObject Prefab(string name)
        {
            return Host.MakePrefab(new GameObject(name));
        }

        /// <summary>The scene's sound effects (a clip per Sounds value) and its music, each on its own AudioSource.</summary>
        public static void Audio()
        {
            GameObject sounds = Obj("SoundsController");
            sounds.AddComponent<AudioSource>();
            sounds.AddComponent<SoundsController>().SoundClips = Array.ConvertAll(
                (Sounds[])Enum.GetValues(typeof(Sounds)), s => new AudioClip { name = s.ToString() });
            GameObject music = Obj("LevelAudio");
            music.AddComponent<AudioSource>();
            music.AddComponent<LevelAudio>().MainTheme = new AudioClip { name = "MainTheme" };
        }

        public static void Collider(GameObject go, float width, float height, bool trigger)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.isTrigger = trigger;
        }
    }
}
