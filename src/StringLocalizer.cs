/*
 * Contract for localizers: list languages, switch language, look up keys.
 */
using UnityEngine;

public abstract class StringLocalizer
{
	public abstract string [] GetAllLanguages();
	public abstract void SwitchLanguage( LanguageCode i_Code );
	public abstract string Get( string i_Key );
}
