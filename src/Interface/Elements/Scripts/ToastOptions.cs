/*
 * Option types for toast elements: a serializable sound entry that pairs a kind with an AudioClip,
 * plus enums for alignment, a three by three anchor grid, sound kinds and panel shapes.
 */
using System;
using UnityEngine;

namespace Interface.Elements.Scripts
{
    [Serializable]
    public struct Sound
    {
        public SoundKind Kind;
        public AudioClip Clip;
    }

    public enum Alignment { Left, Right, Centre }
    public enum Anchor
    {
        TopLeft,
        TopCenter,
        TopRight,
        MidLeft,
        MidCenter,
        MidRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
    public enum SoundKind { Success, Error, Hover, Click, Logout }
    public enum PanelShape { Rectangle, Rounded }
    
    
}
