/*
 * Declares a public enum of twelve values, numbered zero to eleven in declaration order.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Blockems
{
	public enum BlockType
		{
			RainbowBase,
			Rainbow,
			LeftArrow,
			RightArrow,
			UpArrow,
			DownArrow,
			Move2,
			Move3,
			Move5,
			BasicBlock,
			TriggerOn,
			TriggerOff,
		}
}
