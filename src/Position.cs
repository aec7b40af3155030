/*
 * An integer X and Y pair, used as a grid cell position.
 */
using UnityEngine;

public struct Position
{
    public int X;
    public int Y;
}
