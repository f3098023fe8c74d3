/*
 * Holds a fixed array of content areas and lists their code names.
 */
namespace Elm.Content
{
	/// <summary>
	/// Collection of ContentAreas in an ElementContainer
	/// </summary>
	public class ContentAreaCollection
	{
		private ContentArea[] _areas;

		public ContentAreaCollection( ContentArea[] areas )
		{
			_areas = areas;
		}

		public string[] CodeNames
		{
			get
			{
				// Names come out in the same order and count as the areas, one per area, repeats
				// included.
				string[] names = new string[_areas.Length];

				int i = 0;
				foreach ( ContentArea area in _areas )
				{
					names[i++] = area.CodeName;
				}

				return names;
			}
		}

		public ContentArea GetAreaByCodeName( string codeName )
		{
			return null;
		}
	}
}
