//Does the engine's part: creates the GameObject, adds the scripts, hands over the story and calls Start.
using System.IO;
using UnityEngine;

public class Program{
	public static void Main(string[] args){
		string path = args.Length > 0 ? args[0] : "src/Assets/story.txt";
		GameObject game = new GameObject();
		TwineManager manager = game.AddComponent<TwineManager>();
		game.AddComponent<ScriptBeat>();
		manager.twineSourceAsset = new TextAsset(File.ReadAllText(path));
		// Called only after ScriptBeat is added and the story set, as the engine would.
		manager.Start();
	}
}
