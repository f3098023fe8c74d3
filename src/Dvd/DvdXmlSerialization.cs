/*
 * Defines the object model that XmlSerializer writes as the batch XML. A BatchXml root holds
 * DvdPages, which wraps a list of DvdPage entries. Each DvdPage carries Image and Audio attributes
 * plus Buttons and Vidoes child elements. Every serialized member is a public double-underscore
 * field carrying the XML attribute. The matching property is marked XmlIgnore so the data is not
 * written twice, and for object members its getter creates the child on first read. The three
 * ArrayList-based collections add typed Add, Insert, Remove and indexer members over an untyped
 * list and cast items on read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Dvd
{
										/// <summary>
										/// A typed wrapper over ArrayList for Button items. The
										/// untyped members inherited from ArrayList still accept
										/// any object, and such an item makes the typed indexer
										/// throw InvalidCastException on read.
										/// </summary>
										[Serializable()]
	    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	    
	    public class ButtonCollection : System.Collections.ArrayList
	    {
	        
	        public Button Add(Button obj)
	        {
	            base.Add(obj);
	            // Returns the same object, so a caller can add it and go on setting its fields in
	            // one expression.
	            return obj;
	        }
	        
	        public Button Add()
	        {
	            // Creates a default Button, appends it and returns it so the caller can fill it
	            // in.
	            return this.Add(new Button());
	        }
	        
	        public void Insert(int index, Button obj)
	        {
	            base.Insert(index, obj);
	        }
	        
	        public void Remove(Button obj)
	        {
	            base.Remove(obj);
	        }
	        
	        
	        	        /// <summary>
	        	        /// Hides ArrayList's object indexer, so reads return Button without a cast
	        	        /// at the call site.
	        	        /// </summary>
	        	        public new Button this[int index]
	        {
	            get
	            {
	                return (Button)base[index];
	            }
	            set
	            {
	                base[index] = value;
	            }
	        }
	    }
	    
		
			

	       /// <summary>
	       /// Follows the same pattern as ButtonCollection, for Video items.
	       /// </summary>
	       [Serializable()]
	    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	    
	    public class VideoCollection : System.Collections.ArrayList
	    {
	        
	        public Video Add(Video obj)
	        {
	            base.Add(obj);
	            return obj;
	        }
	        
	        public Video Add()
	        {
	            return this.Add(new Video());
	        }
	        
	        public void Insert(int index, Video obj)
	        {
	            base.Insert(index, obj);
	        }
	        
	        public void Remove(Video obj)
	        {
	            base.Remove(obj);
	        }
	        
	        
	        	        public new Video this[int index]
	        {
	            get
	            {
	                return (Video)base[index];
	            }
	            set
	            {
	                base[index] = value;
	            }
	        }
	    }
	    
		
			

	       /// <summary>
	       /// Follows the same pattern again, for DvdPage items. DvdPages keeps one of these as its
	       /// serialized list.
	       /// </summary>
	       [Serializable()]
	    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	    
	    public class DvdPageCollection : System.Collections.ArrayList
	    {
	        
	        public DvdPage Add(DvdPage obj)
	        {
	            base.Add(obj);
	            return obj;
	        }
	        
	        public DvdPage Add()
	        {
	            return this.Add(new DvdPage());
	        }
	        
	        public void Insert(int index, DvdPage obj)
	        {
	            base.Insert(index, obj);
	        }
	        
	        public void Remove(DvdPage obj)
	        {
	            base.Remove(obj);
	        }
	        
	        
	        	        public new DvdPage this[int index]
	        {
	            get
	            {
	                return (DvdPage)base[index];
	            }
	            set
	            {
	                base[index] = value;
	            }
	        }
	    }
	    
		
		/// <summary>
		/// Maps this class to the BatchXml root element, which PageBuilder writes to batch.xml.
		/// </summary>
		[
		System.Xml.Serialization.XmlRootAttribute("BatchXml", ElementName="BatchXml", IsNullable=false),
		Serializable()
		]
		public class BatchXml {
	        
	        /// <summary>
	        /// XmlSerializer writes this field, not the DvdPages property, as the DvdPages element.
	        /// </summary>
	        [
	        System.Xml.Serialization.XmlElementAttribute(Type=typeof(global::Dvd.DvdPages), ElementName="DvdPages", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
	        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	        public global::Dvd.DvdPages __DvdPages;
	        
	        
	        /// <summary>
	        /// Ignored by the serializer so the data is written only through the field. The getter
	        /// creates an empty DvdPages on first read, so the field is non-null from then on
	        /// unless null is assigned.
	        /// </summary>
	        [System.Xml.Serialization.XmlIgnoreAttribute()]
	        public global::Dvd.DvdPages DvdPages
	        {
	            get
	            {
	                if ((this.__DvdPages == null))
	                {
	                    this.__DvdPages = new global::Dvd.DvdPages();
	                }
	                return this.__DvdPages;
	            }
	            set
	            {
	                this.__DvdPages = value;
	            }
	        }
	    }
	    
								
		
		[
		System.Xml.Serialization.XmlTypeAttribute(TypeName="DvdPages"), 
		Serializable()
		]
		public class DvdPages {
	        
	        /// <summary>
	        /// XmlElement on a collection field, with no XmlArray, writes each DvdPage as a
	        /// repeated DvdPage element directly inside DvdPages, with no extra wrapper element.
	        /// </summary>
	        [
	        System.Xml.Serialization.XmlElementAttribute(Type=typeof(global::Dvd.DvdPage), ElementName="DvdPage", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
	        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	        public global::Dvd.DvdPageCollection __DvdPageCollection;
	        
		    
		    /// <summary>
		    /// DispId -4 is the COM dispatch id used for enumeration. Enumerating DvdPages walks
		    /// the page list in insertion order.
		    /// </summary>
		    [System.Runtime.InteropServices.DispIdAttribute(-4)]
		    public System.Collections.IEnumerator GetEnumerator()
		    {
	            return this.DvdPageCollection.GetEnumerator();
	        }
	        
	        public global::Dvd.DvdPage Add(global::Dvd.DvdPage obj)
	        {
	            return this.DvdPageCollection.Add(obj);
	        }
	        
	        /// <summary>
	        /// The indexer is read-only; to replace a page, use DvdPageCollection directly. An
	        /// index out of range throws ArgumentOutOfRangeException from the list.
	        /// </summary>
	        [System.Xml.Serialization.XmlIgnoreAttribute()]
	        public global::Dvd.DvdPage this[int index]
	        {
	            get
	            {
	                return this.DvdPageCollection[index];
	            }
	        }
	        
	        [System.Xml.Serialization.XmlIgnoreAttribute()]
	        public int Count
	        {
	            get
	            {
	                return this.DvdPageCollection.Count;
	            }
	        }

	        public void Clear()
	        {
	            this.DvdPageCollection.Clear();
	        }
	        
	        /// <summary>
	        /// Looks the page up by index, then removes it by value. ArrayList.Remove drops the
	        /// first matching item, so if the same page object appears earlier in the list, that
	        /// earlier entry is the one removed. The looked-up page is still returned.
	        /// </summary>
	        public global::Dvd.DvdPage Remove(int index)
	        {
	            global::Dvd.DvdPage page = this.DvdPageCollection[index];
	            this.DvdPageCollection.Remove(page);
	            return page;
	        }
	        
	        /// <summary>
	        /// Accepts any object; an item not in the list leaves it unchanged.
	        /// </summary>
	        public void Remove(object obj)
	        {
	            this.DvdPageCollection.Remove(obj);
	        }
	        
	        [System.Xml.Serialization.XmlIgnoreAttribute()]
	        public global::Dvd.DvdPageCollection DvdPageCollection
	        {
	            get
	            {
	                // Created on first access like the other wrappers, so Count, Add and Clear
	                // work on a new DvdPages without setup.
	                if ((this.__DvdPageCollection == null))
	                {
	                    this.__DvdPageCollection = new global::Dvd.DvdPageCollection();
	                }
	                return this.__DvdPageCollection;
	            }
	            set
	            {
	                this.__DvdPageCollection = value;
	            }
	        }
	    }
	    
								
		
		[
		System.Xml.Serialization.XmlTypeAttribute(TypeName="DvdPage"), 
		Serializable()
		]
		public class DvdPage {
	        
	        
	        /// <summary>
	        /// Written as an unqualified XML attribute named Image on the DvdPage element. A null
	        /// value leaves the attribute out.
	        /// </summary>
	        [
	        System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Image", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
	        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	        public string __Image;
	        
	        
	        /// <summary>
	        /// Audio stays null when the page has no audio, so the attribute is then left out of
	        /// the XML.
	        /// </summary>
	        [
	        System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Audio", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
	        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	        public string __Audio;
	        
	        
	        [
	        System.Xml.Serialization.XmlElementAttribute(Type=typeof(global::Dvd.Buttons), ElementName="Buttons", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
	        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	        public global::Dvd.Buttons __Buttons;
	        
	        
	        /// <summary>
	        /// The element name is Vidoes exactly as written, so readers of the XML must use that
	        /// spelling.
	        /// </summary>
	        [
	        System.Xml.Serialization.XmlElementAttribute(Type=typeof(global::Dvd.Vidoes), ElementName="Vidoes", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
	        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	        public global::Dvd.Vidoes __Vidoes;
	        
	        
	        /// <summary>
	        /// Passes straight through to __Image; string members are not created lazily.
	        /// </summary>
	        [System.Xml.Serialization.XmlIgnoreAttribute()]
	        public string Image
	        {
	            get
	            {
	                return this.__Image;
	            }
	            set
	            {
	                this.__Image = value;
	            }
	        }
	        
	        [System.Xml.Serialization.XmlIgnoreAttribute()]
	        public string Audio
	        {
	            get
	            {
	                return this.__Audio;
	            }
	            set
	            {
	                this.__Audio = value;
	            }
	        }
	        
	        [System.Xml.Serialization.XmlIgnoreAttribute()]
	        public global::Dvd.Buttons Buttons
	        {
	            get
	            {
	                // Reading Buttons creates the object, so the Buttons element then appears in
	                // the output even if it is empty.
	                if ((this.__Buttons == null))
	                {
	                    this.__Buttons = new global::Dvd.Buttons();
	                }
	                return this.__Buttons;
	            }
	            set
	            {
	                this.__Buttons = value;
	            }
	        }
	        
	        [System.Xml.Serialization.XmlIgnoreAttribute()]
	        public global::Dvd.Vidoes Vidoes
	        {
	            get
	            {
	                // Same lazy creation as Buttons: reading Vidoes makes the element appear in
	                // the output.
	                if ((this.__Vidoes == null))
	                {
	                    this.__Vidoes = new global::Dvd.Vidoes();
	                }
	                return this.__Vidoes;
	            }
	            set
	            {
	                this.__Vidoes = value;
	            }
	        }
	    }
	    
}
