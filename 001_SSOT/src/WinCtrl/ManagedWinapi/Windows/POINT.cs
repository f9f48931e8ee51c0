/*
 * Plain pair of integer X and Y coordinates, set together by its constructor.
 */
namespace ManagedWinapi.Windows
{
    public struct POINT
    {
        public int X;
        public int Y;
    
        public POINT(int x, int y)
        {
            this.X = x;
            this.Y = y;
        }
    }
}
