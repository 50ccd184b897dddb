/*
 * Map text is written to test.map, read back with MapData.Load, and turned into a Level. The tests
 * then check its Walk and Push results, player cell and block list. The animation theory plays a
 * two-node AnimationData and checks the state and X position one frame after the last node.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BlockemsData;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Xunit;

namespace Blockems.Tests
{
    public class LevelTests
    {
        static readonly Point Left = new Point(-1, 0), Right = new Point(1, 0), Down = new Point(0, 1);

        static MapData Load(string map)
        {
            // The file is overwritten on every call, so each test loads only its own map text.
            File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "test.map"), map);
            return MapData.Load(new ContentManager(new GameServiceContainer(), "."), "test");
        }

        [Fact]
        public void MapDataLoadReadsEveryRecordKind()
        {
            // Covers a # line, a blank line, and n, p, c, t, b, s, o, q and r records; block
            // targets use either / or | between fields.
            MapData map = Load("# a\n\nn My Level\np 1 0 1.5\nc 0 0 0\nt 3 0 0\nb TriggerOff 1 0 0 t/1/0/2/1/0 t|2|0|2|1|0\nb BasicBlock 2 0 0\ns Player 2 0 2\no\nq\nr\n");
            Assert.Equal("My Level", map.Name);
            Assert.Equal(new Vector3(1, 0, 1.5f), map.Pos);
            Assert.Equal(new Vector3(3, 0, 0), map.TargetPos);
            // From t|2|0|2|1|0: the first three numbers after t are the target position.
            Assert.Equal(new Vector3(2, 0, 2), map.BlockData[0].Targets[1].Pos);
            // A b record with no targets leaves Targets null, not an empty list.
            Assert.Null(map.BlockData[1].Targets);
            Assert.Equal("Player", Assert.Single(map.SceneData).Name);
        }

        [Fact]
        public void WalksAndSlidesStopAtBlocksAndTheEdgeAndArrowsMoveOnlyTheirWay()
        {
            // A block's cell takes the first and third numbers, so LeftArrow 0 0 1 sits at (0,1).
            Level level = new Level(Load("c 0 0 0\nt 4 0 1\nb Move2 1 0 0\nb LeftArrow 0 0 1\nb RainbowBase 2 0 1\nb Rainbow 3 0 1\n"));
            level.Walk(Left);
            level.Walk(Down);
            Assert.Equal(Point.Zero, level.Player);
            Assert.Equal("BrickHit", level.Push());
            level.Walk(Right);
            Assert.Equal("Push", level.Push());
            level.Walk(Right);
            level.Walk(Right);
            Assert.Equal("BrickHit", level.Push());
            level.Walk(Down);
            Assert.Equal("BrickHit", level.Push());
            level.Walk(Right);
            level.Walk(Down);
            // Blocks keep map order with the player appended; the player ends on the Rainbow's
            // cell, (3,1).
            Assert.Equal(new[] { new Point(4, 0), Down, new Point(2, 1), new Point(3, 1), new Point(3, 1) }, level.Blocks.ConvertAll(block => block.Cell).Append(level.Player));
        }

        [Fact]
        public void ATriggerSwitchesItsTargetsOnAndOff()
        {
            Level level = new Level(Load("c 0 0 0\nt 2 0 1\nb TriggerOff 1 0 0 t/0/0/1/1/0 t/2/0/0/1/0\nb RainbowBase 0 0 1\n"));
            level.Walk(Right);
            // The first push turns the trigger on and its targets to Rainbow; the second restores
            // TriggerOff and RainbowBase.
            Assert.Equal("Rainbow", level.Push());
            Assert.Equal(new[] { BlockType.TriggerOn, BlockType.Rainbow, BlockType.Rainbow }, level.Blocks.ConvertAll(block => block.Type));
            level.Push();
            Assert.Equal(new[] { BlockType.TriggerOff, BlockType.RainbowBase, BlockType.RainbowBase }, level.Blocks.ConvertAll(block => block.Type));
        }

        [Theory]
        [InlineData(false, false, "Finished", 4)]
        [InlineData(false, true, "Paused", 4)]
        [InlineData(true, false, "Playing", 1)]
        public void AnAnimationFinishesHoldsOrStartsOverAtItsLastNode(bool loop, bool pause, string state, float x)
        {
            // Trace: Play puts Pos.X at 0, and Updates 1 and 2 reach 2, which is 2/4 of the way.
            // Update 4 lands on 4, and with two nodes that is the last node. Update 5 moves a
            // looping animation to frame 1 of the restart, X 1, while a finished or paused one
            // ignores it and stays at 4.
            Animation animation = new Animation(new AnimationData { Loop = loop, Pause = pause, Nodes = new List<AnimationNode> { new AnimationNode(), new AnimationNode { Delay = 4, Pos = new Vector3(4, 0, 0) } } });
            animation.Play();
            animation.Update();
            animation.Update();
            Assert.Equal(2, animation.Pos.X);
            for (int i = 0; i < 3; i++)
                animation.Update();
            Assert.Equal(state, animation.State.ToString());
            Assert.Equal(x, animation.Pos.X);
        }
    }
}
