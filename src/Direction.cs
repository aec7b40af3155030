/*
 * Combinable bit flags for four directions, with VISITED kept at bit 7.
 */
using System;

[Flags]
public enum Direction 
{
    LEFT = 1,
    RIGHT = 2,
    UP = 4,
    DOWN = 8,

    VISITED = 128,
}
