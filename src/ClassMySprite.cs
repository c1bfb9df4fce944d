/*
 * Animates up to five picture choices that grow in one after another at fixed screen spots, takes
 * a click on one and checks it against RightNum. Each Draw call resizes the caller's size array in
 * place, draws and hit-tests the choices, then steps a state machine over bClick, bShowlight and
 * bOut: a glow on the correct choice for 90 frames, then everything shrinks away, then bNextWord
 * is set. Init(device) should run first, since until then Scalx and Scaly are zero.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game01
{
    class ClassMySprite
    {
        int[,] points;
        public Texture2D texture;
        public Vector2 position;
        private Vector2 screenSize;

        double timeoutCount;
        int pos1;
        int pos2;
        int ticking;

        public Vector2 velocity = Vector2.Zero;
        private bool bOut = false;
        public bool bClickRight = false;
        public bool bShowlight = false;

        public bool bNextWord = true;

        public int RightNum = -1;
        public bool bClick = false;
        public bool bClickable = true;
        private int Click_num = -1;

        public bool bShowfinish = false;

        public Cursor myCursor;

        /// <summary>
        /// Centres of the choices in a 1366x768 layout, one row per texture, so Draw takes at most
        /// five textures.
        /// </summary>
        float[,] point = new float[5, 2] { { 298, 335 }, { 684, 335 }, { 1070, 335 }, { 472, 573 }, { 895, 573 } };

        public Texture2D light;

        static Random rnd = new Random();

        public ClassMySprite()
        {
            RightNum = 0;
        }

        float Scalx;
        float Scaly;

        public void Init()
        {
            // Resets the round's flags; RightNum and Click_num are left as they are.
            bClick = false;
            bClickable = true;
            bShowfinish = false;
            bShowlight = false;
            bNextWord = true;
        }

        public void Init(GraphicsDevice device)
        {
            // On a 1920x1080 screen both ratios are about 1.406, which puts choice 0 at about
            // (419, 471).
            Scalx = device.DisplayMode.Width / 1366.0f;
            Scaly = device.DisplayMode.Height / 768.0f;
            point = new float[5, 2] { { 298 * Scalx, 335 * Scaly }, { 684 * Scalx, 335 * Scaly }, { 1070 * Scalx, 335 * Scaly }, { 472 * Scalx, 573 * Scaly }, { 895 * Scalx, 573 * Scaly } };
        }

        int timerOut = 0;
        public void Update(double timeoutCount)
        {
            // A zero count draws two different values from 0 to 10 into pos1 and pos2 and restarts
            // ticking; any other count advances ticking by one.
            if (timeoutCount == 0)
            {
                do
                {
                    pos1 = rnd.Next(11);
                    pos2 = rnd.Next(11);
                } while (pos1 == pos2);
                ticking = 0;
            }
            else
            {
                ticking++;
            }
        }
        public void Draw(ref SpriteBatch spriteBatch, ref Texture2D[] myTexture, ref Vector2[] myTexture_vec)
        {
            int direction = 1;
            // While leaving, every size shrinks, and choice 0 loses an extra 5 per axis.
            if (bOut)
            {
                direction = -1;
                myTexture_vec[0].X -= 5;
                myTexture_vec[0].Y -= 5;
            }
            else
            {
                direction = 1;

            }
            MouseState curState = Mouse.GetState();
            Rectangle[] myposition = new Rectangle[myTexture.Length];
            for (int i = 0; i < myTexture.Length; i++)
            {
                bool bCanDraw = false;
                if (i >= 1)
                {
                    // Choice i appears once choice i-1 is a third grown on both axes (66 for a
                    // 200-pixel width, by integer division), or at once while leaving.
                    if (((myTexture_vec[(i - 1)].X >= myTexture[(i - 1)].Width / 3) && (myTexture_vec[(i - 1)].Y >= myTexture[(i - 1)].Height / 3)) || bOut)
                    {
                        bCanDraw = true;


                    }
                }


                if (bCanDraw || i == 0)
                {
                    if (bOut)
                    {
                        myTexture_vec[i].X += direction * 5;
                        myTexture_vec[i].Y += direction * 5;
                    }
                    // Growth is 5 per frame below half size and 10 from half up, then clamped at
                    // full size: a 200-wide texture takes 20 frames to reach 100 and 10 more to
                    // reach 200.
                    if (myTexture_vec[i].X < myTexture[i].Width / 2)
                    {
                        myTexture_vec[i].X += direction * 5;
                    }
                    else if (myTexture_vec[i].X >= myTexture[i].Width / 2 && myTexture_vec[i].X < myTexture[i].Width)
                    {
                        myTexture_vec[i].X += direction * 10;
                    }
                    else if (myTexture_vec[i].X >= myTexture[i].Width)
                    {
                        myTexture_vec[i].X = myTexture[i].Width;
                    }
                    if (myTexture_vec[i].X < 0)
                        myTexture_vec[i].X = 0;
                    if (myTexture_vec[i].Y < myTexture[i].Height / 2)
                    {
                        myTexture_vec[i].Y += direction * 5;
                    }
                    else if (myTexture_vec[i].Y >= myTexture[i].Height / 2 && myTexture_vec[i].Y < myTexture[i].Height)
                    {
                        myTexture_vec[i].Y += direction * 10;
                    }
                    else if (myTexture_vec[i].Y >= myTexture[i].Height)
                    {
                        myTexture_vec[i].Y = myTexture[i].Height;
                    }
                    if (myTexture_vec[i].Y < 0)
                        myTexture_vec[i].Y = 0;
                    myposition[i] = new Rectangle((int)point[i, 0] - (int)myTexture_vec[i].X / 2, (int)point[i, 1] - (int)myTexture_vec[i].Y / 2, (int)myTexture_vec[i].X, (int)myTexture_vec[i].Y);
                    // The hit test is strict, so the rectangle's border pixels don't count.
                    if ((curState.X - myposition[i].X) > 0 && (curState.X - myposition[i].X) < myposition[i].Width &&
                            (curState.Y - myposition[i].Y) > 0 && (curState.Y - myposition[i].Y) < myposition[i].Height)
                    {
                        // While held down, the choice is drawn 30 pixels lower and shorter; this
                        // keeps it off full height until release, which the glow check below
                        // relies on.
                        if (curState.LeftButton == ButtonState.Pressed || (Game1.CurrentPressState && !Game1.OldPressState))
                        {
                            myposition[i] = new Rectangle((int)point[i, 0] - (int)myTexture_vec[i].X / 2, (int)point[i, 1] - (int)myTexture_vec[i].Y / 2 + 30, (int)myTexture_vec[i].X, (int)myTexture_vec[i].Y - 30);
                        }
                        // Only the press edge counts, and only while bClickable is set.
                        if ((Game1.CurrentPressState && !Game1.OldPressState) && bClickable)
                        {
                            bClick = true;
                            Click_num = i;
                        }

                    }
                    // The glow is drawn before the choice so the choice stays on top; its margins
                    // scale like the positions.
                    if (bShowlight && (RightNum == i))
                    {
                        Rectangle layer1 = new Rectangle(myposition[i].X - (int)(80 * Scalx), myposition[i].Y - (int)(70 * Scaly), myposition[i].Width + (int)(160 * Scalx), myposition[i].Height + (int)(140 * Scaly));
                        Rectangle layer2 = new Rectangle(myposition[i].X - (int)(55 * Scalx), myposition[i].Y - (int)(45 * Scaly), myposition[i].Width + (int)(110 * Scalx), myposition[i].Height + (int)(110 * Scaly));
                        spriteBatch.Draw(light, layer2, new Color(255, 0, 0));
                        spriteBatch.Draw(light, layer1, Color.Yellow);
                    }

                    spriteBatch.Draw(myTexture[i], myposition[i], Color.White);
                }
            }


            // Undrawn choices leave empty rectangles, so the last one reaching full size means all
            // have entered.
            if ((myposition[myTexture.Length - 1].Width >= myTexture[myTexture.Length - 1].Width) && (myposition[myTexture.Length - 1].Height >= myTexture[myTexture.Length - 1].Height) && !bOut)
            {
                bShowfinish = true;
            }

            // Click_num stays set through the glow and the exit until the reset below returns it
            // to -1.
            if ((Click_num >= 0) && (Click_num < myTexture.Length))
            {
                if (Click_num == RightNum)
                {
                    bClickRight = true;
                }
                else
                {
                    bClickRight = false;
                }
                // The glow starts only once the clicked choice is fully grown and not shown
                // pressed.
                if ((myposition[Click_num].Width == myTexture[Click_num].Width) && (myposition[Click_num].Height == myTexture[Click_num].Height) && bClick)
                {
                    bClick = false;
                    bShowlight = true;
                }
                if (bShowlight)
                {
                    // The glow lasts 90 Draw calls before the exit animation starts.
                    timerOut++;
                    if (timerOut == 90)
                    {
                        bOut = true;
                        timerOut = 0;
                        bShowlight = false;
                    }
                }
                else if ((myTexture_vec[myTexture.Length - 1].X <= 0 && myTexture_vec[myTexture.Length - 1].Y <= 0 && bOut))
                {
                    // Reached once the last choice has shrunk to zero on both axes while leaving:
                    // the round's flags reset and bNextWord is set.
                    bOut = false;
                    this.bNextWord = true;
                    this.bClick = false;
                    Click_num = -1;
                    bShowfinish = false;
                }

            }

        }
    }
}
