/*
 * Checks two GUI parts by stepping the engine loop and reading back what they show. A counter is
 * built from three digit sprites under one root, and its value is read from the sprite names of
 * the visible digits. An AutoTextSetter is checked against text files written under Resources/Text
 * in a folder for each language. Expected text is picked from whichever language is current, so
 * the checks hold in either language.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// GUI parts: a NumberCounter counting to its target over frames, and the text file an AutoTextSetter
// picks for the current language.
public class GuiPartsTests
{
	public GuiPartsTests()
	{
		// xUnit creates a new instance for each test, so this reset runs before every test.
		EngineLoop.Reset();
	}

	// A counter with three digit sprites as children, highest digit first.
	static NumberCounter MakeCounter(out tk2dSprite[] digits)
	{
		GameObject root = new GameObject("Counter");
		digits = new tk2dSprite[3];
		for (int i = 0; i < digits.Length; i++)
		{
			GameObject digit = new GameObject("Digit" + i);
			digit.transform.SetParent(root.transform);
			digits[i] = digit.AddComponent<tk2dSprite>();
		}
		return root.AddComponent<NumberCounter>();
	}

	// The number the visible digits show ("num_" + digit each).
	static int Shown(tk2dSprite[] digits)
	{
		string shown = "";
		foreach (tk2dSprite digit in digits)
		{
			// Hidden digits are skipped, so a hidden leading zero drops out: digits 0, 4, 5 with
			// the first one hidden read as 45.
			if (digit.gameObject.activeSelf)
			{
				shown += digit.CurrentSprite.name.Substring("num_".Length);
			}
		}
		return int.Parse(shown);
	}

	[Fact]
	public void CounterCountsUpOverFramesAndStopsAtTheTarget()
	{
		tk2dSprite[] digits;
		NumberCounter counter = MakeCounter(out digits);
		counter.SetNum(120);
		Assert.Equal(0, Shown(digits));

		EngineLoop.Step();
		int first = Shown(digits);
		// After one frame the count has left 0 but not reached 120, so the count runs over several
		// frames.
		Assert.InRange(first, 1, 119);
		// For a value under 100 the hundreds digit is a leading zero and is hidden.
		Assert.False(digits[0].gameObject.activeSelf);	// leading zero hidden

		EngineLoop.Step();
		Assert.True(Shown(digits) > first);

		EngineLoop.Run(1f);
		Assert.Equal(120, Shown(digits));
		EngineLoop.Run(1f);
		Assert.Equal(120, Shown(digits));
	}

	[Fact]
	public void CounterCountsDownToALowerTarget()
	{
		tk2dSprite[] digits;
		NumberCounter counter = MakeCounter(out digits);
		counter.SetNum(50);
		EngineLoop.Run(1f);
		Assert.Equal(50, Shown(digits));

		counter.SetNum(7);
		EngineLoop.Step();
		// Counting down from 50 to 7, a single frame leaves the value strictly between them.
		Assert.InRange(Shown(digits), 8, 49);
		EngineLoop.Run(1f);
		Assert.Equal(7, Shown(digits));
		// At 7 the tens digit is a leading zero, so it is hidden.
		Assert.False(digits[1].gameObject.activeSelf);
	}

	static void WriteText(string folder, string fileName, string text)
	{
		// The Resources folder next to the running program.
		string path = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Text", folder, fileName + ".txt");
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, text);
	}

	static string Expected(string japanese, string english)
	{
		return LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? japanese : english;
	}

	[Fact]
	public void SetterShowsTheTextOfTheCurrentLanguage()
	{
		WriteText("jp", "guitest/greeting", "こんにちは\n");
		WriteText("en", "guitest/greeting", "Hello\n");
		Text label = new GameObject("Label").AddComponent<Text>();
		AutoTextSetter setter = label.gameObject.AddComponent<AutoTextSetter>();

		setter.setTextFileName("guitest/greeting");
		string before = label.text;
		Assert.Equal(Expected("こんにちは", "Hello"), before);

		// The label text must differ from before, which shows the setter reloads from the other
		// language's folder; the second call at the end switches the language again.
		LanguageManager.Instance.ChangeLanguage();
		setter.setTextFileName("guitest/greeting");
		Assert.Equal(Expected("こんにちは", "Hello"), label.text);
		Assert.NotEqual(before, label.text);
		Assert.Equal(label.text, AutoTextSetter.GetLocalizationText("guitest/greeting"));
		LanguageManager.Instance.ChangeLanguage();
	}

	[Fact]
	public void LoadTextAddsTheTwoDigitNumberAndMaxLinesCutsTheRest()
	{
		// Both language folders get the same files, so the checks below pass in either language.
		foreach (string folder in new[] { "jp", "en" })
		{
			WriteText(folder, "guitest/tackle_03", "tackle three");
			WriteText(folder, "guitest/tackle_12", "tackle twelve");
			WriteText(folder, "guitest/lines", "one\r\ntwo\r\nthree");
		}
		Text label = new GameObject("Label").AddComponent<Text>();
		AutoTextSetter setter = label.gameObject.AddComponent<AutoTextSetter>();

		// The number is padded to two digits, so 3 reads tackle_03; LoadText(12) then reuses the
		// stored prefix and reads tackle_12.
		setter.LoadText(3, "guitest/tackle_");
		Assert.Equal("tackle three", label.text);
		setter.LoadText(12);
		Assert.Equal("tackle twelve", label.text);

		setter.setTextFileName("guitest/lines", 2);
		// With a maximum of 2 lines the third line is cut, and the \r\n line endings come back as
		// \n.
		Assert.Equal("one\ntwo", label.text);
		setter.setTextFileName("guitest/lines");
		Assert.Equal("one\ntwo\nthree", label.text);

		setter.DirectSetText(string.Empty);
		Assert.Equal(string.Empty, label.text);
	}
}
