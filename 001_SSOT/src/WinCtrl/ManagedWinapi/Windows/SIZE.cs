/*
 * Plain pair of integer WIDTH and HEIGHT values; RECT builds one from its own width and height.
 */
namespace ManagedWinapi.Windows
{
    public struct SIZE
    {
        public int WIDTH;
        public int HEIGHT;
    
        public SIZE(int w, int h)
        {
            this.WIDTH = w;
            this.HEIGHT = h;
        }
    }
}
