/*
 * Holds a content area's code name, display name and collection of content items as plain settable
 * properties with no checks.
 */
namespace Elm.Content
{
	public class ContentArea
	{
		string _codeName;
		string _displayName;
		ContentItemCollection _content;
		public string CodeName
		{
			get
			{
				return _codeName;
			}
			set
			{
				_codeName = value;
			}
		}
		public string DisplayName
		{
			get
			{
				return _displayName;
			}
			set
			{
				_displayName = value;
			}
		}
		public ContentItemCollection Content
		{
			get
			{
				return _content;
			}
			set
			{
				_content = value;
			}
		}
	}
}
