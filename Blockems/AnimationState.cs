/*
 * Declares an internal enum of four values: Stopped, Playing, Paused, Finished.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Blockems
{
    enum AnimationState {
        Stopped,
        Playing,
        Paused,
        Finished,
    }
}
