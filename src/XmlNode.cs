using System.Collections.Generic;

namespace XmlTool
{
	// -<- One element of a parsed XML text: its attributes, its child elements and its text.
	public class XmlNode
	{
		private System.Xml.XmlElement m_Element;

		public XmlNode( System.Xml.XmlElement i_Element )
		{
			m_Element = i_Element;
		}

		// -<- Empty when the attribute is missing.
		public string GetAttribute( string i_Name )
		{
			return( m_Element.GetAttribute( i_Name ) );
		}

		public int GetAttributeAsInt( string i_Name )
		{
			return( int.Parse( GetAttribute( i_Name ) ) );
		}

		// -<- The first child element of that name, null when there is none.
		public XmlNode GetChild( string i_Name )
		{
			System.Xml.XmlElement l_Child = m_Element[ i_Name ];
			return( l_Child == null ? null : new XmlNode( l_Child ) );
		}

		// -<- The child elements in document order (text and comments are skipped).
		public List<XmlNode> GetChildList()
		{
			List<XmlNode> l_Children = new List<XmlNode>();
			foreach( System.Xml.XmlNode l_Child in m_Element.ChildNodes )
			{
				if( l_Child is System.Xml.XmlElement )
				{
					l_Children.Add( new XmlNode( (System.Xml.XmlElement)l_Child ) );
				}
			}
			return( l_Children );
		}

		// -<- The node's text.
		public string GetElement()
		{
			return( m_Element.InnerText );
		}

		public int GetElementAsInt()
		{
			return( int.Parse( GetElement() ) );
		}

		// -<- "true" / "false", any case.
		public bool GetElementAsBool()
		{
			return( bool.Parse( GetElement() ) );
		}
	} // -<- class XmlNode
}
