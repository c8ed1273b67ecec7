/*
 * Holds a platform sprite that loops through five cells of one sprite-sheet row on a timer and
 * draws the current cell. Load must be called before updateFrame or DrawFrame, because it loads
 * the texture and sets the cell count.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace _999
{
    class Platform
    {
        public Vector2 Origin;
        public float Rotation;
        public float Scale;
        public float Depth;

        
        Texture2D myTexture;
        int framecount;
        float TimePerFrame;
        int Frame;
        float TotalElapsed;
        bool Paused;

        Vector2 platSpeed = Vector2.Zero;
        Vector2 platDirection = Vector2.Zero;

        public Platform(Vector2 origin, float rotation, float scale, float depth)
        {
            this.Origin = origin;
            this.Rotation = rotation;
            this.Scale = scale;
            this.Depth = depth;
        }

        public void Load(ContentManager content, string asset,
                        int frameCount, int framesPerSec)
        {
            // Load replaces the constructor's origin with a fixed pivot of (275, 80).
            Origin.X = 275;
            Origin.Y = 80;
            myTexture = content.Load<Texture2D>(asset);
            framecount = 5;
            // The delay per cell is 0.35 s divided by framesPerSec, so 7 gives 0.05 s per cell.
            TimePerFrame = 0.35f / framesPerSec;
            Frame = 0;
            TotalElapsed = 0;
            Paused = false;
        }

        public void updatePlatform(GameTime platformGameTime)
        {

        }

        public void updateFrame(float elapsed)
        {
            if (Paused)
                return;
            TotalElapsed += elapsed;
            if (TotalElapsed > TimePerFrame)
            {
                Frame++;
                // Keep the Frame between 0 and the total frames, minus one.
                Frame = Frame % framecount;
                TotalElapsed -= TimePerFrame;
            }
        }

        public void DrawFrame(SpriteBatch batch, Vector2 screenPos)
        {
            // Cells are 72 pixels apart and 70 by 31 each, so frame 4 starts at x = 288 on row
            // 965.
            Rectangle sourceRect = new Rectangle(72 * Frame, 965, 70, 31);
            batch.Draw(myTexture, screenPos, sourceRect, Color.White, Rotation, Origin, Scale, SpriteEffects.None, Depth);
        }
    }
}
