using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace _999
{
    //Default direction for the Game 
    //Shoot.cs is responsible for the bullet shooting from the gun
    class Shoot
    {
        /// <summary>
        /// Compared with "a" to choose the direction and the sprite row. Any other value, null
        /// included, fires toward a smaller Origin.X and uses row 0.
        /// </summary>
        public string defaultShootDir = null;
        Vector2 shootSpeed = Vector2.Zero;
        Vector2 shootDirection = Vector2.Zero;

        /// <summary>
        /// Used as the draw origin, so a greater Origin.X draws the shot further left.
        /// </summary>
        public Vector2 Origin;

        //Image rotation and origin in pixels.
        public float Rotation;

        //Image scaling in percent.
        public float Scale;

        //Image depth in pixels.
        public float Depth;

        //Image to use as a sprite sheet.
        private Texture2D myTexture;
        private int framecount;

        //How long to display each frame in milliseconds.
        private float TimePerFrame;

        //Which frame we are rendering.
        private int Frame;

        //How long the current frame has been showing for in milliseconds.
        private float TotalElapsed;
        private bool Paused;

        /// <summary>
        /// Firing copies these into Origin, with Y lowered by 9.
        /// </summary>
        public float shootOriginX;
        public float shootOriginY;


        //Create a shoot class to initialize the bullet location 
        //and the rotation, scaling and depth of the bullet
        public Shoot(Vector2 origin, float rotation, float scale, float depth)
        {
            Origin = origin;
            Rotation = rotation;
            Scale = scale;
            Depth = depth;
        }

        //Loading the texture and the frames of the shoot for the game
        //The x,y values are meant to be the initial location of the bullet
        public void Load(ContentManager content, String asset, int frameCount, int framesPerSec)
        {
            // The parked spot: X -290 lies outside the -265 to 280 range checked in updateFrame.
            Origin.X = -290f;
            Origin.Y = -100f;
            myTexture = content.Load<Texture2D>(asset);
            framecount = 5;
            // With framesPerSec 5 each frame lasts 0.07.
            TimePerFrame = 0.35f / framesPerSec;
            Frame = 0;
            TotalElapsed = 0;
            Paused = false;
        }

        //Initializing the state of the keyboardtates
        KeyboardState previousKeyboardState;
        GamePadState previousGamepadState;


        //This function is for updating the shoot position
        public void updateShoot(GameTime shootGameTime)
        {
            //Moving the bullet in the direction 
            //and with the speed it was shot with
            Origin += shootDirection * shootSpeed * (float)shootGameTime.ElapsedGameTime.TotalSeconds;
        }


        //Updating the state of the bullet
        //Also responsible for the bullet shoot direction
        //The trick is in the X and Y location for shooting the bullet
        public void updateFrame(float elapsed)
        {
            // Firing, the edge check and the parking all run even while Paused; only the animation
            // stops.
            KeyboardState keyboardState = Keyboard.GetState();

            //Updating the x and y location of the bullet
            //When the key is pressed, Y = shootOriginY - 9f to shoot the right point
            //Where we shoot at.
            if ( keyboardState.IsKeyDown(Keys.LeftShift) && previousKeyboardState.IsKeyUp(Keys.LeftShift))
            {
                // Fires only on the call where Left Shift goes down, so holding the key fires
                // once. A shot already at the firing point is not restarted.
                if (Origin.X != shootOriginX || Origin.Y != shootOriginY - 9f)
                {
                    Origin.X = shootOriginX;
                    Origin.Y = shootOriginY - 9f;
                    
                    //Updating the shoot speed to the x and y point
                    //and the speed and the direction of the bullet to shoot

                    //When defaultShootDir is a, having positive x direction,
                    //otherwise negative x direction
                    if (defaultShootDir == "a")
                    {
                        shootDirection.X = 0.7f;
                        // 0.7 * 500 = 350 a second, about 5.83 per 1/60 s frame. The Y speed is
                        // never set, so the shot stays level.
                        shootSpeed.X = 500;
                    }
                    else
                    {
                        shootDirection.X = -0.7f;
                        shootSpeed.X = 500;
                    }
                }
            }
            // Stored after the check, so the next call compares against this call's keys.
            previousKeyboardState = keyboardState;
            //When the bullet is getting near to either ends of the screen, pulling back
            //the bullet location to the beginning of the point
            if (shootSpeed.X == 500)
            {
                // A speed of 500 means the shot has been fired at least once. Since the park X of
                // -290 is already below -265, a fired shot that is parked is sent back here on
                // every call.
                if ((Origin.X > 280) || (Origin.X < -265))
                {
                    Origin.X = -290f;
                    Origin.Y = -100f;
                }
            }

            if (Paused)
                return;

            TotalElapsed += elapsed;
            if (TotalElapsed > TimePerFrame)
            {
                Frame++;

                // Keep the Frame between 0 and the total frames, minus one.
                Frame = Frame % framecount;
                // Subtracting keeps the overshoot; at most one frame advances per call.
                TotalElapsed -= TimePerFrame;
            }
        }

        //Draw the shoot 
        public void DrawFrame(SpriteBatch batch, Vector2 screenPos)
        {
            //When defaultShootDir is a, flipped bullet will be drawn
            if (defaultShootDir == "a")
            {
                // Rows 6 and 0 of the texture, each 11 by 5, hold the shot for the two directions.
                Rectangle sourceRect = new Rectangle(0, 6, 11, 5);
                batch.Draw(myTexture, screenPos, sourceRect, Color.White, Rotation, Origin, Scale, SpriteEffects.None, Depth);
            }
            else
            {
                Rectangle sourceRect = new Rectangle(0, 0, 11, 5);
                batch.Draw(myTexture, screenPos, sourceRect, Color.White, Rotation, Origin, Scale, SpriteEffects.None, Depth);
            }
        }

    }
}
