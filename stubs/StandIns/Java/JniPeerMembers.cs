// Stand-in for Java.Interop's JNI calls: a member is named "name.(signature)return"; the call goes
// to the Java-side stand-in class registered under the JNI class name, with its arguments read
// back from their handles by the signature. A class with no stand-in fails as a missing class would.
// A Java-side class is an IJavaClass, or a JavaInstance type whose methods carry [Register(name, signature)]
// ("<init>" for a constructor, a field by its name and type).
using System.Reflection;
using Android.Runtime;

namespace Java.Interop
{
    public readonly struct JniArgumentValue
    {
        public JniArgumentValue(IntPtr value) { Value = value; }

        public JniArgumentValue(IJavaPeerable? value) { Value = value?.Handle ?? IntPtr.Zero; }

        public IntPtr Value { get; }
    }

    /// <summary>An object with a Java side: Java.Lang.Object, and the Java interfaces that managed code implements.</summary>
    public interface IJavaPeerable
    {
        IntPtr Handle { get; }
    }

    public readonly struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }

    public sealed class JniType
    {
        internal JniType(string name)
        {
            PeerReference = new JniObjectReference(Java.Lang.Class.ForName(name).Handle);
        }

        public JniObjectReference PeerReference { get; }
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

    /// <summary>An object made on the Java side; calls made on it from the Java side reach its managed peer, if it has one.</summary>
    public abstract class JavaInstance
    {
        protected JavaInstance()
        {
            Handle = Java.Lang.Object.Register(this);
        }

        public IntPtr Handle { get; }

        public string ClassName => GetType().GetCustomAttribute<RegisterAttribute>()!.Name;

        public Java.Lang.Object? Peer { get; internal set; }

        /// <summary>The managed peer, made now if there is none yet, as handing this object to managed code does.</summary>
        public Java.Lang.Object Managed => Java.Lang.Object.GetObject<Java.Lang.Object>(Handle, JniHandleOwnership.DoNotTransfer)!;
    }

    /// <summary>A JavaInstance type as a Java class: each call goes to its method registered with that name and signature.</summary>
    sealed class JavaInstanceClass : IJavaClass
    {
        readonly Type type;

        public JavaInstanceClass(Type type)
        {
            this.type = type;
        }

        public JavaInstance New() => (JavaInstance)Activator.CreateInstance(type, true)!;

        public object? Invoke(string name, string signature, object? self, object?[] args)
        {
            var method = JavaClasses.Registered(self?.GetType() ?? type, name, signature, self == null)
                ?? throw new MissingMethodException("java.lang.NoSuchMethodError: " + name + signature);
            try
            {
                return method.Invoke(self, args);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                throw e.InnerException;
            }
        }
    }

    public static class JavaClasses
    {
        static readonly Dictionary<string, IJavaClass> classes = typeof(JavaClasses).Assembly.GetTypes()
            .Where(t => t.GetCustomAttribute<RegisterAttribute>(false) != null && (typeof(IJavaClass).IsAssignableFrom(t) || typeof(JavaInstance).IsAssignableFrom(t)) && !t.IsAbstract)
            .ToDictionary(t => t.GetCustomAttribute<RegisterAttribute>(false)!.Name,
                t => typeof(IJavaClass).IsAssignableFrom(t) ? (IJavaClass)Activator.CreateInstance(t, true)! : new JavaInstanceClass(t));

        public static IJavaClass Find(string jniName) =>
            classes.TryGetValue(jniName, out var javaClass) ? javaClass : throw new JavaClassNotFoundException(jniName);

        /// <summary>The JNI names of an object's classes and interfaces, its own class first.</summary>
        internal static IEnumerable<string> ClassNames(object? value)
        {
            if (value == null)
            {
                yield break;
            }
            foreach (var type in new[] { value.GetType() }.Concat(value.GetType().GetInterfaces()))
            {
                for (var t = type; t != null; t = t.BaseType)
                {
                    if (t.GetCustomAttribute<RegisterAttribute>(false) is { } register)
                    {
                        yield return register.Name;
                    }
                }
            }
            yield return "java/lang/Object";
        }

        /// <summary>The method of a type registered with that Java name and signature.</summary>
        internal static MethodInfo? Registered(Type type, string name, string signature, bool isStatic)
        {
            var flags = BindingFlags.Public | BindingFlags.NonPublic | (isStatic ? BindingFlags.Static | BindingFlags.FlattenHierarchy : BindingFlags.Instance);
            return type.GetMethods(flags).FirstOrDefault(m => m.GetCustomAttribute<RegisterAttribute>() is { } register
                && register.Name == name && register.Signature == signature);
        }

        /// <summary>A call made on the Java side on an object. A managed peer or managed object that registers the method gets it,
        /// through its connector where its type has one; otherwise the Java-side class runs it.</summary>
        public static object? Call(object target, string name, string signature, params object?[] args)
        {
            object? managed = target is JavaInstance instance ? instance.Peer : target;
            var method = managed == null ? null : Registered(managed.GetType(), name, signature, false);
            if (method == null)
            {
                return target is JavaInstance java ? Find(java.ClassName).Invoke(name, signature, java, args)
                    : throw new MissingMethodException(target.GetType().Name, name + signature);
            }
            string? connectorName = method.GetCustomAttribute<RegisterAttribute>()!.Connector;
            MethodInfo? connector = null;
            for (var type = managed!.GetType(); type != null && connector == null && !string.IsNullOrEmpty(connectorName); type = type.BaseType)
            {
                connector = type.GetMethod(connectorName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            }
            if (connector == null)
            {
                return method.Invoke(managed, args.Select(a => a is JavaInstance j ? j.Managed : a).ToArray());
            }
            var handler = (Delegate)connector.Invoke(null, null)!;
            var types = handler.Method.GetParameters().Skip(2).Select(p => p.ParameterType).ToArray();
            object?[] values = new object?[] { IntPtr.Zero, ((Java.Lang.Object)managed).Handle }
                .Concat(args.Select((a, i) => types[i] == typeof(IntPtr) ? JniPeerMembers.ToHandle(a) : a)).ToArray();
            object? result = handler.DynamicInvoke(values);
            return result is IntPtr handle ? FromHandle(handle) : result;
        }

        /// <summary>The name and signature (or field type) of a member named "name.signature".</summary>
        internal static (string Name, string Signature) Member(string encodedMember)
        {
            int dot = encodedMember.IndexOf('.');
            return (encodedMember.Substring(0, dot), encodedMember.Substring(dot + 1));
        }

        /// <summary>What the Java side gets for a handle: a string for a Java string, else the object.</summary>
        internal static object? FromHandle(IntPtr handle) =>
            Java.Lang.Object.Lookup(handle) is Java.Lang.String s ? s.Value : Java.Lang.Object.Lookup(handle);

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
                    _ => FromHandle(value),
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
            StaticFields = new JniStaticFields(this);
            jniPeerType = new Lazy<JniType>(() => new JniType(jniPeerTypeName));
        }

        readonly Lazy<JniType> jniPeerType;

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType => jniPeerType.Value;
        public JniStaticMethods StaticMethods { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticFields StaticFields { get; }

        /// <summary>Runs a member of the Java-side class: on the Java object behind self (its own class), or static.</summary>
        internal unsafe object? Call(string encodedMember, Java.Lang.Object? self, JniArgumentValue* args)
        {
            var (name, signature) = JavaClasses.Member(encodedMember);
            object? target = self == null ? null : Java.Lang.Object.Lookup(self.Handle);
            string className = target is JavaInstance instance ? instance.ClassName : JniPeerTypeName;
            return JavaClasses.Find(className).Invoke(name, signature, target, JavaClasses.ReadArguments(signature, args));
        }

        internal static IntPtr ToHandle(object? value) => value switch
        {
            null => IntPtr.Zero,
            Java.Lang.Object o => o.Handle,
            JavaInstance j => j.Handle,
            string s => new Java.Lang.String(s).Handle,
            bool b => b ? 1 : 0,
            int i => i,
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
    }

    public unsafe class JniInstanceMethods
    {
        readonly JniPeerMembers members;

        internal JniInstanceMethods(JniPeerMembers members)
        {
            this.members = members;
        }

        /// <summary>Makes the Java object, not yet constructed.</summary>
        public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* args) =>
            new(((JavaInstanceClass)JavaClasses.Find(members.JniPeerTypeName)).New().Handle);

        /// <summary>Runs the Java constructor on the object made by StartCreateInstance.</summary>
        public void FinishCreateInstance(string constructorSignature, Java.Lang.Object self, JniArgumentValue* args) =>
            members.Call("<init>." + constructorSignature, self, args);

        public void InvokeVirtualVoidMethod(string encodedMember, Java.Lang.Object self, JniArgumentValue* args) => members.Call(encodedMember, self, args);

        public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, Java.Lang.Object self, JniArgumentValue* args) =>
            new(JniPeerMembers.ToHandle(members.Call(encodedMember, self, args)));

        public int InvokeVirtualInt32Method(string encodedMember, Java.Lang.Object self, JniArgumentValue* args) => (int)members.Call(encodedMember, self, args)!;
    }

    public class JniStaticFields
    {
        readonly JniPeerMembers members;

        internal JniStaticFields(JniPeerMembers members)
        {
            this.members = members;
        }

        /// <summary>Reads a static field, named "name.type".</summary>
        public JniObjectReference GetObjectValue(string encodedMember)
        {
            var (name, type) = JavaClasses.Member(encodedMember);
            return new(JniPeerMembers.ToHandle(JavaClasses.Find(members.JniPeerTypeName).Invoke(name, type, null, Array.Empty<object?>())));
        }
    }
}
