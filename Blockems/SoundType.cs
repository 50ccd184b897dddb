/*
 * Declares an internal enum with two values, Music and Effect.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework;

namespace Blockems
{
    enum SoundType {
        Music,
        Effect
    }
}
