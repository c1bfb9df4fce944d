/*
 * Entry point: creates the game, strips the border from the Windows Forms form behind its window
 * handle, runs it, then disposes it.
 */
using System.Windows.Forms;
using ChineseCheckersGame;

namespace Game01
{
    static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        static void Main(string[] args)
        {
            using (Game1 game = new Game1())
            {
                Form form = (Form)Control.FromHandle(game.Window.Handle);
                form.FormBorderStyle = FormBorderStyle.None;
                game.Run();
            }
        }
    }

}
