/*
 * Shows a score screen and keeps the best score in a text file under the common application data
 * folder. SetScore stores the score and cursor and reads the saved best, rewriting it if beaten.
 * Load must supply textures and positions before Draw, which paints the screen and raises bExit or
 * bReplay when the matching button is clicked. The caller reads those flags, and InitData clears
 * bReplay.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO;

namespace Game01
{
    class Scoreboard
    {
        int myScore;
        Rectangle pos;
        Vector2 Exitpos;
        Vector2 ReplayPos;
        Vector2 ClosePos;
        Vector2 scoreStrpos;
        Rectangle ScorelogoPos;
        Vector2 MaxscoreStrpos;
        Texture2D[] MyExit = new Texture2D[2];
        Texture2D[] MyReplay = new Texture2D[2];
        Texture2D MyScoreBackground;
        Texture2D MyScorelogo;
        bool bDrawStr = false;

        int MaxScore = 0;

        public bool bExit = false;
        public Cursor myCursor;

        public bool bReplay = false;
        public int bFirstEntry = 1;

        public Scoreboard()
        {
            // The folder is created up front so that the FileStream opened in SaveMaxScore can
            // find its directory.
            string strPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            strPath += "\\Wind Match";
            if (!Directory.Exists(strPath))
            {
                Directory.CreateDirectory(strPath);
            }
        }

        public void Load(GraphicsDevice device, Texture2D ScorebackgroundTexture, Texture2D[] Exit, Texture2D Scorelogo, Texture2D[] Again)
        {
            this.MyScoreBackground = ScorebackgroundTexture;
            this.MyExit = Exit;
            this.MyScorelogo = Scorelogo;
            this.MyReplay = Again;
            ClosePos = new Vector2(device.DisplayMode.Width - 64 - 30, 30);
            // Positions are set in a 1366x768 layout and then scaled; for example, Exitpos is
            // (700, 610) there and about (984, 858) on 1920x1080.
            float Scalx = device.DisplayMode.Width / 1366.0f;
            float Scaly = device.DisplayMode.Height / 768.0f;
            pos = new Rectangle(0, 0, device.DisplayMode.Width, device.DisplayMode.Height);
            Exitpos = new Vector2(700 * Scalx, 610 * Scaly);
            ReplayPos = new Vector2(200 * Scalx, 610 * Scaly);
            scoreStrpos = new Vector2(1020 * Scalx, 475 * Scaly);
            MaxscoreStrpos = new Vector2(946 * Scalx, 328 * Scaly);
            ScorelogoPos = new Rectangle((int)(200 * Scalx), (int)(70 * Scaly), (int)(MyScorelogo.Width * Scalx), (int)(MyScorelogo.Height * Scaly));
            ClosePos = new Vector2(1366 * Scalx - 64 - 30, 30);
        }

        public void SetScore(int score, Cursor cursor)
        {
            myScore = score;
            myCursor = cursor;
            SaveMaxScore();
        }

        public void InitData()
        {
            bReplay = false;
        }

        private void SaveMaxScore()
        {
            string strScore = MaxScore.ToString();
            try
            {
                string strPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
                strPath += "\\Wind Match\\game.txt";
                // OpenOrCreate turns a missing file into an empty one, so ReadLine returns null
                // and MaxScore keeps its value.
                FileStream filestr = new FileStream(strPath, FileMode.OpenOrCreate);
                StreamReader stdread = new StreamReader(filestr);
                strScore = stdread.ReadLine();
                if(strScore != null)
                    MaxScore = int.Parse(strScore);

                // MaxScore keeps the value read from the file; a higher score goes only to the
                // file, where the next call picks it up.
                if (myScore > MaxScore)
                {
                    StreamWriter stdwrite = new StreamWriter(filestr);
                    // The reader has already moved the shared stream position, so it is reset to
                    // the start before writing; a saved 120 and a score of 150 leave 150 as the
                    // first line.
                    stdwrite.BaseStream.Seek(0, SeekOrigin.Begin);
                    stdwrite.WriteLine(myScore);
                    stdwrite.Flush();
                }
                filestr.Close();
            }
            catch (IOException)
            {
            }
        }

        public void Draw(ref SpriteBatch spriteBatch, ref SpriteFont spriteFont)
        {
            spriteBatch.Draw(MyScoreBackground, pos, Color.White);
            spriteBatch.Draw(MyScorelogo, ScorelogoPos, Color.White);
            MouseState curState = Mouse.GetState();
            // Hover is measured from the button's top-left using the cursor's Position and the
            // normal texture's size, and a hovered button is drawn with its second texture.
            // myCursor must be set, as SetScore does, before Draw.
            if ((myCursor.Position.X - Exitpos.X) > 0 && (myCursor.Position.X - Exitpos.X) < MyExit[0].Width &&
                (myCursor.Position.Y - Exitpos.Y) > 0 && (myCursor.Position.Y - Exitpos.Y) < MyExit[0].Height)
            {
                spriteBatch.Draw(MyExit[1], Exitpos, Color.White);
                // Only the press edge sets the flag.
                if ((Game1.CurrentPressState && !Game1.OldPressState))
                {
                    bExit = true;
                }
            }
            else
            {
                spriteBatch.Draw(MyExit[0], Exitpos, Color.White);
            }
            if ((myCursor.Position.X - ReplayPos.X) > 0 && (myCursor.Position.X - ReplayPos.X) < MyReplay[0].Width &&
                (myCursor.Position.Y - ReplayPos.Y) > 0 && (myCursor.Position.Y - ReplayPos.Y) < MyReplay[0].Height)
            {
                spriteBatch.Draw(MyReplay[1], ReplayPos, Color.White);
                if ((Game1.CurrentPressState && !Game1.OldPressState))
                {
                    bReplay = true;
                }
            }
            else
            {
                spriteBatch.Draw(MyReplay[0], ReplayPos, Color.White);
            }
            // Half the measured text size is used as the origin, so each number is centred on its
            // position; the best score is drawn at 0.7 scale.
            Vector2 fontMaxScoreOrigin = spriteFont.MeasureString(MaxScore.ToString()) / 2;
            spriteBatch.DrawString(spriteFont, MaxScore.ToString(), MaxscoreStrpos, new Color(194, 1, 80), 0, fontMaxScoreOrigin, 0.7f, SpriteEffects.None, 0);
            Vector2 fontScoreOrigin = spriteFont.MeasureString(myScore.ToString()) / 2;
            spriteBatch.DrawString(spriteFont, myScore.ToString(), scoreStrpos, new Color(194, 1, 80), 0, fontScoreOrigin, 1.0f, SpriteEffects.None, 0);

        }
    }
}
