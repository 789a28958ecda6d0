/*
 * Four integer constants, 1 to 4, naming display options; the class holds no state and its
 * constructor does nothing.
 */
namespace TorvoTor.PerfectIt.Tests
{
    public class ObjectsToDisplay
    {   
        public const int MainOptionButton = 1;
        public const int ReverseOptionButton = 2;
        public const int DisplayFixInstructions = 3;
        public const int FixInstructionsAtBottom = 4;

        public ObjectsToDisplay()
        {
        }
    }
}
