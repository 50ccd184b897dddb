/*
 * Plain data types for keyframe animations: loop and pause flags plus an ordered list of timed
 * transform nodes.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace BlockemsData
{
    public class AnimationNode
    {
        public int Delay;
        public Vector3 Rot, Pos;
        public Vector4 Scale;
    }

    public class AnimationData
    {
        public bool Loop, Pause;
        public List<AnimationNode> Nodes;
    }
}
