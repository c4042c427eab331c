using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Small builders the scene code uses in place of the Unity editor: objects, images, texts, buttons, blank assets.
public static class SceneKit
{
    public static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    // An image whose blank sprite is named after the object unless a sprite name is given.
    public static Image Img(string name, GameObject parent, float x = 0, float y = 0, string sprite = null)
    {
        Image image = Obj(name, parent, x, y).AddComponent<Image>();
        image.sprite = Spr(sprite ?? name);
        return image;
    }

    public static Text Txt(string name, GameObject parent, string text = "", float x = 0, float y = 0)
    {
        Text t = Obj(name, parent, x, y).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Button Btn(string name, GameObject parent, UnityAction onClick, float x = 0, float y = 0)
    {
        Button b = Img(name, parent, x, y).gameObject.AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    public static Sprite Spr(string name) { return Resources.Load<Sprite>(name); }

    public static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

    public static BoxCollider2D Box(GameObject go, float w, float h)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        return box;
    }

    // An Animation holding blank clips with the given names.
    public static Animation Anim(GameObject go, params string[] clips)
    {
        Animation anim = go.AddComponent<Animation>();
        foreach (string c in clips) anim.AddClip(new AnimationClip() { name = c }, c);
        return anim;
    }

    // What both scenes hold: the SoundManager (a music and a sound source, a blank clip for every sound and track)
    // and OrderData.
    public static void Shared()
    {
        GameObject go = Obj("SoundManager", null);
        SoundManager sound = go.AddComponent<SoundManager>();
        sound.musicSource = Obj("MusicSource", go).AddComponent<AudioSource>();
        sound.soundSource = Obj("SoundSource", go).AddComponent<AudioSource>();
        foreach (var f in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip))) f.SetValue(sound, Clip(f.Name));
        sound.gamePlay = new[] { Clip("GamePlay1"), Clip("GamePlay2") };
        sound.levelSelection = new[] { Clip("LevelSelection1"), Clip("LevelSelection2") };
        sound.mainMenu = new[] { Clip("MainMenu1"), Clip("MainMenu2") };
        Obj("OrderData", null).AddComponent<OrderData>();
    }
}
