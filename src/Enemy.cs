/*
 * Drives an enemy sprite that walks sideways, falls at a fixed rate onto one of three floor
 * heights, and wraps from one screen edge to the other while moving to the next floor in a cycle.
 * On each tick the caller runs UpdateEnemy, which sets horizontal velocity from dir and the round
 * number, applies falling, moves Origin by velocity times elapsed seconds, and then checks floors
 * and edges again. UpdateFrame advances the animation clock on its own, and DrawFrame picks a
 * sprite-sheet cell from an animation code. Load must run before UpdateFrame or DrawFrame, because
 * it loads the texture and sets the frame count.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace _999
{
    public class Enemy
    {
        /*************************************************************************************
         * Variables for the player's controls when the player is walking.
         * ***********************************************************************************/
        KeyboardState previousKeyboardState;
        GamePadState previousGamepadState;

        /*************************************************************************************
         * The enemy's state variable.  This keeps track of what the enemy is doing at the moment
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
        /// These are horizontal direction factors. Origin is passed to SpriteBatch.Draw as the
        /// sprite's origin, so a larger Origin.X draws the sprite further left at the same
        /// screenPos. That is why the "left" factor is positive and the "right" factor is negative.
        /// </summary>
        float MOVE_RIGHT = -0.7f;
        float MOVE_LEFT = 0.7f;
        float DONT_MOVE = 0.0f;
        const int PL_SPEED = 150;
        const int PL_SPEED_X = 150;
        /// <summary>
        /// UpdateFall multiplies this by a falling speed of 85, giving -63.75 units per second on
        /// Y, which lowers Origin.Y toward the next floor below.
        /// </summary>
        const float JUMP_DOWN = -0.75f;
        const float MOVE_UP = 0.75f;
        /// <summary>
        /// UpdateMovement overwrites this with round + 100 on every call.
        /// </summary>
        int EN_SPEED = 100;

        /// <summary>
        /// UpdateMovement reads this value: "right" gives a negative X factor, while "left" or null
        /// gives a positive one. Any other string leaves the previous horizontal velocity
        /// unchanged.
        /// </summary>
        public string dir = null;

        /*************************************************************************************
         * Variables for the enemy's frame-by-frame animation.
         * ***********************************************************************************/
        Texture2D myTexture;
        float TimePerFrame;
        int Frame;
        float TotalElapsed;
        bool Paused;
        int framecount;

        /*************************************************************************************
         * Constructor for the enemy that takes in the enemy's original orientation and the 
         * position on the screen.
         * ***********************************************************************************/
 
        public Enemy(Vector2 origin, float rotation, float scale, float depth)
        {
            this.Origin = origin;
            this.Rotation = rotation;
            this.Scale = scale;
            this.Depth = depth;
        }

        /*************************************************************************************
         * Loads the assets to be used with the enemy, including the sprite for the enemy,
         * the enemy's animations, and how fast the images (i.e. the animations) should refresh.
         * ***********************************************************************************/
 
        public void Load(ContentManager content, string asset,
                        int frameCount, int framesPerSec)
        {
            // Load replaces the constructor's origin with a fixed start whose Y of 57.9 lies
            // between levelOne and levelTwo. The first UpdateEnemy therefore marks the enemy
            // Falling, and it drops to levelOne.
            Origin.X = 4.9f;
            Origin.Y = 57.9f;
            this.framecount = frameCount;
            myTexture = content.Load<Texture2D>(asset);
            // The delay per cell is half a second divided by framesPerSec, so 10 gives 0.05 s per
            // cell. A framesPerSec of zero gives infinity under float division, and the frame then
            // never advances.
            TimePerFrame = 0.5f / framesPerSec;
            Frame = 0;
            TotalElapsed = 0;
            Paused = false;
        }

        /*************************************************************************************
         * Updates the rate at which the enemy's frames (i.e. images) should refresh, based
         * upon frames per second.
         * ***********************************************************************************/
 
        public void UpdateFrame(float elapsed)
        {
            if (Paused)
                return;
            TotalElapsed += elapsed;
            // At most one frame advances per call. Leftover time is subtracted rather than zeroed,
            // so a long elapsed value catches up over later calls.
            if (TotalElapsed > TimePerFrame)
            {
                // framecount must be nonzero, or the modulo below throws DivideByZeroException.
                Frame++;
                // Keep the Frame between 0 and the total frames, minus one.
                Frame = Frame % framecount;
                TotalElapsed -= TimePerFrame;
            }
        }

        /*************************************************************************************
         * Decides which frame of animation to display, by calling the appropriate playing
         * of the animation method.  This method decides which direction the enemy is walking
         * in, and animates the enemy accordingly.
         * ***********************************************************************************/
        public void DrawFrame(SpriteBatch batch, Vector2 screenPos, int smAnimation)
        {
            // Codes 1 to 6 each select a cell row, and any other value draws nothing. Every
            // variant shares Rotation, Scale and Depth, and uses Origin as the sprite's pivot.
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
         * Plays the walking animation to the ***LEFT***.
         * ***********************************************************************************/
        public void smwLeft(SpriteBatch batch, int frame, Vector2 screenPos)
        {
            // Walking cells sit 15 pixels apart on one row, so frame 2 starts at x = 30. The left
            // row is at y = 23 and 12 wide; the right row is at y = 0 and 15 wide.
            Rectangle sourceRect = new Rectangle(15 * frame, 23, 12, 22);
            batch.Draw(myTexture, screenPos, sourceRect, Color.White, Rotation, Origin, Scale, SpriteEffects.None, Depth);
        }
        /*************************************************************************************
        * Plays the walking animation to the ***RIGHT***.
        * ***********************************************************************************/
        public void smwRight(SpriteBatch batch, int frame, Vector2 screenPos)
        {
            Rectangle sourceRect = new Rectangle(15 * frame, 0, 15, 22);
            batch.Draw(myTexture, screenPos, sourceRect, Color.White, Rotation, Origin, Scale, SpriteEffects.None, Depth);
        }
        /*************************************************************************************
        * Plays the jumping frame facing ***LEFT***.
        * ***********************************************************************************/
        public void smjLeft(SpriteBatch batch, int frame, Vector2 screenPos)
        {
            // Both jump variants draw one fixed cell, whatever frame is passed.
            Rectangle sourceRect = new Rectangle(14, 51, 14, 27);
            batch.Draw(myTexture, screenPos, sourceRect, Color.White, Rotation, Origin, Scale, SpriteEffects.None, Depth);
        }
        /*************************************************************************************
        * Plays the jumping frame facing ***RIGHT***.
        * ***********************************************************************************/
        public void smjRight(SpriteBatch batch, int frame, Vector2 screenPos)
        {
            Rectangle sourceRect = new Rectangle(0, 51, 14, 27);
            batch.Draw(myTexture, screenPos, sourceRect, Color.White, Rotation, Origin, Scale, SpriteEffects.None, Depth);
        }
        /*************************************************************************************
        * Plays the crouching animation.
        * **********************************************************************************/
        public void smcRight(SpriteBatch batch, int frame, Vector2 screenPos)
        {
            // Crouch cells are 18 pixels apart, 16 by 17 each, at row 814 for this variant and row
            // 833 for smcLeft.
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

        public void Reset()
        {
            Frame = 0;
            TotalElapsed = 0;
        }

        /// <summary>
        /// Pausing and then rewinding leaves frame 0 showing, with the clock frozen until Play is
        /// called.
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

        /// <summary>
        /// These are floor heights on Origin.Y. A larger origin draws the sprite higher on screen,
        /// so levelTwo (101) is the top floor and ground (-120) is the bottom.
        /// </summary>
        int levelOne = -18;
        int levelTwo = 101;
        int ground = -120;

        /// <summary>
        /// Holds Origin as it was before the last move. UpdateFall compares it with the current
        /// Origin to tell whether that move crossed a floor.
        /// </summary>
        Vector2 startingPoint = Vector2.Zero;
        Vector2 enemySpeed = Vector2.Zero;
        Vector2 enemyDirection = Vector2.Zero;

        /*************************************************************************************
         * The enemy's rotational orientation.
         * ***********************************************************************************/
        public float Rotation;

        public float Scale;

        public float Depth;

        /*************************************************************************************
         * The enemy's position on the screen.
         * ***********************************************************************************/
        public Vector2 Origin;

        public void UpdateEnemy(GameTime enemyGameTime, int round)
        {
            KeyboardState currentKeyboardState = Keyboard.GetState();
            GamePadState currentGamepadState = GamePad.GetState(PlayerIndex.One);

            // Velocity is set before startingPoint is saved, so the floor check in UpdateFall
            // judges the step taken on the previous call.
            UpdateMovement(round);
            UpdateFall();

            startingPoint = Origin;
            // For example, round 0 with dir null gives 100 × 0.7 = 70 units per second on X, which
            // is about 1.17 per call at 1/60 s.
            Origin += enemyDirection * enemySpeed * (float)enemyGameTime.ElapsedGameTime.TotalSeconds;

            previousGamepadState = currentGamepadState;
            previousKeyboardState = currentKeyboardState;
            // Any Y above ground that is not exactly a floor height marks the enemy Falling. An
            // enemy resting exactly on a floor keeps its state, and one below ground is never set
            // to fall.
            if (Origin.Y > ground && Origin.Y < levelOne)
            {
                currentState = State.Falling;
            }
            if (Origin.Y > levelOne && Origin.Y < levelTwo)
            {
                currentState = State.Falling;
            }
            if (Origin.Y > levelTwo)
            {
                currentState = State.Falling;
            }
            // Wrapping happens only when Y equals a floor exactly, which holds after UpdateFall
            // snaps a landing, so a falling enemy is not wrapped. Leaving on the right moves the
            // enemy down a floor, and ground sends it back to the top. The new X of -260 stops the
            // later checks from firing on the same call.
            if(Origin.X > 280 && Origin.Y == levelTwo)
            {
                Origin.X = -260;
                Origin.Y = levelOne;
            }
            if (Origin.X > 280 && Origin.Y == levelOne)
            {
                Origin.X = -260;
                Origin.Y = ground;
            }
            if (Origin.X > 280 && Origin.Y == ground)
            {
                Origin.X = -260;
                Origin.Y = levelTwo;
            }
            // The left edge uses the same floor cycle, re-entering at X = 275. That value is not
            // below -265, so only one branch fires.
            if (Origin.X < -265 && Origin.Y == levelTwo)
            {
                Origin.X = 275;
                Origin.Y = levelOne;
            }
            if (Origin.X < -265 && Origin.Y == levelOne)
            {
                Origin.X = 275;
                Origin.Y = ground;
            }
            if (Origin.X < -265 && Origin.Y == ground)
            {
                Origin.X = 275;
                Origin.Y = levelTwo;
            }
        }

        public void UpdateMovement(int round)
        {
            // Speed grows by one unit per round, so round 20 gives 120.
            EN_SPEED = round + 100;
            if (dir == null)
            {
                enemySpeed.X = EN_SPEED;
                enemyDirection.X = MOVE_LEFT;
            }
            if (dir == "right")
            {
                enemySpeed.X = EN_SPEED;
                enemyDirection.X = MOVE_RIGHT;
            }
            if (dir == "left")
            {
                enemySpeed.X = EN_SPEED;
                enemyDirection.X = MOVE_LEFT;
            }
        }

        public void UpdateFall()
        {
            if (currentState == State.Falling)
            {
                // The Y velocity is set on every call while falling. The floors are then checked
                // from the top down, so if one step crossed two floors, the higher one wins.
                enemySpeed.Y = 85;
                enemyDirection.Y = JUMP_DOWN;
                // For example, startingPoint.Y is 102 and Origin.Y is 100.94 after a 1/60 s step.
                // That step crossed 101, so the enemy snaps to 101 and walks, and its Y velocity
                // is cleared before this call's move.
                if (currentState == State.Falling && Origin.Y <= levelTwo && startingPoint.Y > levelTwo)
                {
                    currentState = State.Walking;
                    enemySpeed.Y = DONT_MOVE;
                    enemyDirection.Y = DONT_MOVE;
                    Origin.Y = levelTwo;
                }
                else if (currentState == State.Falling && Origin.Y <= levelOne && startingPoint.Y > levelOne)
                {
                    currentState = State.Walking;
                    enemySpeed.Y = DONT_MOVE;
                    enemyDirection.Y = DONT_MOVE;
                    Origin.Y = levelOne;
                }
                else if (currentState == State.Falling && Origin.Y <= ground && startingPoint.Y > ground)
                {
                    currentState = State.Walking;
                    enemySpeed.Y = DONT_MOVE;
                    enemyDirection.Y = DONT_MOVE;
                    Origin.Y = ground;
                }
            }
        }
    }
}
