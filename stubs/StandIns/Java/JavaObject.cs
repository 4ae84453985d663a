// Stand-in for the Java runtime that Xamarin.Android binds (Java.Lang, Java.Interop, Android.Runtime):
// every Java.Lang.Object gets a handle from one table, and JNI calls made by class name and
// signature are sent to Java-side stand-in classes registered under that name (JavaClasses).
using System.Collections.Concurrent;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        static long nextHandle;
        static readonly ConcurrentDictionary<IntPtr, object> table = new();

        public Object()
        {
            Handle = Register(this);
        }

        public IntPtr Handle { get; private set; }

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

        public virtual void Dispose()
        {
        }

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
}

namespace Android.Runtime
{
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

    public static class JNIEnv
    {
        public static IntPtr NewString(string? value) => value == null ? IntPtr.Zero : new Java.Lang.String(value).Handle;

        public static void DeleteLocalRef(IntPtr handle) => Java.Lang.Object.Release(handle);
    }

    /// <summary>The peer members of one Java class, as Xamarin.Android's runtime gives them.</summary>
    public class XAPeerMembers : Java.Interop.JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
        {
        }
    }
}
