/*
 * Declares an internal enum with two values, Drag and Press.
 */
namespace Blockems
{
    enum PadType {
        Drag,
        Press
    }
}
