using System;
using Microsoft.Xna.Framework;

namespace Blockems {
    /// <summary>
    /// Enum describes the screen transition state.
    /// </summary>
    public enum ScreenState
    {
        /// <summary>
        /// A screen moves through these states as it appears, stays and goes away.
        /// </summary>
        TransitionOn,
        TransitionOff,
        Active,
        Hidden,
        Exited,
    }
}
