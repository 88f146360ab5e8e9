/*
 * Drives RoadRush end to end through Host. Each test builds a fresh plug-in and runs frames,
 * moves, clicks, typing and key presses, then checks the lines Plugin.Show gives and the screen at
 * the end of ScreenManager.curScreens. The screen numbers as these tests use them are 2 for the
 * menu, 3 for the game, 4 for score entry, 5 for instructions and 6 for high scores. Every input
 * is followed by at least one frame before the checks. Tests that talk to a score server create
 * ScoreServer or OneReply before Host, so the proxy already points at them.
 */
using System.Linq;
using System.Windows.Input;
using Xunit;

namespace RoadRush.Tests
{
    /// <summary>
    /// Each job, through the game as the plug-in runs it, with the user's mouse and keys.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void StartFadesTheLogoInThenShowsTheMenu()
        {
            var host = new Host();
            // At frame 100 the logo's opacity product is below 1, so Show appends it; here it is
            // 0.5.
            host.Frames(100);
            Assert.Equal(new[] { "Image Images/logo.png 100,200 400x200 opacity 0.5" }, host.Shown);
            // That makes 201 frames in all, the same count AtMenu uses to reach screen 2.
            host.Frames(101);
            Assert.Equal(2, host.Screen);
            // The play image sits at 127 and is 346 wide, so it is centred on x 300 (127 + 346 /
            // 2), like the 400-wide buttons at x 100.
            Assert.Equal(new[]
            {
                "Image Images/buttons/play.png 127,250 346x40",
                "Image Images/buttons/instructions.png 100,300 400x40",
                "Image Images/buttons/highscores.png 100,350 400x40"
            }, host.Shown);
        }

        [Theory]
        [InlineData(260, "play", 3)]
        [InlineData(310, "instructions", 5)]
        [InlineData(360, "highscores", 6)]
        public void MenuButtonShowsItsHoverImageAndOpensItsScreen(int y, string button, short screen)
        {
            Host host = Host.AtMenu();
            // y 260, 310 and 360 fall inside the play (250 to 290), instructions (300 to 340) and
            // highscores (350 to 390) boxes checked in the menu test.
            host.Plugin.Move(300, y);
            host.Frames(1);
            // Exactly one shown line may use the button's _2 image.
            Assert.Single(host.Shown, line => line.StartsWith("Image Images/buttons/" + button + "_2.png"));
            host.Plugin.Click(300, y);
            host.Frames(1);
            Assert.Equal(screen, host.Screen);
        }

        [Fact]
        public void UpRaisesSpeedAndScoreAndLeftTurnsTheCarAndShiftsTheStreetRight()
        {
            Host host = Host.InGame();
            // Up is never released in this test, so it is still held during the Left checks below.
            host.Plugin.Press(Key.Up);
            host.Frames(28);
            Assert.Contains("TextBlock 0,0 \"Speed -> 7mph\"", host.Shown);
            Assert.Contains("TextBlock 0,20 \"Score -> 1\"", host.Shown);
            Assert.Contains(host.Shown, line => line.StartsWith("Image Images/roadline.png 144,"));

            host.Plugin.Press(Key.Left);
            host.Frames(1);
            // The car at 287.5 and 25 wide is centred on x 300.
            Assert.Contains("Image Content/Users/1_left.png 287.5,430 25x40", host.Shown);
            // Within one frame the road line goes from x 144 to 151, 7 to the right, and no line
            // is left at 144.
            Assert.Contains(host.Shown, line => line.StartsWith("Image Images/roadline.png 151,"));
            Assert.DoesNotContain(host.Shown, line => line.StartsWith("Image Images/roadline.png 144,"));
        }

        [Fact]
        public void ACrashLaysTheScoreEntryOverTheGameWithTheScore()
        {
            Host host = Host.InGame();
            host.Crash();
            // The game screen stays under the score entry, so the car image is still drawn.
            Assert.Equal(new short[] { 3, 4 }, host.Manager.curScreens);
            Assert.Contains(host.Shown, line => line.StartsWith("Image Content/Users/1_left.png"));
            Assert.Contains("TextBlock 200,200 \"" + host.Game.getScore() + "\"", host.Shown);
        }

        [Fact]
        public void InstructionsTellHowToPlayAndReturnGoesBackToTheMenu()
        {
            Host host = Host.AtMenu();
            host.Plugin.Click(300, 310);
            host.Frames(1);
            // The instructions text at 50,100 has to mention the Escape key.
            Assert.Contains(host.Shown, line => line.StartsWith("TextBlock 50,100 \"") && line.Contains("Escape"));
            // y 560 falls in the 550 to 590 band that the return button covers in the high-score
            // check.
            host.Plugin.Click(300, 560);
            host.Frames(1);
            Assert.Equal(2, host.Screen);
        }

