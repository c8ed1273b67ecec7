/*
 * Each test hands a lambda to Play, which builds a fresh Game1 on the driver's one game thread,
 * runs its first frame, lets the lambda step frames with chosen keys held, and rethrows any
 * failure on the test's own thread. The lambdas read and set private fields by name through the
 * driver, keep the Player and Enemy objects it hands back and change their Origin or state
 * directly. They then assert on positions, states, score, round and the last sound cue, with
 * expected positions worked out as a speed from the header times the frames stepped.
 */
using System;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static _999.Tests.GameDriver;

namespace _999.Tests
{
    /*****************************************************************************************
     * One test a job of the game, each through a real Game1, then the rules those jobs rest on.
     * A frame is 1/60 s: the hero walks 1.75 a frame, rises 1.875 and falls 1.0625; an enemy
     * walks (100 + round) * 0.7 a second; the shot flies 350 a second.
     *****************************************************************************************/
    public class GameTests
    {
        /// <summary>
        /// Where a shot that is not in flight is expected to sit, both after it passes an edge and
        /// after it hits an enemy.
        /// </summary>
        static readonly Vector2 Parked = new Vector2(-290, -100);

        /// <summary>
        /// Runs one real Game.Tick rather than a driver Frame and reports whether Exiting was
        /// raised during it, so a test can check the exit asked for in the frame before.
        /// </summary>
        static bool Exits(GameDriver d)
        {
            bool exited = false;
            // The handler must be attached before the Tick, or an Exiting raised inside it would
            // go unseen.
            d.Game.Exiting += (sender, e) => exited = true;
            d.Game.Tick();
            return exited;
        }

        [Fact]
        public void StartLoadsContentAndSoundsAndShowsTheMenu()
        {
            // Play has already run one frame, so the menu, its sound and the loaded content are
            // checked without stepping further.
            Play(d =>
            {
                Assert.Equal(Game1.State.Menu, d.Game.currentState);
                // The last active cue is the newest, so this checks the menu sound started most
                // recently.
                Assert.Equal("capstone", d.LastCue());
                foreach (var name in new[] { "font1", "font2", "font3", "font4", "gameBackground", "menuBackground", "endBackground" })
                    Assert.NotNull(d.Get<object>(name));
            });
        }

        [Fact]
        public void MenuDownAndUpMoveTheChoiceAndEnterOnPlayStartsTheGame()
        {
            Play(d =>
            {
                d.Frame(Keys.Down);
                // Down moves the choice from 0 to 1, and Up brings it back to 0 before Enter.
                Assert.Equal(1, d.Get<int>("menuLocale"));
                d.Frame(Keys.Up);
                Assert.Equal(0, d.Get<int>("menuLocale"));
                d.Frame(Keys.Enter);
                Assert.Equal(Game1.State.Game, d.Game.currentState);
            });
        }

        [Fact]
        public void EnterOnExitOrEscapeInTheMenuEndsTheProgram()
        {
            // Each case needs its own Play: the game from the first has exited, and Play resets
            // the sound state so the second can start audio again.
            Play(d =>
            {
                d.Frame(Keys.Down);
                d.Frame(Keys.Enter);
                Assert.True(Exits(d));
            });
            Play(d =>
            {
                d.Frame(Keys.Escape);
                Assert.True(Exits(d));
            });
        }

        [Fact]
        public void ArrowKeysMoveThePixelAlongOneAxisAtATime()
        {
            Play(d =>
            {
                var start = d.Origin("pixOne");
                d.Frames(10, Keys.Up);
                var up = d.Origin("pixOne");
                // Ten frames of Up raise Y by 8.75, so 0.875 a frame, and X must stay put.
                Assert.Equal(new Vector2(start.X, start.Y + 8.75f), up);
                d.Frames(10, Keys.Left);
                // Ten frames of Left at 70 * 0.7 / 60 a frame add about 8.17 to X, checked to two
                // places, while Y stays where Up left it.
                Assert.Equal(up.X + 70 * 0.7f / 6, d.Origin("pixOne").X, 2);
                Assert.Equal(up.Y, d.Origin("pixOne").Y);
            });
        }

