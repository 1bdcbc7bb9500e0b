/*
 * Defines a six-value enumeration numbered in declaration order.
 */
using System.IO.Compression;
using UnityEngine;

namespace game
{
    /// <summary>
    /// H is pinned to 0, so E ends at 5.
    /// </summary>
    public enum UNIT_TYPE { H = 0, L, M, B, A, E }
}
