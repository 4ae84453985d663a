// Stand-in for Java.Interop's JNI calls: a member is named "name.(signature)return"; the call goes
// to the Java-side stand-in class registered under the JNI class name, with its arguments read
// back from their handles by the signature. A class with no stand-in fails as a missing class would.
using System.Reflection;
using Android.Runtime;

namespace Java.Interop
{
    public readonly struct JniArgumentValue
    {
        public JniArgumentValue(IntPtr value) { Value = value; }

        public IntPtr Value { get; }
    }

    public class JavaClassNotFoundException : Exception
    {
        public JavaClassNotFoundException(string name) : base("java.lang.NoClassDefFoundError: " + name)
        {
        }
    }

    /// <summary>A Java-side stand-in class: gets each call by member name, target and arguments.</summary>
    public interface IJavaClass
    {
        object? Invoke(string name, string signature, object? self, object?[] args);
    }

    public static class JavaClasses
    {
        static readonly Dictionary<string, IJavaClass> classes = typeof(JavaClasses).Assembly.GetTypes()
            .Where(t => typeof(IJavaClass).IsAssignableFrom(t) && t.GetCustomAttribute<RegisterAttribute>() != null)
            .ToDictionary(t => t.GetCustomAttribute<RegisterAttribute>()!.Name, t => (IJavaClass)Activator.CreateInstance(t, true)!);

        public static IJavaClass Find(string jniName) =>
            classes.TryGetValue(jniName, out var javaClass) ? javaClass : throw new JavaClassNotFoundException(jniName);

        /// <summary>Calls, from the Java side, the managed method registered with that Java name and signature.</summary>
        public static object? CallManaged(object target, string name, string signature, params object?[] args)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (var method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var register = method.GetCustomAttribute<RegisterAttribute>();
                    if (register != null && register.Name == name && register.Signature == signature)
                    {
                        return method.Invoke(target, args);
                    }
                }
            }
            throw new MissingMethodException(target.GetType().Name, name + signature);
        }

        /// <summary>Reads the arguments of a JNI signature back from their values: objects by handle.</summary>
        internal static unsafe object?[] ReadArguments(string signature, JniArgumentValue* args)
        {
            var result = new List<object?>();
            int i = signature.IndexOf('(') + 1;
            while (signature[i] != ')')
            {
                IntPtr value = args == null ? IntPtr.Zero : args[result.Count].Value;
                char kind = signature[i];
                while (signature[i] == '[')
                {
                    i++;
                }
                if (signature[i] == 'L')
                {
                    i = signature.IndexOf(';', i);
                }
                i++;
                result.Add(kind switch
                {
                    'Z' => value != IntPtr.Zero,
                    'I' or 'S' or 'B' or 'C' => (int)value,
                    'J' => (long)value,
                    'F' => BitConverter.Int32BitsToSingle((int)value),
                    'D' => BitConverter.Int64BitsToDouble((long)value),
                    _ => Java.Lang.Object.Lookup(value) is Java.Lang.String s ? s.Value : Java.Lang.Object.Lookup(value),
                });
            }
            return result.ToArray();
        }
    }

    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            StaticMethods = new JniStaticMethods(this);
        }

        public string JniPeerTypeName { get; }
        public JniStaticMethods StaticMethods { get; }

        internal unsafe object? Call(string encodedMember, object? self, JniArgumentValue* args)
        {
            int dot = encodedMember.IndexOf('.');
            string name = encodedMember.Substring(0, dot);
            string signature = encodedMember.Substring(dot + 1);
            return JavaClasses.Find(JniPeerTypeName).Invoke(name, signature, self, JavaClasses.ReadArguments(signature, args));
        }
    }

    public unsafe class JniStaticMethods
    {
        readonly JniPeerMembers members;

        internal JniStaticMethods(JniPeerMembers members)
        {
            this.members = members;
        }

        public void InvokeVoidMethod(string encodedMember, JniArgumentValue* args) => members.Call(encodedMember, null, args);
    }
}
