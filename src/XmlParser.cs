namespace XmlTool
{
	// -<- Reads an XML text into XmlNodes; the root node is the document element.
	public class XmlParser
	{
		private XmlNode m_Root;

		public XmlNode Parse( string i_Xml )
		{
			System.Xml.XmlDocument l_Document = new System.Xml.XmlDocument();
			l_Document.LoadXml( i_Xml );
			m_Root = new XmlNode( l_Document.DocumentElement );
			return( m_Root );
		}

		public XmlNode GetRoot()
		{
			return( m_Root );
		}
	} // -<- class XmlParser
}
