// Small helpers the scene builders share: objects, placeholders, colliders and wired animators.
using UnityEngine;

static class Kit
{
    public static GameObject Make(string name, GameObject parent = null, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (tag != null) go.tag = tag;
        // Make parents the object before returning, so a following At sets the position relative
        // to that parent.
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    public static GameObject At(this GameObject go, float x, float y, float z)
    {
        // The position is local, so for a child it is an offset from the parent.
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static T With<T>(this GameObject go) where T : Component => go.AddComponent<T>();

    public static BoxCollider Box(this GameObject go, float x, float y, float z, bool trigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        // A collider is solid unless trigger is passed as true.
        box.isTrigger = trigger;
        return box;
    }

    public static AudioSource Sound(this GameObject go, string clip = null)
    {
        AudioSource a = go.AddComponent<AudioSource>();
        if (clip != null) a.clip = Clip(clip);
        return a;
    }

    public static AudioClip Clip(string path) => (AudioClip)Resources.Load(path, typeof(AudioClip));

    public static T Named<T>(string name) where T : Object, new()
    {
        // Builds a bare object through new T() that carries nothing but its name.
        T t = new T();
        t.name = name;
        return t;
    }

    public static UILabel Label(this GameObject go, string text = "")
    {
        UILabel l = go.AddComponent<UILabel>();
        l.text = text;
        return l;
    }

    /// <summary>An animator whose clips end after the given seconds in the given animation events.</summary>
    public static Animator Anim(this GameObject go, string startClip, params (string clip, float seconds, string evt)[] events)
    {
        Animator a = go.AddComponent<Animator>();
        // Events are wired before the start clip plays, so the first clip already has its events
        // in place.
        foreach (var e in events) EngineHost.Wire(a, e.clip, e.seconds, e.evt);
        if (startClip != null) EngineHost.StartClip(a, startClip);
        return a;
    }

    public static GameObject Prefab(GameObject go)
    {
        EngineHost.MakePrefab(go);
        return go;
    }
}
