// Stand-in for the Unity engine's object model: objects, game objects, components and transforms.
// Only the members that the game's scripts and the host call; the frame loop lives in Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool m_bDestroyed;

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.m_bDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool bNullA = !a, bNullB = !b;
            if (bNullA || bNullB)
                return bNullA && bNullB;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object && this == (Object)other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        // Clones a game object with copies of its components and children.
        public static Object Instantiate(Object original)
        {
            GameObject objNew = ((GameObject)original).Clone(null);
            Engine.Activate(objNew);
            return objNew;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject objNew = (GameObject)Instantiate(original);
            objNew.transform.localPosition = position;
            return objNew;
        }

        public static void Destroy(Object obj)
        {
            if (!obj)
                return;
            if (obj is GameObject)
                ((GameObject)obj).DestroyTree();
            else if (!(obj is Transform))
            {
                Component comp = (Component)obj;
                comp.m_bDestroyed = true;
                comp.gameObject.m_listComp.Remove(comp);
            }
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        // Only objects active in the scene; the array is of the asked type.
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> list = new List<Object>();
            foreach (GameObject go in Engine.Objects())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (type.IsAssignableFrom(typeof(GameObject)))
                    list.Add(go);
                else
                    list.AddRange(go.m_listComp.Where(c => type.IsInstanceOfType(c)));
            }
            Array arr = Array.CreateInstance(type, list.Count);
            for (int i = 0; i < list.Count; ++i)
                arr.SetValue(list[i], i);
            return (Object[])arr;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> m_listComp = new List<Component>();
        internal bool m_bActive = true;
        // A prefab lives outside the scene: never found, never run, only cloned.
        internal bool m_bPrefab;
        public string tag = "Untagged";

        public GameObject(string strName)
        {
            name = strName;
            AddComponent<Transform>();
            Engine.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)m_listComp[0]; } }
        public bool activeSelf { get { return m_bActive; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_bDestroyed || !m_bActive || m_bPrefab)
                    return false;
                Transform trfParent = transform.parent;
                return trfParent == null || trfParent.gameObject.activeInHierarchy;
            }
        }

        public static GameObject Find(string strName)
        {
            return Engine.Objects().FirstOrDefault(go => go.name == strName && go.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string strTag)
        {
            return Engine.Objects().FirstOrDefault(go => go.tag == strTag && go.activeInHierarchy);
        }

        public void SetActive(bool bActive)
        {
            if (m_bDestroyed)
                throw new InvalidOperationException("The object " + name + " has been destroyed but you are still trying to access it.");
            if (m_bActive == bActive)
                return;
            List<GameObject> listBefore = Tree().Where(go => go.activeInHierarchy).ToList();
            m_bActive = bActive;
            Engine.OnActiveChanged(this, listBefore);
        }

        public T GetComponent<T>() where T : class
        {
            return m_listComp.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : class
        {
            return m_listComp.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(string strType)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(strType)).FirstOrDefault(t => t != null);
            return AddComponent(type);
        }

        public Component AddComponent(Type type)
        {
            Component comp = (Component)Activator.CreateInstance(type);
            comp.m_objOwner = this;
            m_listComp.Add(comp);
            Engine.OnComponentAdded(comp);
            return comp;
        }

        public void SendMessage(string strMethod)
        {
            SendMessage(strMethod, null, SendMessageOptions.RequireReceiver, false);
        }

        public void SendMessage(string strMethod, SendMessageOptions options)
        {
            SendMessage(strMethod, null, options, false);
        }

        public void SendMessage(string strMethod, object arg)
        {
            SendMessage(strMethod, arg, SendMessageOptions.RequireReceiver, true);
        }

        public void SendMessage(string strMethod, object arg, SendMessageOptions options)
        {
            SendMessage(strMethod, arg, options, true);
        }

        // Calls every method so named on the object's behaviours, private ones too, with 0 or 1 argument.
        private void SendMessage(string strMethod, object arg, SendMessageOptions options, bool bHasArg)
        {
            bool bReceived = false;
            foreach (Component comp in m_listComp.ToArray())
            {
                MethodInfo mi = comp.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(m => m.Name == strMethod && m.GetParameters().Length <= 1)
                    .OrderByDescending(m => m.GetParameters().Length == (bHasArg ? 1 : 0))
                    .FirstOrDefault(m => m.GetParameters().Length == 0 || (bHasArg && (arg == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))));
                if (mi == null)
                    continue;
                bReceived = true;
                Engine.Invoke(comp, mi, mi.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            if (!bReceived && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + strMethod + " has no receiver on " + name);
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform trf in transform.m_listChild.ToArray())
                foreach (GameObject go in trf.gameObject.Tree())
                    yield return go;
        }

        internal GameObject Clone(Transform trfParent)
        {
            GameObject objNew = new GameObject(name);
            objNew.tag = tag;
            objNew.m_bActive = m_bActive;
            objNew.transform.parent = trfParent;
            objNew.transform.localPosition = transform.localPosition;
            objNew.transform.localScale = transform.localScale;
            foreach (Component comp in m_listComp.Skip(1))
            {
                Component copy = (Component)comp.CopyFields();
                copy.m_objOwner = objNew;
                MonoBehaviour mb = copy as MonoBehaviour;
                if (mb != null)
                    mb.m_bAwoken = mb.m_bEnabledCalled = mb.m_bStarted = false;
                objNew.m_listComp.Add(copy);
            }
            foreach (Transform trf in transform.m_listChild.ToArray())
                trf.gameObject.Clone(objNew.transform);
            return objNew;
        }

        internal void DestroyTree()
        {
            if (m_bDestroyed)
                return;
            List<GameObject> listTree = Tree().ToList();
            bool bWasActive = activeInHierarchy;
            foreach (GameObject go in listTree)
                go.m_bDestroyed = true;
            if (bWasActive)
                foreach (GameObject go in listTree)
                    foreach (Component comp in go.m_listComp.ToArray())
                        Engine.Disable(comp as MonoBehaviour);
            if (transform.parent != null)
                transform.parent.m_listChild.Remove(transform);
        }
    }

    public class Component : Object
    {
        internal GameObject m_objOwner;

        public GameObject gameObject { get { return m_objOwner; } }
        public Transform transform { get { return m_objOwner.transform; } }

        public override string name
        {
            get { return m_objOwner.name; }
            set { m_objOwner.name = value; }
        }

        public T GetComponent<T>() where T : class
        {
            return m_objOwner.GetComponent<T>();
        }

        public T[] GetComponents<T>() where T : class
        {
            return m_objOwner.GetComponents<T>();
        }

        // A copy whose arrays are its own, as a clone's serialized fields are.
        internal object CopyFields()
        {
            object copy = MemberwiseClone();
            for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo fi in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (fi.GetValue(this) is Array)
                        fi.SetValue(copy, ((Array)fi.GetValue(this)).Clone());
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_bAwoken;
        internal bool m_bEnabledCalled;
        internal bool m_bStarted;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string strMethod)
        {
            MethodInfo mi = GetType().GetMethod(strMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)mi.Invoke(this, null));
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal float m_fWait;
    }

    public class Transform : Component
    {
        internal List<Transform> m_listChild = new List<Transform>();
        private Transform m_trfParent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return m_trfParent; }
            set
            {
                if (m_trfParent != null)
                    m_trfParent.m_listChild.Remove(this);
                m_trfParent = value;
                if (value != null)
                    value.m_listChild.Add(this);
            }
        }

        // Any child of that name, active or not.
        public Transform FindChild(string strName)
        {
            return m_listChild.FirstOrDefault(t => t.name == strName && !t.m_objOwner.m_bDestroyed);
        }
    }
}
