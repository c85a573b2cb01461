/*
 * Exercises Form1's game loop without a running timer, reaching its private fields and the
 * protected OnTick and OnKeyDown methods through reflection. Started stops timer1 and installs a
 * known chain, direction and item, so each Tick call runs exactly one Tick handler and each Key
 * call delivers one key press. The facts check the start-up layout, movement, edge wrapping,
 * turning, growth with speed-up, painting into the back buffer, the restart after a
 * self-collision, and PointQueue's order and empty-queue errors.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Snake.Tests
{
    public class Form1Tests
    {
        /// <summary>
        /// Matches non-public instance members; it is used for Form1's fields and for the protected
        /// OnTick and OnKeyDown methods.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        static object Get(Form1 form, string name)
        {
            // A misspelled field name makes GetField return null, so the test fails with a
            // NullReferenceException rather than an assertion message.
            return typeof(Form1).GetField(name, Private).GetValue(form);
        }

        static void Set(Form1 form, string name, object value)
        {
            typeof(Form1).GetField(name, Private).SetValue(form, value);
        }

        static Timer Timer(Form1 form)
        {
            return (Timer)Get(form, "timer1");
        }

        static IQueue Snake(Form1 form)
        {
            return (IQueue)Get(form, "snake");
        }

        // Raises timer1's Tick as the running timer would.
        static void Tick(Form1 form)
        {
            // Calling OnTick directly also works while timer1 is disabled, and it runs
            // synchronously on the test thread.
            typeof(Timer).GetMethod("OnTick", Private).Invoke(Timer(form), new object[] { EventArgs.Empty });
        }

        static void Key(Form1 form, Keys key)
        {
            // Sends the key to the form's KeyDown handling as if the user had pressed it.
            typeof(Control).GetMethod("OnKeyDown", Private).Invoke(form, new object[] { new KeyEventArgs(key) });
        }

        // A shown form with timer1 stopped, a chain of seven cells from (2,5) to (8,5) heading
        // right and the item on food.
        static Form1 Started(Point food)
        {
            Form1 form = new Form1();
            form.Show();
            // With timer1 stopped, only explicit Tick calls move the chain, so the positions
            // asserted below are deterministic.
            Timer(form).Enabled = false;
            PointQueue snake = new PointQueue(20, 20);
            // Enqueue order makes (2,5) the oldest cell and (8,5) the Tail, which is the leading
            // cell.
            for (int x = 2; x <= 8; x++) { snake.Enqueue(new Point(x, 5)); }
            Set(form, "snake", snake);
            Set(form, "dir", 0);
            Set(form, "newdir", 0);
            // Callers pass an item position off the chain's path unless the test means the chain
            // to eat it.
            Set(form, "currentfood", food);
            return form;
        }

        [Fact]
        public void StartLaysOutSevenJoinedCellsAndAnItemBesideThem()
        {
            using (Form1 form = new Form1())
            {
                form.Show();
                var cells = Snake(form).List();
                Assert.Equal(7, cells.Count);
                for (int a = 1; a < cells.Count; a++)
                {
                    // Differences are taken modulo 20 so that neighbours across an edge count as
                    // joined; for example, (19,5) followed by (0,5) gives dx = (0 - 19 + 20) % 20
                    // = 1, and 19 stands for a step of -1.
                    int dx = (cells[a].X - cells[a - 1].X + 20) % 20;
                    int dy = (cells[a].Y - cells[a - 1].Y + 20) % 20;
                    Assert.Contains(new Point(dx, dy), new[] { new Point(1, 0), new Point(19, 0), new Point(0, 1), new Point(0, 19) });
                }
                Assert.DoesNotContain((Point)Get(form, "currentfood"), cells);
                Assert.True(Timer(form).Enabled);
                Assert.Equal(200, Timer(form).Interval);
            }
        }

        [Fact]
        public void TickMovesTheLeadingCellAndKeepsTheLength()
        {
            using (Form1 form = Started(new Point(0, 0)))
            {
                Tick(form);
                var cells = Snake(form).List();
                Assert.Equal(7, cells.Count);
                // The oldest cell (2,5) has been dropped and the new leading cell (9,5) added, so
                // the length stays at 7.
                Assert.Equal(new Point(3, 5), cells[0]);
                Assert.Equal(new Point(9, 5), Snake(form).Tail());
            }
        }

        [Theory]
        [InlineData(-1, 5, 19, 5)]
        [InlineData(20, 5, 0, 5)]
        [InlineData(5, -1, 5, 19)]
        [InlineData(5, 20, 5, 0)]
        public void EnqueuePastAnEdgeComesInAtTheOppositeEdge(int x, int y, int wrappedX, int wrappedY)
        {
            PointQueue queue = new PointQueue(20, 20);
            // Each axis wraps into 0..19, so -1 becomes 19 and 20 becomes 0.
            queue.Enqueue(new Point(x, y));
            Assert.Equal(new Point(wrappedX, wrappedY), queue.Tail());
        }

        [Fact]
        public void ArrowKeyTurnsOnTheNextTickAndAReversalIsIgnored()
        {
            using (Form1 form = Started(new Point(0, 0)))
            {
                Key(form, Keys.Down);
                // The key alone moves nothing; the new direction takes effect on the next tick.
                Assert.Equal(new Point(8, 5), Snake(form).Tail());
                Tick(form);
                Assert.Equal(new Point(8, 6), Snake(form).Tail());
                // Up reverses the current downward heading, so it is ignored and the chain keeps
                // going down to (8,7).
                Key(form, Keys.Up);
                Tick(form);
                Assert.Equal(new Point(8, 7), Snake(form).Tail());
            }
        }

        [Fact]
        public void EatingGrowsTheChainSpeedsUpToAFloorAndPlacesANewItem()
        {
            using (Form1 form = Started(new Point(9, 5)))
            {
                // The item sits directly ahead at (9,5), so this tick eats it: no cell is dropped,
                // giving 8, and the interval falls from 200 to 190.
                Tick(form);
                Assert.Equal(8, Snake(form).List().Count);
                Assert.Equal(190, Timer(form).Interval);
                Assert.DoesNotContain((Point)Get(form, "currentfood"), Snake(form).List());

                // From 35, a further step of 10 would give 25, but the expected 30 shows the
                // interval stops at a floor of 30.
                Timer(form).Interval = 35;
                Set(form, "currentfood", new Point(10, 5));
                Tick(form);
                Assert.Equal(9, Snake(form).List().Count);
                Assert.Equal(30, Timer(form).Interval);
            }
        }

        [Fact]
        public void PaintDrawsEveryCellOfTheChainAndTheItem()
        {
            using (Form1 form = Started(new Point(15, 15)))
            using (Bitmap bitmap = new Bitmap(400, 400))
            {
                Tick(form);
                form.Refresh();
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    ((BufferedGraphics)Get(form, "myBuffer")).Render(graphics);
                }
                foreach (Point cell in Snake(form).List())
                {
                    // Cell (x,y) covers 20 by 20 pixels, so its centre is at x*20+10, y*20+10.
                    Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(cell.X * 20 + 10, cell.Y * 20 + 10).ToArgb());
                }
                Assert.Equal(Color.Lime.ToArgb(), bitmap.GetPixel(15 * 20 + 10, 15 * 20 + 10).ToArgb());
                // (1,1) is off the chain, which now runs from (3,5) to (9,5), and is not the item,
                // so it shows the background.
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(1 * 20 + 10, 1 * 20 + 10).ToArgb());
            }
        }

        [Fact]
        public void RunningIntoItselfShowsOneMessageAndStartsOverWithSevenCells()
        {
            using (Form1 form = Started(new Point(15, 15)))
            using (Timer closer = new Timer())
            {
                // Nine cells after two items, round a ring; turning up from (5,6) lands on (5,5).
                PointQueue snake = new PointQueue(20, 20);
                foreach (Point cell in new[] { new Point(4, 5), new Point(5, 5), new Point(6, 5), new Point(7, 5), new Point(7, 6),
                    new Point(7, 7), new Point(6, 7), new Point(5, 7), new Point(5, 6) })
                {
                    snake.Enqueue(cell);
                }
                Set(form, "snake", snake);
                Set(form, "dir", 2);
                // A food count of 2 and an interval of 180 (200 minus 2 times 10) match a chain
                // that has eaten two items.
                Set(form, "food", 2);
                Timer(form).Interval = 180;
                Key(form, Keys.Up);

                int messages = 0;
                closer.Interval = 50;
                // closer polls every 50 ms for any open form other than the game form and closes
                // it, counting each one; this keeps the test from waiting on a message window.
                closer.Tick += (sender, e) =>
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                    {
                        messages++;
                        open.Close();
                    }
                };
                closer.Start();
                Tick(form);
                form.Refresh();
                // Lets the repaints that follow the message happen.
                for (int a = 0; a < 20; a++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(25);
                }
                closer.Stop();

                // Exactly one message, followed by a full reset: timer running at 200, seven
                // cells, and the food count back to 0.
                Assert.Equal(1, messages);
                Assert.True(Timer(form).Enabled);
                Assert.Equal(200, Timer(form).Interval);
                Assert.Equal(7, Snake(form).List().Count);
                Assert.Equal(0, Get(form, "food"));
            }
        }

        [Fact]
        public void QueueDequeueDropsTheOldestAndAnEmptyQueueThrows()
        {
            PointQueue queue = new PointQueue(20, 20);
            // Assert.Throws requires exactly Exception, not a subclass, for both calls on an empty
            // queue.
            Assert.Throws<Exception>(() => queue.Tail());
            Assert.Throws<Exception>(() => queue.Dequeue());
            queue.Enqueue(new Point(1, 1));
            queue.Enqueue(new Point(2, 1));
            // Dequeue removes (1,1), the first point enqueued, so only the newer point remains.
            queue.Dequeue();
            Assert.Equal(new[] { new Point(2, 1) }, queue.List());
        }
    }
}
