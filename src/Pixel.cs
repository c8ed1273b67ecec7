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
    /// Arrow keys move this at 70 a second along one axis at a time, and it draws one texel of its
    /// texture. Origin goes to SpriteBatch.Draw as the origin, so a larger Origin.X or Origin.Y
    /// draws it further left or up on screen.
    /// </summary>
    class Pixel
    {
        /// <summary>
        /// Signs follow the drawing origin: Left adds to Origin.X, which shifts the drawn sprite
        /// left, and Right subtracts.
        /// </summary>
        private const float MOVE_RIGHT = -0.7f;
        private const float MOVE_LEFT = 0.7f;
        private const int EN_SPEED = 100;
        private const int PL_SPEED_X = 150;
        private const float JUMP_DOWN = -0.75f;
        /// <summary>
        /// Up adds to Origin.Y and Down subtracts. At 70 a second, one 1/60 s frame moves 70 * 0.75
        /// / 60 = 0.875.
        /// </summary>
        private const float MOVE_UP = 0.75f;
        private const float MOVE_DOWN = -0.75f;

        //Create the instances for the location when the game starts
        //and for the character name in direction
        //and for the speed and the direction of the character
        Vector2 startingPoint = Vector2.Zero;
        public string dir = null;
        Vector2 pixelSpeed = Vector2.Zero;
        /// <summary>
        /// Key changes zero only the speeds. A direction component keeps its last sign, which has
        /// no effect while the matching speed is 0.
        /// </summary>
        Vector2 pixelDirection = Vector2.Zero;

        //How many frames in the (horizontal) spritesheet.
        private int framecount;

        //Image to use as a sprite sheet.
        private Texture2D myTexture;

        //How long to display each frame in milliseconds.
        private float TimePerFrame;

        //Which frame we are rendering.
        private int Frame;

        //How long the current frame has been showing for in milliseconds.
        private float TotalElapsed;

        //True if updating should be prevented.
        private bool Paused;

        //Image rotation and origin in pixels.
        public float Rotation;
        //Image scaling in percent.
        public float Scale;
        //Image depth in pixels.
        public float Depth;
        public Vector2 Origin;
        KeyboardState previousKeyboardState;

        //The initialization of the pixel class
        public Pixel(Vector2 origin, float rotation, float scale, float depth)
        {
            Origin = origin;
            Rotation = rotation;
            Scale = scale;
            Depth = depth;
        }

        /// <summary>
        /// Origin is overwritten here, so the origin given to the constructor does not survive
        /// loading. The frame count is 9 whatever is passed.
        /// </summary>
        public void Load(ContentManager content, String asset, int frameCount, int framesPerSec)
        {
            //Contatin the x and y value of the initial point of the 
            //game starting location
            Origin.X = -240f;
            Origin.Y = -100f;
            framecount = 9;
            myTexture = content.Load<Texture2D>(asset);
            // With framesPerSec 5 each frame lasts 0.1. With framesPerSec 0 this is infinity, so
            // Frame never advances.
            TimePerFrame = 0.5f / framesPerSec;
            Frame = 0;
            TotalElapsed = 0;
            Paused = false;
        }

        //Updatre the character state to the next state
        public void UpdateFrame(float elapsed)
        {
            if (Paused)
                return;

            TotalElapsed += elapsed;
            if (TotalElapsed > TimePerFrame)
            {
                Frame++;

                // Keep the Frame between 0 and the total frames, minus one.
                Frame = Frame % framecount;
                // Subtracting keeps the overshoot, so timing does not drift. Still, at most one
                // frame advances per call, however large elapsed is.
                TotalElapsed -= TimePerFrame;
            }
        }

        //Draw the character in hand
        public void DrawFrame(SpriteBatch batch, Vector2 screenPos)
        {
            // Always the same draw, whatever the frame or the movement.
            smwRight(batch, Frame, screenPos);
        }


        //Character state method, explaining each sections of the character's state
        public void smwLeft(SpriteBatch batch, int frame, Vector2 screenPos)
        {

            // A 1 by 1 source at (3, 268): a single texel, enlarged only by Scale.
            Rectangle sourceRect = new Rectangle(3, 268, 1, 1);
            batch.Draw(myTexture, screenPos, sourceRect, Color.White, Rotation, Origin, Scale, SpriteEffects.None, Depth);

        }
        public void smwRight(SpriteBatch batch, int frame, Vector2 screenPos)
        {

            Rectangle sourceRect = new Rectangle(3, 268, 1, 1);
            batch.Draw(myTexture, screenPos, sourceRect, Color.White, Rotation, Origin, Scale, SpriteEffects.None, Depth);


        }
        public void smjLeft(SpriteBatch batch, int frame, Vector2 screenPos)
        {

            Rectangle sourceRect = new Rectangle(3, 268, 1, 1);
            batch.Draw(myTexture, screenPos, sourceRect, Color.White, Rotation, Origin, Scale, SpriteEffects.None, Depth);


        }
        public void smjRight(SpriteBatch batch, int frame, Vector2 screenPos)
        {
            Rectangle sourceRect = new Rectangle(3, 268, 1, 1);
            batch.Draw(myTexture, screenPos, sourceRect, Color.White, Rotation, Origin, Scale, SpriteEffects.None, Depth);
        }
        public void smcRight(SpriteBatch batch, int frame, Vector2 screenPos)
        {
            Rectangle sourceRect = new Rectangle(3, 268, 1, 1);
            batch.Draw(myTexture, screenPos, sourceRect, Color.White, Rotation, Origin, Scale, SpriteEffects.None, Depth);


        }
        public void smcLeft(SpriteBatch batch, int frame, Vector2 screenPos)
        {
            Rectangle sourceRect = new Rectangle(3, 268, 1, 1);
            batch.Draw(myTexture, screenPos, sourceRect, Color.White, Rotation, Origin, Scale, SpriteEffects.None, Depth);


        }


        //Check if the character is pausied
        public bool IsPaused
        {
            get { return this.Paused; }
        }

        //Reset the state of the character
        public void Reset()
        {
            Frame = 0;
            TotalElapsed = 0;
        }

        //Stop the character
        public void Stop()
        {
            // Stop leaves Paused true, so only Play resumes the animation.
            Pause();
            Reset();
        }

        //Play the character again
        public void Play()
        {
            Paused = false;
        }

        //Pause the character
        public void Pause()
        {
            Paused = true;
        }

        //Updating the state of the character along with its game time
        public void UpdatePixel(GameTime pixelGameTime)
        {
            KeyboardState keyboardState = Keyboard.GetState();
            UpdateMovement(keyboardState);


            // Runs after UpdateMovement, so this frame's keys take effect at once. For example, Up
            // held for 1/60 s adds 0.875 to Origin.Y.
            Origin += pixelDirection * pixelSpeed * (float)pixelGameTime.ElapsedGameTime.TotalSeconds;

            previousKeyboardState = keyboardState;
        }

        //Updating the direction and the speed of the character
        //by checking which keyboard arrangement is activated by the user
        public void UpdateMovement(KeyboardState currentKeyboardState)
        {
            // Checked in the order Left, Right, Up, Down. With several keys held only the first
            // counts, and the other axis' speed is cleared, so movement stays on one axis.
            if (currentKeyboardState.IsKeyDown(Keys.Left))
            {
                pixelSpeed.X = 70;
                pixelDirection.X = MOVE_LEFT;
                pixelSpeed.Y = 0;
            }

            else if (currentKeyboardState.IsKeyDown(Keys.Right))
            {
                pixelSpeed.X = 70;
                pixelDirection.X = MOVE_RIGHT;
                pixelSpeed.Y = 0;
            }
            else if (currentKeyboardState.IsKeyDown(Keys.Up))
            {
                pixelSpeed.Y = 70;
                pixelDirection.Y = MOVE_UP;
                pixelSpeed.X = 0;
            }
            else if (currentKeyboardState.IsKeyDown(Keys.Down))
            {
                pixelSpeed.Y = 70;
                pixelDirection.Y = JUMP_DOWN;
                pixelSpeed.X = 0;
            }
            else
            {
                // With no arrow key both axes stop, and the directions are left as they are.
                pixelSpeed.X = 0;
                pixelSpeed.Y = 0;
            }
        }
    }
}
