/*
 * Builds random one-sentence story lines and flavour lines from parsed Twine passages. LoadData
 * defines four fixed characters, takes the passage dictionary and title array from the
 * TwineManager on the same GameObject, then logs 200 pairs of lines. TwineManager.Start parses
 * first and then calls LoadData, so the data is ready before use. StoryLine chains passages: an
 * optional prefix, the character's name, a verb linked from one of the character's domain
 * passages, and a noun linked from that verb passage. It then fills placeholders and capitalises
 * the line.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
	
[System.Serializable]
public class ScriptBeat : MonoBehaviour{
	public StoryCharacter[] scriptCharacters;
	public string[] twineTitles;
	public Dictionary<string, TwinePassage> twinePassages;
			
	public virtual void LoadData(){
		// Arguments are name, personal pronoun, possessive pronoun, other name, followers,
		// non-followers and domains; each domain string is used directly as a passage key in
		// StoryLine.
		StoryCharacter duke = new StoryCharacter("Duke","he","his","Herzog","the group","the militia",new []{"generic","justice","chaos"});
		StoryCharacter herzog = new StoryCharacter("Herzog","he","his","Duke","his congregation","the group",new []{"generic","gain","order"});
		StoryCharacter maggie = new StoryCharacter("Maggie","she","her","Bubonic Jil","the group","the undead",new []{"generic","justice","order"});
		StoryCharacter jil = new StoryCharacter("Bubonic Jil","she","her","Duke","the militia","the congregation",new []{"generic","gain","chaos"});
			
		scriptCharacters = new [] {duke,herzog,maggie,jil};
			
		// The dictionary is the manager's own instance, so the two components share it.
		twinePassages = gameObject.GetComponent<TwineManager>().GetPassages();
		twineTitles = gameObject.GetComponent<TwineManager>().GetTitles();
					
		for(int i = 0;i < 200;i++){
			Debug.Log(StoryLine());
			Debug.Log(FlavourText());
		}
	}
		
	/// <summary>
	/// Does a linear search of the titles and logs misses, so callers can skip a dictionary lookup
	/// that would otherwise throw.
	/// </summary>
	public virtual bool FindTitle(string title){
		if(System.Array.IndexOf(twineTitles,title) == -1){
			Debug.Log("broken link" + title);
			return false;
		}
		return true;
	}
		
	public virtual string StoryLine(){
		StoryCharacter sc =  null;
		System.Text.StringBuilder story = new System.Text.StringBuilder();
				
		//pick a character
		int charIndex = Random.Range(0,scriptCharacters.Length);
		sc = scriptCharacters[charIndex];
				
		string sep = " ";
		//get a prefix
		string[] prefixes = new []{"prefixes","short_prefixes",null};
		// Random.Range with ints excludes the upper bound, so each of the three entries is equally
		// likely; the null entry leaves one line in three without a prefix.
		string prefix = prefixes[Random.Range(0,prefixes.Length)];
		if(prefix != null && FindTitle(prefix)){
			TwinePassage t = twinePassages[prefix];
			// Links name other passages, and it is the linked passage's title that becomes the
			// text.
			string prefixLink = t.GetRandomLink();
			if(prefixLink != null && FindTitle(prefixLink)){
				TwinePassage prefixP = twinePassages[prefixLink];
				story.Append(prefixP.title);
				story.Append(sep);
			}
		}
					
		//get a character
		story.Append(sc._cn);
		story.Append(sep);
					
		//get a verb
		string domain = sc._dn[Random.Range(0,sc._dn.Length)];
		TwinePassage domainP = twinePassages[domain];
		string verbLink = domainP.GetRandomLink();
		TwinePassage verbP;
		if(verbLink != null && FindTitle(verbLink)){
			verbP = twinePassages[verbLink];
			story.Append(verbP.title);
			story.Append(sep);
		}
		else{
			// With no usable verb, the whole line is regenerated with fresh random choices.
			return StoryLine();
		}
					
		//get a noun
		string nounLink = verbP.GetRandomLink();
		if(nounLink != null && FindTitle(nounLink)){
			TwinePassage nounP = twinePassages[nounLink];
			story.Append(nounP.title);
			story.Append(".");
		}
		else{
			return StoryLine();
		}
					
		//replace the variables
		string storyLine = story.ToString();
		// Each placeholder is replaced by a field of the chosen character; for example, "%PP"
		// becomes "she" for Maggie and "he" for Duke.
		storyLine = storyLine.Replace("%PP",sc._pp);
		storyLine = storyLine.Replace("%PN",sc._pn);
		storyLine = storyLine.Replace("%ON",sc._on);
		storyLine = storyLine.Replace("%FF",sc._ff);
		storyLine = storyLine.Replace("%NN",sc._nn);
				
		//capitalise the first letter
		string first = storyLine.Substring(0,1);
		storyLine = storyLine.Substring(1,storyLine.Length-1);
		first = first.ToUpper();
		storyLine = first + storyLine;
				
		//return the line
		return storyLine;
	}
		
	public virtual string FlavourText(){
		//get the twine
		string[] swarm = new []{"the swarm","the undead horde","a murderous mob","a direful throng","a savage flock","a dark force","an ominous terror","the herd"};
		string[] lies = new []{"sinister lies","evil horrors","terrible nightmares","painful terrors","fearful truths"};
					
		System.Text.StringBuilder story = new System.Text.StringBuilder();
		string sep = " ";
		// The prefix and suffix each come from a random link's title, and a null link restarts the
		// whole line.
		TwinePassage pfx = twinePassages["flavourPfx"];
		string pfxLink = pfx.GetRandomLink();
		if(pfxLink != null){
			TwinePassage pfxP = twinePassages[pfxLink];
			story.Append(pfxP.title);
			story.Append(sep);
		}
		else{
			return FlavourText();
		}
					
		TwinePassage sfx = twinePassages["flavourSfx"];
		string sfxLink = sfx.GetRandomLink();
		if(sfxLink != null){
			TwinePassage sfxP = twinePassages[sfxLink];
			story.Append(sfxP.title);
			story.Append(".");
		}
		else{
			return FlavourText();
		}
					
		//replace the variables
		string storyLine = story.ToString();
		// Replace inserts the same chosen phrase at every "%EE" and every "%VV" in the line.
		storyLine = storyLine.Replace("%EE",swarm[Random.Range(0,swarm.Length)]);
		storyLine = storyLine.Replace("%VV",lies[Random.Range(0,lies.Length)]);
				
		//capitalise the first letter
		string first = storyLine.Substring(0,1);
		storyLine = storyLine.Substring(1,storyLine.Length-1);
		first = first.ToUpper();
		storyLine = first + storyLine;
				
		//return the line
		return storyLine;
	}
}
