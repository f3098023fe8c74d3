using System.Windows.Forms;

namespace Elm
{
    public class TypeX
	{
		/// <summary>
		/// True when both names resolve to the same type or when the base type appears anywhere up
		/// the chain of type's base classes.
		/// </summary>
		public static bool IsBaseType(string typeName, string baseTypeName)
		{
			System.Type baseType = System.Type.GetType(baseTypeName);
			System.Type type = System.Type.GetType(typeName);
			// A name that does not resolve (null) has no base types.
			if (type == null)
				return false;
			if (type == baseType)
				return true;
			while (type.BaseType != null)
			{
				if (type.BaseType == baseType)
					return true;
				type = type.BaseType;
			}
			return false;
		}
	}
}
