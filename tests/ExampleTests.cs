/*
 * Runs Program.Play on a scene with a script of typed commands given through a StringReader and
 * checks the text Output collects: a level driven by touches, mouse drags, a method call and the
 * escape key, then the main menu scrolled to its second chapter.
 */
using System.IO;
using Xunit;

public class ExampleTests : SceneTest
{
	[Fact]
	public void TypedCommandsDragBlocksScrollAndCallMethods ()
	{
		string text = Output (() => Program.Play ("Level0101", new StringReader ("touch began 640 448\ntouch moved 575 448\ntouch ended 575 448\nframes 20\npoint 1.5 1 0.5\ndown 705 448\nmove 702 497\nup\nframes 20\ncall GameMenuController SetBackKeyAction Pause.Pause\nkey escape\nshow\n")));
		Assert.Contains ("BlockB at (3.5, 0.0, 1.5) turn 0", text);
		Assert.Contains ("pixel 702 497", text);
		Assert.Contains ("BlockA at (1.5, 0.0, 0.5) turn 0", text);
		Assert.Contains ("called GameMenuController.SetBackKeyAction Pause.Pause", text);
		Assert.Contains ("GameMenuController animator: Tutorial.Show, Base Layer.EndLevel, Pause.Pause, star=3", text);
		Assert.Contains ("EndLevelCoinText text: +100 crystals", text);
		// 1100 is the 1000 a fresh save starts with plus the 100 the end-level text shows.
		Assert.Contains ("coins 1100", text);

		text = Output (() => Program.Play ("MainMenu", new StringReader ("scroll Chapters -400\nframes 60\nshow\n")));
		Assert.Contains ("StageName text: The Sanctuary", text);
		Assert.Contains ("StageStatus text: Locked", text);
	}
}
