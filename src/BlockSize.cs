/*
 * Serializable pair of block extents along the Z and X axes.
 */
using System;

[Serializable]
public struct BlockSize
{
    public float Z;
    public float X;
}
