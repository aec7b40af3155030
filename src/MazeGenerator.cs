/*
 * Builds a maze on a width by height grid of Direction flags. Generate gives every cell all four
 * walls. Then an iterative recursive backtracker marks a random start cell visited and keeps
 * opening the wall between the cell at the top of a stack and a random unvisited neighbour. It
 * also removes the matching opposite wall on that neighbour, and it repeats until the stack is
 * empty. Each cell other than the start is entered through exactly one opened wall, so the
 * passages form a spanning tree.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class MazeGenerator
{
    private static Direction GetOppositeWall(Direction wall)
    {
        switch (wall) {
            case Direction.RIGHT: return Direction.LEFT;
            case Direction.LEFT: return Direction.RIGHT;
            case Direction.UP: return Direction.DOWN;
            case Direction.DOWN: return Direction.UP;
            // Any unlisted value, including a combination of flags, falls back to LEFT.
            default: return Direction.LEFT;
        }
    }

    private static Direction[,] ApplyRecursiveBacktracker(Direction[,] maze, int width, int height)
    {
        var rng = new System.Random();
        var positionStack = new Stack<Position>();
        // Width and height must be at least 1 for this random start cell to exist in the array.
        var position = new Position { X = rng.Next(0, width), Y = rng.Next(0, height) };

        maze[position.X, position.Y] |= Direction.VISITED;
        positionStack.Push(position);

        while (positionStack.Count > 0) {
            // A popped cell is pushed back only while it still has unvisited neighbours. A dead
            // end is therefore discarded, and the walk backtracks to the cell below it on the
            // stack.
            var current = positionStack.Pop();
            var neighbours = GetUnvisitedNeighbours(current, maze, width, height);
            if (neighbours.Count > 0) {
                positionStack.Push(current);
                var randIndex = rng.Next(0, neighbours.Count);
                var randomNeighbour = neighbours[randIndex];
                var nPosition = randomNeighbour.Cell;
                // Clearing a direction flag opens that wall. Moving LEFT clears LEFT here and
                // RIGHT on the neighbour, so both cells agree about the shared edge.
                maze[current.X, current.Y] &= ~randomNeighbour.Exits;
                maze[nPosition.X, nPosition.Y] &= ~GetOppositeWall(randomNeighbour.Exits);

                // Marking the cell when it is pushed stops it from being chosen again from another
                // cell.
                maze[nPosition.X, nPosition.Y] |= Direction.VISITED;
                positionStack.Push(nPosition);
            }
        }
        return maze;
    }

    /// <summary>
    /// get the list of unvuistated niegbours
    /// </summary>
    /// <param name="p"></param>
    /// <param name="maze"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <returns></returns>
    private static List<Neighbour> GetUnvisitedNeighbours(Position p, Direction[,] maze, int width, int height)
    {
        var list = new List<Neighbour>();

        // X grows to the right and Y grows upward, which matches how MazeRenderer places cells and
        // their UP walls.
        if (p.X > 0) { // left
            if (!maze[p.X - 1, p.Y].HasFlag(Direction.VISITED)) {
                list.Add(new Neighbour {
                    Cell = new Position {
                        X = p.X - 1,
                        Y = p.Y
                    },
                    Exits = Direction.LEFT
                });
            }
        }

        if (p.Y > 0) { // down
            if (!maze[p.X, p.Y - 1].HasFlag(Direction.VISITED)) {
                list.Add(new Neighbour {
                    Cell = new Position {
                        X = p.X,
                        Y = p.Y - 1
                    },
                    Exits = Direction.DOWN
                });
            }
        }

        if (p.Y < height - 1) { // up
            if (!maze[p.X, p.Y + 1].HasFlag(Direction.VISITED)) {
                list.Add(new Neighbour {
                    Cell = new Position {
                        X = p.X,
                        Y = p.Y + 1
                    },
                    Exits = Direction.UP
                });

            }
        }

        if (p.X < width - 1) { // right
            if (!maze[p.X + 1, p.Y].HasFlag(Direction.VISITED)) {
                list.Add(new Neighbour {
                    Cell = new Position {
                        X = p.X + 1,
                        Y = p.Y
                    },
                    Exits = Direction.RIGHT
                });
            }
        }


        return list;
    }

    public static Direction[,] Generate(int width, int height)
    {
        var maze = new Direction[width, height];

        // VISITED starts clear so the backtracker can use it as its marker, and it is still set in
        // the returned cells.
        var initialWalls = Direction.LEFT | Direction.RIGHT | Direction.UP | Direction.DOWN;

        for (int x = 0; x < width; x++) {
            for (int y = 0; y < height; y++) {
                maze[x, y] = initialWalls;
            }
        }

        return MazeGenerator.ApplyRecursiveBacktracker(maze, width, height);
    }

}
