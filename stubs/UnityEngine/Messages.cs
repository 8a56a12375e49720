// Stand-in for the Unity engine (UnityEngine): finds and calls script messages (Awake, Update, ...) by name, as the engine does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class Messages
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, Messages> byType = new Dictionary<Type, Messages>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> byName = new Dictionary<(Type, string, bool), MethodInfo>();

        public MethodInfo Awake, Start, Update, LateUpdate, FixedUpdate, OnEnable, OnDisable, OnDestroy, OnApplicationPause, OnApplicationQuit;

        public bool HasFrameMessages => Start != null || Update != null || LateUpdate != null || FixedUpdate != null;

        public static Messages Of(Type type)
        {
            if (byType.TryGetValue(type, out Messages m)) return m;
            m = new Messages
            {
                Awake = Find(type, "Awake"), Start = Find(type, "Start"), Update = Find(type, "Update"),
                LateUpdate = Find(type, "LateUpdate"), FixedUpdate = Find(type, "FixedUpdate"),
                OnEnable = Find(type, "OnEnable"), OnDisable = Find(type, "OnDisable"), OnDestroy = Find(type, "OnDestroy"),
                OnApplicationPause = Find(type, "OnApplicationPause", typeof(bool)), OnApplicationQuit = Find(type, "OnApplicationQuit"),
            };
            return byType[type] = m;
        }

        static MethodInfo Find(Type type, string name, params Type[] parameters)
        {
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (MethodInfo method in t.GetMethods(Declared))
                    if (method.Name == name && !method.IsGenericMethodDefinition && SameParameters(method, parameters))
                        return method;
            return null;
        }

        static bool SameParameters(MethodInfo method, Type[] parameters)
        {
            ParameterInfo[] actual = method.GetParameters();
            if (actual.Length != parameters.Length) return false;
            for (int i = 0; i < actual.Length; i++)
                if (actual[i].ParameterType != parameters[i]) return false;
            return true;
        }

        // A method called by name (SendMessage, Invoke, StartCoroutine(string)): one parameter when an
        // argument is given (else none), falling back to a method without parameters.
        public static MethodInfo FindMethod(Type type, string name, bool withArgument)
        {
            var key = (type, name, withArgument);
            if (byName.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null && t != typeof(Component); t = t.BaseType)
                foreach (MethodInfo method in t.GetMethods(Declared))
                    if (method.Name == name && !method.IsGenericMethodDefinition && method.GetParameters().Length == (withArgument ? 1 : 0))
                    { found = method; break; }
            if (found == null && withArgument) found = FindMethod(type, name, false);
            return byName[key] = found;
        }

        // Calls a message the way the engine does: an exception is logged and the frame goes on.
        public static object Call(Component target, MethodInfo method, params object[] args)
        {
            if (method == null) return null;
            try
            {
                return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null);
            }
            catch (Exception e)
            {
                EngineHost.Report(e);
                return null;
            }
        }
    }
}
