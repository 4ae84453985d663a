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
        public JniArgumentValue(int value) { Value = value; }
        public JniArgumentValue(long value) { Value = (IntPtr)value; }
        public JniArgumentValue(bool value) { Value = value ? 1 : 0; }
        public JniArgumentValue(float value) { Value = BitConverter.SingleToInt32Bits(value); }
        public JniArgumentValue(double value) { Value = (IntPtr)BitConverter.DoubleToInt64Bits(value); }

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

        public static void Register(string jniName, IJavaClass javaClass)
        {
            lock (classes)
            {
                classes[jniName] = javaClass;
            }
        }

        public static IJavaClass Find(string jniName)
        {
            lock (classes)
            {
                return classes.TryGetValue(jniName, out var javaClass) ? javaClass : throw new JavaClassNotFoundException(jniName);
            }
        }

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
                foreach (var iface in type.GetInterfaces())
                {
                    var map = type.GetInterfaceMap(iface);
                    for (int i = 0; i < map.InterfaceMethods.Length; i++)
                    {
                        var register = map.InterfaceMethods[i].GetCustomAttribute<RegisterAttribute>();
                        if (register != null && register.Name == name && register.Signature == signature)
                        {
                            return map.TargetMethods[i].Invoke(target, args);
                        }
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
            ManagedPeerType = managedPeerType;
            StaticMethods = new JniStaticMethods(this);
            InstanceMethods = new JniInstanceMethods(this);
            InstanceFields = new JniInstanceFields(this);
        }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniStaticMethods StaticMethods { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniInstanceFields InstanceFields { get; }

        internal unsafe object? Call(string encodedMember, object? self, JniArgumentValue* args)
        {
            int dot = encodedMember.IndexOf('.');
            string name = encodedMember.Substring(0, dot);
            string signature = encodedMember.Substring(dot + 1);
            return JavaClasses.Find(JniPeerTypeName).Invoke(name, signature, self, JavaClasses.ReadArguments(signature, args));
        }

        internal static IntPtr ToHandle(object? value) => value switch
        {
            null => IntPtr.Zero,
            Java.Lang.Object o => o.Handle,
            string s => new Java.Lang.String(s).Handle,
            _ => Java.Lang.Object.Register(value),
        };
    }

    public unsafe class JniStaticMethods
    {
        readonly JniPeerMembers members;

        internal JniStaticMethods(JniPeerMembers members)
        {
            this.members = members;
        }

        public void InvokeVoidMethod(string encodedMember, JniArgumentValue* args) => members.Call(encodedMember, null, args);

        public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* args) =>
            new(JniPeerMembers.ToHandle(members.Call(encodedMember, null, args)));

        public int InvokeInt32Method(string encodedMember, JniArgumentValue* args) => Convert.ToInt32(members.Call(encodedMember, null, args));

        public bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* args) => Convert.ToBoolean(members.Call(encodedMember, null, args));
    }

    public unsafe class JniInstanceMethods
    {
        readonly JniPeerMembers members;

        internal JniInstanceMethods(JniPeerMembers members)
        {
            this.members = members;
        }

        public void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* args) => members.Call(encodedMember, self, args);

        public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* args) => members.Call(encodedMember, self, args);

        public void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* args) => members.Call(encodedMember, self, args);

        public JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* args) =>
            new(JniPeerMembers.ToHandle(members.Call(encodedMember, self, args)));

        public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* args) =>
            new(JniPeerMembers.ToHandle(members.Call(encodedMember, self, args)));

        public JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* args) =>
            new(JniPeerMembers.ToHandle(members.Call(encodedMember, self, args)));

        public int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* args) => Convert.ToInt32(members.Call(encodedMember, self, args));

        public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* args) => Convert.ToInt32(members.Call(encodedMember, self, args));

        public bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* args) => Convert.ToBoolean(members.Call(encodedMember, self, args));
    }

    public class JniInstanceFields
    {
        readonly JniPeerMembers members;

        internal JniInstanceFields(JniPeerMembers members)
        {
            this.members = members;
        }

        public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) =>
            new(JniPeerMembers.ToHandle(JavaClasses.Find(members.JniPeerTypeName).Invoke(encodedMember, "field", self, Array.Empty<object?>())));
    }

    public readonly struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }

    public interface IJavaPeerable
    {
    }
}
