using BlockemsData;
using Microsoft.Xna.Framework;

namespace Blockems
{
    /// <summary>
    /// Plays an AnimationData, one Update a frame. Each node comes Delay frames after the one
    /// before. At the last node, Loop starts over, Pause holds, and otherwise it is Finished.
    /// </summary>
    class Animation
    {
        public AnimationData Data;
        public AnimationState State = AnimationState.Stopped;
        public Vector3 Pos, Rot;
        public Vector4 Scale = Vector4.One;
        int node, frame;

        public Animation(AnimationData data)
        {
            Data = data;
        }

        public void Play()
        {
            node = frame = 0;
            State = AnimationState.Playing;
            Set(Data.Nodes[0], Data.Nodes[0], 0);
        }

        public void Update()
        {
            if (State != AnimationState.Playing)
                return;
            AnimationNode from = Data.Nodes[node], to = Data.Nodes[node + 1];
            if (++frame < to.Delay)
            {
                Set(from, to, (float)frame / to.Delay);
                return;
            }
            Set(to, to, 0);
            frame = 0;
            if (++node < Data.Nodes.Count - 1)
                return;
            if (Data.Loop)
                node = 0;
            else
                State = Data.Pause ? AnimationState.Paused : AnimationState.Finished;
        }

        void Set(AnimationNode from, AnimationNode to, float amount)
        {
            Pos = Vector3.Lerp(from.Pos, to.Pos, amount);
            Rot = Vector3.Lerp(from.Rot, to.Rot, amount);
            Scale = Vector4.Lerp(from.Scale, to.Scale, amount);
        }
    }
}
