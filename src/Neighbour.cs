/*
 * Pairs a grid cell position with its exit directions, held as flags.
 */
using UnityEngine;

public struct Neighbour
{
    public Position Cell;
    public Direction Exits;
}