        [Fact]
        public void AAndDWalkTheHeroAndHeWrapsPastTheEdges()
        {
            Play(d =>
            {
                d.StartGame();
                var hero = d.Get<Player>("spaceManHero");
                d.Frames(10, Keys.A);
                // Ten frames of A at 1.75 each move X from 0 to 17.5, so A raises X.
                Assert.Equal(17.5f, hero.Origin.X, 2);
                d.Frames(20, Keys.D);
                // Twenty frames of D take off 35, from 17.5 to -17.5, and Y stays on the ground at
                // -120.
                Assert.Equal(-17.5f, hero.Origin.X, 2);
                Assert.Equal(-120, hero.Origin.Y);

                // At 279, one step of A reaches 280.75, past the right edge, and he comes back in
                // at -260.
                hero.Origin.X = 279;
                d.Frame(Keys.A);
                Assert.Equal(-260, hero.Origin.X);
                // At -264, one step of D reaches -265.75, past the left edge, and he comes back in
                // at 275.
                hero.Origin.X = -264;
                d.Frame(Keys.D);
                Assert.Equal(275, hero.Origin.X);
            });
        }

        [Fact]
        public void SpaceJumpsTheHeroAndWhenItIsLetGoHeFallsBackToTheGround()
        {
            Play(d =>
            {
                d.StartGame();
                var hero = d.Get<Player>("spaceManHero");
                d.Frames(10, Keys.Space);
                Assert.Equal(Player.State.Jumping, hero.currentState);
                // Ten rising frames of 1.875 each lift him 18.75, from -120 to -101.25.
                Assert.Equal(-101.25f, hero.Origin.Y, 2);

                d.Frame();
                Assert.Equal(Player.State.Falling, hero.currentState);
                // Thirty falling frames of 1.0625 drop him 31.875, more than the 18.75 he rose, so
                // he must land on the ground.
                d.Frames(30);
                Assert.Equal(Player.State.Walking, hero.currentState);
                Assert.Equal(-120, hero.Origin.Y);

                // W jumps as well as Space.
                d.Frame(Keys.W);
                Assert.Equal(Player.State.Jumping, hero.currentState);
            });
        }

        [Fact]
        public void AHeldJumpStopsRising130AboveItsStartAndDoesNotJumpAgainOnLanding()
        {
            Play(d =>
            {
                d.StartGame();
                var hero = d.Get<Player>("spaceManHero");
                float top = hero.Origin.Y;
                for (int i = 0; i < 150; i++)
                {
                    d.Frame(Keys.Space);
                    top = Math.Max(top, hero.Origin.Y);
                }
                // The top is -120 + 131.25 = 11.25: after 69 frames he has risen 129.375, under
                // 130, so a 70th frame of 1.875 is taken before he stops.
                Assert.Equal(11.25f, top, 2);
                Assert.Equal(Player.State.Walking, hero.currentState);
                // He lands on the row at about -18 and, with Space still held, stays Walking
                // there.
                Assert.InRange(hero.Origin.Y, -18f, -17f);
            });
        }

        [Fact]
        public void TheHeroLandsOnAPlatformRowAndSDropsHimThroughIt()
        {
            Play(d =>
            {
                d.StartGame();
                var hero = d.Get<Player>("spaceManHero");
                // On the ground S crouches: A and D move him slower, and letting go stands him up.
                d.Frame(Keys.S);
                Assert.Equal(Player.State.Crouching, hero.currentState);
                d.Frames(6, Keys.S, Keys.A);
                Assert.Equal(Player.State.Crouching, hero.currentState);
                // Six crouched frames of A move him 6 * 70 * 0.7 / 60 = 4.9, slower than the 10.5
                // that six walking frames would give.
                Assert.Equal(6 * 70 * 0.7f / 60, hero.Origin.X, 2);
                d.Frames(10);
                Assert.Equal(Player.State.Walking, hero.currentState);
                Assert.Equal(-120, hero.Origin.Y);

                // Dropped from 110, thirty falling frames cover 31.875, enough to reach the row he
                // should land on between 102 and 103.
                hero.Origin = new Vector2(0, 110);
                hero.currentState = Player.State.Falling;
                d.Frames(30);
                Assert.Equal(Player.State.Walking, hero.currentState);
                Assert.InRange(hero.Origin.Y, 102f, 103f);

                // One frame of S starts him falling below the row at once.
                d.Frame(Keys.S);
                Assert.Equal(Player.State.Falling, hero.currentState);
                Assert.True(hero.Origin.Y < 102);
                // A hundred and fifty frames are plenty for him to fall to the row at about -18.
                d.Frames(150);
                Assert.Equal(Player.State.Walking, hero.currentState);
                Assert.InRange(hero.Origin.Y, -18f, -17f);
            });
        }

