// Stand-in for the Unity engine (UnityEngine): Object, the base of everything the engine owns (null semantics, Destroy, Find, Instantiate).
using System;

namespace UnityEngine
{
    public class Object
    {
        static int lastInstanceId;

        [NonSerialized] string objectName = "";
        [NonSerialized] internal bool destroyed;
        [NonSerialized] int instanceId = ++lastInstanceId;

        public string name
        {
            get => GetName();
            set => SetName(value);
        }

        internal virtual string GetName() => objectName;
        internal virtual void SetName(string value) => objectName = value ?? "";

        public int GetInstanceID() => instanceId;

        // A copy of an asset (not a GameObject or Component) for Instantiate.
        internal virtual Object CloneAsset()
        {
            var copy = (Object)MemberwiseClone();
            copy.instanceId = ++lastInstanceId;
            return copy;
        }

        internal static bool IsNull(Object o) => (object)o == null || o.destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => instanceId;
        public override string ToString() => IsNull(this) ? "null" : $"{name} ({GetType().FullName})";

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Scene.ScheduleDestroy(obj, t);
        public static void DestroyImmediate(Object obj) => Scene.DestroyNow(obj);
        public static void DestroyObject(Object obj) => Destroy(obj, 0f);
        public static void DestroyObject(Object obj, float t) => Destroy(obj, t);
        /// <summary>
        /// Does nothing here; Unity moves the object's root to a scene that is kept when other
        /// scenes load.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Scene.FindObjects(type)) return o;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object => Scene.FindObjects(typeof(T)).ConvertAll(o => (T)o).ToArray();
        public static Object[] FindObjectsOfType(Type type) => Scene.FindObjects(type).ToArray();

        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, null, null, false);
        public static Object Instantiate(Object original, Transform parent) => Cloner.Instantiate(original, parent, null, null, false);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) =>
            Cloner.Instantiate(original, parent, null, null, instantiateInWorldSpace);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Cloner.Instantiate(original, null, position, rotation, true);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) =>
            Cloner.Instantiate(original, parent, position, rotation, true);

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T)Instantiate((Object)original, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Instantiate((Object)original, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Instantiate((Object)original, position, rotation, parent);
    }
}
