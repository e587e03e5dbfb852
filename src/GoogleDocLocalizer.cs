/*
 * Loads localized strings from text assets stored under Resources at "Languages/<code>_<sheet>",
 * with one XML file per sheet numbered from 0. The constructor checks every LanguageCode value and
 * records those that have a sheet 0 file. SwitchLanguage must run before lookups, or Get returns
 * empty strings. Switching parses consecutive sheets and maps each child node's "name" attribute
 * to its element text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using XmlTool;

public class GoogleDocLocalizer : StringLocalizer
{
	#region fields
	private List< string > m_AvailableLanguages;
	private Dictionary< int, Hashtable > m_CurrentEntrySheets;
	#endregion
	
	#region actual 
	public GoogleDocLocalizer()
		: base()
	{
		LoadAvailableLanguages();
	}
	
	private void LoadAvailableLanguages()
	{		
		FpEnumAdapter< LanguageCode >.Initialize( new EnumListInitialization( Fp_LanguageCode.InitMethod ) );
		m_AvailableLanguages=new List<string>();
		
		foreach( LanguageCode i_Code in FpEnumAdapter< LanguageCode >.GetValues() )
		{
			// A language counts as available only if its sheet 0 exists; for example, "en" needs
			// "Languages/en_0".
			if ( HasLanguageFile( i_Code.ToString() + string.Empty, 0 ) )
			{
				m_AvailableLanguages.Add( i_Code.ToString() + string.Empty );
			}
		}
		// Releases the text assets that the probing loads above.
		Resources.UnloadUnusedAssets();
	}
	
	public override string[] GetAllLanguages()
	{
		return m_AvailableLanguages.ToArray();
	}
	
	public override void SwitchLanguage( LanguageCode i_Code )
	{		
		// Replaces all sheets so that keys from the previous language don't linger.
		m_CurrentEntrySheets = new Dictionary< int, Hashtable >();
		XmlParser xp = new XmlParser();
		// Stops at the first missing index, so with sheets 0, 1 and 3 only 0 and 1 load.
		for ( int j = 0; HasLanguageFile( i_Code.ToString() + string.Empty, j ); j++ )
		{
			m_CurrentEntrySheets[ j ] = new Hashtable();
			XmlNode rootNode = xp.Parse( GetLanguageFileContents( i_Code, j ) );
			foreach( XmlNode node in rootNode.GetChildList() )
			{
				string nodeName = node.GetAttribute( "name" );
				string nodeValue = node.GetElement();
				// A repeated name overwrites the earlier value within that sheet.
				m_CurrentEntrySheets[ j ][ nodeName ] = nodeValue;
			}		
		}
	}
	
	public override string Get( string i_Key )
	{
		return Get( 0, i_Key );
	}
	#endregion
	
	#region default
	
	private bool HasLanguageFile( string i_Lang, int i_Sheet )
	{
		return (TextAsset)Resources.Load( "Languages/" + i_Lang + "_" + i_Sheet, typeof( TextAsset ) ) != null;
	}
	
	private string GetLanguageFileContents( LanguageCode i_Code, int i_Sheet )
	{
		TextAsset rio = (TextAsset)Resources.Load( "Languages/" + i_Code + "_" + i_Sheet, typeof( TextAsset ) );
		return rio.text;
	}
	
	public string Get( int i_Sheet, string i_Key )
	{
		// Empty before any SwitchLanguage call, or for a sheet that wasn't loaded.
		if ( m_CurrentEntrySheets == null || !m_CurrentEntrySheets.ContainsKey( i_Sheet ) )
		{
			return string.Empty;
		}
		
		if ( m_CurrentEntrySheets[ i_Sheet ].ContainsKey( i_Key ) )
		{
			return ( string )m_CurrentEntrySheets[ i_Sheet ][ i_Key ];
		}
		else
		{
			// A key missing from a loaded sheet gives a visible marker instead of an empty string.
			return "MISSING LANG:" + i_Key;
		}
	}	
	#endregion
}