        [Fact]
        public void LeftShiftFiresTheShotFromTheHeroTheWayHeFacesUntilItPassesAnEdge()
        {
            Play(d =>
            {
                // Left Shift in the menu must fire nothing; the empty frame after it lets go
                // before Enter starts the game.
                d.Frame(Keys.LeftShift);
                Assert.DoesNotContain(d.Cues(), cue => cue.Name == "Pew");
                d.Frame();
                d.StartGame();
                var hero = d.Get<Player>("spaceManHero");
                // Facing "a" the shot flies on to a greater Origin.X, facing "d" to a smaller one;
                // a held Left Shift fires once, and the shot flies on.
                foreach (var (facing, step) in new[] { (Keys.A, 350f / 60), (Keys.D, -350f / 60) })
                {
                    d.Frame(facing);
                    d.Frame(Keys.LeftShift);
                    var fired = d.Origin("shot");
                    // The shot starts at the hero's X and 9 below his Y.
                    Assert.Equal(new Vector2(hero.Origin.X, hero.Origin.Y - 9), fired);
                    var pew = d.Cues().Last();
                    Assert.Equal("Pew", pew.Name);

                    d.Frame(Keys.LeftShift);
                    // One frame later the shot has moved one step of 350 / 60, about 5.83, in the
                    // direction he faces.
                    Assert.Equal(step, d.Origin("shot").X - fired.X, 2);
                    Assert.DoesNotContain(d.Cues(), cue => cue.Name == "Pew" && cue != pew);
                    // Each frame the audio engine lets go of the cues whose waves, 0.1 s here, have ended.
                    Thread.Sleep(300);
                    d.Frame();
                    Assert.DoesNotContain(pew, d.Cues());
                    d.Frames(60);
                    // Sixty frames carry the shot 350 further, past any edge, after which it is
                    // expected to be parked.
                    Assert.Equal(Parked, d.Origin("shot"));
                }
            });
        }

        [Fact]
        public void EnemiesFallToALevelWalkMoveOnToTheNextLevelAndGoFasterInALaterRound()
        {
            Play(d =>
            {
                d.StartGame();
                var one = d.Get<Enemy>("enemyOne");
                // Once the game has started, enemyOne has come down to the top level at 101 and
                // walks.
                Assert.Equal(101, one.Origin.Y);
                Assert.Equal(Enemy.State.Walking, one.currentState);
                float x = one.Origin.X;
                d.Frames(60);
                // At round 0 an enemy walks (100 + 0) * 0.7 = 70 in sixty frames.
                Assert.Equal(70, one.Origin.X - x, 2);

                one.Origin.X = 279.5f;
                d.Frame();
                // Past the right edge it comes back in at -260 one level lower, from 101 to -18.
                Assert.Equal(new Vector2(-260, -18), one.Origin);

                d.Set("round", 5);
                d.Frames(60);
                // At round 5 sixty frames cover (100 + 5) * 0.7 = 73.5, measured from -260.
                Assert.Equal(105 * 0.7f, one.Origin.X + 260, 2);

                // One that falls from between two levels lands on the level below it.
                foreach (var (from, level) in new[] { (50f, -18f), (-50f, -120f) })
                {
                    one.Origin = new Vector2(-200, from);
                    d.Frames(70);
                    Assert.Equal(level, one.Origin.Y);
                    Assert.Equal(Enemy.State.Walking, one.currentState);
                }
            });
        }

        [Fact]
        public void EnemiesCycleFromTheTopLevelToTheMiddleToTheGroundAndBackEitherWay()
        {
            Play(d =>
            {
                d.StartGame();
                var one = d.Get<Enemy>("enemyOne");
                var three = d.Get<Enemy>("enemyThree");
                foreach (var level in new[] { -18, -120, 101 })
                {
                    one.Origin.X = 279.5f;
                    three.Origin.X = -264.5f;
                    d.Frame();
                    // Each wrap moves enemyOne rightwards to the next level in turn, 101 to -18 to
                    // -120 and back to 101, while enemyThree walks the other way and wraps to 275
                    // on the same level.
                    Assert.Equal(new Vector2(-260, level), one.Origin);
                    Assert.Equal(new Vector2(275, level), three.Origin);
                }
            });
        }

