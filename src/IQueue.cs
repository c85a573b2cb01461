/*
 * Queue of grid points whose newest entry is returned by Tail.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Snake
{
    interface IQueue
    {
        bool IsEmpty();
        void Enqueue(Point b);
        void Dequeue();
        Point Tail();
        List<Point> List();
    }
}
