/*
 * Tests that pin down the game's rules: how speed steps and clamps, when a box counts as a
 * collision, where scrolled-off map items are recycled, where button hover begins, how long a
 * click counts, and how highscores load. Most tests drive the game through a Host that feeds input
 * and advances frames; some build Map, MouseHandler or HighscoreData directly.
 */
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LanneRio.ExtraScreens.highscores;
using LanneRio.Input;
using RoadRush.MapItems;
using Xunit;

namespace RoadRush.Tests
{
    /// <summary>
    /// The rules that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void SpeedStepsUpEverySpeedPlusOneFramesBrakesAndStaysWithin0To60()
        {
            Host host = Host.InGame();
            host.Plugin.Press(Key.Up);
            // From 0, reaching speed 1 takes 1 frame and speed 2 takes 2 more, so after 5 frames
            // the speed is 2. Reaching 3 takes 3 frames, 1+2+3 = 6, so the next frame brings it to
            // 3.
            host.Frames(5);
            Assert.Equal(2, host.Speed);
            host.Frames(1);
            Assert.Equal(3, host.Speed);

            host.Plugin.Release(Key.Up);
            host.Plugin.Press(Key.Down);
            // Braking drops one step per frame: 3 becomes 2. The extra frames after it reaches 0
            // check that it stays there.
            host.Frames(1);
            Assert.Equal(2, host.Speed);
            host.Frames(5);
            Assert.Equal(0, host.Speed);

            var user = new User(new Point(300, 450));
            // Values above the cap are clamped, so 61 reads back as 60.
            user.set_speed(61);
            Assert.Equal(60, user.getSpeed());
        }

        [Fact]
        public void CollisionIsAnyOverlapOfThePlayersBoxWithAHitbox()
        {
            new Host();
            var map = new Map();
            map.reset();
            // The player's box in the middle of the road touches no hitbox.
            Assert.False(map.check_collision(new Rect(287.5, 430, 25, 40)));
            // Only the right corners lie inside the right-hand building, which starts at 776.
            Assert.True(map.check_collision(new Rect(760, 100, 25, 40)));
            // Spans the left-hand building, -750 to -150, with no corner inside any hitbox.
            Assert.True(map.check_collision(new Rect(-800, -100, 652, 40)));
        }

        [Fact]
        public void ARoadLinePavingOrBuildingPassingBelowTheViewIsStackedAboveTheTopmostOfItsColumn()
        {
            new Host();
            var map = new Map();
            map.reset();
            // Moves the bottom road line (525), paving tile (470) and building (550) of each column past 600, and
            // the topmost ones to 0, -100 and -500.
            map.update(new Point(0, 150));
            UIElementCollection items = ((Canvas)map.Content).Children;
            // Each recycled item lands one spacing above the topmost of its column: 0 − 112.5 for
            // road lines, −100 − 180 for paving and −500 − 600 for buildings.
            Assert.Equal(-112.5, items.OfType<RoadLine>().Where(line => line.getLocation().X == 144).Min(line => line.getLocation().Y));
            Assert.Equal(-280, items.OfType<Paving>().Where(paving => paving.getLocation().X == -150).Min(paving => paving.getLocation().Y));
            Assert.Equal(-1100, items.OfType<Building>().Where(building => building.getLocation().X == -750).Min(building => building.getLocation().Y));
        }

        [Fact]
        public void ButtonHoverExcludesTheEdge()
        {
            Host host = Host.AtMenu();
            // x = 127 is the button's left edge, so the normal image must still show there.
            host.Plugin.Move(127, 260);
            host.Frames(1);
            Assert.Contains("Image Images/buttons/play.png 127,250 346x40", host.Shown);
            host.Plugin.Move(128, 260);
            host.Frames(1);
            Assert.Contains("Image Images/buttons/play_2.png 127,250 346x40", host.Shown);
        }

        [Fact]
        public void AClickCountsOnlyJustAfterARelease()
        {
            var mouse = new MouseHandler();
            Assert.False(mouse.left_click());
            // Null sender and arguments stand in for a real release event.
            mouse.set_leftUp(null, null);
            Assert.True(mouse.left_click());
            // After 30 ms the release no longer counts as a click.
            Thread.Sleep(30);
            Assert.False(mouse.left_click());
        }

        [Fact]
        public void HighscoreDataKeepsTheFirstTenAndAFailedRequestLeavesThemAsTheyWere()
        {
            Host host = new Host();
            var data = new HighscoreData();
            // Twelve entries, N0 to N11 with scores 0 to 11, so two lie past the kept ten.
            string entries = string.Concat(Enumerable.Range(0, 12).Select(i => "<entry>\n<name>N" + i + "</name>\n<score>" + i + "</score>\n</entry>\n"));
            using (new OneReply("<scores>\n" + entries + "</scores>"))
            {
                data.get_highscores(5);
                // Loading finishes only as frames run, so frames are stepped until the flag
                // clears.
                host.FramesUntil(() => !data.gettingHighscores);
            }
            string[] names = Enumerable.Range(0, 10).Select(i => "N" + i).ToArray();
            Assert.Equal(names, data.Names);
            Assert.Equal(Enumerable.Range(0, 10).Select(i => i.ToString()), data.Score);

            // A port with nothing listening makes this request fail, and the names loaded before
            // must stay.
            Host.UseProxy(Host.FreePort());
            data.get_highscores(5);
            host.FramesUntil(() => !data.gettingHighscores);
            Assert.Equal(names, data.Names);
        }
    }
}
