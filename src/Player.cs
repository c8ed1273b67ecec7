using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace _999
{
    /*****************************************************************************************
     * "An engineer is a person who can do for ten cents what any fool can do for a dollar."
     *                                                                               - anonymous 
     * 
     * 
     * It should be noted that the Player class uses vectors, as opposed to strictly using an
     * X and Y coordinate.  Vectors are used because they provide the features of a point-in-
     * space as well as "direction" and "magnitude".  That is why the Player needs more than just
     * X's and Y's to work.  Otherwise, if there weren't direction and magnitude (velocity), the
     * player would always move the same speed and in the same direction.
     *****************************************************************************************/

    public class Player
    {
        /*************************************************************************************
         * Variables for the player's controls when the player is walking.
         * ***********************************************************************************/
        KeyboardState previousKeyboardState;
        GamePadState previousGamepadState;

        /*************************************************************************************
         * The player's state variable.  This keeps track of what the player is doing at the moment
         * (i.e. walking, jumping, falling, crouching).
         * ***********************************************************************************/
        public State currentState = State.Walking;
        public enum State
        {
            Walking,
            Jumping,
            Ducking,
            Falling,
            Crouching
        }
        /// <summary>
        /// Origin is the draw origin, so a positive X step moves the sprite left, which is why
        /// MOVE_LEFT is positive.
        /// </summary>
        float MOVE_RIGHT = -0.7f;
        float MOVE_LEFT = 0.7f;
        float DONT_MOVE = 0.0f;
        /// <summary>
        /// Walking speed. A jump uses it on both axes, giving 150 * 0.75 = 112.5 units per second
        /// upward. Air control uses 150 - 60 = 90.
        /// </summary>
        int PL_SPEED = 150;
        int PL_SPEED_X = 150;
        const float JUMP_DOWN = -0.75f;
        const float MOVE_UP = 0.75f;

        /*************************************************************************************
         * Variables for the player's frame-by-frame animation.
         * ***********************************************************************************/
        Texture2D myTexture;
        float TimePerFrame;
        int Frame;
        float TotalElapsed;
        bool Paused;
        int framecount;
        
        /*************************************************************************************
         * Constructor for the player that takes in the player's original orientation and the 
         * position on the screen.
         * ***********************************************************************************/
        public Player(Vector2 origin, float rotation, float scale, float depth)
        {
            this.Origin = origin;
            this.Rotation = rotation;
            this.Scale = scale;
            this.Depth = depth;
        }

        /*************************************************************************************
         * Loads the assets to be used with the player, including the sprite for the player,
         * the player's animations, and how fast the images (i.e. the animations) should refresh.
         * ***********************************************************************************/
        public void Load(ContentManager content, string asset,
                        int frameCount, int framesPerSec)
        {
            // Replaces the constructor's origin, so the player always starts here once Load runs.
            Origin.X = 4.9f;
            Origin.Y = 57.9f;
            this.framecount = frameCount;
            myTexture = content.Load<Texture2D>(asset);
            // Example: framesPerSec 10 gives 0.05 seconds per frame; 0 gives an infinite time and
            // no animation.
            TimePerFrame = 0.5f / framesPerSec;
            Frame = 0;
            TotalElapsed = 0;
            Paused = false;
        }

        /*************************************************************************************
         * Updates the rate at which the player's frames (i.e. images) should refresh, based
         * upon frames per second.
         * ***********************************************************************************/
        public void UpdateFrame(float elapsed)
        {
            if (Paused)
               return;
            // At most one frame advances per call; the leftover time carries over.
            TotalElapsed += elapsed;
            if (TotalElapsed > TimePerFrame)
            {
               // framecount must not be zero, or the modulo below throws DivideByZeroException.
               Frame++;
               // Keep the Frame between 0 and the total frames, minus one.
               Frame = Frame % framecount;
               TotalElapsed -= TimePerFrame;
            }
        }

        /*************************************************************************************
         * Decides which frame of animation to display, by calling the appropriate playing
         * of the animation method.  This method decides which direction the player is walking
         * in, and animates the player accordingly.
         * ***********************************************************************************/
        public void DrawFrame(SpriteBatch batch, Vector2 screenPos, int smAnimation)
        {
            
            // Codes 1 to 6 pick a strip; any other value draws nothing.
            if(smAnimation == 1) //Right - Walking
                smwRight(batch, Frame, screenPos);
            else if(smAnimation == 2) //Left - Walking
                smwLeft(batch, Frame, screenPos);
            else if(smAnimation == 3) //Left - Jumping
                smjLeft(batch, Frame, screenPos);
            else if (smAnimation == 4) //Right - Jumping
                smjRight(batch, Frame, screenPos);
            else if (smAnimation == 5) //Left - Crouching
                smcLeft(batch, Frame, screenPos);
            else if (smAnimation == 6) //Right - Crouching
                smcRight(batch, Frame, screenPos);
        }

        /*************************************************************************************
         * Plays the animation feature for Small Mario when he moves (='ws' if you're using
         * keyboard) to the ***LEFT***.
         * ***********************************************************************************/ 
        public void smwLeft(SpriteBatch batch, int frame, Vector2 screenPos)
        {
            // Frames sit 13 pixels apart with no gap, so frame 3 starts at x = 39.
            Rectangle sourceRect = new Rectangle(13 * frame, 96, 13, 23);
            batch.Draw(myTexture, screenPos, sourceRect, Color.White, Rotation, Origin, Scale, SpriteEffects.None, Depth);
        }
        /*************************************************************************************
        * Plays the animation feature for Small Mario when he moves (='ws' if you're using
        * keyboard) to the ***RIGHT***.
        * ***********************************************************************************/
        public void smwRight(SpriteBatch batch, int frame, Vector2 screenPos)
        {
            Rectangle sourceRect = new Rectangle(13 * frame, 26, 13, 23);
            batch.Draw(myTexture, screenPos, sourceRect, Color.White, Rotation, Origin, Scale, SpriteEffects.None, Depth);
        }
        /*************************************************************************************
        * Plays the jumping feature for Small Mario when the keyboard is pressed AND the Mario
        * is moving (='ws' if you're using keyboard) to the ***LEFT***.
        * ***********************************************************************************/
        public void smjLeft(SpriteBatch batch, int frame, Vector2 screenPos)
        {
            // A single still frame; the frame argument is ignored.
            Rectangle sourceRect = new Rectangle(14, 51, 14, 27);
            batch.Draw(myTexture, screenPos, sourceRect, Color.White, Rotation, Origin, Scale, SpriteEffects.None, Depth);
        }
        /*************************************************************************************
        * Plays the jumping feature for Small Mario when the keyboard is pressed AND the Mario
        * is moving (='ws' if you're using keyboard) to the ***RIGHT***.
        * ***********************************************************************************/
        public void smjRight(SpriteBatch batch, int frame, Vector2 screenPos)
        {
            Rectangle sourceRect = new Rectangle(0, 51, 14, 27);
            batch.Draw(myTexture, screenPos, sourceRect, Color.White, Rotation, Origin, Scale, SpriteEffects.None, Depth);
        }
        /*************************************************************************************
        * Plays the crouching feature for Small Mario when the player clicks on the 's'/'down'
        * button on the keyboard.
        * **********************************************************************************/
        public void smcRight(SpriteBatch batch, int frame, Vector2 screenPos)
        {
            // Frames sit 18 pixels apart and are 16 wide.
            Rectangle sourceRect = new Rectangle(18 * frame, 814, 16, 17);
            batch.Draw(myTexture, screenPos, sourceRect, Color.White, Rotation, Origin, Scale, SpriteEffects.None, Depth);
        }
        public void smcLeft(SpriteBatch batch, int frame, Vector2 screenPos)
        {
            Rectangle sourceRect = new Rectangle(18 * frame, 833, 16, 17);
            batch.Draw(myTexture, screenPos, sourceRect, Color.White, Rotation, Origin, Scale, SpriteEffects.None, Depth);
        }

        public bool IsPaused
        {
            get { return Paused; }
        }

        /// <summary>
        /// Rewinds without changing Paused.
        /// </summary>
        public void Reset()
        {
           Frame = 0;
           TotalElapsed = 0;
        }
        
        /// <summary>
        /// Holds the first frame; Play resumes from there.
        /// </summary>
        public void Stop()
        {
           Pause();
           Reset();
        }
        
        public void Play()
        {
           Paused = false;
        }
        
        public void Pause()
        {
           Paused = true;
        }

        /*************************************************************************************
         * Used to setup the levels for Mario Bro's.
         * ***********************************************************************************/
        int ground = -120;

        /// <summary>
        /// Takeoff position of the current jump; only Jump writes it.
        /// </summary>
        Vector2 startingPoint = Vector2.Zero;
        Vector2 playerSpeed = Vector2.Zero;
        Vector2 playerDirection = Vector2.Zero;

        /*************************************************************************************
         * The player's rotational orientation.
         * ***********************************************************************************/
        public float Rotation;

        public float Scale;

        public float Depth;

        /*************************************************************************************
         * The player's position on the screen.
         * ***********************************************************************************/
        public Vector2 Origin;

        /// <summary>
        /// Order matters. The state handlers pick speed and direction from this frame's input, and
        /// the position moves once. The input is then saved, so next frame's edge checks in
        /// UpdateJump see this frame as previous.
        /// </summary>
        public void UpdatePlayer(GameTime playerGameTime)
        {
            KeyboardState currentKeyboardState = Keyboard.GetState();
            GamePadState currentGamepadState = GamePad.GetState(PlayerIndex.One);

            UpdateMovement(currentKeyboardState, currentGamepadState);
            UpdateJump(currentKeyboardState, currentGamepadState);
            // Lands using the position left by the previous frame's move, before this frame's move
            // is applied.
            UpdateFall(currentKeyboardState, currentGamepadState);
            UpdateCrouch(currentKeyboardState, currentGamepadState);

            // Speed and direction multiply component-wise; walking left is 150 * 0.7 = 105 units
            // per second.
            Origin += playerDirection * playerSpeed * (float)playerGameTime.ElapsedGameTime.TotalSeconds;

            previousGamepadState = currentGamepadState;
            previousKeyboardState = currentKeyboardState;

            // Anything above ground that is not rising becomes Falling, so walking off an edge
            // needs no check of its own. A crouch sits one unit below ground and is left alone.
            if (this.Origin.Y > ground && currentState != State.Jumping)
            {
                currentState = State.Falling;
            }

            // Horizontal wrap only; the height is kept. The gaps between 275/-265 and -260/280
            // stop a wrap from undoing itself at once.
            if (this.Origin.X > 280)
            {
                Origin.X = -260;
            }
            if (this.Origin.X < -265)
            {
                Origin.X = 275;
            }
        }

        public void UpdateMovement(KeyboardState currentKeyboardState, GamePadState currentGamepadState)
        {
            // Neither block changes the state, so at most one of them runs.
            if (currentState == State.Crouching)
            {
                playerDirection = Vector2.Zero;
                playerSpeed = Vector2.Zero;
                if (currentKeyboardState.IsKeyDown(Keys.A) || currentGamepadState.IsButtonDown(Buttons.DPadLeft))
                {
                    Play();
                    // Crawl speed: 70 * 0.7 = 49 units per second.
                    playerSpeed.X = 70;
                    playerDirection.X = MOVE_LEFT;
                }
                else if (currentKeyboardState.IsKeyDown(Keys.D) || currentGamepadState.IsButtonDown(Buttons.DPadRight))
                {
                    Play();
                    playerSpeed.X = 70;
                    playerDirection.X = MOVE_RIGHT;
                }
                else
                {
                    // Idle crouch pose: the animation is parked on frame 2 until a direction is
                    // held.
                    Frame = 2;
                    Pause();
                }
            }
            if (currentState == State.Walking)
            {
                // Speeds are cleared each frame, so releasing input stops the player at once.
                playerSpeed = Vector2.Zero;
                playerDirection = Vector2.Zero;

                if (currentKeyboardState.IsKeyDown(Keys.A) || currentGamepadState.IsButtonDown(Buttons.DPadLeft))
                {
                    Play();
                    playerSpeed.X = PL_SPEED;
                    playerDirection.X = MOVE_LEFT;
                }
                else if (currentKeyboardState.IsKeyDown(Keys.D) || currentGamepadState.IsButtonDown(Buttons.DPadRight))
                {
                    Play();
                    playerSpeed.X = PL_SPEED;
                    playerDirection.X = MOVE_RIGHT;
                }
                else
                {
                    // Idle standing pose is frame 1.
                    Frame = 1;
                    Pause();
                }
            }
        }

        public void UpdateJump(KeyboardState currentKeyboardState, GamePadState currentGamepadState)
        {
            if (currentState == State.Walking)
            {
                // Each test needs the key down now and up last frame, so holding the button gives
                // one jump, not another on landing.
                if (currentKeyboardState.IsKeyDown(Keys.Space) && !previousKeyboardState.IsKeyDown(Keys.Space) ||
                    currentKeyboardState.IsKeyDown(Keys.W) && !previousKeyboardState.IsKeyDown(Keys.W) ||
                    currentGamepadState.IsButtonDown(Buttons.A) && !previousGamepadState.IsButtonDown(Buttons.A))
                {
                    // Jump switches to Jumping, so the block below already runs in this same call.
                    Jump();
                }
            }

            if (currentState == State.Jumping)
            {
                // Releasing the jump button ends the rise early, so a short tap gives a low jump.
                if (currentKeyboardState.IsKeyUp(Keys.Space) && previousKeyboardState.IsKeyDown(Keys.Space) ||
                    currentKeyboardState.IsKeyUp(Keys.W) && previousKeyboardState.IsKeyDown(Keys.W) ||
                    currentGamepadState.IsButtonUp(Buttons.A) && previousGamepadState.IsButtonDown(Buttons.A))
                {
                    currentState = State.Falling;
                }

                // Caps the rise at 130 units above takeoff, which takes about 1.16 seconds at
                // 112.5 units per second.
                if (startingPoint.Y - Origin.Y < -130)
                {
                    currentState = State.Falling;
                }
                // If the position ends below the takeoff height while still Jumping, it is put
                // back there and walking resumes.
                if (Origin.Y < startingPoint.Y)
                {
                    Origin.Y = startingPoint.Y;
                    currentState = State.Walking;
                    playerDirection = Vector2.Zero;
                }

                if (currentKeyboardState.IsKeyDown(Keys.A) || currentGamepadState.IsButtonDown(Buttons.DPadLeft))
                {
                    // Air control: 90 * 0.7 = 63 units per second.
                    playerSpeed.X = PL_SPEED-60;
                    playerDirection.X = MOVE_LEFT;
                }
                else if (currentKeyboardState.IsKeyDown(Keys.D) || currentGamepadState.IsButtonDown(Buttons.DPadRight))
                {
                    playerSpeed.X = PL_SPEED-60;
                    playerDirection.X = MOVE_RIGHT;
                }
                else if ((playerDirection.X == MOVE_RIGHT) || (playerDirection.X == MOVE_LEFT))
                {
                        playerSpeed.X = PL_SPEED-60;
                }
                // With no horizontal input, sideways motion stops while rising.
                if ((currentKeyboardState.IsKeyUp(Keys.A) && currentKeyboardState.IsKeyUp(Keys.D)
                        && currentGamepadState.IsButtonUp(Buttons.DPadLeft) && currentGamepadState.IsButtonUp(Buttons.DPadRight)))
                {
                    playerDirection.X = DONT_MOVE;
                }
            }
        }

        void Jump()
        {
            // Stops a mid-air restart, which would reset startingPoint and lift the height cap.
            if (currentState != State.Jumping)
            {
                currentState = State.Jumping;
                startingPoint = Origin;
                playerDirection.Y = MOVE_UP;
                // Replaces both speeds. The horizontal direction carries over from walking.
                playerSpeed = new Vector2(PL_SPEED_X, PL_SPEED);
            }
        }

        public void UpdateFall(KeyboardState currentKeyboardState, GamePadState currentGamepadState)
        {
            if (currentState == State.Falling)
            {
                // Descent: 85 * 0.75 = 63.75 units per second downward.
                playerSpeed.Y = 85;
                playerDirection.Y = JUMP_DOWN;
                // Landing snaps exactly to ground, so the "above ground" test in UpdatePlayer does
                // not fire again.
                if(currentState == State.Falling && Origin.Y <= ground)
                {
                    currentState = State.Walking;
                    playerSpeed.Y = DONT_MOVE;
                    playerDirection.Y = DONT_MOVE;
                    Origin.Y = ground;
                }
                // Falling uses the full walking speed sideways, not the 90 used while rising.
                if (currentKeyboardState.IsKeyDown(Keys.A) || currentGamepadState.IsButtonDown(Buttons.DPadLeft))
                {
                    Play();
                    playerSpeed.X = PL_SPEED;
                    playerDirection.X = MOVE_LEFT;
                }
                else if (currentKeyboardState.IsKeyDown(Keys.D) || currentGamepadState.IsButtonDown(Buttons.DPadRight))
                {
                    Play();
                    playerSpeed.X = PL_SPEED;
                    playerDirection.X = MOVE_RIGHT;
                }
                else if ((currentKeyboardState.IsKeyUp(Keys.A) && currentKeyboardState.IsKeyUp(Keys.D)
                        && currentGamepadState.IsButtonUp(Buttons.DPadLeft) && currentGamepadState.IsButtonUp(Buttons.DPadRight)))
                {
                    // Keeps the animation running with no input.
                    Play();
                    playerSpeed.X = PL_SPEED;
                    playerDirection.X = DONT_MOVE;
                }

            }
        }

        public void UpdateCrouch(KeyboardState currentKeyboardState, GamePadState currentGamepadState)
        {
            if (currentState == State.Walking)
            {
                if (currentKeyboardState.IsKeyDown(Keys.S) || currentGamepadState.IsButtonDown(Buttons.DPadDown))
                {
                    // Dropping one unit marks a crouch. From -120 the player goes to -121, below
                    // ground, so UpdatePlayer does not turn it into a fall. Pressing down anywhere
                    // higher starts a fall instead.
                    Origin.Y -= 1;
                    if (Origin.Y < ground)
                    {
                        // This runs after UpdateMovement, so the crawl speed applies from the next
                        // frame.
                        currentState = State.Crouching;
                    }
                    else
                    {
                        currentState = State.Falling;
                    }
                }
            }
            if (currentState == State.Crouching)
            {
                if (currentKeyboardState.IsKeyUp(Keys.S) && currentGamepadState.IsButtonUp(Buttons.DPadDown))
                {
                    currentState = State.Walking;
                    // Standing lifts the player to -116, four units above ground. UpdatePlayer
                    // then marks it Falling and it settles back to -120.
                    Origin.Y += 5;
                }
            }
        }
    }
}
