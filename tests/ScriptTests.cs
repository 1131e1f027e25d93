/*
 * Tests the Twine scripts by doing the engine's part as the example does. Each test builds a
 * GameObject with a TwineManager and a ScriptBeat and calls Start. Console.Out is redirected to a
 * StringWriter so the test can read whatever Debug.Log wrote. Most tests use the Small story,
 * where only the characters can vary, so the generated lines can be checked exactly.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

//Each test does the engine's part as the example does, and reads what Debug.Log wrote.
public class ScriptTests : IDisposable{
	//a story where each character can pick one verb and one noun only, and no prefix
	private const string Small = """
:: prefixes [domain]

:: short_prefixes [domain]

:: generic [domain]
[[told %ON %PP]]

:: justice [domain]
[[told %ON %PP]]
:: chaos [domain]
[[told %ON %PP]]
:: gain [domain]
[[told %ON %PP]]
:: order [domain]
[[told %ON %PP]]
:: told %ON %PP [verb]
[[led %FF, not %NN, with %PN blessing]]
::  led %FF, not %NN, with %PN blessing  [noun plain]
[[not a link]]
:: flavourPfx [domain]
[[%EE came]]
:: flavourSfx [domain]
[[with %VV]]
:: %EE came
:: with %VV
""";

	private StringWriter log = new StringWriter();
	/// <summary>
	/// kept so Dispose can restore the real console after each test, because xUnit creates one
	/// instance per test and calls Dispose afterwards.
	/// </summary>
	private TextWriter console = Console.Out;

	public ScriptTests(){
		Console.SetOut(log);
	}

	public void Dispose(){
		Console.SetOut(console);
	}

	/// <summary>
	/// ScriptBeat is added before Start is called, in the same order as in the example.
	/// </summary>
	private GameObject Start(string source){
		GameObject game = new GameObject();
		game.AddComponent<TwineManager>().twineSourceAsset = new TextAsset(source);
		game.AddComponent<ScriptBeat>();
		game.GetComponent<TwineManager>().Start();
		return game;
	}

	[Fact]
	public void StartLoadsTheStoryAndLogsItsLines(){
		GameObject game = Start(File.ReadAllText("story.txt"));
		TwineManager manager = game.GetComponent<TwineManager>();

		TwinePassage generic = manager.passages["generic"];
		Assert.Equal(new []{"domain"},generic.tags);
		Assert.Equal(new []{"turned against","went looking for","",""},generic.links);
		Assert.Equal(manager.passages.Keys,manager.titles);
		// the beat must hold the very same dictionary as the manager, not a copy.
		Assert.Same(manager.passages,game.GetComponent<ScriptBeat>().twinePassages);
		string[] lines = log.ToString().TrimEnd().Split('\n');
		Assert.Equal(400,lines.Length);
		// every logged line must start with a capital letter, end with a period and contain no %,
		// so no placeholder is left unreplaced.
		Assert.All(lines,l => Assert.Matches("^[A-Z][^%]*\\.$",l));
	}

	[Fact]
	public void StoryLinePutsInTheCharactersOwnWords(){
		string line = Start(Small).GetComponent<ScriptBeat>().StoryLine();
		Assert.Contains(line,new []{
			"Duke told Herzog he led the group, not the militia, with his blessing.",
			"Herzog told Duke he led his congregation, not the group, with his blessing.",
			"Maggie told Bubonic Jil she led the group, not the undead, with her blessing.",
			"Bubonic Jil told Duke she led the militia, not the congregation, with her blessing."});
	}

	[Fact]
	public void FlavourTextJoinsBothHalvesAndReplacesTheSwarmAndTheLies(){
		string line = Start(Small).GetComponent<ScriptBeat>().FlavourText();
		Assert.Matches("^[A-Z][a-z ]+ came with [a-z ]+\\.$",line);
	}

	[Fact]
	public void FindTitleReportsABrokenLink(){
		ScriptBeat beat = Start(Small).GetComponent<ScriptBeat>();
		// Start has already logged story lines, so the log is cleared to check only what FindTitle
		// writes.
		log.GetStringBuilder().Clear();
		Assert.True(beat.FindTitle("generic"));
		Assert.Equal("",log.ToString());
		Assert.False(beat.FindTitle("nowhere"));
		Assert.Contains("broken link",log.ToString());
	}

	[Fact]
	public void DebugPassageLogsTitleTagsBodyAndLinks(){
		TwinePassage verb = Start(Small).GetComponent<TwineManager>().passages["told %ON %PP"];
		log.GetStringBuilder().Clear();
		verb.DebugPassage();
		// each part ends with its own newline, since every Debug.Log call is one WriteLine.
		Assert.Equal("told %ON %PP\nverb\n[[led %FF, not %NN, with %PN blessing]]\n\nled %FF, not %NN, with %PN blessing\n\n",log.ToString());
	}

	[Fact]
	public void HeadersGiveTitleAndTagsAndOnlyDomainAndVerbPassagesHaveLinks(){
		TwineManager manager = Start(Small).GetComponent<TwineManager>();
		TwinePassage noun = manager.passages["led %FF, not %NN, with %PN blessing"];
		Assert.Equal(new []{"noun","plain"},noun.tags);
		Assert.Null(noun.links);
		Assert.Null(manager.passages["%EE came"].tags);
		Assert.Equal(new []{"with %VV",""},manager.passages["flavourSfx"].links);
	}

	[Fact]
	public void BlankLinkLinesGiveNull(){
		TwineManager manager = Start(Small).GetComponent<TwineManager>();
		bool linked = false;
		bool blank = false;
		// in 100 draws, generic must give both its real link and null at least once, while
		// prefixes has no links and must always give null.
		for(int i = 0;i < 100;i++){
			string link = manager.passages["generic"].GetRandomLink();
			linked |= link == "told %ON %PP";
			blank |= link == null;
			Assert.Null(manager.passages["prefixes"].GetRandomLink());
		}
		Assert.True(linked && blank);
	}
}
