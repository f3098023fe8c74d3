using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Elm.Piccolo
{
    /// <summary>
    /// A factory that hands each item to the Make method named after the item's run-time type:
    /// an ElmText goes to MakeElmText, a DalnoLio to MakeDalnoLio. When a type has no method of
    /// its own, the names of its base types are tried in turn, and a method whose parameter is a
    /// base type of the item (MakeElmDieCut(ElmImage)) is accepted. Returns the default when no
    /// method fits.
    /// </summary>
    public abstract class SubFactory<TIn, TOut>
    {
        public TOut Make(TIn item)
        {
            if (item == null)
            {
                return default(TOut);
            }

            Type itemType = item.GetType();
            for (Type t = itemType; t != null; t = t.BaseType)
            {
                MethodInfo method = FindMakeMethod("Make" + t.Name, itemType);
                if (method != null)
                {
                    try
                    {
                        return (TOut)method.Invoke(this, new object[] { item });
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
            }
            return default(TOut);
        }

        private MethodInfo FindMakeMethod(string name, Type itemType)
        {
            foreach (MethodInfo m in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (m.Name != name || !typeof(TOut).IsAssignableFrom(m.ReturnType))
                {
                    continue;
                }
                ParameterInfo[] p = m.GetParameters();
                if (p.Length == 1 && p[0].ParameterType.IsAssignableFrom(itemType))
                {
                    return m;
                }
            }
            return null;
        }
    }
}
