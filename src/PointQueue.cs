/*
 * Keeps the snake's cells in a list, adding at the end and removing from the front. Points that
 * step past a borderx-by-bordery grid wrap to the opposite edge. Tail and Dequeue throw when the
 * queue is empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Snake
{
    class PointQueue : IQueue
    {
        protected int borderx; protected int bordery;

        protected List<Point> datalist = new List<Point>();

        public int blabla = 50;

        public PointQueue(int x, int y)
        {
            borderx = x;
            bordery = y;
        }

        

        public bool IsEmpty()
        {
            return datalist.Count == 0;
        }

        public void Enqueue(Point  b)
        {
            #region borderdriving

            // With borderx 20, an X of -1 becomes 19 and an X of 20 becomes 0.
            if (b.X < 0) //left
            { b.X += borderx; }
            if (b.Y < 0) //up 
            { b.Y += bordery; }
            if (b.X > borderx - 1) //right 
            { b.X = 0; }
            if (b.Y > bordery - 1) //down 
            { b.Y = 0; }

        #endregion


            datalist.Add(b);
        }

        /// <summary>
        /// Tail is the newest point, which Form1 uses as the snake's head.
        /// </summary>
        public Point Tail()
        {
            if (!IsEmpty())
            {
                return datalist[datalist.Count - 1];
            }
            throw new Exception();

        }

        public void Dequeue()
        {
            if (!IsEmpty())
            {
                datalist.RemoveAt(0);
                return;
            }
            throw new Exception();
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers see later changes.
        /// </summary>
        public List<Point> List()
        {
            return datalist;
        }
    }
}
