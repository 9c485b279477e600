// Stand-in for the Unity engine's player loop (Unity can't be had here): the scene's objects, the
// messages called by name, Invoke, coroutines, Destroy, Instantiate's copy and the frame step that
// EngineHost drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Engine
    {
        class InvokeEntry
        {
            public MonoBehaviour m_owner;
            public string m_methodName;
            public float m_due;
        }

        const int kMaxCopyDepth = 10;
        const BindingFlags kDeclared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static int s_frameCount;
        static bool s_tearingDown;
        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
        internal static readonly Dictionary<string, Object> s_resources = new Dictionary<string, Object>();

        #region Objects and components
        internal static void Register(GameObject go)
        {
            s_objects.Add(go);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform))
                return go.transform;
            // Only the first type of each RequireComponent is added here, while Unity's attribute
            // can name up to three.
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (go.m_components.All(c => c.m_destroyed || !require.m_Type0.IsInstanceOfType(c)))
                    AddComponent(go, require.m_Type0);
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            Attach(go, component);
            if (go.activeInHierarchy)
                Activate(component, true);
            return component;
        }

        static void Attach(GameObject go, Component component)
        {
            component.m_gameObject = go;
            go.m_components.Add(component);
            if (component is MonoBehaviour b)
                s_behaviours.Add(b);
        }

        internal static GameObject Find(Predicate<GameObject> match)
        {
            return s_objects.FirstOrDefault(go => go.activeInHierarchy && match(go));
        }

        internal static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                T found = go.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return null;
        }
        #endregion

        #region Messages and activity
        // Calls a message by name, private and inherited ones too; false when there is none.
        internal static bool Call(MonoBehaviour behaviour, string methodName, object value = null, bool hasValue = false)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), methodName);
            if (method == null)
                return false;
            object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
            // Outside a teardown an exception from the called method reaches the caller unwrapped
            // and stops the rest of Step, unlike Unity, which logs an exception from a script
            // callback and goes on with the frame.
            if (!s_tearingDown)
            {
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
                return true;
            }
            try
            {
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception)
            {
                // A scene being unloaded goes on past a script that fails in its OnDestroy.
            }
            return true;
        }

        static MethodInfo FindMethod(Type type, string methodName)
        {
            string key = type.AssemblyQualifiedName + ":" + methodName;
            if (s_methods.TryGetValue(key, out MethodInfo cached))
                return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(kDeclared).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
            s_methods[key] = found;
            return found;
        }

        internal static void ActivityChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was != now)
                Propagate(go, now);
        }

        static void Propagate(GameObject go, bool active)
        {
            foreach (Component component in go.m_components.ToArray())
            {
                if (component.m_destroyed)
                    continue;
                if (active && !go.activeInHierarchy)
                    return;
                Activate(component, active);
            }
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                GameObject childObject = child.m_gameObject;
                if (!childObject.m_destroyed && childObject.m_activeSelf && (!active || childObject.activeInHierarchy))
                    Propagate(childObject, active);
            }
        }

        static void Activate(Component component, bool active)
        {
            MonoBehaviour b = component as MonoBehaviour;
            if (b == null)
            {
                component.OnActiveChanged(active);
                return;
            }
            if (active)
            {
                if (!b.m_awoken)
                {
                    b.m_awoken = true;
                    Call(b, "Awake");
                }
                if (b.enabled && !b.m_destroyed && b.gameObject.activeInHierarchy)
                    Call(b, "OnEnable");
            }
            else
            {
                if (b.m_awoken && b.enabled)
                    Call(b, "OnDisable");
                StopCoroutines(b);
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (behaviour.m_gameObject == null || !behaviour.m_gameObject.activeInHierarchy)
                return;
            if (behaviour is MonoBehaviour b)
            {
                if (b.m_awoken)
                    Call(b, b.enabled ? "OnEnable" : "OnDisable");
            }
            else
            {
                behaviour.OnActiveChanged(behaviour.enabled);
            }
        }
        #endregion

        #region Invoke and coroutines
        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time)
        {
            s_invokes.Add(new InvokeEntry { m_owner = owner, m_methodName = methodName, m_due = Time.time + time });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string methodName)
        {
            s_invokes.RemoveAll(i => i.m_owner == owner && i.m_methodName == methodName);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            // On an inactive object no coroutine starts and null comes back without the error that
            // Unity logs in that case.
            if (!owner.gameObject.activeInHierarchy)
                return null;
            Coroutine coroutine = new Coroutine(owner, routine);
            s_coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in s_coroutines)
            {
                if (ReferenceEquals(coroutine.m_owner, owner))
                    coroutine.m_done = true;
            }
        }

        static void RunInvokes()
        {
            List<InvokeEntry> due = s_invokes.Where(i => Time.time >= i.m_due).OrderBy(i => i.m_due).ToList();
            s_invokes.RemoveAll(due.Contains);
            foreach (InvokeEntry entry in due)
            {
                if (!entry.m_owner.m_destroyed)
                    Call(entry.m_owner, entry.m_methodName);
            }
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine coroutine in s_coroutines.Where(c => c.IsDue(endOfFrame)).ToList())
            {
                if (!coroutine.m_done)
                    coroutine.Advance();
            }
        }
        #endregion

        #region Instantiate
        internal static Object Clone(Object original, Tuple<Vector3, Quaternion> pose)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            // Only GameObjects and components can be copied here; Unity's Instantiate also copies
            // other objects, such as a ScriptableObject or a Material.
            if (source == null)
                throw new NotSupportedException("Instantiate copies GameObjects and components only.");

            GameObject root = CopyHierarchy(source, null, map);
            root.name = source.name + "(Clone)";
            root.transform.localPosition = pose == null ? source.transform.position : pose.Item1;
            root.transform.localRotation = pose == null ? source.transform.rotation : pose.Item2;
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Key is Component component && !(component is Transform))
                    CopyFields(component, pair.Value, map, 0);
            }
            if (root.activeInHierarchy)
                Propagate(root, true);
            return map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.m_activeSelf = source.m_activeSelf;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null)
            {
                copy.transform.m_parent = parent;
                parent.m_children.Add(copy.transform);
            }
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.m_components)
            {
                if (component is Transform || component.m_destroyed)
                    continue;
                Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
                Attach(copy, clone);
                map[component] = clone;
            }
            foreach (Transform child in source.transform.m_children)
                CopyHierarchy(child.m_gameObject, copy.transform, map);
            return copy;
        }

        // Copies what Unity serializes: public and [SerializeField] fields of serializable types, with
        // references into the copied hierarchy pointed at their copies.
        static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = source.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(kDeclared))
                {
                    if (IsSerialized(field))
                        field.SetValue(target, CopyValue(field.GetValue(source), map, depth));
                }
            }
        }

        static bool IsSerialized(FieldInfo field)
        {
            if (field.IsStatic || field.IsInitOnly || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute), false))
                return false;
            if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false))
                return false;
            return IsSerializableType(field.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializableType(t.GetGenericArguments()[0]);
            if (t.Assembly == typeof(object).Assembly || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t))
                return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null list, array or [Serializable] class value stays null in the copy, whereas
            // Unity's serializer keeps null only for object references and gives the copy an empty
            // list or array or a new default instance.
            if (value == null)
                return null;
            if (value is Object unityObject)
                return map.TryGetValue(unityObject, out Object copy) ? copy : unityObject;
            Type t = value.GetType();
            // A struct is copied as it stands, so a reference inside it to an object of the copied
            // hierarchy still points at the original, unlike Unity, which remaps references inside
            // serialized structs too.
            if (t.IsValueType || value is string)
                return value;
            if (depth >= kMaxCopyDepth)
                return null;
            if (value is Array array)
            {
                Array copyArray = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; ++i)
                    copyArray.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copyArray;
            }
            if (value is IList list)
            {
                IList copyList = (IList)Activator.CreateInstance(t);
                foreach (object item in list)
                    copyList.Add(CopyValue(item, map, depth + 1));
                return copyList;
            }
            object instance = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(value, instance, map, depth + 1);
            return instance;
        }
        #endregion

        #region Destroy
        internal static void DestroyLater(Object obj, float delay)
        {
            if (obj == null)
                return;
            s_pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            // A Transform is left alone without a message; Unity likewise refuses to destroy one
            // but logs an error.
            if (obj == null || obj is Transform)
                return;
            if (obj is GameObject go)
                DestroyGameObject(go);
            else if (obj is Component component)
                DestroyComponent(component);
            else
                obj.m_destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.activeInHierarchy)
                Propagate(go, false);
            CallOnDestroy(go);
            if (go.m_destroyed)
                return;
            Transform parent = go.transform.m_parent;
            if (parent != null)
                parent.m_children.Remove(go.transform);
            MarkDestroyed(go);
        }

        static void CallOnDestroy(GameObject go)
        {
            foreach (Component component in go.m_components.ToArray())
            {
                if (component is MonoBehaviour b && b.m_awoken && !b.m_destroyed)
                    Call(b, "OnDestroy");
            }
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                if (!child.m_gameObject.m_destroyed)
                    CallOnDestroy(child.m_gameObject);
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_destroyed = true;
            s_objects.Remove(go);
            foreach (Component component in go.m_components)
                Forget(component);
            foreach (Transform child in go.transform.m_children.ToArray())
                MarkDestroyed(child.m_gameObject);
        }

        static void DestroyComponent(Component component)
        {
            GameObject go = component.m_gameObject;
            if (component is MonoBehaviour b)
            {
                if (b.m_awoken && b.enabled && go.activeInHierarchy)
                    Call(b, "OnDisable");
                if (b.m_awoken)
                    Call(b, "OnDestroy");
            }
            else
            {
                component.OnActiveChanged(false);
            }
            // A component that another one requires through RequireComponent is removed all the
            // same, whereas Unity refuses that removal and logs an error.
            go.m_components.Remove(component);
            Forget(component);
        }

        static void Forget(Component component)
        {
            component.m_destroyed = true;
            if (component is MonoBehaviour b)
            {
                s_behaviours.Remove(b);
                StopCoroutines(b);
                s_invokes.RemoveAll(i => ReferenceEquals(i.m_owner, b));
            }
        }

        static void RunDestroys()
        {
            List<KeyValuePair<Object, float>> due = s_pendingDestroys.Where(p => Time.time >= p.Value).ToList();
            s_pendingDestroys.RemoveAll(due.Contains);
            foreach (KeyValuePair<Object, float> pair in due)
                DestroyNow(pair.Key);
        }
        #endregion

        #region Frames
        internal static void Step(float deltaTime)
        {
            ++s_frameCount;
            Time.unscaledDeltaTime = deltaTime;
            // No cap is put on the frame time here, while Unity clamps deltaTime to
            // Time.maximumDeltaTime, so one long step moves Time.time by the whole scaled amount.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;

            // A frame sends no FixedUpdate or LateUpdate, which Unity's loop calls around Update;
            // only Start, Update, the engine components' updates, Invoke, coroutines and due
            // destroys run.
            RunStarts();
            foreach (MonoBehaviour b in s_behaviours.ToArray())
            {
                if (!b.m_destroyed && b.m_started && b.enabled && b.gameObject.activeInHierarchy)
                    Call(b, "Update");
            }
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component component in go.m_components.ToArray())
                {
                    if (!(component is MonoBehaviour) && !component.m_destroyed)
                        component.EngineUpdate();
                }
            }
            RunInvokes();
            ResumeCoroutines(false);
            ResumeCoroutines(true);
            RunDestroys();
            s_coroutines.RemoveAll(c => c.m_done);
        }

        // Start runs once, before a behaviour's first Update, on the first frame it is active and enabled.
        static void RunStarts()
        {
            while (true)
            {
                List<MonoBehaviour> pending = s_behaviours.Where(b => !b.m_started && IsRunning(b)).ToList();
                if (pending.Count == 0)
                    return;
                foreach (MonoBehaviour b in pending)
                {
                    if (b.m_started || !IsRunning(b))
                        continue;
                    b.m_started = true;
                    Call(b, "Start");
                }
            }
        }

        static bool IsRunning(MonoBehaviour b)
        {
            return !b.m_destroyed && b.m_awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
            {
                if (IsRunning(b))
                    Call(b, "OnApplicationQuit");
            }
        }

        internal static void Reset()
        {
            s_tearingDown = true;
            try
            {
                // What a script makes in its OnDestroy during the unload goes with the scene too.
                for (int pass = 0; pass < 10 && s_objects.Count > 0; ++pass)
                {
                    foreach (GameObject go in s_objects.ToArray())
                    {
                        if (!go.m_destroyed && go.transform.m_parent == null)
                            DestroyNow(go);
                    }
                }
            }
            finally
            {
                s_tearingDown = false;
            }
            s_objects.Clear();
            s_behaviours.Clear();
            s_invokes.Clear();
            s_coroutines.Clear();
            s_pendingDestroys.Clear();
            s_resources.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.unscaledDeltaTime = 0f;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Application.targetFrameRate = Application.kDefaultTargetFrameRate;
            Screen.width = Screen.kDefaultWidth;
            Screen.height = Screen.kDefaultHeight;
            QualitySettings.shadowDistance = QualitySettings.kDefaultShadowDistance;
        }
        #endregion
    }
}
