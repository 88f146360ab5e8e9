/*
 * Builds and scrolls the road scene: parallel columns of road lines, paving, buildings, street
 * items and enemy cars, each column kept as a list whose items are also children of MapCanvas.
 * reset clears the canvas and the lists together and lays the columns out again, adding each item
 * to both. update moves every item by the given velocity and recycles items that leave the
 * scrolling range to the far end of their column. check_collision tests a rectangle against
 * buildings, street items and enemies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using RoadRush.MapItems;

namespace RoadRush
{
    public partial class Map : UserControl
    {
        /// <summary>
        /// Each outer list holds one column. update re-sorts every inner list by Y each frame, so
        /// index order is only meaningful right after that sort.
        /// </summary>
        List<List<RoadLine>> myRoadLines = new List<List<RoadLine>>();
        List<List<Paving>> myPaving = new List<List<Paving>>();
        List<List<Building>> myBuildings = new List<List<Building>>();
        List<List<StreetItems>> myStreetItems = new List<List<StreetItems>>();
        List<List<Enemies>> myEnemies = new List<List<Enemies>>();

        /// <summary>
        /// Base for street item spacing: gaps are drawn from 500 up to but not including 2000, both
        /// at setup and when an item is recycled.
        /// </summary>
        int streetItemFrequency = 1000;

        Random rand = new Random();
        public Map()
        {
            InitializeComponent();
        }

        public void reset()
        {
            MapCanvas.Children.Clear();
            myRoadLines.Clear();
            myPaving.Clear();
            myBuildings.Clear();
            myStreetItems.Clear();
            myEnemies.Clear();

            // Lane markings at x 144, 292 and 444; a length of 75 gives 7 segments per column and
            // a length of 100 gives 5 (see setupLines).
            setupLines(75, 144);
            setupLines(100, 292);
            setupLines(75, 444);

            setupPaving(false, -150);
            setupPaving(true, 600);

            setupBuildings(false, -750);
            setupBuildings(true, 700);

            setupStreetItems(-150);
            setupStreetItems(-95);
            setupStreetItems(600);
            setupStreetItems(655);

            // Twelve enemy columns 50 apart, from x 0 to 550. speed and boundary go to each
            // Enemies, and boundary X to Y is the range of random gaps between cars in that
            // column.
            setupEnemies(0, new Point(-3, 0), new Point(200, 1000));
            setupEnemies(50, new Point(-3, 0), new Point(200, 1000));
            setupEnemies(100, new Point(-4, -1), new Point(200, 2000));
            setupEnemies(150, new Point(-5, -2), new Point(200, 3000));
            setupEnemies(200, new Point(-6, -3), new Point(200, 4000));
            setupEnemies(250, new Point(-7, -4), new Point(200, 5000));
            setupEnemies(300, new Point(3, 5), new Point(1000, 2000));
            setupEnemies(350, new Point(3, 5), new Point(1000, 2000));
            setupEnemies(400, new Point(2, 4), new Point(1000, 3000));
            setupEnemies(450, new Point(2, 4), new Point(1000, 4000));
            setupEnemies(500, new Point(1, 3), new Point(1000, 5000));
            setupEnemies(550, new Point(1, 3), new Point(1000, 6000));

        }

        /// <summary>
        /// Adds a column of road line segments to the canvas at the given x position.
        /// Assumes road is a scrolling top down road with no turns.
        /// </summary>
        /// <param name="size">Length of each line segment</param>
        /// <param name="xPoint">Horizontal position of the column</param>
        public void setupLines(int size, double xPoint)
        {
            // Segments are spaced 1.5 times their length, which leaves a gap of half a segment.
            // For size 75 the tops are -150, -37.5, 75 and so on up to 525, seven segments, until
            // the next start of 637.5 fails the 600 test.
            double startPoint = -150;

            List<RoadLine> myLines = new List<RoadLine>();

            do
            {
                RoadLine newLine = new RoadLine(size, new Point(xPoint, startPoint));
                myLines.Add(newLine);
                MapCanvas.Children.Add(newLine);

                newLine.set_location(new Point(xPoint, startPoint));

                startPoint += size * 1.5;
            } while (startPoint < 600);
            myRoadLines.Add(myLines);
        }

        public void setupPaving(bool flip, double xPoint)
        {
            // Tiles 180 apart give -250, -70, 110, 290 and 470, five tiles. The do loop always
            // adds at least one, which update relies on when it reads index 0.
            int startPoint = -250;

            List<Paving> myPaves = new List<Paving>();

            do
            {
                Paving newPaving = new Paving(flip, new Point(xPoint, startPoint));
                myPaves.Add(newPaving);
                MapCanvas.Children.Add(newPaving);

                newPaving.set_location(new Point(xPoint, startPoint));

                startPoint += 180;
            } while (startPoint < 600);
            myPaving.Add(myPaves);
        }

        public void setupBuildings(bool flip, double xPoint)
        {
            // Buildings 600 apart give tops of -650, -50 and 550, three per column.
            int startPoint = -650;

            List<Building> myNewBuildings = new List<Building>();

            do
            {
                Building newBuilding = new Building(flip,new Point(xPoint, startPoint));
                myNewBuildings.Add(newBuilding);
                MapCanvas.Children.Add(newBuilding);

                newBuilding.set_location(new Point(xPoint, startPoint));
                
                startPoint += 600;
            } while (startPoint < 600);
            myBuildings.Add(myNewBuildings);
        }

        public void setupStreetItems(double xPoint)
        {
            // Items are scattered from far above the view down to 600 with random gaps, so the
            // count per column changes between resets.
            int startPoint = -10000;

            List<StreetItems> myNewItems = new List<StreetItems>();

            do
            {
                StreetItems newItem = new StreetItems(new Point(xPoint, startPoint));
                myNewItems.Add(newItem);
                MapCanvas.Children.Add(newItem);

                newItem.set_location(new Point(xPoint, startPoint));

                newItem.rand_item();

                startPoint += rand.Next(streetItemFrequency / 2, streetItemFrequency * 2);
            } while (startPoint < 600);
            myStreetItems.Add(myNewItems);
        }

        public void setupEnemies(double xPoint, Point speed, Point boundary)
        {
            // Enemies fill -25000 to 25000, far more than the 600-high view, so cars keep arriving
            // from above and below.
            int startPoint = -25000;

            List<Enemies> myNewEnemies = new List<Enemies>();

            do
            {
                // Spawn points strictly between 0 and 800 are skipped, so no car starts there. The
                // first point, -25000, always spawns, so no column is empty. Example: with gaps of
                // 200 to 1000, a point landing at 450 is skipped and the loop moves on.
                if (startPoint <= 0 || startPoint >= 800)
                {
                    Enemies newItem = new Enemies(speed, boundary);
                    myNewEnemies.Add(newItem);
                    MapCanvas.Children.Add(newItem);

                    newItem.setLocation(new Point(xPoint,startPoint));
                    newItem.rand_car();
                }
                startPoint += rand.Next((int)boundary.X, (int)boundary.Y);

            } while (startPoint < 25000);
            myEnemies.Add(myNewEnemies);
        }

        // A hit means the player's rectangle and a hitbox overlap, edges included.
        static bool overlaps(Rect hitbox, Rect user)
        {
            return hitbox.X <= user.X + user.Width && user.X <= hitbox.X + hitbox.Width &&
                hitbox.Y <= user.Y + user.Height && user.Y <= hitbox.Y + hitbox.Height;
        }

        /// <summary>
        /// Scans buildings, then street items, then enemies, and returns true at the first overlap.
        /// Road lines and paving never count as obstacles.
        /// </summary>
        public bool check_collision(Rect user)
        {
            for (int i = 0; i < myBuildings.Count(); i++)
            {
                for (int j = 0; j < myBuildings[i].Count(); j++)
                {
                    if (overlaps(myBuildings[i][j].get_hitbox(), user))
                    {
                        return true;
                    }
                }
            }

            for (int i = 0; i < myStreetItems.Count(); i++)
            {
                for (int j = 0; j < myStreetItems[i].Count(); j++)
                {
                    if (overlaps(myStreetItems[i][j].get_hitbox(), user))
                    {
                        return true;
                    }
                }
            }

            for (int i = 0; i < myEnemies.Count(); i++)
            {
                for (int j = 0; j < myEnemies[i].Count(); j++)
                {
                    if (overlaps(myEnemies[i][j].get_hitbox(), user))
                    {
                        return true;
                    }
                }
            }


            return false;
        }

        /// <summary>
        /// Road lines, paving, buildings and street items wrap once their Y passes 600. Enemies
        /// also add their own speed and wrap only outside ±25000. X shifts every frame but never
        /// wraps.
        /// </summary>
        public void update(Point speed)
        {
            for (int i = 0; i < myRoadLines.Count(); i++)
            {
                // Sorting puts the topmost item at index 0, the reference above which wrapped
                // items are stacked.
                myRoadLines[i] = myRoadLines[i].OrderBy(x => x.getLocation().Y).ToList();
                
                RoadLine _firstRoad = myRoadLines[i][0];

                for (int j = 0; j < myRoadLines[i].Count(); j++)
                {
                    Point _newLoc = myRoadLines[i][j].getLocation();

                    _newLoc.Y += speed.Y;
                    _newLoc.X += speed.X;

                    // An item past the bottom is moved one spacing (1.5 times the segment length)
                    // above the current topmost, then becomes the topmost itself, so several items
                    // wrapping in one frame stack upward instead of landing on the same spot.
                    // Example: size 75 with the topmost at -150 puts the wrapped segment at
                    // -262.5.
                    if (_newLoc.Y > 600)
                    {
                        _newLoc.Y = _firstRoad.getLocation().Y - _firstRoad.getSize() * 1.5;
                        _firstRoad = myRoadLines[i][j];
                    }
                    myRoadLines[i][j].set_location(_newLoc);

                }
            }

            for (int i = 0; i < myPaving.Count(); i++)
            {
                myPaving[i] = myPaving[i].OrderBy(x => x.getLocation().Y).ToList();
                
                Paving _firstPaving = myPaving[i][0];

                for (int j = 0; j < myPaving[i].Count(); j++)
                {
                    Point _newLoc = myPaving[i][j].getLocation();

                    _newLoc.Y += speed.Y;
                    _newLoc.X += speed.X;

                    if (_newLoc.Y > 600)
                    {
                        // The spacing here is the topmost tile's rendered height, taken from
                        // getSize.
                        _newLoc.Y = _firstPaving.getLocation().Y - _firstPaving.getSize();
                        _firstPaving = myPaving[i][j];
                    }
                    myPaving[i][j].set_location(_newLoc);
                }
            }

            for (int i = 0; i < myBuildings.Count(); i++)
            {
                myBuildings[i] = myBuildings[i].OrderBy(x => x.getLocation().Y).ToList();

                Building _firstBuilding = myBuildings[i][0];

                for (int j = 0; j < myBuildings[i].Count(); j++)
                {
                    Point _newLoc = myBuildings[i][j].getLocation();

                    _newLoc.Y += speed.Y;
                    _newLoc.X += speed.X;

                    if (_newLoc.Y > 600)
                    {
                        _newLoc.Y = _firstBuilding.getLocation().Y - _firstBuilding.getSize();
                        _firstBuilding = myBuildings[i][j];
                        // A recycled building is reused rather than replaced, and rand_image is
                        // called on it.
                        myBuildings[i][j].rand_image();
                    }
                    myBuildings[i][j].set_location(_newLoc);
                }
            }

            for (int i = 0; i < myStreetItems.Count(); i++)
            {
                myStreetItems[i] = myStreetItems[i].OrderBy(x => x.getLocation().Y).ToList();

                StreetItems _firstItem = myStreetItems[i][0];

                for (int j = 0; j < myStreetItems[i].Count(); j++)
                {
                    Point _newLoc = myStreetItems[i][j].getLocation();

                    _newLoc.Y += speed.Y;
                    _newLoc.X += speed.X;

                    if (_newLoc.Y > 600)
                    {
                        // A wrapped street item is placed a fresh random gap of 500 to 1999 above
                        // the topmost item, and rand_item is called on it again.
                        _newLoc.Y = _firstItem.getLocation().Y - rand.Next(streetItemFrequency / 2, streetItemFrequency * 2);
                        _firstItem = myStreetItems[i][j];
                        
                        myStreetItems[i][j].set_location(_newLoc);
                        myStreetItems[i][j].rand_item();
                    }
                    else
                    {
                        myStreetItems[i][j].set_location(_newLoc);
                    }
                }
            }

            for (int i = 0; i < myEnemies.Count(); i++)
            {
                myEnemies[i] = myEnemies[i].OrderBy(x => x.getLocation().Y).ToList();

                Enemies _firstEnemy = myEnemies[i][0];
                // An enemy's own speed is added to the scroll, so a car may leave at either end;
                // the topmost takes cars that fall past 25000 and the bottommost takes cars that
                // rise past -25000.
                Enemies _lastEnemy = myEnemies[i][myEnemies[i].Count() - 1];

                for (int j = 0; j < myEnemies[i].Count(); j++)
                {
                    Point _newLoc = myEnemies[i][j].getLocation();

                    _newLoc.Y += speed.Y + myEnemies[i][j].speed;
                    _newLoc.X += speed.X;

                    if (_newLoc.Y > 25000)
                    {
                        // Example: with the topmost at -24000 and boundaries of 200 and 1000, the
                        // car lands between -24999 and -24200.
                        _newLoc.Y = _firstEnemy.getLocation().Y - rand.Next((int)myEnemies[i][j].boundaries.X, (int)myEnemies[i][j].boundaries.Y);
                        _firstEnemy = myEnemies[i][j];

                        myEnemies[i][j].setLocation(_newLoc);
                        myEnemies[i][j].rand_car();
                    }
                    else if (_newLoc.Y < -25000)
                    {
                        // The mirror case: the car goes a random gap below the bottommost and
                        // becomes the new bottommost.
                        _newLoc.Y = _lastEnemy.getLocation().Y + rand.Next((int)myEnemies[i][j].boundaries.X, (int)myEnemies[i][j].boundaries.Y);
                        _lastEnemy = myEnemies[i][j];

                        myEnemies[i][j].setLocation(_newLoc);
                        myEnemies[i][j].rand_car();
                    }
                    else
                    {
                        myEnemies[i][j].setLocation(_newLoc);
                    }
                }
            }
        }
    }
}
