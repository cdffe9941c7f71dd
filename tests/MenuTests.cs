using Xunit;

public class StartMenuTests : GameTest
{
	public StartMenuTests() : base("menu") { }

	string Selected() => Texture("Start Game").EndsWith("Over") ? "Start Game" : Texture("Options").EndsWith("Over") ? "Options" : Texture("Credits").EndsWith("Over") ? "Credits" : "none";

	[Fact]
	public void UpAndDownWrapRoundTheThreeEntriesAndDarkenTheSelectedOne()
	{
		Run("frames 1");
		Assert.Equal("Start Game", Selected());
		Run("press UpArrow\nframes 1");
		Assert.Equal("Credits", Selected());
		Run("press DownArrow\nframes 1");
		Assert.Equal("Start Game", Selected());
		Run("press DownArrow\nframes 1");
		Assert.Equal("Options", Selected());
		Assert.Equal("NewGame_Button", Texture("Start Game"));
		Assert.Equal("Credits_Button", Texture("Credits"));
	}

	[Fact]
	public void ControlsTurnTheCameraAwayBackspaceBringsItBackAndNewGameOpensLevel2()
	{
		Run("frames 1\npress DownArrow\nframes 1\npress Return\nframes 70");
		var toOptions = Clip("Main Camera", "AnimCamMainMenuToOptions");
		Assert.False(toOptions.enabled);
		Assert.True(toOptions.time >= 1.3f);
		Run("press UpArrow\nframes 1");
		Assert.Equal("Controls_ButtonOver", Texture("Options"));

		Run("press Backspace\nframes 90");
		Assert.Equal(0, toOptions.time);
		Assert.False(Clip("Main Camera", "AnimCamMainMenuToCredits").enabled);
		Run("press UpArrow\nframes 1");
		Assert.Equal("NewGame_ButtonOver", Texture("Start Game"));

		Run("press Return\nframes 98");
		Assert.Equal("menu", host.Scene);
		Assert.True(Clip("Main Camera", "AnimCamMainMenuToGame").time < 1.98f);
		Run("frames 3");
		Assert.Equal("game", host.Scene);
		Assert.NotNull(Find("Player"));
	}

	[Fact]
	public void CreditsTurnTheCameraAwayAndBackspaceBringsItBack()
	{
		Run("frames 1\npress UpArrow\nframes 1\npress Return\nframes 70");
		Assert.True(Clip("Main Camera", "AnimCamMainMenuToCredits").time >= 1.3f);
		Run("press Backspace\nframes 90");
		Assert.False(Clip("Main Camera", "AnimCamMainMenuToOptions").enabled);
		Assert.Equal("Credits_ButtonOver", Texture("Credits"));
		Run("press DownArrow\nframes 1");
		Assert.Equal("NewGame_ButtonOver", Texture("Start Game"));
	}
}

public class StartMenuSimpleTests : GameTest
{
	public StartMenuSimpleTests() : base("menu-simple") { }

	[Fact]
	public void GameplayAndCreditsScreensComeAndGoThenNewGameOpensLevel2()
	{
		Run("frames 1\npress DownArrow\nframes 1");
		Assert.Equal("_texDarkOptions", Texture("Options"));
		Assert.False(Find("Back").renderer.enabled);

		Run("press Return\nframes 1");
		Assert.Equal("m_texGameplay", Texture("Plane1"));
		Assert.True(Find("Back").renderer.enabled);
		Assert.False(Find("Start Game").renderer.enabled || Find("Select").renderer.enabled || Find("Title").renderer.enabled);
		Run("press Return\nframes 1");
		Assert.Equal("m_texGameplay", Texture("Plane1"));

		Run("press Backspace\nframes 2");
		Assert.Equal("m_texBackground", Texture("Plane1"));
		Assert.True(Find("Start Game").renderer.enabled && Find("Title").renderer.enabled);
		Assert.False(Find("Back").renderer.enabled);

		Run("press DownArrow\nframes 1\npress Return\nframes 1");
		Assert.Equal("m_texCredits", Texture("Plane1"));
		Run("press Backspace\nframes 1\npress DownArrow\nframes 1");
		Assert.Equal("_texDarkNewGame", Texture("Start Game"));
		Assert.Equal("menu-simple", host.Scene);
		Run("press Return\nframes 1");
		Assert.Equal("game", host.Scene);
	}
}