        [Fact]
        public void ScoreEntrySendsAValidNameAndScoreOnEveryRunAndEscapeReturnsToTheMenu()
        {
            // The server must start before Host so that UseProxy points the game at it.
            using var server = new ScoreServer();
            Host host = Host.InGame();
            host.Crash();
            // A click on submit with the box still empty is refused with the message below, and
            // nothing reaches the server.
            host.Plugin.Click(300, 310);
            host.Frames(1);
            Assert.Contains("TextBlock 200,340 \"A name is 1 to 20 letters or digits.\"", host.Shown);
            Assert.DoesNotContain("<entry>", server.Get("/games/silverlightgamesget79865.php?game=5"));

            string name = "";
            foreach (string typed in new[] { "Ann", "2" })
            {
                // The box keeps the name of the run before.
                name += typed;
                long score = host.Game.getScore();
                // A click on the box gives it the focus, which Plugin.Type needs; otherwise the
                // typed text is dropped.
                host.Plugin.Click(300, 255);
                host.Plugin.Type(typed);
                host.Plugin.Click(300, 310);
                host.Frames(1);
                // While the score is being sent, the box, the submit button and the error message
                // are all hidden.
                Assert.Contains("TextBlock 200,370 \"Sending...\"", host.Shown);
                Assert.DoesNotContain(host.Shown, line => line.StartsWith("TextBox") || line.Contains("submit.png") || line.Contains("A name is"));
                // Waits for the reply; FramesUntil sleeps 1 ms between frames and fails after
                // 5000.
                host.FramesUntil(() => !host.Shown.Contains("TextBlock 200,370 \"Sending...\""));
                // On the second pass the stored name is Ann2.
                Assert.Contains("<name>" + name + "</name>\n<score>" + score + "</score>", server.Get("/games/silverlightgamesget79865.php?game=5"));

                // Escape leaves screen 4 only on its release, one frame later.
                host.Plugin.Press(Key.Escape);
                host.Frames(1);
                Assert.Equal(4, host.Screen);
                host.Plugin.Release(Key.Escape);
                host.Frames(1);
                Assert.Equal(2, host.Screen);
                // Starts a new run and crashes it, so the next pass begins again in score entry.
                host.Plugin.Click(200, 260);
                host.Frames(1);
                host.Crash();
            }
        }

        [Fact]
        public void HighScoresShowLoadingThenTheTenBestAndReturnGoesBack()
        {
            using var server = new ScoreServer();
            // Eleven scores, 0 to 10; only the ten best are listed, so P0 must not appear.
            for (int score = 0; score <= 10; score++)
                server.Get("/games/silverlightgamesubmit89382.php?game=5&name=P" + score + "&score=" + score);
            Host host = Host.AtMenu();
            host.Plugin.Click(300, 360);
            host.Frames(1);
            Assert.Contains("TextBlock 250,20 \"Loading...\"", host.Shown);
            host.FramesUntil(() => !host.Shown.Contains("TextBlock 250,20 \"Loading...\""));
            // Row r shows at y 60 + 40r, name at x 150 and score at x 400; row 0 is P10 at y 60
            // and row 9 is P1 at y 420.
            var rows = Enumerable.Range(0, 10).SelectMany(row => new[]
            {
                "TextBlock 150," + (60 + 40 * row) + " \"P" + (10 - row) + "\"",
                "TextBlock 400," + (60 + 40 * row) + " \"" + (10 - row) + "\""
            });
            // The return button must be the only line after the rows, so Loading... is gone.
            Assert.Equal(rows.Append("Image Images/buttons/return.png 141,550 318x40"), host.Shown);

            host.Plugin.Click(300, 560);
            host.Frames(1);
            Assert.Equal(2, host.Screen);
        }

        [Fact]
        public void AnUnhandledErrorIsReportedToThePageAndTheGameKeepsRunning()
        {
            // The proxy answers the score request with a body that is not XML.
            using var reply = new OneReply("not xml");
            Host host = Host.AtMenu();
            host.Plugin.Click(300, 360);
            // The error report reaches the page through HtmlWindow.Eval, which writes it to
            // Host.Output.
            host.FramesUntil(() => host.Output.ToString() != "");
            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application ", host.Output.ToString());
            // The return click still works after the error.
            host.Plugin.Click(300, 560);
            host.Frames(1);
            Assert.Equal(2, host.Screen);
        }
    }
}
