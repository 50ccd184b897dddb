using System;
using System.IO;
using BlockemsData;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Xunit;

namespace Blockems.Tests
{
    public class MapDataTests
    {
        [Fact]
        public void LoadReadsEveryRecordKind()
        {
            File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "every.map"),
                "# a comment\n\nn My Level\np 1 0 1.5\nc 0 0 0\nt 3 0 0\nb TriggerOff 1 0 0 t/1/0/2/1/0 t|2|0|2|1|0\nb BasicBlock 2 0 0\ns Player 2 0 2\no\nq\nr\n");
            MapData map = MapData.Load(new ContentManager(new GameServiceContainer(), "."), "every");
            Assert.Equal("My Level", map.Name);
            Assert.Equal(new Vector3(1, 0, 1.5f), map.Pos);
            Assert.Equal(new Vector3(3, 0, 0), map.TargetPos);
            Assert.Equal(2, map.BlockData.Count);
            Assert.Equal(new Vector3(2, 0, 2), map.BlockData[0].Targets[1].Pos);
            Assert.Equal(1, map.BlockData[0].Targets[0].OnValue);
            Assert.Null(map.BlockData[1].Targets);
            Assert.Equal("Player", Assert.Single(map.SceneData).Name);
        }
    }
}
