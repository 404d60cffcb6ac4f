/*
 * Extension methods that read and write non-public fields and properties of any object by name
 * through reflection. Each looks up the member on the object's runtime type, so a private member
 * declared on a base class is not found. A missing name is not an error: getters return default(T)
 * and setters do nothing, so a misspelled name fails silently.
 */
using System;
using System.Reflection;

namespace HotfixProject
{
    public static class NonPublicOperator
    {
        public static T GetNonPublicField<T>(this object obj, string fieldName)
        {
            Type dstype = obj.GetType();

            FieldInfo finfo = dstype.GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance);

            if (finfo == null)
                return default(T);

            // The cast must match the stored type exactly when unboxing, so reading an int field
            // as long throws InvalidCastException instead of returning default(T).
            return (T)finfo.GetValue(obj);
        }

        public static void SetNonPublicField<T>(this object obj, string fieldName, T value)
        {
            Type dstype = obj.GetType();

            FieldInfo finfo = dstype.GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance);

            if (finfo == null)
                return;

            // A value of the wrong type throws ArgumentException here, unlike a missing name,
            // which is skipped above.
            finfo.SetValue(obj, value);
        }

        public static T GetNonPublicProperty<T>(this object obj, string propertyName)
        {
            Type dstype = obj.GetType();

            PropertyInfo finfo = dstype.GetProperty(propertyName, BindingFlags.NonPublic | BindingFlags.Instance);

            if (finfo == null)
                return default(T);

            // The null is the index argument, which suits only non-indexed properties; a property
            // with no getter throws here.
            return (T)finfo.GetValue(obj, null);
        }

        public static void SetNonPublicProperty<T>(this object obj, string propertyName, T value)
        {
            Type dstype = obj.GetType();

            PropertyInfo finfo = dstype.GetProperty(propertyName, BindingFlags.NonPublic | BindingFlags.Instance);

            if (finfo == null)
                return;

            finfo.SetValue(obj, value, null);
        }

        public static T GetNonPublicStaticField<T>(this object obj, string fieldName)
        {
            Type dstype = obj.GetType();

            FieldInfo finfo = dstype.GetField(fieldName ,BindingFlags.NonPublic | BindingFlags.Static);

            if(finfo == null)
                return default(T);

            // GetValue ignores obj for a static field; obj only supplies the type, so a static
            // class, having no instance, cannot be reached through these static variants.
            return (T)finfo.GetValue(obj);
        }

        public static void SetNonPublicStaticField<T>(this object obj, string fieldName, T value)
        {
            Type dstype = obj.GetType();

            FieldInfo finfo = dstype.GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Static);

            if(finfo == null)
                return;

            finfo.SetValue(obj, value);
        }

        public static T GetNonPublicStaticProperty<T>(this object obj, string propertyName)
        {
            Type dstype = obj.GetType();

            PropertyInfo finfo = dstype.GetProperty(propertyName, BindingFlags.NonPublic | BindingFlags.Static);

            if (finfo == null)
                return default(T);

            return (T)finfo.GetValue(obj, null);
        }

        public static void SetNonPublicStaticProperty<T>(this object obj, string propertyName, T value)
        {
            Type dstype = obj.GetType();

            PropertyInfo finfo = dstype.GetProperty(propertyName, BindingFlags.NonPublic | BindingFlags.Static);

            if (finfo == null)
                return;

            finfo.SetValue(obj, value, null);
        }
    }
}
