using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace _999.Tests
{
    /// <summary>
    /// Runs a Game1 as Program does, one frame at a time, with the keys a test holds down.
    /// MonoGame keeps its graphics work on the thread that first used it, so every game runs on one thread.
    /// </summary>
    public class GameDriver
    {
        /// <summary>
        /// Private fields are included, so the tests can reach Game1's non-public state.
        /// </summary>
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// Every game is queued here and runs on the single consumer thread started below.
        /// </summary>
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        /// <summary>
        /// Keyboard's internal SetKeys. After it is called, Keyboard.GetState in the game reports
        /// exactly the given keys.
        /// </summary>
        static readonly MethodInfo setKeys = typeof(Keyboard).GetMethod("SetKeys", BindingFlags.Static | BindingFlags.NonPublic);
        static readonly MethodInfo update = typeof(Game1).GetMethod("Update", Fields);
        static readonly MethodInfo draw = typeof(Game1).GetMethod("Draw", Fields);
        static readonly FieldInfo soundSystemState = typeof(SoundEffect).GetField("_systemState", BindingFlags.Static | BindingFlags.NonPublic);

        static GameDriver()
        {
            var thread = new Thread(() => { foreach (var action in work.GetConsumingEnumerable()) action(); });
            // A background thread, so the endless consumer loop does not keep the test process
            // alive.
            thread.IsBackground = true;
            thread.Start();
        }

        public static void Play(Action<GameDriver> test)
        {
            Exception failure = null;
            using (var done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try
                    {
                        // Disposing a game shuts OpenAL down for good: let this one start it again, as a new process would.
                        soundSystemState.SetValue(null, Enum.ToObject(soundSystemState.FieldType, 0));
                        using (var game = new Game1())
                        {
                            // One frame first, so the game is set up and its content loaded before
                            // the test looks at it.
                            game.RunOneFrame();
                            test(new GameDriver(game));
                        }
                    }
                    catch (Exception e)
                    {
                        // Caught here because an exception on the worker thread would not reach
                        // the waiting test thread.
                        failure = e;
                    }
                    // Set after the catch, so Wait always returns, even when the test failed.
                    done.Set();
                });
                done.Wait();
            }
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        public readonly Game1 Game;
        TimeSpan total;

        GameDriver(Game1 game)
        {
            Game = game;
        }

        /// <summary>One Update and one Draw, as Game.Tick runs them, with these keys down.</summary>
        public void Frame(params Keys[] keys)
        {
            setKeys.Invoke(null, new object[] { new List<Keys>(keys) });
            // Game time advances by exactly TargetElapsedTime per frame, whatever the wall clock
            // does.
            total += Game.TargetElapsedTime;
            var time = new GameTime(total, Game.TargetElapsedTime);
            update.Invoke(Game, new object[] { time });
            draw.Invoke(Game, new object[] { time });
        }

        public void Frames(int count, params Keys[] keys)
        {
            for (int i = 0; i < count; i++)
                Frame(keys);
        }

        /// <summary>Enter on "Play", then the key let go.</summary>
        public void StartGame()
        {
            Frame(Keys.Enter);
            Frame();
        }

        public T Get<T>(string name)
        {
            // Reads fields only. A missing name makes GetField return null, and this then throws.
            return (T)Get(Game, name);
        }

        public void Set(string name, object value)
        {
            Game.GetType().GetField(name, Fields).SetValue(Game, value);
        }

        public static object Get(object owner, string name)
        {
            return owner.GetType().GetField(name, Fields).GetValue(owner);
        }

        /// <summary>The cues playing: AudioEngine.Update, first in each Update, drops those that have ended.</summary>
        public IList<Cue> Cues()
        {
            return (IList<Cue>)Get(Get<AudioEngine>("audio"), "ActiveCues");
        }

        public string LastCue()
        {
            var cues = Cues();
            // Assumes at least one cue is playing.
            return cues[cues.Count - 1].Name;
        }

        /// <summary>The Origin of the shot or of a platform, whose classes are internal.</summary>
        public Vector2 Origin(string name)
        {
            // Vector2 is a struct, so this is a copy; moving the object takes Place.
            return (Vector2)Get(Get<object>(name), "Origin");
        }

        public void Place(string name, float x, float y)
        {
            var thing = Get<object>(name);
            // The whole Vector2 is replaced, because the types are internal and reached only by
            // reflection.
            thing.GetType().GetField("Origin", Fields).SetValue(thing, new Vector2(x, y));
        }
    }
}
