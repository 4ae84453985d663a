// Stand-in for the Java runtime that Xamarin.Android binds (Java.Lang, Java.Interop, Android.Runtime):
// every Java.Lang.Object gets a handle from one table, and JNI calls made by class name and
// signature are sent to Java-side stand-in classes registered under that name (JavaClasses).
// An object made on the Java side (a JavaInstance) gets its managed peer as the runtime gives it:
// bound by SetHandle, or made by GetObject through the peer type's (IntPtr, JniHandleOwnership) constructor.
using System.Collections.Concurrent;
using System.Reflection;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public class Object : IDisposable, IJavaPeerable
    {
        static long nextHandle;
        static readonly ConcurrentDictionary<IntPtr, object> table = new();
        static readonly JniPeerMembers members = new XAPeerMembers("java/lang/Object", typeof(Object));

        public Object()
        {
            Handle = Register(this);
        }

        public Object(IntPtr javaReference, JniHandleOwnership transfer)
        {
            if (javaReference != IntPtr.Zero)
            {
                SetHandle(javaReference, transfer);
            }
        }

        public IntPtr Handle { get; private set; }

        public virtual JniPeerMembers JniPeerMembers => members;

        protected virtual IntPtr ThresholdClass => members.JniPeerType.PeerReference.Handle;

        protected virtual Type ThresholdType => members.ManagedPeerType;

        /// <summary>Makes this the managed peer of the Java object behind the handle.</summary>
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            Handle = value;
            if (Lookup(value) is JavaInstance instance)
            {
                instance.Peer = this;
            }
        }

        internal static IntPtr Register(object value)
        {
            IntPtr handle = (IntPtr)Interlocked.Increment(ref nextHandle);
            table[handle] = value;
            return handle;
        }

        /// <summary>The object a handle stands for, or null for a null or released handle.</summary>
        public static object? Lookup(IntPtr handle) =>
            handle != IntPtr.Zero && table.TryGetValue(handle, out var value) ? value : null;

        internal static void Release(IntPtr handle) => table.TryRemove(handle, out _);

        public static T? GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class => GetObject<T>(handle, transfer);

        /// <summary>The managed object for a handle; a Java-side object gets a peer of the managed type registered for its class.</summary>
        public static T? GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class
        {
            object? value = Lookup(handle);
            if (value is JavaInstance instance)
            {
                lock (instance)
                {
                    instance.Peer ??= (Object?)Activator.CreateInstance(PeerType(instance.ClassName, typeof(T)),
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { handle, JniHandleOwnership.DoNotTransfer }, null);
                    return instance.Peer as T;
                }
            }
            return value as T;
        }

        static Type PeerType(string className, Type wanted)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type?[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                var type = types.FirstOrDefault(t => t != null && typeof(Object).IsAssignableFrom(t) && wanted.IsAssignableFrom(t)
                    && t.GetCustomAttribute<RegisterAttribute>(false)?.Name == className);
                if (type != null)
                {
                    return type;
                }
            }
            throw new InvalidCastException("no managed peer type " + wanted.Name + " for " + className);
        }

        public virtual void Dispose() => Dispose(true);

        /// <summary>
        /// Nothing is released here, unlike Xamarin.Android, where disposing a Java.Lang.Object
        /// releases its Java reference; in this stub the handle stays in the table.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// This stub gives the managed type name, unlike Xamarin.Android, which calls the Java
        /// object's toString().
        /// </summary>
        public override string ToString() => GetType().Name;
    }

    public sealed class String : Object
    {
        public String(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public override string ToString() => Value;
    }

    /// <summary>A Java class, by its JNI name; one object a class.</summary>
    public sealed class Class : Object
    {
        static readonly ConcurrentDictionary<string, Class> classes = new();

        Class(string name)
        {
            Name = name;
        }

        public string Name { get; }

        internal static Class ForName(string name) => classes.GetOrAdd(name, n => new Class(n));

        public override string ToString() => "class " + Name.Replace('/', '.');
    }
}

