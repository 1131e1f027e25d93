using UnityEngine;

/// <summary>
/// Holds one line's text with its type and role.
/// </summary>
[System.Serializable]
public class ScriptLine{
	public string _text;	//line character's text
	public string _type;	//line type
	public string _role;	//line role in story (calls type)
		
	public ScriptLine(string text,string type,string role){
		_text = text;
		_type = type;
		_role = role;
	}
}
