/*
 * Defines XML-serializable types for button and video lists, plus an interface for order results.
 * Each XML attribute or element is backed by a public double-underscore field that XmlSerializer
 * reads and writes directly, and a matching XmlIgnore property gives callers the same value.
 * Buttons and Vidoes each wrap a typed collection that their getter creates on first use, and they
 * forward enumeration, indexing, add, count, clear and removal to it. Numeric attributes carry a
 * companion Specified flag, so only values set through the property or read from XML are written
 * back out.
 */
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Dvd
{
	[System.Serializable()]
	[System.Xml.Serialization.XmlTypeAttribute( TypeName = "Buttons" )]
	public class Buttons
	{
		/// <summary>
		/// Image, Highlight and Select are plain string attributes with no Specified flag, so a
		/// null value is simply left out of the XML.
		/// </summary>
		[XmlAttribute("Image", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public string __Image;

		[XmlAttribute("Highlight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public string __Highlight;

		[XmlAttribute("Select", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public string __Select;

		/// <summary>
		/// Each Button becomes a qualified "Button" child element. The serializer reads this field
		/// directly, so while it is still null no Button elements are written.
		/// </summary>
		[XmlElement("Button", typeof(Button), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable = false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public ButtonCollection __ButtonCollection;

		/// <summary>
		/// DispId -4 is the COM enumerator slot, which lets COM clients iterate the buttons with
		/// For Each.
		/// </summary>
		[DispId(-4)]
		public IEnumerator GetEnumerator()
		{
			return this.ButtonCollection.GetEnumerator();
		}

		public Button Add( Button obj )
		{
			return this.ButtonCollection.Add( obj );
		}

		[XmlIgnore]
		public Button this[ int index ]
		{
			get
			{
				return this.ButtonCollection[index];
			}
		}

		[XmlIgnore]
		public int Count
		{
			get
			{
				return this.ButtonCollection.Count;
			}
		}

		public void Clear()
		{
			this.ButtonCollection.Clear();
		}

		/// <summary>
		/// Looks up the item by position, passes that object to the collection's Remove, and
		/// returns it so the caller can keep it.
		/// </summary>
		public Button Remove( int index )
		{
			Button button = this.ButtonCollection[index];
			this.ButtonCollection.Remove( button );
			return button;
		}

		/// <summary>
		/// An object not in the list is ignored rather than raising an error.
		/// </summary>
		public void Remove( object obj )
		{
			this.ButtonCollection.Remove( obj );
		}


		[XmlIgnore]
		public string Image
		{
			get { return __Image; }
			set { __Image = value; }
		}


		[XmlIgnore]
		public string Highlight
		{
			get { return __Highlight; }
			set { __Highlight = value; }
		}

		[XmlIgnore]
		public string Select
		{
			get { return __Select; }
			set { __Select = value; }
		}


		/// <summary>
		/// Creates an empty collection on the first read, so every wrapper method above can forward
		/// without a null check. Setting null is allowed, and the next read replaces it with a new
		/// empty collection.
		/// </summary>
		[XmlIgnore]
		public ButtonCollection ButtonCollection
		{
			get
			{
				if ( __ButtonCollection == null )
				{
					__ButtonCollection = new ButtonCollection ();
				}
				return  __ButtonCollection;
			}
			set
			{
				__ButtonCollection = value;
			}
		}
	}

	[System.Xml.Serialization.XmlTypeAttribute( TypeName = "Button" )]
	[System.Serializable()]
	public class Button
	{
		/// <summary>
		/// The schema type is unsignedByte, so Sequence ranges from 0 to 255.
		/// </summary>
		[XmlAttribute("Sequence", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "unsignedByte")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public byte __Sequence;

		/// <summary>
		/// XmlSerializer pairs this flag with __Sequence by name. When it is false the Sequence
		/// attribute is omitted on write, and on read the flag is set true when the attribute is
		/// present.
		/// </summary>
		[XmlIgnore]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool __SequenceSpecified;

		[XmlAttribute("Name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public string __Name;

		/// <summary>
		/// Each of the four coordinate attributes is unsignedShort (0 to 65535) and has its own
		/// Specified flag, so any subset of them may be written.
		/// </summary>
		[XmlAttribute("X0", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "unsignedShort")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public ushort __X0;

		[XmlIgnore]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool __X0Specified;

		[XmlAttribute("Y0", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "unsignedShort")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public ushort __Y0;

		[XmlIgnore]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool __Y0Specified;

		[XmlAttribute("X1", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "unsignedShort")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public ushort __X1;

		[XmlIgnore]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool __X1Specified;

		[XmlAttribute("Y1", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "unsignedShort")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public ushort __Y1;

		[XmlIgnore]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool __Y1Specified;

		/// <summary>
		/// Setting through the property is what marks the value for output, even when the value is
		/// 0. Assigning __Sequence directly leaves the flag unchanged, so the attribute stays
		/// omitted unless __SequenceSpecified is also set.
		/// </summary>
		[XmlIgnore]
		public byte Sequence
		{
			get { return __Sequence; }
			set
			{
				__Sequence = value;
				__SequenceSpecified = true;
			}
		}

		[XmlIgnore]
		public string Name
		{
			get { return __Name; }
			set { __Name = value; }
		}

		[XmlIgnore]
		public ushort X0
		{
			get { return __X0; }
			set
			{
				__X0 = value;
				__X0Specified = true;
			}
		}

		[XmlIgnore]
		public ushort Y0
		{
			get { return __Y0; }
			set
			{
				__Y0 = value;
				__Y0Specified = true;
			}
		}

		[XmlIgnore]
		public ushort X1
		{
			get { return __X1; }
			set
			{
				__X1 = value;
				__X1Specified = true;
			}
		}

		[XmlIgnore]
		public ushort Y1
		{
			get { return __Y1; }
			set
			{
				__Y1 = value;
				__Y1Specified = true;
			}
		}
	}

	/// <summary>
	/// Vidoes follows the same pattern as Buttons but has no attributes of its own, only the list
	/// of Video child elements.
	/// </summary>
	[System.Serializable()]
	[System.Xml.Serialization.XmlTypeAttribute( TypeName = "Vidoes" )]
	public class Vidoes
	{
		[XmlElement("Video", typeof(Video), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable = false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public VideoCollection __VideoCollection;

		[DispId(-4)]
		public IEnumerator GetEnumerator()
		{
			return this.VideoCollection.GetEnumerator();
		}

		public Video Add( Video obj )
		{
			return this.VideoCollection.Add( obj );
		}

		[XmlIgnore]
		public Video this[ int index ]
		{
			get
			{
				return this.VideoCollection[index];
			}
		}

		[XmlIgnore]
		public int Count
		{
			get
			{
				return this.VideoCollection.Count;
			}
		}

		public void Clear()
		{
			this.VideoCollection.Clear();
		}

		/// <summary>
		/// As with Buttons, this fetches the item by index, removes that object from the
		/// collection, and returns it.
		/// </summary>
		public Video Remove( int index )
		{
			Video video = this.VideoCollection[index];
			this.VideoCollection.Remove( video );
			return video;
		}

		public void Remove( object obj )
		{
			this.VideoCollection.Remove( obj );
		}


		[XmlIgnore]
		public VideoCollection VideoCollection
		{
			get
			{
				if ( __VideoCollection == null )
				{
					__VideoCollection = new VideoCollection ();
				}
				return  __VideoCollection;
			}
			set
			{
				__VideoCollection = value;
			}
		}
	}

	/// <summary>
	/// Video maps to an element whose Sequence is an attribute and whose text content is held in
	/// __MixedValue.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute( TypeName = "Video" )]
	[System.Serializable()]
	public class Video
	{
		[XmlAttribute("Sequence", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "unsignedByte")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public byte __Sequence;

		[XmlIgnore]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool __SequenceSpecified;

		/// <summary>
		/// XmlText maps the element's inner text to this field, so a null value produces an element
		/// with no text.
		/// </summary>
		[XmlText(DataType = "string")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public string __MixedValue;

		[XmlIgnore]
		public byte Sequence
		{
			get { return __Sequence; }
			set
			{
				__Sequence = value;
				__SequenceSpecified = true;
			}
		}

		[XmlIgnore]
		public string MixedValue
		{
			get { return __MixedValue; }
			set { __MixedValue = value; }
		}
	}

	public struct Declarations
	{
		public const string SchemaVersion = "";
	}


	#region The IOrderResults Interface
	/// <summary>
	/// Read-only outcome of an order: whether the album step failed along with its error log, and
	/// whether the order was cancelled, completed or failed.
	/// </summary>
	public interface IOrderResults
	{
		bool AlbumFailed { get; }
		Elm.IErrorLog AlbumErrors { get; }
		bool OrderCancel { get; }
		bool OrderComplete { get; }
		bool OrderFailed { get; }
	}

	#endregion
}