        [Fact]
        public void AShotEnemyIsTakenAwayForTenPointsAndWithAllFourDownTheNextRoundStarts()
        {
            Play(d =>
            {
                d.StartGame();
                var enemies = new[] { "enemyOne", "enemyTwo", "enemyThree", "enemyFour" };
                foreach (var name in enemies)
                {
                    var enemy = d.Get<Enemy>(name);
                    // Putting the shot on the enemy makes the hit happen in the very next frame.
                    d.Place("shot", enemy.Origin.X, enemy.Origin.Y);
                    d.Frame();
                    // A hit enemy is moved out of play to Y -150.
                    Assert.Equal(-150, enemy.Origin.Y);
                    Assert.Equal(Parked, d.Origin("shot"));
                    Assert.Equal("enemydeath", d.LastCue());
                }
                Assert.Equal(40, d.Game.Score);
                // The fourth hit leaves the round at 0 until one more frame has run.
                Assert.Equal(0, d.Get<int>("round"));

                d.Frame();
                Assert.Equal(5, d.Get<int>("round"));
                var starts = new[] { -220f, -250f, 230f, 260f };
                for (int i = 0; i < 4; i++)
                {
                    var enemy = d.Get<Enemy>(enemies[i]);
                    Assert.Equal(102, enemy.Origin.Y);
                    // The tolerance of 1.3 covers one frame of walking at round 5, 105 * 0.7 / 60
                    // = 1.225.
                    Assert.Equal(starts[i], enemy.Origin.X, 1.3f);
                }
            });
        }

        [Fact]
        public void AnEnemyReachingTheHeroEndsTheGameAndRightShiftResetsItToTheMenu()
        {
            Play(d =>
            {
                d.StartGame();
                var hero = d.Get<Player>("spaceManHero");
                var one = d.Get<Enemy>("enemyOne");
                // enemyOne is shot first so that one enemy is down when the game ends.
                d.Place("shot", one.Origin.X, one.Origin.Y);
                d.Frame();
                d.Game.Score = 30;
                d.Set("round", 10);
                hero.Origin.X = 40;
                // Putting enemyTwo on the hero's Origin makes it reach him in the next frame.
                d.Get<Enemy>("enemyTwo").Origin = hero.Origin;
                d.Frame();
                Assert.Equal(Game1.State.End, d.Game.currentState);
                Assert.Equal("ohGod", d.LastCue());
                d.Frames(5);
                // With no keys held the end screen stays.
                Assert.Equal(Game1.State.End, d.Game.currentState);

                d.Frame(Keys.RightShift);
                Assert.Equal(Game1.State.Menu, d.Game.currentState);
                // Right Shift sets back the score, round, hero and all four enemies, whatever they
                // were at the end.
                Assert.Equal(0, d.Game.Score);
                Assert.Equal(0, d.Get<int>("round"));
                Assert.Equal(new Vector2(0, -120), hero.Origin);
                Assert.Equal(new Vector2(-220, 102), d.Get<Enemy>("enemyOne").Origin);
                Assert.Equal(new Vector2(-250, 102), d.Get<Enemy>("enemyTwo").Origin);
                Assert.Equal(new Vector2(230, 102), d.Get<Enemy>("enemyThree").Origin);
                Assert.Equal(new Vector2(260, 102), d.Get<Enemy>("enemyFour").Origin);

                // The one shot before the end is back for the next game: shooting the other three starts no round.
                d.Frame();
                d.StartGame();
                foreach (var name in new[] { "enemyTwo", "enemyThree", "enemyFour" })
                {
                    var enemy = d.Get<Enemy>(name);
                    d.Place("shot", enemy.Origin.X, enemy.Origin.Y);
                    d.Frame();
                }
                // This extra frame is where a new round would start, as in the test with all four
                // shot.
                d.Frame();
                Assert.Equal(0, d.Get<int>("round"));
            });
        }

        [Fact]
        public void EscapeInTheGameGoesBackToTheMenuWhereAnotherEscapeEndsTheProgram()
        {
            Play(d =>
            {
                d.StartGame();
                // Escape is held for five frames, then let go, so checking Exits afterwards shows
                // the held key did not also end the program from the menu.
                d.Frames(5, Keys.Escape);
                d.Frame();
                Assert.Equal(Game1.State.Menu, d.Game.currentState);
                Assert.False(Exits(d));

                d.Frame(Keys.Escape);
                // A fresh Escape in the menu makes the next Tick exit.
                Assert.True(Exits(d));
            });
        }
    }
}
