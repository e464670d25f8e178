// Stand-in for Unity's engine (UnityEngine): objects, components and the built-in components the
// scripts touch. Only the members the scripts call, plus what a host needs to build a scene
// (new GameObject, AddComponent, parent, fields). A renderer, audio and physics are not rebuilt:
// MeshRenderer, AudioSource, Animation and the like only hold the state a player would see.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        /// <summary>The object goes at the end of the frame, or t seconds of scaled time later.</summary>
        public static void Destroy(GameObject obj, float t = 0f) => Host.ScheduleDestroy(obj, t);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Host.Clone(original as GameObject, position, rotation) as T;

        public static T FindObjectOfType<T>() where T : Object =>
            Host.Live().SelectMany(go => go.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.owner = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Sends OnEnable or OnDisable at once to the scripts whose object turns on or off.</summary>
        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool was = activeInHierarchy;
            active = value;
            if (activeInHierarchy)
                Host.Activate(this);
            else if (was)
                Host.Deactivate(this);
        }

        public static GameObject Find(string name) => Host.Live().FirstOrDefault(go => go.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Host.Live().FirstOrDefault(go => go.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Live().Where(go => go.tag == tag).ToArray();
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken, started, enableSent;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        /// <summary>On a script of an active object, a change sends OnEnable or OnDisable at once.</summary>
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (this is MonoBehaviour script && awoken && gameObject.activeInHierarchy)
                    Host.SetEnabled(script, value);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        public void Invoke(string methodName, float time) => Host.calls.Add(new Host.Call(this, methodName, Time.time + time, -1f));

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.calls.Add(new Host.Call(this, methodName, Time.time + time, repeatRate));

        public void CancelInvoke(string methodName) =>
            Host.calls.RemoveAll(c => ReferenceEquals(c.script, this) && c.method == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine
    {
        internal MonoBehaviour script;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int steppedFrame;
    }

    public class Transform : Component
    {
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>Setting the parent keeps the world position and rotation, as in Unity.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }

        public Vector3 position
        {
            get => parent == null ? localPos : parent.position + parent.rotation * localPos;
            set => localPos = parent == null ? value : parent.rotation.Inverse() * (value - parent.position);
        }

        internal Quaternion rotation
        {
            get => parent == null ? localRot : parent.rotation * localRot;
            set => localRot = parent == null ? value : parent.rotation.Inverse() * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void LookAt(Transform target)
        {
            Vector3 direction = target.position - position;
            if (direction.magnitude > 0f)
                rotation = Quaternion.LookRotation(direction);
        }

        /// <summary>Moves in the object's own space.</summary>
        public void Translate(Vector3 translation) => position = position + rotation * translation;
    }

    public class Material : Object
    {
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Light : Behaviour
    {
        public Color color;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Nothing is heard; isPlaying tells that Play was called.</summary>
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class AudioListener : Behaviour
    {
    }

    public class Animator : Behaviour
    {
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    /// <summary>Plays nothing; it remembers the clip last played or faded to.</summary>
    public class Animation : Behaviour
    {
        string clip;

        public void Play(string animation) => clip = animation;

        public void CrossFade(string animation) => clip = animation;

        public bool IsPlaying(string animation) => clip == animation;
    }

    /// <summary>Boxes aligned with the world axes: rotation and scale are ignored.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public class Collision
    {
        public GameObject gameObject { get; }

        internal Collision(GameObject other) => gameObject = other;
    }
}

namespace UnityEngine.AI
{
    /// <summary>Navigation is not rebuilt: the agent only keeps the destination it was sent to.</summary>
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1f;

        /// <summary>Kept between 0 and 1, as in Unity.</summary>
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }
}
