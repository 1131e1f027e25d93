using UnityEngine;

[System.Serializable]
public class StoryCharacter{
	public string _cn;
	public string _pp;
	public string _pn;
	public string _on;
	public string _ff;
	public string _nn;
	/// <summary>
	/// Each entry is looked up as a passage title by ScriptBeat, so each must exist.
	/// </summary>
	public string[] _dn;
		
	public StoryCharacter(string cn,string pp,string pn,string on,string ff,string nn,string[] dn){
		_cn = cn;	//character
		_pp = pp;	//personal pronoun
		_pn = pn;	//possessive pronnoun
		_on = on;	//other given name
		_ff = ff;	//followers
		_nn = nn;	//non-follows
		_dn = dn;	//stories to perform
	}
}
