/*
 * Parses a Twine text export into passages keyed by title, then copies the keys into titles. Start
 * reads the asset, parses it and calls ScriptBeat.LoadData on the same GameObject, so the passages
 * exist before ScriptBeat reads them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

[System.Serializable]
public class TwineManager : MonoBehaviour{
	public TextAsset twineSourceAsset;
	public Dictionary<string, TwinePassage> passages = new Dictionary<string, TwinePassage>();
	public string[] titles = new string[0];
			
	private string twineSource;
	
	public virtual void Parse(){
		TwinePassage current = null;
		StringBuilder b = new StringBuilder();

		// A line starting with "::" closes the previous passage and opens a new one; lines before
		// the first header are ignored.
		string[] lines = twineSource.Split('\n');
		for(int i = 0;i < lines.Length;i++){
			if(lines[i].StartsWith("::")){
				//new passage
				if(current != null){
					current.body = b.ToString();
					current.FindLinks();
					// A repeated title makes Dictionary.Add throw.
					passages.Add(current.title, current);
					b = new StringBuilder();
				}
				// For example, ":: verbs [domain x]" becomes ["verbs ", "domain x"], giving the
				// title "verbs" and the tags "domain" and "x".
				string[] header = lines[i].Substring(2).Replace("]",string.Empty).Split('[');
				current = new TwinePassage();
				current.title = header[0].Trim();
				if(header.Length > 1){
					current.tags = header[1].Trim().Split(' ');
				}							
			}
			else if(current != null){
				b.AppendLine(lines[i]);
			}
		}
		// Finishes the last passage, which has no following header to close it.
		if(current != null){
			current.body = b.ToString();
			current.FindLinks();
			passages.Add(current.title, current);
		}
	}
		
	public virtual Dictionary<string, TwinePassage> GetPassages(){
		return passages;
	}
		
	public virtual string[] GetTitles(){
		return titles;
	}
		
	public virtual void Start(){
		twineSource = twineSourceAsset.text;
		Parse();
		titles = new string[passages.Count];
		passages.Keys.CopyTo(titles,0);
		gameObject.GetComponent<ScriptBeat>().LoadData();
	}
}
