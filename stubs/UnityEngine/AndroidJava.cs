// Stands in for Unity's Android Java bridge: AndroidJavaClass hands the named Java class to the
// stand-in in stubs/Services that carries that name in a [JavaClass] attribute.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class JavaClassAttribute : Attribute
    {
        public readonly string className;

        public JavaClassAttribute(string className)
        {
            this.className = className;
        }
    }

    public class AndroidJavaObject
    {
        internal readonly object target;
        internal readonly Type type;

        internal AndroidJavaObject(object target, Type type)
        {
            this.target = target;
            this.type = type;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, BindingFlags.Instance, args);
        }

        internal object Invoke(string methodName, BindingFlags kind, object[] args)
        {
            // Picks the first public method with the given name and argument count, without
            // looking at argument types, unlike Unity, which matches a Java method by the
            // signature built from them.
            MethodInfo m = type.GetMethods(kind | BindingFlags.Public).FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
            if (m == null)
                throw new MissingMethodException(type.Name, methodName);
            return m.Invoke(m.IsStatic ? null : target, args);
        }

        internal static T Wrap<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(value, value.GetType());
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null, Find(className))
        {
        }

        static Type Find(string className)
        {
            Type t = typeof(AndroidJavaClass).Assembly.GetTypes()
                .FirstOrDefault(x => x.GetCustomAttribute<JavaClassAttribute>()?.className == className);
            if (t == null)
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            return t;
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(methodName, BindingFlags.Static, args));
        }
    }
}
