// The launch: the content update's decisions, then the way to the main menu (jobs 1 and 14).
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class Launch : Game
{
	// The server lists a (version 1), b (2) and c (1). local: the list kept from the last launch ("" none), each image
	// then on disk as "old"; served: the images the server has. Expected: each image's text on disk afterwards, and
	// whether the list is kept anew. A changed version or a new entry is fetched, an unchanged one is not; a failed
	// image stops the update without keeping the list, so the next launch tries again.
	[Theory]
	[InlineData("", "abc", "new a|new b|new c", true)]
	[InlineData("a1 b1", "abc", "old a|new b|new c", true)]
	[InlineData("a1 b2 c1", "abc", "old a|old b|old c", false)]
	[InlineData("", "ac", "new a|-|-", false)]
	[InlineData("a1", "", "old a|-|-", false)]
	public void ContentUpdate(string local, string served, string expected, bool listKept)
	{
		var remote = ImageList(("a", 1), ("b", 2), ("c", 1));
		var kept = local.Split(' ', System.StringSplitOptions.RemoveEmptyEntries).Select(e => (e[..1], int.Parse(e[1..]))).ToArray();
		if (kept.Length > 0) File.WriteAllText(Path.Combine(Data, "LocalSource.xml"), ImageList(kept));
		foreach (var k in kept) File.WriteAllText(Path.Combine(Data, k.Item1), "old " + k.Item1);
		Serve(served.Select(c => (c.ToString(), "new " + c)).Append(("imagelist.xml", served == "" ? null : remote)).Where(f => f.Item2 != null).ToArray());

		Load(GameConstants.splashScene);
		Assert.True(Until(() => Engine.CurrentScene == GameConstants.mainMenuScene, 5));
		Assert.Equal(expected, string.Join("|", "abc".Select(c => File.Exists(Path.Combine(Data, c.ToString())) ? Saved(c.ToString()) : "-")));
		// The game writes the list with an XML declaration, the test without.
		Assert.Equal(listKept, File.Exists(Path.Combine(Data, "LocalSource.xml")) && Saved("LocalSource.xml").StartsWith("<?xml"));
		Assert.NotNull(GameVariables.allUsers);
		// A match's ad boards then show the kept images after the first (the splash), or the defaults.
		StartMatch(Match.MatchType.Friendly);
		Assert.All(One<AdBoardImageLoader>().adBoardColllection.GetComponentsInChildren<Renderer>(), r => Assert.NotNull(r.material.mainTexture));
		Assert.DoesNotContain("Error:", Log);
	}

	// Job 1: the splash fetches the content server's images and list, the profiles are loaded (a first profile made),
	// the main menu opens; the next launch shows the kept splash image.
	[Fact]
	public void LaunchToMainMenu()
	{
		var served = Path.Combine(System.AppContext.BaseDirectory, "../../../../stubs/content/ingame");
		foreach (var f in Directory.GetFiles(served)) File.Copy(f, Path.Combine(Content, "ingame", Path.GetFileName(f)));
		ToMainMenu();
		Assert.Equal(File.ReadAllText(Path.Combine(served, "splash.png")), Saved("splash.png"));
		Assert.True(File.Exists(Path.Combine(Data, "adboard3.png")));
		Assert.Contains("Default Player", Saved(GameConstants.allUserDataFileName));
		Assert.Equal("Default Player", Text("mm_userNameTxt"));

		Quit();
		Load(GameConstants.splashScene, 0.05f);
		Assert.Equal(File.ReadAllBytes(Path.Combine(served, "splash.png")), One<DownloadUpdate>().splashScreen.sprite.texture.bytes);
		ToMainMenu(false);
		Click("mm_closeBtn");
		Assert.True(Engine.QuitRequested);
		Assert.EndsWith("Analytics: session end", Log.TrimEnd());
	}
}
