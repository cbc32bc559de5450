// Stand-in for Mono.Android's Android.Runtime namespace: the attributes and helpers the app's code names
// (JavaCast and ToArray over the stand-in's Java objects).
using System;
using System.Linq;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }

    public static class Extensions
    {
        public static TResult JavaCast<TResult>(this Java.Lang.IJavaObject instance) where TResult : class, Java.Lang.IJavaObject
        {
            return (TResult)instance;
        }

        /// <summary>The items of a Java array (or list) as .NET values.</summary>
        public static T[] ToArray<T>(this Java.Lang.Object value)
        {
            var wrapped = value as Java.Lang.JavaObjectWrapper;
            var items = wrapped != null && wrapped.Value is System.Collections.IEnumerable ? ((System.Collections.IEnumerable)wrapped.Value).Cast<object>() : new object[] { value };
            return items.Select(item => (T)FromJava(item, typeof(T))).ToArray();
        }

        static object FromJava(object item, Type type)
        {
            if (item == null || type.IsInstanceOfType(item))
            {
                return item;
            }
            if (type == typeof(string))
            {
                return item.ToString();
            }
            var wrapped = item as Java.Lang.JavaObjectWrapper;
            if (wrapped != null)
            {
                return wrapped.Value;
            }
            return Convert.ChangeType(item.ToString(), type, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>A .NET value where a Java object is wanted.</summary>
        internal static Java.Lang.Object ToJava(object value)
        {
            return value as Java.Lang.Object ?? (value is string ? new Java.Lang.String((string)value) : new Java.Lang.JavaObjectWrapper(value));
        }
    }
}
