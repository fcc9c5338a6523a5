using System;
using System.Reflection;

namespace iPodRip.controller.itunes
{
    /// <summary>
    /// Base of the iTunes wrappers: reads, writes and calls members of a late-bound automation
    /// object by name through Type.InvokeMember.
    /// </summary>
    public class ReflectionController
    {
        /// <summary>
        /// Reads property name of obj. With args, the property is a collection and the result is
        /// its element read through the collection's Item member (1-based for iTunes).
        /// </summary>
        protected object GetProperty(object obj, string name, params object[] args)
        {
            object value = obj.GetType().InvokeMember(name, BindingFlags.GetProperty, null, obj, null);
            if (args.Length > 0)
            {
                value = value.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, value, args);
            }
            return value;
        }

        protected void SetProperty(object obj, string name, object value)
        {
            obj.GetType().InvokeMember(name, BindingFlags.SetProperty, null, obj, new object[] { value });
        }

        protected object InvokeMethod(object obj, string name, params object[] args)
        {
            return obj.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, obj, args);
        }
    }
}
