/*
 * Static helpers that resolve type names with Type.GetType and answer interface, inheritance and
 * implementation questions, returning false when a name does not resolve.
 */
using System;

namespace Elm.Tools
{
    public class TypeX
    {
        public static bool IsInterface(string typeName)
        {
            Type type = Type.GetType(typeName);
            return type != null && type.IsInterface;
        }

        /// <summary>
        /// Walks up the BaseType chain. For example, System.ArgumentNullException against
        /// System.Exception steps through ArgumentException and SystemException, and the check then
        /// finds Exception. Interfaces are never matched; a class chain reaching object without a
        /// match ends on a null BaseType.
        /// </summary>
        public static bool IsBaseType(string typeName, string baseTypeName)
        {
            Type baseType = Type.GetType(baseTypeName);
            Type type = Type.GetType(typeName);

            if (baseType == null || type == null)
            {
                return false;
            }

            if (type == baseType)
            {
                return true;
            }

            while (type.BaseType != baseType)
            {
                if (type.BaseType == null)
                {
                    return false;
                }
                type = type.BaseType;
            }
            return true;
        }

        /// <summary>
        /// False when the type name does not resolve; interfaceName is matched by GetInterface.
        /// </summary>
        public static bool ImplementsInterface(string typeName, string interfaceName)
        {
            Type type = Type.GetType(typeName);
            return type != null && type.GetInterface(interfaceName) != null;
        }
    }
}
