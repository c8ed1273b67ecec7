/*
 * Runs a small platform shooter that moves between a menu, the play screen and an end screen,
 * tracked in currentState. The constructor creates the hero, four enemies, twenty platforms, one
 * shot and one pixel sprite at the zero position. Initialize then sets their Origin values, and
 * LoadContent gives each sprite its texture and opens fonts and XACT audio. Each frame, Update
 * advances every sprite, fires shots, respawns a cleared wave, and in Game tests platform
 * landings, shot hits and enemy contact. Draw renders the current screen and also reads the keys
 * that pick menu items and reset after a loss. Both methods share the dead flags, score, round and
 * state fields.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace _999
{
    /// <summary>
    /// Every game object is its own field rather than an entry in a collection. Adding a platform
    /// or enemy means adding a field, a constructor line, a position in Initialize, a Load call, an
    /// update call, a collision check and a DrawFrame call.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// The game starts on Menu. Enter or gamepad A on Play moves to Game, and contact between
        /// the hero and an enemy moves to End. Right Shift on End returns to Menu, and releasing
        /// Escape returns to Menu from any state.
        /// </summary>
        public enum State
        {
            Menu, Game, End
        };

        /// <summary>
        /// These are compared with half the distance on each axis, so contact means |dx| ≤ 6.28 and
        /// |dy| ≤ 14 between the hero and an enemy.
        /// </summary>
        private const float marginOfErrorX = 3.14f;
        private const float marginOfErrorY = 7.0f;
        /// <summary>
        /// Rotation, Scale and Depth are passed to every sprite constructor: no rotation, 1.5×
        /// scale and layer depth 0.5.
        /// </summary>
        private const float Rotation = 0.0f;
        private const float Scale = 1.5f;
        private const float Depth = 0.5f;
        /// <summary>
        /// Frames and FramesPerSec are passed unchanged to every sprite's Load call.
        /// </summary>
        private const int Frames = 4;
        private const int FramesPerSec = 2;

        /// <summary>
        /// oneWalking is set whenever the hero lands on any of the twenty platforms. The other
        /// three flags are not written in this class.
        /// </summary>
        public bool oneWalking = false;
        public bool twoWalking = false;
        public bool threeWalking = false;
        public bool fourWalking = false;

        /// <summary>
        /// round grows by 5 each time a whole wave is shot and is passed to every UpdateEnemy call.
        /// The HUD shows round / 5, so after two cleared waves round is 10 and the HUD reads
        /// "Round: 2". The End-screen reset sets it back to 0.
        /// </summary>
        private int round = 0;

        public Rectangle size;
        /// <summary>
        /// Each dead flag is set when its enemy is hit by the shot. Once all four are true, Update
        /// respawns the wave and clears them.
        /// </summary>
        public bool oneDead = false;
        public bool twoDead = false;
        public bool threeDead = false;
        public bool fourDead = false;
        /// <summary>
        /// Menu cursor: 0 means Play is highlighted, 1 means Exit.
        /// </summary>
        private int menuLocale = 0;

        /// <summary>
        /// Last frame's input is saved near the end of Update so that presses and releases can be
        /// detected as edges. Draw reads only the current input, so its checks fire on every frame
        /// a key is held.
        /// </summary>
        GamePadState previousGamepadState;
        KeyboardState previousKeyboardState;

        GraphicsDeviceManager graphics;
        /// <summary>
        /// Score is a float that rises by 10 for each enemy shot. It is shown on the HUD and the
        /// End screen and is zeroed by the End-screen reset.
        /// </summary>
        public float Score = 0;
        Texture2D gameBackground;
        Texture2D menuBackground;
        Texture2D endBackground;
        Rectangle backRect;
        Rectangle menuRect;
        AudioEngine audio;
        SoundBank sounds;
        WaveBank waves;

        public int onPlat = 0;

        SpriteBatch spriteBatch;
        /// <summary>
        /// font2 draws the in-game HUD, font3 the menu items and font4 the End-screen text.
        /// </summary>
        SpriteFont font1, font2, font3, font4;

        Enemy enemyOne;
        Enemy enemyTwo;
        Enemy enemyThree;
        Enemy enemyFour;
        Player spaceManHero;
        /// <summary>
        /// A single Shoot object serves every firing: pressing fire rewrites its start point and
        /// direction rather than creating a new shot.
        /// </summary>
        Shoot shot;
        Platform platOne;
        Platform platTwo;
        Platform platThree;
        Platform platFour;
        Platform platFive;
        Platform platSix;
        Platform platSeven;
        Platform platEight;
        Platform platNine;
        Platform platTen;
        Platform platEleven;
        Platform platTwelve;
        Platform platThirteen;
        Platform platFourteen;
        Platform platFifteen;
        Platform platSixteen;
        Platform platSeventeen;
        Platform platEighteen;
        Platform platNineteen;
        Platform platTwenty;
        Pixel pixOne;

        /// <summary>
        /// isShotOut is true while the shot's X lies within -288..270. It is recomputed at the
        /// start of every Update and also set as soon as a shot is fired.
        /// </summary>
        bool isShotOut = false;
        /// <summary>
        /// These hold the hero's position at the moment the last shot was fired.
        /// </summary>
        public float previousShotX;
        public float previousShotY;
        public int intState = 0;
        public int playCue = 3;
        Viewport viewport;
        Vector2 centerPos;
        public float scale = 1.0f;
        /// <summary>
        /// defaultDir holds the last facing, "a" or "d", which Draw writes from the A/D keys or the
        /// stick. It is handed to the shot when firing. While it is null, the hero is drawn with
        /// the same frames as "d".
        /// </summary>
        public string defaultDir = null;
        public State currentState = State.Menu;

        /// <summary>
        /// Every sprite is created at Vector2.Zero, and Initialize sets the real positions. The
        /// back buffer is requested at 800×450, the same size as menuRect; centerPos becomes (400,
        /// 225) once LoadContent reads that viewport.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            spaceManHero = new Player(Vector2.Zero, Rotation, Scale, Depth);
            enemyOne = new Enemy(Vector2.Zero, Rotation, Scale, Depth);
            enemyTwo = new Enemy(Vector2.Zero, Rotation, Scale, Depth);
            enemyThree = new Enemy(Vector2.Zero, Rotation, Scale, Depth);
            enemyFour = new Enemy(Vector2.Zero, Rotation, Scale, Depth);
            platOne = new Platform(Vector2.Zero, Rotation, Scale, Depth);
            platTwo = new Platform(Vector2.Zero, Rotation, Scale, Depth);
            platThree = new Platform(Vector2.Zero, Rotation, Scale, Depth);
            platFour = new Platform(Vector2.Zero, Rotation, Scale, Depth);
            platFive = new Platform(Vector2.Zero, Rotation, Scale, Depth);
            platSix = new Platform(Vector2.Zero, Rotation, Scale, Depth);
            platSeven = new Platform(Vector2.Zero, Rotation, Scale, Depth);
            platEight = new Platform(Vector2.Zero, Rotation, Scale, Depth);
            platNine = new Platform(Vector2.Zero, Rotation, Scale, Depth);
            platTen = new Platform(Vector2.Zero, Rotation, Scale, Depth);
            platEleven = new Platform(Vector2.Zero, Rotation, Scale, Depth);
            platTwelve = new Platform(Vector2.Zero, Rotation, Scale, Depth);
            platThirteen = new Platform(Vector2.Zero, Rotation, Scale, Depth);
            platFourteen = new Platform(Vector2.Zero, Rotation, Scale, Depth);
            platFifteen = new Platform(Vector2.Zero, Rotation, Scale, Depth);
            platSixteen = new Platform(Vector2.Zero, Rotation, Scale, Depth);
            platSeventeen = new Platform(Vector2.Zero, Rotation, Scale, Depth);
            platEighteen = new Platform(Vector2.Zero, Rotation, Scale, Depth);
            platNineteen = new Platform(Vector2.Zero, Rotation, Scale, Depth);
            platTwenty = new Platform(Vector2.Zero, Rotation, Scale, Depth);
            shot = new Shoot(Vector2.Zero, Rotation, Scale, Depth);
            pixOne = new Pixel(Vector2.Zero, Rotation, Scale, Depth);
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 450;

            Window.Title = "1999_8.6.6";
        }

        /// <summary>
        /// base.Initialize runs first, and in XNA it calls LoadContent, so textures exist before
        /// these positions are set. The enemies start two on each side, at X -250 and -220 and at X
        /// 230 and 260, all at Y 102, which is the lower platform row's Y 80 plus 22. Only
        /// enemyThree and enemyFour get a starting dir.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            enemyOne.Origin.X = -220;
            enemyOne.Origin.Y = 102;

            enemyTwo.Origin.X = -250;
            enemyTwo.Origin.Y = 102;

            enemyFour.dir = "right";
            enemyThree.dir = "right";
            enemyFour.Origin.X = 260;
            enemyFour.Origin.Y = 102;

            enemyThree.Origin.X = 230;
            enemyThree.Origin.Y = 102;

            // Lower row at Y 80: X runs from -206 to 242 in steps of 56 (platNine, then platOne
            // through platEight). platTen sits at 288, only 46 past platEight.
            platOne.Origin.X = -150;
            platOne.Origin.Y = 80;

            platTwo.Origin.X = -94;
            platTwo.Origin.Y = 80;

            platThree.Origin.X = -38;
            platThree.Origin.Y = 80;

            platFour.Origin.X = 18;
            platFour.Origin.Y = 80;

            platFive.Origin.X = 74;
            platFive.Origin.Y = 80;

            platSix.Origin.X = 130;
            platSix.Origin.Y = 80;

            platSeven.Origin.X = 186;
            platSeven.Origin.Y = 80;

            platEight.Origin.X = 242;
            platEight.Origin.Y = 80;

            platNine.Origin.X = -206;
            platNine.Origin.Y = 80;

            platTen.Origin.X = 288;
            platTen.Origin.Y = 80;

            // Upper row at Y -40: X runs from -206 (platEleven) to 298 (platTwenty) in steps of
            // 56.
            platEleven.Origin.X = -206;
            platEleven.Origin.Y = -40;

            platTwelve.Origin.X = -150;
            platTwelve.Origin.Y = -40;

            platThirteen.Origin.X = -94;
            platThirteen.Origin.Y = -40;

            platFourteen.Origin.X = -38;
            platFourteen.Origin.Y = -40;

            platFifteen.Origin.X = 18;
            platFifteen.Origin.Y = -40;

            platSixteen.Origin.X = 74;
            platSixteen.Origin.Y = -40;

            platSeventeen.Origin.X = 130;
            platSeventeen.Origin.Y = -40;

            platEighteen.Origin.X = 186;
            platEighteen.Origin.Y = -40;

            platNineteen.Origin.X = 242;
            platNineteen.Origin.Y = -40;

            platTwenty.Origin.X = 298;
            platTwenty.Origin.Y = -40;

            // The hero starts at X 0, Y -120. The End-screen reset in Draw puts it back at the
            // same point.
            spaceManHero.Origin.X = 0;
            spaceManHero.Origin.Y = -120;
        }

        /// <summary>
        /// The XACT engine, wave bank and sound bank are opened from file paths under
        /// Content\Sounds\win, not through the content manager. Every platform and pixOne load the
        /// "hero" texture, the shot loads "shot1", and all four enemies share "enemyOne".
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            audio = new AudioEngine("Content\\Sounds\\win\\1999.xgs");
            waves = new WaveBank(audio, "Content\\Sounds\\win\\Wave Bank.xwb");
            sounds = new SoundBank(audio, "Content\\Sounds\\win\\Sound Bank.xsb");
            font1 = Content.Load<SpriteFont>("Arial");
            font2 = Content.Load<SpriteFont>("Arial2");
            font3 = Content.Load<SpriteFont>("Transuranium");
            font4 = Content.Load<SpriteFont>("Transuranium2");

            pixOne.Load(Content, "hero", Frames, FramesPerSec);
            platOne.Load(Content, "hero", Frames, FramesPerSec);
            platTwo.Load(Content, "hero", Frames, FramesPerSec);
            platThree.Load(Content, "hero", Frames, FramesPerSec);
            platFour.Load(Content, "hero", Frames, FramesPerSec);
            platFive.Load(Content, "hero", Frames, FramesPerSec);
            platSix.Load(Content, "hero", Frames, FramesPerSec);
            platSeven.Load(Content, "hero", Frames, FramesPerSec);
            platEight.Load(Content, "hero", Frames, FramesPerSec);
            platNine.Load(Content, "hero", Frames, FramesPerSec);
            platTen.Load(Content, "hero", Frames, FramesPerSec);
            platEleven.Load(Content, "hero", Frames, FramesPerSec);
            platTwelve.Load(Content, "hero", Frames, FramesPerSec);
            platThirteen.Load(Content, "hero", Frames, FramesPerSec);
            platFourteen.Load(Content, "hero", Frames, FramesPerSec);
            platFifteen.Load(Content, "hero", Frames, FramesPerSec);
            platSixteen.Load(Content, "hero", Frames, FramesPerSec);
            platSeventeen.Load(Content, "hero", Frames, FramesPerSec);
            platEighteen.Load(Content, "hero", Frames, FramesPerSec);
            platNineteen.Load(Content, "hero", Frames, FramesPerSec);
            platTwenty.Load(Content, "hero", Frames, FramesPerSec);
            shot.Load(Content, "shot1", Frames, FramesPerSec);

            enemyOne.Load(Content, "enemyOne", Frames, FramesPerSec);
            enemyTwo.Load(Content, "enemyOne", Frames, FramesPerSec);
            enemyThree.Load(Content, "enemyOne", Frames, FramesPerSec);
            enemyFour.Load(Content, "enemyOne", Frames, FramesPerSec);
            spaceManHero.Load(Content, "hero", Frames, FramesPerSec);
            viewport = graphics.GraphicsDevice.Viewport;
            // Half the viewport in integer division: (400, 225) at 800×450. This value is passed
            // to every DrawFrame call in Draw.
            centerPos = new Vector2(viewport.Width / 2, viewport.Height / 2);
            gameBackground = Content.Load<Texture2D>("worldone");
            menuBackground = Content.Load<Texture2D>("titlescreen");
            endBackground = Content.Load<Texture2D>("endscreen");
            // The game background goes into an 8034-pixel-wide destination from the top-left, so
            // only its first 800 pixels fall on the 800×450 back buffer. menuRect covers the full
            // screen for the menu and End images.
            backRect = new Rectangle(0, 0, 8034, 450);
            menuRect = new Rectangle(0, 0, 800, 450);
            // The "capstone" cue is started once, at load, before any state logic runs.
            sounds.PlayCue("capstone");
        }

        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Audio, wave respawn, the shot-bounds check, firing, Escape and all sprite updates run
        /// every frame in every state. Only the landing, hit and contact tests are limited to Game.
        /// Those tests run after the sprites have been updated, so they use this frame's new
        /// positions.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            KeyboardState keyboardState = Keyboard.GetState();
            GamePadState gamepadState = GamePad.GetState(PlayerIndex.One);
            // The XACT engine is pumped once per frame here so that the cues started in this class
            // keep playing.
            audio.Update();

            // When all four enemies have been shot, round rises by 5 and the enemies return to
            // their start positions; dir is not reset here. This check runs before the hit tests,
            // so the new wave appears on the frame after the fourth kill.
            if (oneDead && twoDead && threeDead && fourDead == true)
            {
                round = round + 5;

                enemyOne.Origin.X = -220;
                enemyOne.Origin.Y = 102;

                enemyTwo.Origin.X = -250;
                enemyTwo.Origin.Y = 102;

                enemyFour.Origin.X = 260;
                enemyFour.Origin.Y = 102;

                enemyThree.Origin.X = 230;
                enemyThree.Origin.Y = 102;

                oneDead = false;
                twoDead = false;
                threeDead = false;
                fourDead = false;
            }

            // A hit parks the shot at X -290, just past the -288 bound, so on the next frame
            // isShotOut reads false.
            if (shot.Origin.X < -288 || shot.Origin.X > 270)
            {
                isShotOut = false;
            }
            else
            {
                isShotOut = true;
            }

            // A shot fires on the frame Left Shift goes down (down now, up last frame) and only in
            // Game, so holding the key fires once. The shot starts from the hero's current
            // position with the current defaultDir. How it then moves is up to updateShoot.
            if (keyboardState.IsKeyDown(Keys.LeftShift) && previousKeyboardState.IsKeyUp(Keys.LeftShift) && currentState == State.Game)
            {
                shot.shootOriginX = spaceManHero.Origin.X;
                shot.shootOriginY = spaceManHero.Origin.Y;
                shot.defaultShootDir = defaultDir;
                previousShotX = shot.shootOriginX;
                previousShotY = shot.shootOriginY;
                isShotOut = true;
                sounds.PlayCue("Pew");
            }

            // && binds tighter than ||, so the keyboard half has no state test: releasing Escape
            // returns to Menu from Game or End, while a gamepad Back release only counts in Game.
            // Because this acts on release, Escape is already up when Draw's Menu block, which
            // exits while Escape is held, runs in that frame.
            if (keyboardState.IsKeyUp(Keys.Escape) && previousKeyboardState.IsKeyDown(Keys.Escape) || (gamepadState.IsButtonUp(Buttons.Back) && previousGamepadState.IsButtonDown(Buttons.Back) && currentState == State.Game))
            {
                currentState = State.Menu;
            }

            // elapsed seconds feed each sprite's frame updater, and gameTime feeds the per-type
            // updaters. All of this runs even while the menu or End screen is shown.
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            pixOne.UpdatePixel(gameTime);
            pixOne.UpdateFrame(elapsed);
            spaceManHero.UpdatePlayer(gameTime);
            spaceManHero.UpdateFrame(elapsed);
            // Each enemy receives the current round value, which is always a multiple of 5.
            enemyOne.UpdateEnemy(gameTime, round);
            enemyOne.UpdateFrame(elapsed);
            enemyTwo.UpdateEnemy(gameTime, round);
            enemyTwo.UpdateFrame(elapsed);
            enemyThree.UpdateEnemy(gameTime, round);
            enemyThree.UpdateFrame(elapsed);
            enemyFour.UpdateEnemy(gameTime, round);
            enemyFour.UpdateFrame(elapsed);
            platOne.updateFrame(elapsed);
            platTwo.updateFrame(elapsed);
            platThree.updateFrame(elapsed);
            platFour.updateFrame(elapsed);
            platFive.updateFrame(elapsed);
            platSix.updateFrame(elapsed);
            platSeven.updateFrame(elapsed);
            platEight.updateFrame(elapsed);
            platNine.updateFrame(elapsed);
            platTen.updateFrame(elapsed);
            platEleven.updateFrame(elapsed);
            platTwelve.updateFrame(elapsed);
            platThirteen.updateFrame(elapsed);
            platFourteen.updateFrame(elapsed);
            platFifteen.updateFrame(elapsed);
            platSixteen.updateFrame(elapsed);
            platSeventeen.updateFrame(elapsed);
            platEighteen.updateFrame(elapsed);
            platNineteen.updateFrame(elapsed);
            platTwenty.updateFrame(elapsed);
            shot.updateShoot(gameTime);
            shot.updateFrame(elapsed);

            // The input is saved here, after every edge check above, so the next frame compares
            // against this one.
            previousKeyboardState = keyboardState;
            previousGamepadState = gamepadState;
            base.Update(gameTime);
            if (currentState == State.Game)
            {
                // This landing test is repeated for each platform. The hero's X must be more than
                // 65 left of the platform's X and less than 5 right of it, and the hero's Y must
                // lie strictly between the platform's Y + 22 and Y + 23. For platFour at (18, 80)
                // that means X in (-47, 23) and Y in (102, 103), a band one unit tall. A match
                // sets the hero to Walking.
                if ((spaceManHero.Origin.X > platOne.Origin.X - 65 &&
                    spaceManHero.Origin.X < platOne.Origin.X + 5) &&
                    (spaceManHero.Origin.Y < platOne.Origin.Y + 23 &&
                    spaceManHero.Origin.Y > platOne.Origin.Y + 22))
                {
                    spaceManHero.currentState = Player.State.Walking;
                    oneWalking = true;
                }

                if ((spaceManHero.Origin.X > platTwo.Origin.X - 65 &&
                    spaceManHero.Origin.X < platTwo.Origin.X + 5) &&
                    (spaceManHero.Origin.Y < platTwo.Origin.Y + 23 &&
                    spaceManHero.Origin.Y > platTwo.Origin.Y + 22))
                {
                    spaceManHero.currentState = Player.State.Walking;
                    oneWalking = true;
                }

                if ((spaceManHero.Origin.X > platThree.Origin.X - 65 &&
                    spaceManHero.Origin.X < platThree.Origin.X + 5) &&
                    (spaceManHero.Origin.Y < platThree.Origin.Y + 23 &&
                    spaceManHero.Origin.Y > platThree.Origin.Y + 22))
                {
                    spaceManHero.currentState = Player.State.Walking;
                    oneWalking = true;
                }

                if ((spaceManHero.Origin.X > platFour.Origin.X - 65 &&
                    spaceManHero.Origin.X < platFour.Origin.X + 5) &&
                    (spaceManHero.Origin.Y < platFour.Origin.Y + 23 &&
                    spaceManHero.Origin.Y > platFour.Origin.Y + 22))
                {
                    spaceManHero.currentState = Player.State.Walking;
                    oneWalking = true;
                }

                if ((spaceManHero.Origin.X > platFive.Origin.X - 65 &&
                    spaceManHero.Origin.X < platFive.Origin.X + 5) &&
                    (spaceManHero.Origin.Y < platFive.Origin.Y + 23 &&
                    spaceManHero.Origin.Y > platFive.Origin.Y + 22))
                {
                    spaceManHero.currentState = Player.State.Walking;
                    oneWalking = true;
                }

                if ((spaceManHero.Origin.X > platSix.Origin.X - 65 &&
                    spaceManHero.Origin.X < platSix.Origin.X + 5) &&
                    (spaceManHero.Origin.Y < platSix.Origin.Y + 23 &&
                    spaceManHero.Origin.Y > platSix.Origin.Y + 22))
                {
                    spaceManHero.currentState = Player.State.Walking;
                    oneWalking = true;
                }

                if ((spaceManHero.Origin.X > platSeven.Origin.X - 65 &&
                    spaceManHero.Origin.X < platSeven.Origin.X + 5) &&
                    (spaceManHero.Origin.Y < platSeven.Origin.Y + 23 &&
                    spaceManHero.Origin.Y > platSeven.Origin.Y + 22))
                {
                    spaceManHero.currentState = Player.State.Walking;
                    oneWalking = true;
                }

                if ((spaceManHero.Origin.X > platEight.Origin.X - 65 &&
                    spaceManHero.Origin.X < platEight.Origin.X + 5) &&
                    (spaceManHero.Origin.Y < platEight.Origin.Y + 23 &&
                    spaceManHero.Origin.Y > platEight.Origin.Y + 22))
                {
                    spaceManHero.currentState = Player.State.Walking;
                    oneWalking = true;
                }

                if ((spaceManHero.Origin.X > platNine.Origin.X - 65 &&
                    spaceManHero.Origin.X < platNine.Origin.X + 5) &&
                    (spaceManHero.Origin.Y < platNine.Origin.Y + 23 &&
                    spaceManHero.Origin.Y > platNine.Origin.Y + 22))
                {
                    spaceManHero.currentState = Player.State.Walking;
                    oneWalking = true;
                }

                if ((spaceManHero.Origin.X > platTen.Origin.X - 65 &&
                    spaceManHero.Origin.X < platTen.Origin.X + 5) &&
                    (spaceManHero.Origin.Y < platTen.Origin.Y + 23 &&
                    spaceManHero.Origin.Y > platTen.Origin.Y + 22))
                {
                    spaceManHero.currentState = Player.State.Walking;
                    oneWalking = true;
                }

                if ((spaceManHero.Origin.X > platEleven.Origin.X - 65 &&
                    spaceManHero.Origin.X < platEleven.Origin.X + 5) &&
                    (spaceManHero.Origin.Y < platEleven.Origin.Y + 23 &&
                    spaceManHero.Origin.Y > platEleven.Origin.Y + 22))
                {
                    spaceManHero.currentState = Player.State.Walking;
                    oneWalking = true;
                }

                if ((spaceManHero.Origin.X > platTwelve.Origin.X - 65 &&
                    spaceManHero.Origin.X < platTwelve.Origin.X + 5) &&
                    (spaceManHero.Origin.Y < platTwelve.Origin.Y + 23 &&
                    spaceManHero.Origin.Y > platTwelve.Origin.Y + 22))
                {
                    spaceManHero.currentState = Player.State.Walking;
                    oneWalking = true;
                }

                if ((spaceManHero.Origin.X > platThirteen.Origin.X - 65 &&
                    spaceManHero.Origin.X < platThirteen.Origin.X + 5) &&
                    (spaceManHero.Origin.Y < platThirteen.Origin.Y + 23 &&
                    spaceManHero.Origin.Y > platThirteen.Origin.Y + 22))
                {
                    spaceManHero.currentState = Player.State.Walking;
                    oneWalking = true;
                }

                if ((spaceManHero.Origin.X > platFourteen.Origin.X - 65 &&
                    spaceManHero.Origin.X < platFourteen.Origin.X + 5) &&
                    (spaceManHero.Origin.Y < platFourteen.Origin.Y + 23 &&
                    spaceManHero.Origin.Y > platFourteen.Origin.Y + 22))
                {
                    spaceManHero.currentState = Player.State.Walking;
                    oneWalking = true;
                }

                if ((spaceManHero.Origin.X > platFifteen.Origin.X - 65 &&
                    spaceManHero.Origin.X < platFifteen.Origin.X + 5) &&
                    (spaceManHero.Origin.Y < platFifteen.Origin.Y + 23 &&
                    spaceManHero.Origin.Y > platFifteen.Origin.Y + 22))
                {
                    spaceManHero.currentState = Player.State.Walking;
                    oneWalking = true;
                }

                if ((spaceManHero.Origin.X > platSixteen.Origin.X - 65 &&
                    spaceManHero.Origin.X < platSixteen.Origin.X + 5) &&
                    (spaceManHero.Origin.Y < platSixteen.Origin.Y + 23 &&
                    spaceManHero.Origin.Y > platSixteen.Origin.Y + 22))
                {
                    spaceManHero.currentState = Player.State.Walking;
                    oneWalking = true;
                }

                if ((spaceManHero.Origin.X > platSeventeen.Origin.X - 65 &&
                    spaceManHero.Origin.X < platSeventeen.Origin.X + 5) &&
                    (spaceManHero.Origin.Y < platSeventeen.Origin.Y + 23 &&
                    spaceManHero.Origin.Y > platSeventeen.Origin.Y + 22))
                {
                    spaceManHero.currentState = Player.State.Walking;
                    oneWalking = true;
                }

                if ((spaceManHero.Origin.X > platEighteen.Origin.X - 65 &&
                    spaceManHero.Origin.X < platEighteen.Origin.X + 5) &&
                    (spaceManHero.Origin.Y < platEighteen.Origin.Y + 23 &&
                    spaceManHero.Origin.Y > platEighteen.Origin.Y + 22))
                {
                    spaceManHero.currentState = Player.State.Walking;
                    oneWalking = true;
                }

                if ((spaceManHero.Origin.X > platNineteen.Origin.X - 65 &&
                    spaceManHero.Origin.X < platNineteen.Origin.X + 5) &&
                    (spaceManHero.Origin.Y < platNineteen.Origin.Y + 23 &&
                    spaceManHero.Origin.Y > platNineteen.Origin.Y + 22))
                {
                    spaceManHero.currentState = Player.State.Walking;
                    oneWalking = true;
                }

                if ((spaceManHero.Origin.X > platTwenty.Origin.X - 65 &&
                    spaceManHero.Origin.X < platTwenty.Origin.X + 5) &&
                    (spaceManHero.Origin.Y < platTwenty.Origin.Y + 23 &&
                    spaceManHero.Origin.Y > platTwenty.Origin.Y + 22))
                {
                    spaceManHero.currentState = Player.State.Walking;
                    oneWalking = true;
                }

                // Dividing by 1.2 and by 2 makes the hit box |dx| ≤ 4.8 and |dy| ≤ 10. A hit moves
                // the enemy to Y -150, marks it dead, adds 10 to Score and parks the shot at
                // (-290, -100).
                if (Math.Abs((enemyOne.Origin.X) - (shot.Origin.X)) / 1.2 <= 4 && Math.Abs((enemyOne.Origin.Y) - shot.Origin.Y) / 2 <= 5)
                {
                    enemyOne.Origin.Y = -150;
                    oneDead = true;
                    shot.Origin.X = -290;
                    shot.Origin.Y = -100;
                    Score += 10;
                    sounds.PlayCue("enemydeath");
                }

                // enemyTwo uses the same test and outcome as enemyOne, and so do enemyThree and
                // enemyFour below.
                if (Math.Abs((enemyTwo.Origin.X) - (shot.Origin.X)) / 1.2 <= 4 && Math.Abs((enemyTwo.Origin.Y) - shot.Origin.Y) / 2 <= 5)
                {
                    twoDead = true;
                    enemyTwo.Origin.Y = -150;
                    shot.Origin.X = -290;
                    shot.Origin.Y = -100;
                    Score += 10;
                    sounds.PlayCue("enemydeath");

                }

                if (Math.Abs((enemyThree.Origin.X) - (shot.Origin.X)) / 1.2 <= 4 && Math.Abs((enemyThree.Origin.Y) - shot.Origin.Y) / 2 <= 5)
                {
                    threeDead = true;
                    enemyThree.Origin.Y = -150;
                    shot.Origin.X = -290;
                    shot.Origin.Y = -100;
                    Score += 10;
                    sounds.PlayCue("enemydeath");

                }

                if (Math.Abs((enemyFour.Origin.X) - (shot.Origin.X)) / 1.2 <= 4 && Math.Abs((enemyFour.Origin.Y) - shot.Origin.Y) / 2 <= 5)
                {
                    fourDead = true;
                    enemyFour.Origin.Y = -150;
                    shot.Origin.X = -290;
                    shot.Origin.Y = -100;
                    Score += 10;
                    sounds.PlayCue("enemydeath");

                }


                // Contact with any enemy within the marginOfError box plays the cue and sets End.
                // This stops the Game-only tests from the next Update and switches Draw to the End
                // screen. Each matching enemy plays the cue, so touching two enemies in one frame
                // plays it twice.
                if (Math.Abs((spaceManHero.Origin.X) - (enemyOne.Origin.X)) / 2 <= marginOfErrorX && Math.Abs((spaceManHero.Origin.Y) - enemyOne.Origin.Y) / 2 <= marginOfErrorY)
                {
                    sounds.PlayCue("ohGod");
                    currentState = State.End;
                }

                if (Math.Abs((spaceManHero.Origin.X) - (enemyTwo.Origin.X)) / 2 <= marginOfErrorX && Math.Abs((spaceManHero.Origin.Y) - enemyTwo.Origin.Y) / 2 <= marginOfErrorY)
                {
                    sounds.PlayCue("ohGod");
                    currentState = State.End;
                }

                if (Math.Abs((spaceManHero.Origin.X) - (enemyThree.Origin.X)) / 2 <= marginOfErrorX && Math.Abs((spaceManHero.Origin.Y) - enemyThree.Origin.Y) / 2 <= marginOfErrorY)
                {
                    sounds.PlayCue("ohGod");
                    currentState = State.End;
                }

                if (Math.Abs((spaceManHero.Origin.X) - (enemyFour.Origin.X)) / 2 <= marginOfErrorX && Math.Abs((spaceManHero.Origin.Y) - enemyFour.Origin.Y) / 2 <= marginOfErrorY)
                {
                    sounds.PlayCue("ohGod");
                    currentState = State.End;
                }
            }
        }

        /// <summary>
        /// Besides drawing, Draw reads input for menu choice and the End-screen reset. The End,
        /// Menu and Game blocks are separate ifs in that order, so a state change made in one block
        /// lets a later block also draw in the same frame. For example, pressing Enter on Play
        /// draws the menu and then the game over it, since SpriteBatch by default draws in call
        /// order.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            KeyboardState keyboardState = Keyboard.GetState();
            GamePadState gamepadState = GamePad.GetState(PlayerIndex.One);
            GraphicsDevice.Clear(Color.Black);

            // These are fixed screen positions in pixels for HUD text, menu items and End-screen
            // text.
            Vector2 roundPos = new Vector2(370, 3);
            Vector2 scorePos = new Vector2(370, 20);
            Vector2 continuePos = new Vector2(50, 380);
            Vector2 playPos = new Vector2(365, 150);
            Vector2 exitPos = new Vector2(370, 185);
            Vector2 endScorePos = new Vector2(378, 220);

            spriteBatch.Begin();

            // The End screen shows the final score. Holding Right Shift zeroes score and round,
            // returns to Menu and restores the hero and enemies to their Initialize positions with
            // all dead flags cleared. As in Initialize, only enemyThree and enemyFour get dir set
            // to "right".
            if (currentState == State.End)
            {
                spriteBatch.Draw(endBackground, menuRect, Color.White);
                spriteBatch.DrawString(font4, "" + Score, endScorePos, Color.White);
                spriteBatch.DrawString(font4, "Press Right Shift to Continue", continuePos, Color.White);
                if (keyboardState.IsKeyDown(Keys.RightShift))
                {
                    Score = 0;
                    round = 0;
                    currentState = State.Menu;

                    enemyOne.Origin.X = -220;
                    enemyOne.Origin.Y = 102;

                    enemyTwo.Origin.X = -250;
                    enemyTwo.Origin.Y = 102;

                    enemyFour.dir = "right";
                    enemyThree.dir = "right";
                    enemyFour.Origin.X = 260;
                    enemyFour.Origin.Y = 102;

                    enemyThree.Origin.X = 230;
                    enemyThree.Origin.Y = 102;

                    spaceManHero.Origin.X = 0;
                    spaceManHero.Origin.Y = -120;

                    oneDead = false;
                    twoDead = false;
                    threeDead = false;
                    fourDead = false;
                }
            }

            if (currentState == State.Menu)
            {
                spriteBatch.Draw(menuBackground, menuRect, Color.White);

                // Holding Escape, or the gamepad Back button, on the menu exits the game.
                if (keyboardState.IsKeyDown(Keys.Escape) || (gamepadState.IsButtonDown(Buttons.Back) && currentState == State.Menu))
                {
                    this.Exit();
                }

                // The highlighted item is drawn white and the other maroon. Input here is read as
                // held, not as edges, so holding Down or Up just keeps the cursor on that item.
                if (menuLocale == 0)
                {
                    spriteBatch.DrawString(font3, "Play", playPos, Color.White);
                    spriteBatch.DrawString(font3, "Exit", exitPos, Color.Maroon);
                    if (keyboardState.IsKeyDown(Keys.Down) || gamepadState.IsButtonDown(Buttons.LeftThumbstickDown))
                    {
                        menuLocale = 1;
                    }
                    else if (keyboardState.IsKeyDown(Keys.Enter) || gamepadState.IsButtonDown(Buttons.A))
                    {
                        currentState = State.Game;
                    }
                }

                else if (menuLocale == 1)
                {
                    // With Exit highlighted, Enter or gamepad A closes the game instead of
                    // starting it.
                    spriteBatch.DrawString(font3, "Play", playPos, Color.Maroon);
                    spriteBatch.DrawString(font3, "Exit", exitPos, Color.White);
                    if (keyboardState.IsKeyDown(Keys.Up) || gamepadState.IsButtonDown(Buttons.LeftThumbstickUp))
                    {
                        menuLocale = 0;
                    }
                    else if (keyboardState.IsKeyDown(Keys.Enter) || gamepadState.IsButtonDown(Buttons.A))
                    {
                        this.Exit();
                    }
                }
            }
            // The play screen draws the background first, then the hero, enemies, platforms and
            // shot, and the HUD text last, so the later items appear on top.
            if (currentState == State.Game)
            {
                spriteBatch.Draw(gameBackground, backRect, Color.White);
                // The hero frame depends on state and facing. Walking uses 2 for left and 1 for
                // right, Jumping or Falling uses 3 and 4, and Crouching uses 5 and 6. A/D or the
                // stick sets defaultDir; with neither held the last facing is kept, so releasing A
                // after moving left keeps frame 2.
                if (spaceManHero.currentState == Player.State.Walking)
                {
                    if (keyboardState.IsKeyDown(Keys.A) || gamepadState.IsButtonDown(Buttons.LeftThumbstickLeft))
                    {
                        defaultDir = "a";
                        spaceManHero.DrawFrame(spriteBatch, centerPos, 2);
                    }
                    else if (keyboardState.IsKeyDown(Keys.D) || gamepadState.IsButtonDown(Buttons.LeftThumbstickRight))
                    {
                        defaultDir = "d";
                        spaceManHero.DrawFrame(spriteBatch, centerPos, 1);
                    }
                    else if ((keyboardState.IsKeyUp(Keys.A) && keyboardState.IsKeyUp(Keys.D)) || (gamepadState.IsButtonUp(Buttons.LeftThumbstickLeft) && gamepadState.IsButtonUp(Buttons.LeftThumbstickRight)))
                    {
                        if (defaultDir == "a")
                        {
                            spaceManHero.DrawFrame(spriteBatch, centerPos, 2);
                        }
                        else
                        {
                            spaceManHero.DrawFrame(spriteBatch, centerPos, 1);
                        }
                    }
                }

                if (spaceManHero.currentState == Player.State.Jumping || spaceManHero.currentState == Player.State.Falling)
                {
                    if (keyboardState.IsKeyDown(Keys.A) || gamepadState.IsButtonDown(Buttons.LeftThumbstickLeft))
                    {
                        defaultDir = "a";
                        spaceManHero.DrawFrame(spriteBatch, centerPos, 3);
                    }
                    else if (keyboardState.IsKeyDown(Keys.D) || gamepadState.IsButtonDown(Buttons.LeftThumbstickRight))
                    {
                        defaultDir = "d";
                        spaceManHero.DrawFrame(spriteBatch, centerPos, 4);
                    }
                    else if ((keyboardState.IsKeyUp(Keys.A) && keyboardState.IsKeyUp(Keys.D)) || (gamepadState.IsButtonUp(Buttons.LeftThumbstickLeft) && gamepadState.IsButtonUp(Buttons.LeftThumbstickRight)))
                    {
                        if (defaultDir == "a")
                        {
                            spaceManHero.DrawFrame(spriteBatch, centerPos, 3);
                        }
                        else
                        {
                            spaceManHero.DrawFrame(spriteBatch, centerPos, 4);
                        }                        
                    }
                    if (keyboardState.IsKeyDown(Keys.Space) || keyboardState.IsKeyDown(Keys.W) || gamepadState.IsButtonDown(Buttons.A))
                    {
                        if (defaultDir == "a")
                        {
                            spaceManHero.DrawFrame(spriteBatch, centerPos, 3);
                        }
                        else
                        {
                            spaceManHero.DrawFrame(spriteBatch, centerPos, 4);
                        }
                    }
                }

                if (spaceManHero.currentState == Player.State.Crouching)
                {
                    if (keyboardState.IsKeyDown(Keys.A) || gamepadState.IsButtonDown(Buttons.LeftThumbstickLeft))
                    {
                        defaultDir = "a";
                        spaceManHero.DrawFrame(spriteBatch, centerPos, 5);
                    }
                    else if (keyboardState.IsKeyDown(Keys.D) || gamepadState.IsButtonDown(Buttons.LeftThumbstickRight))
                    {
                        defaultDir = "d";
                        spaceManHero.DrawFrame(spriteBatch, centerPos, 6);
                    }
                    else if ((keyboardState.IsKeyUp(Keys.A) && keyboardState.IsKeyUp(Keys.D)) || (gamepadState.IsButtonUp(Buttons.LeftThumbstickLeft) && gamepadState.IsButtonUp(Buttons.LeftThumbstickRight)))
                    {
                        if (defaultDir == "a")
                        {
                            spaceManHero.DrawFrame(spriteBatch, centerPos, 5);
                        }
                        else
                        {
                            spaceManHero.DrawFrame(spriteBatch, centerPos, 6);
                        }                    
                    }                    
                }

                // The enemy frame comes from dir: "left" gives frame 2, "right" gives frame 1, and
                // any other value, including null, gives frame 2. enemyOne and enemyTwo start with
                // no dir set here, so they use frame 2 until something else sets it.
                if (enemyOne.dir == "left")
                {
                    enemyOne.DrawFrame(spriteBatch, centerPos, 2);
                }
                else if (enemyOne.dir == "right")
                {
                    enemyOne.DrawFrame(spriteBatch, centerPos, 1);
                }
                else
                {
                    enemyOne.DrawFrame(spriteBatch, centerPos, 2);
                }
                if (enemyTwo.dir == "left")
                {
                    enemyTwo.DrawFrame(spriteBatch, centerPos, 2);
                }
                else if (enemyTwo.dir == "right")
                {
                    enemyTwo.DrawFrame(spriteBatch, centerPos, 1);
                }
                else
                {
                    enemyTwo.DrawFrame(spriteBatch, centerPos, 2);
                }
                if (enemyThree.dir == "left")
                {
                    enemyThree.DrawFrame(spriteBatch, centerPos, 2);
                }
                else if (enemyThree.dir == "right")
                {
                    enemyThree.DrawFrame(spriteBatch, centerPos, 1);
                }
                else
                {
                    enemyThree.DrawFrame(spriteBatch, centerPos, 2);
                }
                if (enemyFour.dir == "left")
                {
                    enemyFour.DrawFrame(spriteBatch, centerPos, 2);
                }
                if (enemyFour.dir == "right")
                {
                    enemyFour.DrawFrame(spriteBatch, centerPos, 1);
                }
                else
                {
                    enemyFour.DrawFrame(spriteBatch, centerPos, 2);
                }
                // Every platform is drawn with the shared centerPos, after the enemies and before
                // the shot.
                platOne.DrawFrame(spriteBatch, centerPos);
                platTwo.DrawFrame(spriteBatch, centerPos);
                platThree.DrawFrame(spriteBatch, centerPos);
                platFour.DrawFrame(spriteBatch, centerPos);
                platFive.DrawFrame(spriteBatch, centerPos);
                platSix.DrawFrame(spriteBatch, centerPos);
                platSeven.DrawFrame(spriteBatch, centerPos);
                platEight.DrawFrame(spriteBatch, centerPos);
                platNine.DrawFrame(spriteBatch, centerPos);
                platTen.DrawFrame(spriteBatch, centerPos);
                platEleven.DrawFrame(spriteBatch, centerPos);
                platTwelve.DrawFrame(spriteBatch, centerPos);
                platThirteen.DrawFrame(spriteBatch, centerPos);
                platFourteen.DrawFrame(spriteBatch, centerPos);
                platFifteen.DrawFrame(spriteBatch, centerPos);
                platSixteen.DrawFrame(spriteBatch, centerPos);
                platSeventeen.DrawFrame(spriteBatch, centerPos);
                platEighteen.DrawFrame(spriteBatch, centerPos);
                platNineteen.DrawFrame(spriteBatch, centerPos);
                platTwenty.DrawFrame(spriteBatch, centerPos);
                shot.DrawFrame(spriteBatch, centerPos);

                // round / 5 is integer division; Score is appended with default float formatting,
                // so 30 shows as "30".
                spriteBatch.DrawString(font2, "Round: " + (round / 5), roundPos, Color.White);
                spriteBatch.DrawString(font2, "Score:" + Score, scorePos, Color.White);
            }
            // The sprite batch is still open when base.Draw runs, which is where XNA draws any
            // registered drawable components.
            base.Draw(gameTime);
            spriteBatch.End();
        }
    }
}
