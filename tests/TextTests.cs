/*
 * Checks the text table. The LoadLanguage component fills it in its first frame, and GetText
 * returns the key itself when no text is found. Loading a language replaces the previous one, a
 * missing file keeps the current one, and a null language leaves none.
 */
using System;
using System.IO;
using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 26: text.
public class TextTests : GameTest
{
	[Fact]
	public void LoadLanguageReadsTheEnglishPairsForGetText()
	{
		Host.Build(() => new GameObject("LoadLanguage").AddComponent<LoadLanguage>());
		// Before the first frame nothing is loaded, so the key comes back unchanged.
		Assert.Equal("SEARCH", TextManager.GetText("SEARCH"));
		Host.Frame();
		Assert.Equal("HOLD TO SEARCH", TextManager.GetText("SEARCH"));
		Assert.Equal("UP: ENTER", TextManager.GetText("ENTER"));
		Assert.Equal("Five switches keep the core steady." + Environment.NewLine + "Someone pulled them all.",
			TextManager.GetText("PRELUDETEXT_01").Split('@')[1]);
		Assert.Equal("NO_SUCH_KEY", TextManager.GetText("NO_SUCH_KEY"));
		// In fake mobile mode ENTER gives back its bare key instead of the desktop text.
		Init.fakeMobile = true;
		Assert.Equal("ENTER", TextManager.GetText("ENTER"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void EmptyTranslationsMissingFilesAndNoLanguageGiveTheKey()
	{
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Languages", "T7aTest.txt");
		File.WriteAllText(file, "msgid \"EMPTY\"\nmsgstr \"\"\nmsgid \"KEPT\"\nmsgstr \"kept\"\n");
		try
		{
			Assert.True(TextManager.LoadLanguage("English"));
			Assert.True(TextManager.LoadLanguage("T7aTest"));
			Assert.Equal("EMPTY", TextManager.GetText("EMPTY"));
			Assert.Equal("kept", TextManager.GetText("KEPT"));
			Assert.Equal("SEARCH", TextManager.GetText("SEARCH"));   // the earlier language is gone
			Assert.False(TextManager.LoadLanguage("NoSuchLanguage"));
			Assert.Equal("kept", TextManager.GetText("KEPT"));
			Assert.False(TextManager.LoadLanguage(null));
			Assert.Equal("KEPT", TextManager.GetText("KEPT"));
			Assert.Null(TextManager.GetText(null));
		}
		finally { File.Delete(file); }
	}
}
