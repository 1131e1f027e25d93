/*
 * Holds one passage; for passages tagged domain or verb, each body line becomes a link target.
 */
using UnityEngine;

[System.Serializable]
public class TwinePassage{
	public string title;
	public string[] tags;
	public string body;
	public string[] links;
			
	public virtual bool CheckTag(string txt){
		if(tags == null){
			return false;
		}
		for(int i = 0;i < tags.Length;i++){
			if(txt == tags[i]){
				return true;
			}
		}
		return false;
	}
			
	public virtual void FindLinks(){
		if(CheckTag("domain") || CheckTag("verb")){
			links = body.Split('\n');
			string l = null;
			int lgth;
			for(int i = 0;i < links.Length;i++){
				l = links[i];
				lgth = l.Length;
				if(lgth > 0){
					// Strips two characters from each end, so "[[run]]" becomes "run".
					l = l.Substring(2,lgth-4);
					links[i] = l;
				}
			}
		}
	}
			
	public virtual string GetRandomLink(){
		string l = null;
		if(links.Length > 0){
			int index = Random.Range(0,links.Length);
			l = links[index];
			// Empty entries, such as the blank line left by the final newline, return null, which
			// callers treat as no link.
			return l.Length <= 0 ? null : l;
		}
		return null;
	}
		
	public virtual void DebugPassage(){
		Debug.Log(title);
		for(int t = 0;t < tags.Length;t++){
			Debug.Log(tags[t]);
		}
		Debug.Log(body);
		for(int l = 0;l < links.Length;l++){
			Debug.Log(links[l]);
		}
	}
}
