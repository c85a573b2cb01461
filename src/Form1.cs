/*
 * Runs a snake game on a 20-by-20 grid of 20-pixel cells. Load builds the starting snake and
 * places the food. Each timer tick moves the snake one cell by enqueueing a new head and, unless
 * it ate, dequeuing the oldest segment. Paint draws into an off-screen buffer, checks whether the
 * head hit the body, and handles a loss. Key presses only record a wanted direction, which the
 * next tick applies.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Snake
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Paint draws into this off-screen buffer, then Render copies it to the window so a whole
        /// frame appears at once.
        /// </summary>
        BufferedGraphicsContext currentContext;
        BufferedGraphics myBuffer;

        /// <summary>
        /// Oldest segment comes first, and Tail() is the snake's head.
        /// </summary>
        IQueue snake;
        /// <summary>
        /// dir is the current heading and newdir the last arrow pressed: 0 right, 1 down, 2 left, 3
        /// up.
        /// </summary>
        int dir; int newdir;
        /// <summary>
        /// Apples eaten since the last loss, which equals the number of segments grown.
        /// </summary>
        int food;
        Point currentfood;
        Random rn; 
        // Set by each tick (and for the first paint), cleared by the paint that draws.
        bool ticked = true;


        public Form1()
        {

            InitializeComponent();


            // Creates the context from the current application domain.
            currentContext = BufferedGraphicsManager.Current;

            // Creates the context from the Graphics object of Form1.
            myBuffer = currentContext.Allocate(this.CreateGraphics(), this.DisplayRectangle);


       }

        private void Form1_Load(object sender, EventArgs e)
        {
            
            snake = new PointQueue(20, 20);
            rn = new Random();
            // The start cell has coordinates in 6..17, because Random.Next excludes its upper
            // bound.
            snake.Enqueue(new Point(rn.Next(6, 18), rn.Next(6, 18)));


            dir = rn.Next(4);
            newdir = dir;

            // Six more cells are laid along the heading, giving a seven-cell snake whose head
            // already points the way it moves; cells past 19 wrap inside Enqueue.
            for (byte a = 0; a < 6; a++)
            {
                switch (dir)
                {
                    case 0:
                            snake.Enqueue(new Point(snake.Tail().X + 1, snake.Tail().Y)); 
                        break;
                    case 1:
                            snake.Enqueue(new Point(snake.Tail().X, snake.Tail().Y + 1)); 
                        break;
                    case 2:
                            snake.Enqueue(new Point(snake.Tail().X - 1, snake.Tail().Y)); 
                        break;
                    case 3:
                            snake.Enqueue(new Point(snake.Tail().X, snake.Tail().Y - 1)); 
                        break;

                }

            }

            // The food position is drawn again until it lands on a cell the snake does not cover.
            do { currentfood = new Point(rn.Next(20), rn.Next(20)); } while (snake.List().Contains(currentfood) == true);

            

            this.Invalidate();

        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // A turn straight back onto the body is refused: heading right (0), a request for left
            // (2) leaves dir at 0.
            switch (newdir)
            {
                case 0:
                    if (dir != 2) { dir = 0; }

                    break;
                case 1:
                    if (dir != 3) { dir = 1; }

                    break;
                case 2:
                    if (dir != 0) { dir = 2; }

                    break;
                case 3:
                        if (dir != 1) { dir = 3; }

                    break;
            }


            switch (dir)
            {
                case 0:
                        snake.Enqueue(new Point(snake.Tail().X + 1, snake.Tail().Y));
                    break;
                case 1:
                        snake.Enqueue(new Point(snake.Tail().X, snake.Tail().Y + 1));
                    break;
                case 2:
                        snake.Enqueue(new Point(snake.Tail().X - 1, snake.Tail().Y)); 
                    break;
                case 3:
                        snake.Enqueue(new Point(snake.Tail().X, snake.Tail().Y - 1)); 
                    break;
            }

            // Eating skips the Dequeue, so the snake grows by one cell; otherwise dropping the
            // oldest cell keeps its length.
            if (snake.Tail() == currentfood)
            {
                food++;

                // Each apple speeds the game up by 10 ms, from 200 down to the 30 floor after 17
                // apples.
                timer1.Interval -= 10;
                if (timer1.Interval < 30) { timer1.Interval = 30; }

                do { currentfood = new Point(rn.Next(20), rn.Next(20)); } while (snake.List().Contains(currentfood) == true);
 
            }
            else
            {
                snake.Dequeue();
            }



            ticked = true;
            this.Invalidate();
        }

        private void Form1_Paint(object sender, PaintEventArgs e)
        {
            // A repaint that follows no tick shows the buffer as it stands, so one collision
            // is found once.
            if (!ticked) { myBuffer.Render(); return; }
            ticked = false;
            myBuffer.Graphics.Clear(Color.Black);

            SolidBrush blue = new SolidBrush(Color.Blue);
            SolidBrush green = new SolidBrush(Color.Lime);
            SolidBrush red = new SolidBrush(Color.Red);

            int a;

            for (a = 0; a < snake.List().Count; a++)
            {
                myBuffer.Graphics.FillRectangle(blue, snake.List()[a].X * 20, snake.List()[a].Y * 20, 20, 20);
            }

            myBuffer.Graphics.FillRectangle(green, currentfood.X * 20, currentfood.Y * 20, 20, 20);
            blue.Dispose();
            green.Dispose();

            int b;
            Pen grid = new Pen(Color.FromArgb(10, 10, 10));

            // Dark grid lines every 20 pixels; the 1000 length simply reaches past the 400-pixel
            // client area.
            for (b = 0; b < 20; b++)
            {
                myBuffer.Graphics.DrawLine(grid, 0, b * 20, 1000, b * 20);
                myBuffer.Graphics.DrawLine(grid, b * 20, 0, b * 20, 1000);

            }
            grid.Dispose();
            int c;
            // Count - 1 leaves out the head itself, so only a hit on another segment ends the
            // game.
            for (c = 0; c < snake.List().Count - 1; c++)
            {
                if (snake.List()[c] == snake.Tail())
                {
                    //losegame
                
                    myBuffer.Graphics.FillRectangle(red, snake.Tail().X * 20, snake.Tail().Y * 20, 20, 20); 
                    red.Dispose();
                    timer1.Enabled = false;
                    // Render shows the red head before the modal message box blocks this handler.
                    myBuffer.Render();
                    MessageBox.Show("Sie haben leider verloren!" + "\r\n" + "Jedoch konnten Sie " + food.ToString() + " Äpfel einsammeln!");


                    timer1.Interval = 200;
                    timer1.Enabled = true;

                    int d;
                    // Length is 7 plus food, so removing food oldest segments returns the snake to
                    // seven cells, and play continues from where it stands.
                    for (d = 0; d < food; d++)
                    {
                        snake.Dequeue();
                    }
                    food = 0;
                    return;
                }


            }
            red.Dispose();
            myBuffer.Render();

        }

        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the request is stored, so of several presses between ticks just the last one
            // counts.
            if (e.KeyCode == Keys.Right) { newdir = 0; }
            if (e.KeyCode == Keys.Down) { newdir = 1; }
            if (e.KeyCode == Keys.Left) { newdir = 2; }
            if (e.KeyCode == Keys.Up) { newdir = 3; }
        }

      

    }
}