namespace Java.Lang.Annotation
{
    public interface IAnnotation
    {
        Java.Lang.Class AnnotationType();
        bool Equals(Java.Lang.Object? obj);
        int GetHashCode();
        string ToString();
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector) : this(name)
        {
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }
        public string? Signature { get; }
        public string? Connector { get; }
        public bool DoNotGenerateAcw { get; set; }
        public int ApiSince { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public readonly struct JValue
    {
        public JValue(Java.Lang.Object? value)
        {
            Value = value?.Handle ?? IntPtr.Zero;
        }

        public IntPtr Value { get; }
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// This stub gives back the delegate unchanged, unlike Xamarin.Android, which wraps it so
        /// that exceptions are marshalled at the Java boundary.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    /// <summary>A java.util.List made from a managed list, and back.</summary>
    public class JavaList<T>
    {
        public static IntPtr ToLocalJniHandle(IList<T>? items) => items == null ? IntPtr.Zero : Java.Lang.Object.Register(new List<T>(items));

        public static IList<T>? FromJniHandle(IntPtr handle, JniHandleOwnership transfer) =>
            Java.Lang.Object.Lookup(handle) is IEnumerable<T> items ? new List<T>(items) : null;
    }

    /// <summary>A java.util.Map made from a managed dictionary, and back.</summary>
    public class JavaDictionary<K, V> where K : notnull
    {
        public static IntPtr ToLocalJniHandle(IDictionary<K, V>? items) => items == null ? IntPtr.Zero : Java.Lang.Object.Register(new Dictionary<K, V>(items));

        public static IDictionary<K, V>? FromJniHandle(IntPtr handle, JniHandleOwnership transfer) =>
            Java.Lang.Object.Lookup(handle) is IDictionary<K, V> items ? new Dictionary<K, V>(items) : null;
    }

    public static class JNIEnv
    {
        public static IntPtr NewString(string? value) => value == null ? IntPtr.Zero : new Java.Lang.String(value).Handle;

        public static string? GetString(IntPtr handle, JniHandleOwnership transfer) => Java.Lang.Object.Lookup(handle)?.ToString();

        public static IntPtr ToLocalJniHandle(Java.Lang.Object? value) => value?.Handle ?? IntPtr.Zero;

        public static void DeleteLocalRef(IntPtr handle) => Java.Lang.Object.Release(handle);

        /// <summary>
        /// This stub gives back the same handle, unlike JNI's NewGlobalRef, which makes a new
        /// global reference with its own handle.
        /// </summary>
        public static IntPtr NewGlobalRef(IntPtr handle) => handle;

        /// <summary>
        /// The empty body frees nothing, unlike JNI's DeleteGlobalRef, which deletes the global
        /// reference.
        /// </summary>
        public static void DeleteGlobalRef(IntPtr handle)
        {
        }

        public static IntPtr GetObjectClass(IntPtr handle) => Java.Lang.Class.ForName(JavaClasses.ClassNames(Java.Lang.Object.Lookup(handle)).First()).Handle;

        public static string GetClassNameFromInstance(IntPtr handle) => JavaClasses.ClassNames(Java.Lang.Object.Lookup(handle)).First().Replace('/', '.');

        public static bool IsInstanceOf(IntPtr handle, IntPtr classHandle) =>
            Java.Lang.Object.Lookup(classHandle) is Java.Lang.Class javaClass && JavaClasses.ClassNames(Java.Lang.Object.Lookup(handle)).Contains(javaClass.Name);

        /// <summary>A method id is a handle for the method's name and signature.</summary>
        public static IntPtr GetMethodID(IntPtr classHandle, string name, string signature) => Java.Lang.Object.Register(name + "." + signature);

        public static IntPtr CallObjectMethod(IntPtr handle, IntPtr methodId) => JniPeerMembers.ToHandle(CallMethod(handle, methodId));

        public static int CallIntMethod(IntPtr handle, IntPtr methodId) => (int)CallMethod(handle, methodId)!;

        public static unsafe bool CallBooleanMethod(IntPtr handle, IntPtr methodId, JValue* args) => (bool)CallMethod(handle, methodId, args[0].Value)!;

        static object? CallMethod(IntPtr handle, IntPtr methodId, params IntPtr[] args)
        {
            var (name, signature) = JavaClasses.Member((string)Java.Lang.Object.Lookup(methodId)!);
            object self = Java.Lang.Object.Lookup(handle)!;
            return JavaClasses.Find(JavaClasses.ClassNames(self).First()).Invoke(name, signature, self, args.Select(Java.Lang.Object.Lookup).ToArray());
        }
    }

    /// <summary>The peer members of one Java class, as Xamarin.Android's runtime gives them.</summary>
    public class XAPeerMembers : Java.Interop.JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
        {
        }
    }
}
