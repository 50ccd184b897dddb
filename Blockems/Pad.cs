/*
 * Turns touches into on-screen pad input. A pad grabs any touch that presses within its radius,
 * and Pressed holds for that frame only. A Drag pad's Direction follows the grabbed touch's offset
 * from the center, scaled to the radius and capped at length 1, until the touch is released. Draw
 * places the inner knob at that offset.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace Blockems
{
    /// <summary>
    /// A Drag pad's Direction follows the touch that pressed on it. A Press pad is Pressed in the
    /// frame in which a touch presses on it.
    /// </summary>
    class Pad
    {
        const int Radius = 60;
        public PadType Type;
        public Vector2 Center, Direction;
        public Texture2D Outer, Inner;
        public bool Pressed;
        /// <summary>
        /// A value of -1 means no touch is held.
        /// </summary>
        int touchId = -1;

        public void Update(TouchCollection touches)
        {
            Pressed = false;
            foreach (TouchLocation touch in touches)
            {
                // The offset is in radius units: a touch 30 pixels right of center gives (0.5, 0),
                // and a touch 60 or more pixels away has length of at least 1.
                Vector2 offset = (touch.Position - Center) / Radius;
                if (touch.State == TouchLocationState.Pressed && offset.Length() <= 1)
                {
                    touchId = touch.Id;
                    Pressed = true;
                }
                if (Type != PadType.Drag || touch.Id != touchId)
                    continue;
                bool released = touch.State == TouchLocationState.Released;
                // Beyond the rim the direction is normalised to length 1. Release snaps it back to
                // zero and frees the pad for the next touch.
                Direction = released ? Vector2.Zero : offset.Length() > 1 ? Vector2.Normalize(offset) : offset;
                touchId = released ? -1 : touchId;
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Outer, new Rectangle((int)Center.X - Radius, (int)Center.Y - Radius, Radius * 2, Radius * 2), Color.White);
            if (Inner != null)
                spriteBatch.Draw(Inner, new Rectangle((int)(Center.X + Direction.X * Radius) - Radius / 2, (int)(Center.Y + Direction.Y * Radius) - Radius / 2, Radius, Radius), Color.White);
        }
    }
}
