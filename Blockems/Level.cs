/*
 * Models a level's rules on a grid of integer cells, built from map data by rounding the X and Z
 * of each position. Walk moves the player one cell if the destination is inside the bounds and is
 * either empty or a Rainbow block. Push acts on the block the player faces. It either toggles a
 * trigger, which rewrites that trigger's target blocks, or slides the block along Facing. Bounds
 * is fixed at construction, so blocks that triggers create later never enlarge it.
 */
using System;
using System.Collections.Generic;
using BlockemsData;
using Microsoft.Xna.Framework;

namespace Blockems
{
    class Block
    {
        public BlockType Type;
        public Point Cell;
        public List<BlockTarget> Targets;
    }

    /// <summary>
    /// The rules of a level on the X/Z grid. The player and the blocks stay inside the rectangle
    /// that the blocks, PlayerPos and TargetPos span, and reaching TargetPos wins.
    /// </summary>
    class Level
    {
        /// <summary>
        /// Indexed by each arrow type's offset from LeftArrow, so the arrow enum values must follow
        /// LeftArrow consecutively in the order of these steps: (-1,0), (1,0), (0,-1), (0,1).
        /// </summary>
        static readonly Point[] ArrowSteps = { new Point(-1, 0), new Point(1, 0), new Point(0, -1), new Point(0, 1) };
        public List<Block> Blocks = new List<Block>();
        public Point Player, Target, Facing = new Point(0, 1);
        public Rectangle Bounds;
        public bool Won;

        public Level(MapData map)
        {
            Player = Cell(map.PlayerPos);
            Target = Cell(map.TargetPos);
            // Each cell is a 1x1 rectangle. For example, Player at (0,0) and Target at (3,2) give
            // bounds 4 wide and 3 high, and Contains then accepts cells X 0..3 and Y 0..2.
            Bounds = Rectangle.Union(new Rectangle(Player, new Point(1)), new Rectangle(Target, new Point(1)));
            foreach (MapObjectData data in map.BlockData)
            {
                Blocks.Add(new Block { Type = Enum.Parse<BlockType>(data.Name), Cell = Cell(data.Pos), Targets = data.Targets });
                Bounds = Rectangle.Union(Bounds, new Rectangle(Cell(data.Pos), new Point(1)));
            }
        }

        public static Point Cell(Vector3 pos)
        {
            // The height is dropped, so a position such as (2.9, 0, -1.1) lands on cell (3, -1).
            return new Point((int)Math.Round(pos.X), (int)Math.Round(pos.Z));
        }

        public Block BlockAt(Point cell)
        {
            // Returns the first block in list order on that cell, or null when there is none.
            return Blocks.Find(block => block.Cell == cell);
        }

        public void Walk(Point direction)
        {
            // Facing changes even when the step is refused, so a blocked walk still turns the
            // player toward the block to push.
            Facing = direction;
            Block block = BlockAt(Player + direction);
            // Rainbow blocks can be walked onto; any other block, or a cell outside the bounds,
            // stops the step.
            if (!Bounds.Contains(Player + direction) || block != null && block.Type != BlockType.Rainbow)
                return;
            Player += direction;
            Won = Player == Target;
        }

        /// <summary>
        /// Acts on the faced block, and gives the name of its sound, or null.
        /// </summary>
        public string Push()
        {
            Block block = BlockAt(Player + Facing);
            if (block == null)
                return null;
            if (block.Type == BlockType.TriggerOff || block.Type == BlockType.TriggerOn)
            {
                // Pushing an off trigger turns it on and applies each target's OnValue; pushing an
                // on trigger turns it off and applies OffValue. A target cell with no block gets a
                // new block, so a trigger can create blocks.
                bool on = block.Type == BlockType.TriggerOff;
                block.Type = on ? BlockType.TriggerOn : BlockType.TriggerOff;
                foreach (BlockTarget target in block.Targets)
                {
                    Block targetBlock = BlockAt(Cell(target.Pos));
                    if (targetBlock == null)
                        Blocks.Add(targetBlock = new Block { Cell = Cell(target.Pos) });
                    targetBlock.Type = (BlockType)(on ? target.OnValue : target.OffValue);
                }
                return "Rainbow";
            }
            // Sets how many cells the block tries to slide. Base and rainbow blocks never move. An
            // arrow block, the default arm, moves one cell only when the player faces the same way
            // as its arrow.
            int distance = block.Type switch
            {
                BlockType.RainbowBase or BlockType.Rainbow => 0,
                BlockType.Move2 => 2,
                BlockType.Move3 => 3,
                BlockType.Move5 => 5,
                BlockType.BasicBlock => 1,
                _ => ArrowSteps[block.Type - BlockType.LeftArrow] == Facing ? 1 : 0,
            };
            int moved = 0;
            // The slide stops early at the edge of the bounds or at another block.
            for (; moved < distance && Bounds.Contains(block.Cell + Facing) && BlockAt(block.Cell + Facing) == null; moved++)
                block.Cell += Facing;
            // Only a block that covered its full distance gives "Push". For example, a Move3 block
            // with another block two cells ahead slides one cell and gives "BrickHit", as does any
            // block that cannot move at all.
            return moved > 0 && moved == distance ? "Push" : "BrickHit";
        }
    }
}
