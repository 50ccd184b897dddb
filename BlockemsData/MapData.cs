/*
 * Parses a plain-text .map level file into a MapData: a name, a map position, target and player
 * positions, and lists of block and scene objects. The first character of each non-empty line
 * chooses how it is read. The line is split on spaces and colons, and numbers are parsed in the
 * invariant culture. Block lines may end with target tokens, each giving a position and two byte
 * values. Lines starting with #, o, q, r or any unhandled character are skipped.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace BlockemsData
{
    public class MapData
    {
        public string Name;
        public Vector3 Pos, TargetPos, PlayerPos;
        public List<MapObjectData> BlockData, SceneData;

        public static MapData Load(ContentManager content, string name)
        {
            MapData mapData = new MapData();
            mapData.BlockData = new List<MapObjectData>();
            mapData.SceneData = new List<MapObjectData>();

            string line = null;
            TextReader tr = new StreamReader(TitleContainer.OpenStream(content.RootDirectory + "/" + name + ".map"));
            while ((line = tr.ReadLine()) != null)
            {
                // Blank lines are skipped before line[0] is read, because indexing an empty string
                // would throw.
                if (String.IsNullOrEmpty(line))
                    continue;

                // Empty entries are kept, so two separators in a row produce an empty field and
                // shift every later index; field 0 holds the tag character.
                string[] curLine = line.Split(new[] { " ", ":" }, StringSplitOptions.None);

                switch (line[0])
                {
                    case '#':
                        break;
                    case 'n':
                        // Drops the tag and the one separator after it, so "n My Level" gives the
                        // name "My Level" with its inner spaces kept.
                        mapData.Name = line.Remove(0, 2);
                        break;
                    case 'p':
                        mapData.Pos = new Vector3(float.Parse(curLine[1], culture), float.Parse(curLine[2], culture), float.Parse(curLine[3], culture));
                        break;
                    case 'b':
                        // A block line reads "b name x y z"; for example, "b BasicBlock 1 0 2"
                        // places BasicBlock at (1, 0, 2).
                        MapObjectData blockData = new MapObjectData { Name = curLine[1], Pos = new Vector3(float.Parse(curLine[2], culture), float.Parse(curLine[3], culture), float.Parse(curLine[4], culture)) };
                        // Targets are read only when the sixth field starts with t; any later
                        // field that does not split to a leading "t" is skipped.
                        if (curLine.Length > 5 && curLine[5][0] == 't')
                        {
                            blockData.Targets = new List<BlockTarget>();
                            for (int i = 5; i < curLine.Length; i++)
                            {
                                // A token such as t/1/0/2/3/0 splits on slashes or bars into
                                // position (1, 0, 2), OnValue 3 and OffValue 0.
                                string[] curTarget = curLine[i].Split('/', '|');
                                if (curTarget[0] != "t") continue;
                                BlockTarget curBlockTarget = new BlockTarget();

                                curBlockTarget.Pos = new Vector3(float.Parse(curTarget[1], culture), float.Parse(curTarget[2], culture), float.Parse(curTarget[3], culture));
                                curBlockTarget.OnValue = byte.Parse(curTarget[4], culture);
                                curBlockTarget.OffValue = byte.Parse(curTarget[5], culture);
                                blockData.Targets.Add(curBlockTarget);
                            }
                        }
                        mapData.BlockData.Add(blockData);
                        break;
                    case 's':
                        mapData.SceneData.Add(new MapObjectData { Name = curLine[1], Pos = new Vector3(float.Parse(curLine[2], culture), float.Parse(curLine[3], culture), float.Parse(curLine[4], culture)) });
                        break;
                    case 'c':
                        mapData.PlayerPos = new Vector3(float.Parse(curLine[1], culture), float.Parse(curLine[2], culture), float.Parse(curLine[3], culture));
                        break;
                    case 't':
                        mapData.TargetPos = new Vector3(float.Parse(curLine[1], culture), float.Parse(curLine[2], culture), float.Parse(curLine[3], culture));
                        break;
                    case 'o':
                        break;
                    case 'q':
                        break;
                    case 'r':
                        break;
                }
            }
            tr.Close();
            return mapData;
        }
        
        /// <summary>
        /// Fixed culture, so parsing does not depend on the machine's regional number settings.
        /// </summary>
        private static System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
    }
    
    public class MapObjectData
    {
        public string Name;
        public Vector3 Pos, Rot;
        public Vector4 Scale;
        public List<BlockTarget> Targets;
    }

    public class BlockTarget
    {
        public Vector3 Pos;
        public byte OnValue, OffValue;
    }
}
