// Stand-in for the engine's Component, Behaviour and MonoBehaviour (UnityEngine).
using System.Collections;

namespace UnityEngine
{
    /// <summary>Marks a non-public field that Instantiate copies, as the engine serializes it.</summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class SerializeField : System.Attribute { }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        /// <summary>Called when the object stops being active in the hierarchy.</summary>
        internal virtual void Deactivated() { }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool enabledField = true;
        /// <summary>
        /// Setting it sends no OnEnable or OnDisable, which Unity does.
        /// </summary>
        public bool enabled { get => enabledField; set => enabledField = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Starts even on an inactive object, where Unity refuses with an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
            => Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });

        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);

        public static void print(object message) => Debug.Log(message);
    }
}
